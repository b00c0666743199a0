// The "Tutorial 1" scene (level a1): a fixed little board that TutorialArcade walks through with
// waypoints. Cells are 8 units as on the Game board; every camera waypoint looks straight down.
//   x:  -16          -8           0             8
//       StartTile    FirstTile    (empty)       SecondTile     z = 0, the chicken walks east
//                                 Tile_Coop                    z = 8
// The player turns FirstTile (tap it), slides SecondTile west into the gap (the camera centres on
// it, so `swipe -220` from mid-screen ends on the gap), the chicken makes the red combo, bounces at
// the empty east cell, turns back and walks north into the coop.
using UnityEngine;

static partial class Scenes
{
	/// <summary>A named point; camera waypoints look straight down.</summary>
	static GameObject TutorialWaypoint(string name, float x, float y, float z)
	{
		GameObject g = Obj("Waypoint-" + name, null, new Vector3(x, y, z));
		g.transform.rotation = Quaternion.Euler(90, 0, 0);
		return g;
	}

	/// <summary>A waypoint with a tile-sized box collider, for the gesture watchers.</summary>
	static GameObject TutorialTileWaypoint(string name, float x, float z)
	{
		GameObject g = TutorialWaypoint(name, x, 0, z);
		Collider box = Add<Collider>(g);
		box.size = new Vector3(8, 1, 8);
		return g;
	}

	/// <summary>Sends Next to the tutorial when the watcher on the object calls RunAction.</summary>
	static void SendsNextToTutorial(GameObject g)
	{
		ButtonAction a = Add<ButtonAction>(g);
		a.targetObjectName = "Tutorial";
		a.functionCall = "Next";
	}

	static void Tutorial()
	{
		Add<LoaderCheck>(Obj("LoaderCheck"));
		GameObject cam = Obj("Main Camera", null, new Vector3(-4, 30, 2));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Add<Camera>(cam);
		Add<CursorMonitor>(Obj("CursorMonitor"));

		GameObject music = Obj("Music");
		Add<AudioSource>(music).loop = true;
		Add<MusicManager>(music).musicClips = new AudioClip[] { Clip("tutorial tune", 60f) };
		Add<MusicMonitor>(music);
		Add<PauseMonitor>(Obj("PauseMonitor"));

		// The board: plain models; the tutorial moves them with tweens.
		Obj("StartTile", null, new Vector3(-16, 0, 0));
		Obj("FirstTile", null, new Vector3(-8, 0, 0));
		Obj("SecondTile", null, new Vector3(8, 0, 0));
		Obj("Tile_Coop", null, new Vector3(0, 0, 8));
		Obj("Chicken", null, new Vector3(-16, 0, 0)).transform.rotation = Quaternion.Euler(0, 90, 0);

		TutorialWaypoint("Start", -4, 30, 2);
		TutorialWaypoint("Chicken", -16, 16, 0);
		TutorialWaypoint("Rotating", -8, 18, 0);
		TutorialWaypoint("CameraSlideTile", 8, 24, 0);
		TutorialWaypoint("CameraCoop", 0, 16, 8);
		TutorialWaypoint("CameraBounce", 4, 16, 0);
		TutorialWaypoint("CameraHomeStretch", 0, 20, 4);
		TutorialWaypoint("CameraFinish", 0, 6, 8);
		TutorialWaypoint("ChickenMove1", -8, 0, 0);
		TutorialWaypoint("ChickenMove2", 0, 0, 0);
		TutorialWaypoint("ChickenMove3", 4, 0, 0);
		TutorialWaypoint("ChickenMove4", 0, 0, 4);
		TutorialWaypoint("ChickenMove5", 0, 0, 8);
		// Finger points are screen fractions: on FirstTile from the Rotating view, and from
		// SecondTile to the gap from the CameraSlideTile view.
		TutorialWaypoint("FingerTapStart", 0.52f, 0.44f, 0);
		TutorialWaypoint("FingerTapEnd", 0.5f, 0.5f, 0);
		TutorialWaypoint("FingerSlide1", 0.56f, 0.5f, 0);
		TutorialWaypoint("FingerSlide2", 0.5f, 0.5f, 0);
		TutorialWaypoint("FingerSlide3", 0.28f, 0.5f, 0);
		GameObject tap = TutorialTileWaypoint("TileTap", -8, 0);
		Add<TutorialTap>(tap);
		SendsNextToTutorial(tap);
		GameObject slide = TutorialTileWaypoint("TileSlide1", 8, 0);
		Add<TutorialSlide>(slide);
		SendsNextToTutorial(slide);
		TutorialTileWaypoint("TileSlide2", 0, 0);

		GameObject finger = Obj("Finger", null, new Vector3(0.5f, 0.5f, 0));
		GUITexture fingerImage = Add<GUITexture>(finger);
		fingerImage.texture = Tex("finger");
		fingerImage.enabled = false;

		// HUD: score and objective, the instruction board with its Next button.
		GUIText score = Text("Score", null, 0.12f, 0.95f, "0");
		AudioSource counting = Add<AudioSource>(score.gameObject);
		counting.clip = Clip("score count", 2f);
		counting.playOnAwake = false;
		Add<ScoreManager>(score.gameObject).powerUpText = PowerUpPrefab();
		Add<ObjectiveManager>(Text("Objective", null, 0.5f, 0.95f, "0").gameObject).increaseAudioClip = Clip("objective", 0.5f);
		GameObject board = Obj("EntityDescriberBoard");
		Add<GUITexture>(Obj("DescriberBackground", board.transform, new Vector3(0.5f, 0.17f, 0))).texture = Tex("describer board");
		Text("Title", board.transform, 0.5f, 0.26f, string.Empty);
		Text("Description", board.transform, 0.5f, 0.18f, string.Empty);
		Button("NextButton", board.transform, 0.85f, 0.08f, 0.16f, 0.08f, "Tutorial", "Next", string.Empty);
		GameObject darkness = Obj("CoopDarkness", null, new Vector3(0.5f, 0.5f, 0));
		Add<GUITexture>(darkness).texture = Tex("coop darkness");
		Add<CoopDarkness>(darkness);

		GameObject tutorial = Obj("Tutorial");
		TutorialArcade t = Add<TutorialArcade>(tutorial);
		t.comboSound = Clip("combo", 0.5f);
		t.coopSound = Clip("coop appears", 1f);
		t.bounceSound = Clip("wall bounce", 0.3f);
		t.levelCompletePrefab = LevelCompletePrefab();
		// The pause monitor wakes paused; the tutorial runs on game time, so it resumes at once.
		DelayThenMessage resume = Add<DelayThenMessage>(tutorial);
		resume.gameObjectName = "PauseMonitor";
		resume.methodName = "Resume";
	}
}
