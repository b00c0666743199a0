using System;
using UnityEngine;
using Xunit;

/// <summary>Enemies, pickups and power-ups in the Game scene, on a row of straight red tiles laid with
/// the game's own calls; the level's spawners give the collision and spawn config.</summary>
public class EntityTests
{
	const string Head = "<level><Name>a2</Name><Title>Test</Title><Grid><Width>4</Width><Height>4</Height></Grid>" +
		"<TileCombo>9</TileCombo><Objective>9</Objective><Time>100</Time><GoalRequired>1</GoalRequired><Spawners>" +
		"<Spawner><Type>Tile</Type><CountAtStart>15</CountAtStart><MinSameTime>15</MinSameTime><MaxSameTime>15</MaxSameTime><MaxForLevel>99</MaxForLevel></Spawner>" +
		"<Spawner><Type>Chicken</Type><CountAtStart>1</CountAtStart><MaxSameTime>1</MaxSameTime><MaxForLevel>1</MaxForLevel><Boost>3</Boost></Spawner>" +
		"<Spawner><Type>Fox</Type><Dizzy>3</Dizzy><OnKill><Score>200</Score></OnKill></Spawner>" +
		"<Spawner><Type>Coin</Type><Collision><Time>5</Time></Collision><OnKill><Score>100</Score></OnKill></Spawner>";

	/// <summary>Plays the test level, past its ready title, with a straight red row y = 0 and the
	/// chicken on its first tile; no more tiles spawn.</summary>
	static Tile[] PlayRow(string spawners)
	{
		Randomize.randomSeed = new System.Random(7);
		Play.BootTo("Menu", 8);
		ApplicationManager.singleton.LoadModeConfig("Arcade");
		ApplicationManager.singleton.LoadLevelXml(Head + spawners + "</Spawners></level>");
		Play.Wait(7);
		Assert.False(PauseMonitor.IsPaused());
		TileSpawner.StopSpawningTiles();
		TileManager board = TileManager.singleton;
		Tile[] row = new Tile[4];
		for (int x = 0; x < 4; x++) row[x] = ((GameObject)UnityEngine.Object.Instantiate(TileSpawner.singleton.tilePrefabs[0].gameObject)).GetComponent<Tile>();
		Chicken.SendMessage("SetCurrentTile", row[0]);
		Chicken.GetComponent<MovementChicken>().path = null;
		Chicken.SendMessage("ClearComboTiles");
		foreach (GridLocation l in board.gridLocationGrid) board.DestroyTileAtLocation(l);
		for (int x = 0; x < 4; x++) board.AddTileToLocation(row[x], board.gridLocationGrid[x, 0]);
		return row;
	}

	static GameObject Chicken { get { return GameObject.Find("Chicken"); } }
	static EntitySpawnManager Spawner(string type) { return GameObject.Find(type + "Spawner").GetComponent<EntitySpawnManager>(); }

	/// <summary>Spawns one from the type's spawner onto the tile, with the calls TileSpawner uses.</summary>
	static GameObject Put(string type, Tile t)
	{
		GameObject e = Spawner(type).SpawnObject();
		e.transform.parent = t.transform;
		e.transform.position = t.transform.position;
		e.SendMessage("SetCurrentTile", t, SendMessageOptions.DontRequireReceiver);
		e.SendMessage("SetOnTile", t, SendMessageOptions.DontRequireReceiver);
		return e;
	}

	static void Until(Func<bool> done) { for (int i = 0; i < 1500 && !done(); i++) Engine.Frame(); Assert.True(done()); }

	[Fact]
	public void PickupsPayWhenWalkedOverAndTheEggHatchesAChick()
	{
		Tile[] row = PlayRow("<Spawner><Type>Clock</Type><Collision><Time>10</Time></Collision></Spawner>" +
			"<Spawner><Type>Egg</Type><SubDelay><Min>1</Min><Max>1</Max></SubDelay></Spawner>" +
			"<Spawner><Type>Chick</Type><Collision><Objective>1</Objective></Collision><OnKill><Score>150</Score></OnKill></Spawner>");
		GameObject coin = Put("Coin", row[1]), clock = Put("Clock", row[2]), egg = Put("Egg", row[3]);
		float time = TimeManager.singleton.starting;
		Play.Wait(1.2f);
		Assert.True(egg == null && Play.Active("EggShell(Clone)") && Play.Active("HatchPuff(Clone)"));
		GameObject chick = GameObject.Find("Chick");
		Assert.Same(row[3].transform, chick.transform.parent);
		Assert.Empty(Spawner("Egg").entities);

		Until(() => coin == null);
		Assert.Equal(100, ScoreManager.GetScore());
		Assert.True(Play.Active("Sparkle(Clone)"));
		Assert.Empty(Spawner("Coin").entities);
		Until(() => clock == null);
		Assert.Equal(time + 15, TimeManager.singleton.starting);
		Until(() => chick == null);
		Assert.Equal(250, ScoreManager.GetScore());
		Assert.Equal(1, ObjectiveManager.Current());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AFoxOnHerTileKillsTheChickenAndTheLevelFails()
	{
		Tile[] row = PlayRow(string.Empty);
		GameObject fox = Put("Fox", row[0]);
		Engine.Frame();
		Engine.Frame();
		Assert.Null(Chicken);
		Assert.True(Play.Active("Feathers(Clone)") && Play.Active("chicken squawk"));
		Assert.NotNull(fox);
		Play.Wait(1);
		Assert.Equal("Level Failed", Play.Text("LevelFailedTitle"));
	}

	[Fact]
	public void TractorLeavesBoxesThatBlockHerAndFlyOffOnTurnsThenTheUfoMovesACoin()
	{
		Tile[] row = PlayRow("<Spawner><Type>Boxes</Type></Spawner>" +
			"<Spawner><Type>Tractor</Type><MaxSameTime>1</MaxSameTime><MaxForLevel>1</MaxForLevel><OnObjective>1</OnObjective><Speed>10</Speed></Spawner>" +
			"<Spawner><Type>UFO</Type><MaxSameTime>1</MaxSameTime><MaxForLevel>1</MaxForLevel><OnObjective>2</OnObjective></Spawner>");
		ObjectiveManager.Add(1);
		Until(() => Play.Active("Boxes"));
		GameObject boxes = GameObject.Find("Boxes");
		Tile tile = boxes.GetComponent<EntityBase>().currentTile;
		Assert.Equal(tile.transform.position, boxes.transform.position);
		Assert.NotSame(tile, Chicken.GetComponent<MovementChicken>().tile);
		Assert.Equal(2, Spawner("Tractor").AliveCount());
		Until(() => !Play.Active("Tractor"));

		// She turns back at the boxes: never past their centre, on whichever side she is.
		float side = Math.Sign(boxes.transform.position.x - Chicken.transform.position.x);
		for (int i = 0; i < 500; i++)
		{
			Engine.Frame();
			Assert.True(side * (boxes.transform.position.x - Chicken.transform.position.x) > 1);
		}
		// Each turn of their tile throws one box off; the last one takes the boxes away.
		for (int i = 3; i > 0; i--)
		{
			Assert.Equal(i, boxes.transform.childCount);
			Host.TapCell(tile.gridLocation.x, 0);
			Play.Wait(0.8f);
		}
		Assert.True(boxes == null && Play.Active("crates gone"));
		Assert.Empty(Spawner("Boxes").entities);

		// The UFO takes a coin off that tile (turned across her road) in its beam and sets it down on a free tile.
		GameObject coin = Put("Coin", tile);
		ObjectiveManager.Add(1);
		Until(() => !coin.active);
		Assert.Equal(40, coin.transform.position.y);
		Assert.True(coin.GetComponent<EntityBase>().currentTile == null);
		Until(() => coin.active);
		Tile to = coin.transform.parent.GetComponent<Tile>();
		Assert.Contains(to, row);
		Assert.NotSame(tile, to);
		Assert.Equal(to.transform.position, coin.transform.position);
		// Start sent again on setting it down registers its collider only once.
		Assert.Single(Array.FindAll(EntityCollisionManager.singleton.sources.ToArray(), c => c == (object)coin.GetComponent<EntityCollider>()));
		Until(() => !Play.Active("UFO"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WithNoBoxesPrefabTheTractorDropsNothingAndFliesOff()
	{
		PlayRow("<Spawner><Type>Boxes</Type></Spawner>" +
			"<Spawner><Type>Tractor</Type><MaxSameTime>1</MaxSameTime><MaxForLevel>1</MaxForLevel><OnObjective>1</OnObjective><Speed>10</Speed></Spawner>");
		Spawner("Boxes").entityPrefab = null;
		ObjectiveManager.Add(1);
		Until(() => Play.Active("Tractor"));
		Until(() => !Play.Active("Tractor"));
		Assert.Empty(Spawner("Boxes").entities);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ColliderRulesSpawnGatesAndTileRules()
	{
		Tile[] row = PlayRow("<Spawner><Type>Boxes</Type></Spawner><Spawner><Type>Clock</Type><Collision><Score>20</Score></Collision></Spawner>");
		int n = 0;
		// Far apart, so that only the calls below make them touch.
		Func<string, EntityCollider> make = type =>
		{
			GameObject e = Spawner(type).SpawnObject();
			e.transform.position = new Vector3(100 * ++n, 0, 50);
			return e.GetComponent<EntityCollider>();
		};
		EntityCollider hen = Chicken.GetComponent<EntityCollider>(), coin = make("Coin"), fox = make("Fox"), boxes = make("Boxes");
		Engine.Frame();
		// A pickup gives an ignored type nothing and the chicken its time once a contact; her kill pays its score.
		float time = TimeManager.singleton.starting;
		coin.CollidedWithSource(fox);
		Assert.Equal(time, TimeManager.singleton.starting);
		coin.CollidedWithSource(hen);
		coin.CollidedWithSource(hen);
		Assert.Equal(time + 5, TimeManager.singleton.starting);
		Assert.Equal(0, ScoreManager.GetScore());
		hen.CollidedWithSource(coin);
		Assert.Equal(100, ScoreManager.GetScore());
		// A collision score too is paid once a contact, whichever side reports it.
		EntityCollider clock = make("Clock");
		clock.CollidedWithSource(hen);
		hen.CollidedWithSource(clock);
		clock.CollidedWithSource(hen);
		Assert.Equal(120, ScoreManager.GetScore());
		// Boxes turn her back.
		Vector3 facing = hen.transform.forward;
		boxes.CollidedWithSource(hen);
		Assert.True(Vector3.Angle(facing, hen.transform.forward) > 179);
		Engine.Frame();
		Assert.True(coin == null && fox != null && boxes != null);
		// Super, she kills what would kill or deflect her; the coop takes her in all the same.
		hen.SendMessage("StartSuper", 8);
		fox.CollidedWithSource(hen);
		boxes.CollidedWithSource(hen);
		Engine.Frame();
		Assert.True(fox == null && boxes == null && hen != null);
		Tile coop = ((GameObject)UnityEngine.Object.Instantiate(GameObject.Find("CoopSpawner").GetComponent<CoopSpawner>().coopPrefab.gameObject)).GetComponent<Tile>();
		coop.GetComponent<EntityCollider>().CollidedWithSource(hen);
		Engine.Frame();
		Assert.True(hen == null);

		// Spawn gates: below CountAtStart none apply; then objective, every OnTile-th call and the delay.
		EntitySpawnManager gate = new GameObject("Gate").AddComponent<EntitySpawnManager>(), sub = Spawner("Boxes");
		gate.iMaxSameTime = 2;
		gate.iMaxForLevel = 9;
		gate.iCountAtStart = 1;
		gate.iOnObjective = 1;
		gate.iOnTile = 2;
		gate.vDelayMinMax = new Vector2(1, 1);
		Assert.True(gate.CanSpawnObject());
		gate.Add(new GameObject("One"));
		Assert.False(gate.CanSpawnObject());
		ObjectiveManager.Add(1);
		Assert.False(gate.CanSpawnObject());
		Assert.False(gate.CanSpawnObject());
		Play.Wait(1.1f);
		Assert.False(gate.CanSpawnObject());
		Assert.True(gate.CanSpawnObject());
		// The sub-spawner's entities count toward MaxSameTime only with limitWithSubSpawner.
		gate.subSpawnManager = sub;
		sub.Add(new GameObject("Sub"));
		Assert.Equal(1, gate.AliveCount());
		gate.limitWithSubSpawner = true;
		Assert.True(gate.MaxAlive());
		Assert.False(gate.CanSpawnObject());
		gate.KillAll();
		gate.limitWithSubSpawner = false;
		Assert.False(gate.CanSpawnObject());

		// Tile rules: a fox enters a still road tile with none it avoids, and no coop.
		MovementFox hop = make("Fox").GetComponent<MovementFox>();
		Assert.False(hop.ValidTile(null));
		Assert.True(hop.ValidTile(row[1]));
		Assert.False(hop.ValidTile(coop));
		Put("Boxes", row[1]);
		Assert.False(hop.ValidTile(row[1]));
		row[2].Turn();
		Assert.False(hop.ValidTile(row[2]));
		Play.Wait(0.1f);
		Assert.True(hop.ValidTile(row[2]));
	}

	[Fact]
	public void WormMakesHerSuperToKillAFoxBoostSpeedsHerAndQuickTurnsMakeAFoxDizzy()
	{
		Tile[] row = PlayRow("<Spawner><Type>Worm</Type><Collision><SuperSource>8</SuperSource></Collision></Spawner>");
		MovementChicken walk = Chicken.GetComponent<MovementChicken>();
		// Three quick taps on the fox's tile make it dizzy: it stays put; a fourth turns the road back.
		GameObject fox = Put("Fox", row[3]);
		for (int i = 0; i < 4; i++) Host.TapCell(3, 0);
		Assert.True(fox.GetComponent<MovementFox>().isDizzy && Play.Active("DizzyStars(Clone)"));
		Vector3 at = fox.transform.position;
		Play.Wait(2.5f);
		Assert.Equal(at, fox.transform.position);

		// A worm where she stands makes her super; then a fox there is killed, not her.
		GameObject worm = Put("Worm", walk.tile);
		worm.transform.position = Chicken.transform.position;
		Play.Wait(0.1f);
		Assert.True(worm == null && Chicken.GetComponent<EntityCollider>().IsSuper);
		Assert.Equal("super music", MusicManager.singleton.audio.clip.name);
		Assert.True(Play.Active("SuperGlow(Clone)"));
		fox.transform.position = Chicken.transform.position;
		Play.Wait(0.1f);
		Assert.True(fox == null && Play.Active("Poof(Clone)"));
		Assert.Equal(200, ScoreManager.GetScore());

		Host.Tap("BoostButton");
		Assert.Equal(3f, walk.Boost());
		Assert.True(Chicken.GetComponent<EntityBoosterBurst>().emitters[0].emit);
		Play.Wait(4.1f);
		Assert.Equal(0f, walk.Boost());
		Assert.False(Chicken.GetComponent<EntityBoosterBurst>().emitters[0].emit);
		Play.Wait(5);
		Assert.False(Chicken.GetComponent<EntityCollider>().IsSuper);
		Assert.False(Play.Active("SuperGlow(Clone)"));
		// Made dizzy, as EntityDizzy tells her, she stands still.
		Chicken.SendMessage("SetDizzy", true);
		at = Chicken.transform.position;
		Play.Wait(1);
		Assert.Equal(at, Chicken.transform.position);
		Assert.Empty(Engine.errors);
	}
}
