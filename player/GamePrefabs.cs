// The Game scene's prefabs and small helpers: tiles, entities, spawners and panels. Each helper that
// makes a prefab object is called inside Prefab(...) (or is one), so later spawners can reuse them.
using System;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A tile prefab of one road type and colour, with its glow child.</summary>
	public static Tile TilePrefab(string name, Tile.Type type, Tile.Theme theme)
	{
		return Prefab(() =>
		{
			GameObject g = Obj(name);
			Tile t = Add<Tile>(g);
			t.type = type;
			t.theme = theme;
			t.turnAudioClip = Clip("tile turn", 0.2f);
			t.slideAudioClip = Clip("tile slide", 0.2f);
			t.tileGlow = Obj("TileGlow", g.transform);
			return g;
		}).GetComponent<Tile>();
	}

	/// <summary>The nine tile prefabs, index = pattern value = road type x 3 + colour.</summary>
	public static Tile[] TilePrefabs()
	{
		Tile[] tiles = new Tile[9];
		for (int type = 0; type < 3; type++)
			for (int theme = 0; theme < 3; theme++)
				tiles[type * 3 + theme] = TilePrefab("Tile" + (Tile.Type)type + (Tile.Theme)theme, (Tile.Type)type, (Tile.Theme)theme);
		return tiles;
	}

	/// <summary>A prop prefab standing on tiles of one road type, off the road in a corner.</summary>
	public static TileProp PropPrefab(string name, Tile.Type type)
	{
		return Prefab(() =>
		{
			GameObject g = Obj(name, null, new Vector3(2.8f, 0, 2.8f));
			Add<TileProp>(g).type = type;
			return g;
		}).GetComponent<TileProp>();
	}

	/// <summary>An entity object (call inside Prefab): EntityBase, EntityCollider and a box Collider of the given size.</summary>
	public static GameObject Entity(string name, EntityBase.EntityType type, EntityBase.BaseType baseType, float size)
	{
		GameObject g = Obj(name);
		EntityBase e = Add<EntityBase>(g);
		e.entityType = type;
		e.baseType = baseType;
		Add<EntityCollider>(g).entityType = type;
		Collider box = Add<Collider>(g);
		box.center = new Vector3(0, size / 2, 0);
		box.size = new Vector3(size, size, size);
		return g;
	}

	/// <summary>A spawner for the level's spawner of the given type; the object is named type + "Spawner"
	/// so that entities keep their own name ("Chicken") for the scripts that find them.</summary>
	public static T Spawner<T>(string type, GameObject prefab, bool selfSpawning) where T : EntitySpawnManager
	{
		T s = Add<T>(Obj(type + "Spawner"));
		s.spawnerConfigType = type;
		s.entityPrefab = prefab;
		s.selfSpawning = selfSpawning;
		return s;
	}

	/// <summary>A prefab that removes itself after the given seconds (effects, feathers).</summary>
	public static GameObject Effect(string name, float seconds)
	{
		return Prefab(() =>
		{
			GameObject g = Obj(name);
			Add<DelayThenDestroy>(g).delayTime = seconds;
			return g;
		});
	}

	static GameObject ChickenPrefab()
	{
		GameObject footprint = Prefab(() => Obj("Footprint"));
		GameObject feathers = Effect("Feathers", 1f);
		GameObject superGlow = ImageEffect("SuperGlow", 0);
		return Prefab(() =>
		{
			GameObject g = Entity("Chicken", EntityBase.EntityType.Chicken, EntityBase.BaseType.Player, 1.5f);
			MovementChicken m = Add<MovementChicken>(g);
			m.canMoveToCoop = true;
			m.wallBounceAudio = Clip("wall bounce", 0.3f);
			EntityComboMonitor combo = Add<EntityComboMonitor>(g);
			combo.comboAudioClip = Clip("combo", 0.5f);
			combo.tileAddAudioClip = Clip("combo tile", 0.2f);
			Add<EntityFootprints>(g).footprintPrefab = footprint;
			EntityOnKill onKill = Add<EntityOnKill>(g);
			onKill.audioClipsToSpawn = new AudioClip[] { Clip("chicken squawk", 0.5f) };
			onKill.prefabsToSpawn = new GameObject[] { feathers };
			ChickenPowers(g, superGlow);
			return g;
		});
	}

	/// <summary>The coop tile: a Tile of type Coop whose collider takes the chicken in (destroys her).</summary>
	static GameObject CoopPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Obj("Coop");
			Add<Tile>(g).type = Tile.Type.Coop;
			EntityCollider c = Add<EntityCollider>(g);
			c.entityType = EntityBase.EntityType.Coop;
			c.destroysEntities = new EntityBase.EntityType[] { EntityBase.EntityType.Chicken };
			c.ignoreEntities = AllBut(EntityBase.EntityType.Chicken);
			Collider box = Add<Collider>(g);
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(2, 2, 2);
			Obj("CoopCameraWaypoint", g.transform, new Vector3(0, 2, 0));
			return g;
		});
	}

	static PowerUpText PowerUpPrefab()
	{
		return Prefab(() =>
		{
			GUIText t = Text("PowerUpText", null, 0, 0, string.Empty);
			Add<PowerUpText>(t.gameObject);
			return t.gameObject;
		}).GetComponent<PowerUpText>();
	}

	static GameObject PauseMenuPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Obj("PauseMenu");
			Add<GUITexture>(Obj("PauseBackground", g.transform, new Vector3(0.5f, 0.5f, 0))).texture = Tex("pause board");
			Add<PauseLevelText>(Text("PauseLevelText", g.transform, 0.5f, 0.8f, "Paused").gameObject);
			Button("ResumeButton", g.transform, 0.5f, 0.66f, 0.3f, 0.08f, "PauseMonitor", "Resume", string.Empty);
			Button("RetryButton", g.transform, 0.5f, 0.56f, 0.3f, 0.08f, "ApplicationManager", "StartLevel", string.Empty);
			Button("LevelSelectButton", g.transform, 0.5f, 0.46f, 0.3f, 0.08f, "ApplicationManager", "LoadLevelSelectMenu", string.Empty);
			Button("MainMenuButton", g.transform, 0.5f, 0.36f, 0.3f, 0.08f, "ApplicationManager", "LoadMainMenu", string.Empty);
			Button("SoundButton", g.transform, 0.42f, 0.24f, 0.08f, 0.08f, "ApplicationManager", "ToggleSound", string.Empty);
			Button("MusicButton", g.transform, 0.58f, 0.24f, 0.08f, 0.08f, "ApplicationManager", "ToggleMusic", string.Empty);
			return g;
		});
	}

	static GameObject DescriberBoardPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Obj("EntityDescriberBoard");
			EntityDescriber d = Add<EntityDescriber>(g);
			Add<GUITexture>(Obj("DescriberBackground", g.transform, new Vector3(0.5f, 0.3f, 0))).texture = Tex("describer board");
			d.titleText = Text("DescriberTitle", g.transform, 0.5f, 0.4f, string.Empty);
			d.descriptionText = Text("DescriberText", g.transform, 0.5f, 0.3f, string.Empty);
			Button("DoneButton", g.transform, 0.5f, 0.15f, 0.2f, 0.08f, "EntityDescriptionManager", "Done", string.Empty);
			return g;
		});
	}

	/// <summary>The complete panel: score and eggs after its delay; it also darkens the coop view.</summary>
	static GameObject LevelCompletePrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Obj("LevelComplete");
			MenuLevelDone done = Add<MenuLevelDone>(g);
			done.secondsDelay = 2.5f;
			done.doneMusic = Clip("level done", 3f);
			DelayThenMessage dark = Add<DelayThenMessage>(g);
			dark.delayTime = 0.1f;
			dark.gameObjectName = "CoopDarkness";
			dark.methodName = "DoIt";
			Text("LevelCompleteTitle", g.transform, 0.5f, 0.8f, "Level Complete");
			done.scoreText = Text("LevelScoreText", g.transform, 0.5f, 0.7f, "0");
			GUITexture[] eggs = new GUITexture[3];
			for (int i = 0; i < 3; i++)
			{
				eggs[i] = Add<GUITexture>(Obj("Egg" + (i + 1), g.transform, new Vector3(0.4f + 0.1f * i, 0.58f, 0)));
				eggs[i].texture = Tex("egg");
			}
			done.eggTexture1 = eggs[0];
			done.eggTexture2 = eggs[1];
			done.eggTexture3 = eggs[2];
			Button("NextButton", g.transform, 0.5f, 0.44f, 0.3f, 0.08f, "ApplicationManager", "StartNextLevel", string.Empty);
			Button("RetryButton", g.transform, 0.5f, 0.34f, 0.3f, 0.08f, "ApplicationManager", "StartLevel", string.Empty);
			Button("MenuButton", g.transform, 0.5f, 0.24f, 0.3f, 0.08f, "ApplicationManager", "LoadLevelSelectMenu", string.Empty);
			return g;
		});
	}

	static GameObject LevelFailedPrefab()
	{
		return Prefab(() =>
		{
			GameObject g = Obj("LevelFailed");
			Text("LevelFailedTitle", g.transform, 0.5f, 0.7f, "Level Failed");
			Button("RetryButton", g.transform, 0.5f, 0.5f, 0.3f, 0.08f, "ApplicationManager", "StartLevel", string.Empty);
			Button("MenuButton", g.transform, 0.5f, 0.4f, 0.3f, 0.08f, "ApplicationManager", "LoadLevelSelectMenu", string.Empty);
			return g;
		});
	}
}
