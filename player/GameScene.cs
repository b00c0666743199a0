// The "Game" scene: the board and its camera, the chicken and coop spawners, the HUD managers, the
// ready title, pause, descriptions and the level end panels. Prefabs are in GamePrefabs.cs.
using System;
using UnityEngine;

static partial class Scenes
{
	static void Game()
	{
		Add<LoaderCheck>(Obj("LoaderCheck"));
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Add<Camera>(cam);
		// Before TileControl, so a press is a Began cursor when the tiles read it.
		Add<CursorMonitor>(Obj("CursorMonitor"));
		Add<GameManager>(Obj("GameManager"));

		GameObject music = Obj("Music");
		Add<AudioSource>(music).loop = true;
		Add<MusicManager>(music).musicClips = new AudioClip[] { Clip("farmyard tune", 60f), Clip("barn dance", 60f), Clip("meadow waltz", 60f) };
		Add<MusicMonitor>(music);
		// Wakes before the ready title, which pauses through it.
		Add<PauseMonitor>(Obj("PauseMonitor")).pauseMenuPrefab = PauseMenuPrefab();

		Obj("TileBorder");
		Add<TileManager>(Obj("TileManager"));
		Add<TileControl>(Obj("TileControl"));

		// Spawners: the chicken rides in on the first tile; the coop comes once the objective is met.
		EntitySpawnManager chickens = Spawner<EntitySpawnManager>("Chicken", ChickenPrefab(), false);
		TileSpawner tiles = Spawner<TileSpawner>("Tile", null, true);
		tiles.tilePrefabs = TilePrefabs();
		tiles.tileProps = new TileProp[] { PropPrefab("Fence", Tile.Type.Straight), PropPrefab("Haystack", Tile.Type.Cross),
			PropPrefab("Tree", Tile.Type.Turn), PropPrefab("Scarecrow", Tile.Type.Turn) };
		tiles.entitySpawners = new EntitySpawnManager[] { chickens };
		Enemies(tiles, chickens);
		GameObject coopTile = CoopPrefab();
		CoopSpawner coop = Spawner<CoopSpawner>("Coop", coopTile, true);
		coop.coopPrefab = coopTile.GetComponent<Tile>();
		coop.canDictateObjectiveRequirement = true;
		coop.spawnClip = Clip("coop appears", 1f);

		// HUD and the managers it shows.
		GUIText score = Text("Score", null, 0.12f, 0.95f, "0");
		AudioSource counting = Add<AudioSource>(score.gameObject);
		counting.clip = Clip("score count", 2f);
		counting.playOnAwake = false;
		Add<ScoreManager>(score.gameObject).powerUpText = PowerUpPrefab();
		Add<SoundMonitor>(score.gameObject);
		Add<ObjectiveManager>(Text("Objective", null, 0.5f, 0.95f, "0").gameObject).increaseAudioClip = Clip("objective", 0.5f);
		TimeManager time = Add<TimeManager>(Text("Time", null, 0.8f, 0.95f, "0:00").gameObject);
		time.warningAudio = Clip("time warning", 0.3f);
		time.killAllOnTimeOut = new GameObject[] { chickens.gameObject };
		Add<GoalManager>(Obj("GoalManager"));
		Add<EntityCollisionManager>(Obj("EntityCollisionManager"));

		GameObject describe = Obj("EntityDescriptionManager");
		EntityDescriptionManager describer = Add<EntityDescriptionManager>(describe);
		describer.entityCenterObj = Obj("EntityCenter", describe.transform);
		describer.entityCamObj = Obj("EntityCameraMount", describer.entityCenterObj.transform, new Vector3(0, 10, -10));
		describer.entityCamObj.transform.localRotation = Quaternion.Euler(45, 0, 0);
		describer.entityDescriberBoardPrefab = DescriberBoardPrefab();

		LevelEndMonitor end = Add<LevelEndMonitor>(Obj("LevelEndMonitor"));
		end.spawnersToMonitor = chickens;
		end.completeMenuPrefab = LevelCompletePrefab();
		end.failedMenuPrefab = LevelFailedPrefab();
		Obj("CoopFollowIn");
		GameObject darkness = Obj("CoopDarkness", null, new Vector3(0.5f, 0.5f, 0));
		Add<GUITexture>(darkness).texture = Tex("coop darkness");
		Add<CoopDarkness>(darkness);

		// The ready title over a paused game: it resumes the game, shrinks away and is gone.
		GUIText title = Text("GameStartTitle", null, 0.5f, 0.6f, "Ready?");
		Add<GameStartTitle>(title.gameObject);
		DelayThenMessage resume = Add<DelayThenMessage>(title.gameObject);
		resume.delayTime = 2.5f;
		resume.gameObjectName = "PauseMonitor";
		resume.methodName = "Resume";
		Add<DelayThenDestroy>(title.gameObject).delayTime = 3f;
		DelayScale shrink = Add<DelayScale>(title.gameObject);
		shrink.ignoreTimeScale = true;
		shrink.delay = 2f;
		shrink.time = 0.5f;
		Add<DelayThenAudio>(title.gameObject).audioClip = Clip("ready cluck", 1f);
		Button("PauseButton", null, 0.95f, 0.94f, 0.06f, 0.08f, "PauseMonitor", "Pause", string.Empty);
	}
}
