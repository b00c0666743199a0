/*
 * Exercises game scripts directly on hand-built game objects rather than through menu input. Most
 * tests boot to the Menu, make a small XML level current, and add named Score, Time, Objective and
 * Goal objects with their managers, so rewards have somewhere to land. The level's four spawners
 * supply each test's numbers: Hen for spawn limits and tile combos, and Coin, Fox and Bee for
 * three kinds of collision outcome. Engine.Frame and Play.Wait advance time so that destroys and
 * delayed spawns take effect before the checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>ConfigManager, EntityManager, EntityConfigCollision, EntityMovementBase, the entity actions and the
/// test scripts, each through its own calls on game objects.</summary>
public class SpareScriptsTests
{
	/// <summary>
	/// Hen: one at start, two to three alive at once, four in all, one second between spawns, and
	/// two-tile combos with multiplier 10. Coin scores 5, adds 3 s, counts for objective and goal,
	/// deflects the source and destroys itself. Fox destroys the source and is killed. Bee kills
	/// the source.
	/// </summary>
	const string Level = "<level><Name>t</Name><TileCombo>2</TileCombo><Spawners>" +
		"<Spawner><Type>Hen</Type><CountAtStart>1</CountAtStart><MinSameTime>2</MinSameTime><MaxSameTime>3</MaxSameTime>" +
		"<MaxForLevel>4</MaxForLevel><SpawnDelay><Min>1</Min><Max>1</Max></SpawnDelay>" +
		"<OnTileCombo><ScoreMultiplier>10</ScoreMultiplier><Objective>1</Objective></OnTileCombo></Spawner>" +
		"<Spawner><Type>Coin</Type><Collision><Score>5</Score><Time>3</Time><Objective>1</Objective><Goal>1</Goal>" +
		"<DeflectSource>1</DeflectSource><Destroy>1</Destroy></Collision></Spawner>" +
		"<Spawner><Type>Fox</Type><Collision><DestroySource>1</DestroySource><Kill>1</Kill></Collision></Spawner>" +
		"<Spawner><Type>Bee</Type><Collision><KillSource>1</KillSource></Collision></Spawner></Spawners></level>";

	/// <summary>Boots to the Menu with the test level current and the score, time, objective and goal managers.</summary>
	static LevelConfig Boot()
	{
		Play.BootTo("Menu", 1);
		LevelConfig level = ApplicationManager.singleton.currentLevel = LevelConfig.LevelFromXmlString(Level);
		GameObject score = new GameObject("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<AudioSource>();
		score.AddComponent<ScoreManager>();
		new GameObject("Time").AddComponent<GUIText>().gameObject.AddComponent<TimeManager>();
		new GameObject("Objective").AddComponent<GUIText>().gameObject.AddComponent<ObjectiveManager>();
		new GameObject("Goal").AddComponent<GoalManager>();
		// A short run lets the newly added components go through a frame before the test uses
		// them.
		Play.Wait(0.02f);
		return level;
	}

	/// <summary>
	/// Counts active objects by name, used for spawned sounds and prefab clones.
	/// </summary>
	static int Count(string name) { return Engine.ActiveObjects().FindAll(g => g.name == name).Count; }

	static Tile NewTile(Tile.Type type, Tile.Theme theme)
	{
		Tile tile = new GameObject("Tile").AddComponent<Tile>();
		tile.type = type;
		tile.theme = theme;
		return tile;
	}

	[Fact]
	public void ConfigManagerSelectsModesLevelsAndKeepsLocks()
	{
		// Here the master list holds one mode with two levels, and nothing can load until a level
		// is chosen.
		Play.Boot();
		Assert.Equal(new List<string> { "Arcade" }, ConfigManager.Modes());
		Assert.Equal(2, ConfigManager.singleton.levels.Count);
		ConfigManager.SetMode("Arcade");
		Assert.Equal("Arcade", ConfigManager.ModeName());
		Assert.False(ConfigManager.CanLoad());
		ConfigManager.SetLevel("a2");
		Assert.True(ConfigManager.CanLoad());
		// Index is zero-based while the friendly name is one-based: index 1 is "Level 2", and 4
		// gives "Level 5".
		Assert.Equal(1, ConfigManager.LevelIndex());
		Assert.Equal("Level 2", ConfigManager.FriendlyLevelName());
		Assert.Equal("Level 5", ConfigManager.FriendlyLevelName(4));
		// Asking for ten names from index 1 is cut down to the one remaining level.
		Assert.Equal(new List<string> { "a2" }, ConfigManager.LevelNames(1, 10));
		ConfigManager.SetLevel("a1");
		ConfigManager.SetNextLevel();
		Assert.Equal("a2", ConfigManager.LevelName());
		// Stepping past the last level leaves nothing loadable, and a name from another mode gives
		// an empty level name.
		ConfigManager.SetNextLevel();
		Assert.False(ConfigManager.CanLoad());
		ConfigManager.SetLevel("c1");
		Assert.Equal(string.Empty, ConfigManager.LevelName());

		Assert.False(ConfigManager.LevelLocked("a2"));
		// The lock is read from the prefs key made of the level name plus "_Locked".
		PlayerPrefs.SetInt("a2_Locked", 1);
		Assert.True(ConfigManager.LevelLocked("a2"));
		ConfigManager.UnlockLevel("a2");
		Assert.False(ConfigManager.LevelLocked("a2"));
		// After a second of play, the menu scene and the chosen mode are both still in place.
		Play.Wait(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Arcade", ConfigManager.ModeName());
	}

	[Fact]
	public void EntityManagerSpawnsWithinLimitsAndPaysCombos()
	{
		Boot();
		GameObject hen = Engine.Prefab(() => { GameObject g = new GameObject("Hen"); g.AddComponent<EntityBase>(); return g; });
		GameObject spawner = new GameObject("Hens");
		spawner.AddComponent<ComboManager>();
		EntityManager manager = spawner.AddComponent<EntityManager>();
		manager.entityPrefab = hen;
		manager.spawnerConfigType = "Hen";
		// With MinSameTime 2, two hens are alive at once even though CountAtStart is 1. Each
		// one-second delay then adds one up to MaxSameTime 3, after which the spawned count holds
		// at 3.
		Play.Wait(0.1f);
		Assert.Equal(2, manager.AliveCount());
		Play.Wait(1.1f);
		Assert.Equal(3, manager.AliveCount());
		Play.Wait(1.1f);
		Assert.Equal(3, manager.SpawnedCount());
		// Removing one hen makes room for one more spawn, reaching MaxForLevel 4. Later removals
		// bring no further spawns and leave one hen alive.
		manager.Remove((EntityBase)manager.entities[0]);
		Play.Wait(1.2f);
		Assert.Equal(4, manager.SpawnedCount());
		manager.Remove((EntityBase)manager.entities[0]);
		manager.Remove((EntityBase)manager.entities[0]);
		Play.Wait(1.2f);
		Assert.Equal(4, manager.SpawnedCount());
		Assert.Equal(1, manager.AliveCount());

		Tile red1 = NewTile(Tile.Type.Straight, Tile.Theme.Red), red2 = NewTile(Tile.Type.Turn, Tile.Theme.Red);
		Tile blue = NewTile(Tile.Type.Turn, Tile.Theme.Blue);
		Play.Wait(0.3f);
		// The two red tiles make the two-tile combo, and the blue one breaks the theme. The test
		// expects a score of 20 with ScoreMultiplier 10 and objective 1. Only the red tiles are
		// destroyed afterwards.
		manager.AddComboTile(red1, red2);
		manager.AddComboTile(red2, blue);
		Assert.Equal(20, ScoreManager.GetScore());
		Assert.Equal(1, ObjectiveManager.Current());
		Play.Wait(0.3f);
		Assert.True(red1 == null && red2 == null && blue != null);
	}

	[Fact]
	public void ConfigCollisionAppliesRewardsThenMessages()
	{
		LevelConfig level = Boot();
		GameObject hen = new GameObject("Hen");
		hen.AddComponent<EntityBase>();
		// The kill sound shows later whether the hen was killed or only destroyed.
		hen.AddComponent<EntityOnKill>().audioClipsToSpawn = new[] { new AudioClip("hen killed", 5) };
		// A two-point path lets the deflection turn the hen to face 180 degrees. The component is
		// disabled so the hen does not walk.
		MovementChicken walk = hen.AddComponent<MovementChicken>();
		walk.enabled = false;
		walk.path = new WaypointPath();
		walk.path.AddPoint(Vector3.zero);
		walk.path.AddPoint(Vector3.forward);
		GameObject coin = new GameObject("Coin");
		coin.AddComponent<EntityBase>();
		EntityConfigCollision.AddToObject(level.FindSpawnerByType("Coin").Collision, coin);
		// A null config adds nothing, leaving the single collision component.
		EntityConfigCollision.AddToObject(null, coin);
		Assert.Single(coin.GetComponentsInChildren(typeof(EntityConfigCollision)));
		// Every manager gets the coin's rewards: 5 points, 3 s starting time, and 1 each for
		// objective and goal. After one frame the coin is gone and the hen remains.
		coin.GetComponent<EntityConfigCollision>().CollidedWithSource(hen);
		Assert.Equal(5, ScoreManager.GetScore());
		Assert.Equal(3f, TimeManager.singleton.starting);
		Assert.Equal(1, ObjectiveManager.Current());
		Assert.Equal(1, GoalManager.Current());
		Assert.Equal(180, hen.transform.eulerAngles.y, 1);
		Engine.Frame();
		Assert.True(coin == null && hen != null);

		GameObject fox = new GameObject("Fox");
		fox.AddComponent<EntityBase>();
		fox.AddComponent<EntityOnKill>().audioClipsToSpawn = new[] { new AudioClip("fox killed", 5) };
		EntityConfigCollision.AddToObject(level.FindSpawnerByType("Fox").Collision, fox);
		// The fox destroys the hen without killing it, so no hen sound appears, while the fox is
		// killed and its sound plays.
		fox.GetComponent<EntityConfigCollision>().CollidedWithSource(hen);
		Engine.Frame();
		Assert.True(hen == null && fox == null);
		Assert.Equal(0, Count("hen killed"));
		Assert.Equal(1, Count("fox killed"));

		GameObject hen2 = new GameObject("Hen");
		hen2.AddComponent<EntityBase>();
		hen2.AddComponent<EntityOnKill>().audioClipsToSpawn = new[] { new AudioClip("hen killed", 5) };
		GameObject bee = new GameObject("Bee");
		EntityConfigCollision.AddToObject(level.FindSpawnerByType("Bee").Collision, bee);
		// The bee kills hen2, which spawns its kill sound, while the bee stays and the score stays
		// at 5.
		bee.GetComponent<EntityConfigCollision>().CollidedWithSource(hen2);
		Engine.Frame();
		Assert.True(hen2 == null && bee != null);
		Assert.Equal(1, Count("hen killed"));
		Assert.Equal(5, ScoreManager.GetScore());
	}

	[Fact]
	public void EntityMovementBaseAcceptsOnlyStillAllowedUnoccupiedTiles()
	{
		Boot();
		EntityMovementBase mover = new GameObject("Fox").AddComponent<EntityMovementBase>();
		mover.entitiesToAvoid = new[] { "Hen" };
		Tile road = NewTile(Tile.Type.Straight, Tile.Theme.Red);
		Tile coop = NewTile(Tile.Type.Coop, Tile.Theme.None);
		// A tile is refused when it is null, when it is a coop the mover may not enter, or when a
		// listed entity sits anywhere below it, even two levels down.
		Assert.False(mover.ValidTile(null));
		Assert.True(mover.ValidTile(road));
		Assert.False(mover.ValidTile(coop));
		mover.canMoveToCoop = true;
		Assert.True(mover.ValidTile(coop));
		GameObject prop = new GameObject("Prop");
		prop.transform.SetParentLocal(road.transform);
		new GameObject("Hen").transform.SetParentLocal(prop.transform);
		Assert.False(mover.ValidTile(road));
		Play.Wait(0.3f);
		// Right after Turn the coop is refused, and within 0.1 s it is accepted again.
		coop.Turn();
		Assert.False(mover.ValidTile(coop));
		Play.Wait(0.1f);
		Assert.True(mover.ValidTile(coop));
	}

	[Fact]
	public void EntityActionsFireOnSpawnKillAndDestroy()
	{
		Play.BootTo("Menu", 1);
		GameObject feathers = Engine.Prefab(() => new GameObject("Feathers"));
		GameObject hen = Engine.Prefab(() =>
		{
			GameObject g = new GameObject("Hen");
			g.AddComponent<EntityBase>();
			// Left unset, an action fires on spawn; the other three are set to kill, destroy and
			// movement.
			EntityActionSpawnAudio hello = g.AddComponent<EntityActionSpawnAudio>();
			hello.clip = new AudioClip("hen spawned", 5);
			EntityActionSpawnPrefab kill = g.AddComponent<EntityActionSpawnPrefab>();
			kill.actionType = EntityActionBase.ActionType.OnKill;
			kill.prefab = feathers;
			EntityActionSpawnAudio bye = g.AddComponent<EntityActionSpawnAudio>();
			bye.actionType = EntityActionBase.ActionType.OnDestroy;
			bye.clip = new AudioClip("hen gone", 5);
			EntityActionSpawnAudio step = g.AddComponent<EntityActionSpawnAudio>();
			step.actionType = EntityActionBase.ActionType.OnMovement;
			step.clip = new AudioClip("hen stepped", 5);
			return g;
		});
		EntitySpawnManager spawner = new GameObject("Hen").AddComponent<EntitySpawnManager>();
		spawner.entityPrefab = hen;
		spawner.spawnerConfigType = "Hen";
		GameObject a = spawner.SpawnObject(), b = spawner.SpawnObject();
		// Moving a off the origin shows that the feathers appear where a was killed.
		a.transform.position = new Vector3(2, 0, 0);
		Engine.Frame();
		Assert.Equal(2, Count("hen spawned"));
		// Only a fires its kill action, but both fire on destroy, giving one feathers clone and
		// two "hen gone" sounds. Nothing moved, so no step sound plays.
		a.SendMessage("Kill");
		b.SendMessage("Destroy");
		Engine.Frame();
		Assert.True(a == null && b == null);
		Assert.Empty(spawner.entities);
		Assert.Equal(1, Count("Feathers(Clone)"));
		Assert.Equal(2, GameObject.Find("Feathers(Clone)").transform.position.x);
		Assert.Equal(2, Count("hen gone"));
		Assert.Equal(0, Count("hen stepped"));
		Assert.Equal(2, Count("hen spawned"));
	}

	[Fact]
	public void NullTesterPrintsDrawsAndGameKitCallbackShowsTime()
	{
		Play.BootTo("Menu", 1);
		StringWriter log = new StringWriter();
		TextWriter was = Console.Out;
		Console.SetOut(log);
		// The console is restored in finally, even if adding the tester throws.
		try { new GameObject("Tester").AddComponent<NullTester>(); }
		finally { Console.SetOut(was); }
		string[] lines = log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(1000, lines.Length);
		// Each of the 1000 lines has a number of up to three digits and a value from 0 to 8.
		Assert.All(lines, l => Assert.Matches(@"^MS:\d{1,3} RND:[0-8]\r?$", l));

		GUIText status = new GameObject("Status").AddComponent<GUIText>();
		new GameObject("Kit").AddComponent<GCTestObject>().statusText = status;
		// The receiveTime message copies its text into the status label.
		GameObject.Find("GCTestObject").SendMessage("receiveTime", "12:34");
		Assert.Equal("12:34", status.text);
	}
}
