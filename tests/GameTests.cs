/*
 * Plays the Game scene of the Arcade levels a2 and a3, or a level given as XML, through taps,
 * drags and frame steps. It checks tile turns and slides, combo scoring, the objective and coop
 * ending, pause and resume, the entity describer, time-outs and the scores kept between plays. Lay
 * rebuilds the board as one known row so the chicken can be driven over chosen tiles, and Turned
 * measures whether a tile made a quarter turn. Grid locations, waypoint paths and trigger configs
 * are also checked directly, without input.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>Opens the level of Arcade: the ready title is up.</summary>
	static void PlayLevel(string level)
	{
		// The game opens paused behind the ready title, which clears after about 3 seconds, so
		// tests wait before input counts.
		Play.Level(level);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	static TileManager Board { get { return TileManager.singleton; } }

	/// <summary>Clears the board for a row y = 0 of the given tile prefabs (pattern values) and moves
	/// the chicken onto cell (x, 0), through the calls the spawner and the slides use.</summary>
	static Tile[] Lay(int chickenX, params int[] row)
	{
		// Tiles are made from prefabs first. The chicken is set on one of them and her path and
		// combo tiles are dropped, then every cell is emptied and the row is placed from x = 0.
		// For example, Lay(1, 1, 0, 0, 1) fills x 0 to 3 of row 0 with the chicken on x 1.
		Tile[] placed = new Tile[row.Length];
		for (int x = 0; x < row.Length; x++)
			placed[x] = ((GameObject)UnityEngine.Object.Instantiate(TileSpawner.singleton.tilePrefabs[row[x]].gameObject)).GetComponent<Tile>();
		GameObject chicken = GameObject.Find("Chicken");
		chicken.SendMessage("SetCurrentTile", placed[chickenX]);
		chicken.GetComponent<MovementChicken>().path = null;
		chicken.SendMessage("ClearComboTiles");
		foreach (GridLocation l in Board.gridLocationGrid) Board.DestroyTileAtLocation(l);
		for (int x = 0; x < row.Length; x++) Board.AddTileToLocation(placed[x], Board.gridLocationGrid[x, 0]);
		return placed;
	}

	/// <summary>
	/// Angle between where the tile would face after one quarter turn about y from before and where
	/// it faces now. Under 1 degree means one 90-degree turn, e.g. facing +z before and +x now
	/// gives 0.
	/// </summary>
	static float Turned(Quaternion before, Tile t) { return Vector3.Angle(before * Quaternion.Euler(0, 90, 0) * Vector3.forward, t.transform.forward); }

	[Fact]
	public void TapTurnsATileAndDragOrFlickSlidesItIntoTheEmptyCell()
	{
		PlayLevel("a2");
		Play.Wait(3);
		// After the ready title the board holds 15 tiles. The test uses the empty cell and its
		// left neighbour, or its right neighbour when the gap is at x = 0.
		Assert.Equal(15, Board.tiles.Count);
		GridLocation gap = (GridLocation)Board.EmptyLocationList()[0];
		GridLocation from = new GridLocation(gap.x > 0 ? gap.x - 1 : gap.x + 1, gap.y);
		Tile tile = Board.TileAtLocation(from);
		Quaternion before = tile.transform.rotation;

		Host.TapCell(from.x, from.y);
		Play.Wait(0.2f);
		Assert.True(Turned(before, tile) < 1);

		Host.Drag(from.x, from.y, gap.x, gap.y);
		Play.Wait(0.2f);
		// The drag moves the tile into the gap, frees its old cell and keeps its rotation.
		Assert.Same(tile, Board.TileAtLocation(gap));
		Assert.Null(Board.TileAtLocation(from));
		Assert.Equal(gap.ToVector3(), tile.transform.position);
		Assert.True(Turned(before, tile) < 1);

		// A short flick inside the tile's cell slides it one cell the flick's way, back again.
		Vector3 at = Camera.mainCamera.WorldToScreenPoint(gap.ToVector3());
		// The 30-pixel offset points from the gap toward the tile's old cell, e.g. a gap at x = 2
		// and from at x = 1 gives -30.
		Host.Gesture(at, at + new Vector3((from.x - gap.x) * 30, 0, 0));
		Play.Wait(0.2f);
		Assert.Same(tile, Board.TileAtLocation(from));
		Assert.Equal(from.ToVector3(), tile.transform.position);

		// The tile last touched going (as a combo takes it) does not swallow the next tap.
		Board.DestroyTileAtLocation(from);
		Engine.Frame();
		// The destroyed tile is gone after the frame, so Tiles()[0] is one of those still on the
		// board.
		Tile other = (Tile)Board.Tiles()[0];
		before = other.transform.rotation;
		Host.TapCell(other.gridLocation.x, other.gridLocation.y);
		Play.Wait(0.2f);
		Assert.True(Turned(before, other) < 1);
	}

	[Fact]
	public void ChickenWalkingTwoRedTilesIntoBluePaysTheComboAndRemovesThem()
	{
		PlayLevel("a2");
		// Straight roads: blue, red (the chicken), red, blue. Either way she goes, the reds pay once
		// she steps off them onto blue.
		Tile[] row = Lay(1, 1, 0, 0, 1);
		// Steps up to 800 frames until the first score, then expects 50 per red tile: 2 * 50 =
		// 100.
		for (int i = 0; i < 800 && ScoreManager.GetScore() == 0; i++) Engine.Frame();
		Assert.Equal(2 * 50, ScoreManager.GetScore());
		Assert.True(Play.Active("Footprint(Clone)"));
		Assert.Equal("1 / 2", Play.Text("Objective"));
		// The popup shows the combo's total and the objective reads 1 of 2.
		Assert.Equal("100", Play.Text("PowerUpText(Clone)"));
		Play.Wait(0.5f);
		// Half a second after paying, the paid red tiles are gone while the blues stay.
		Assert.True(row[1] == null && row[2] == null);
		Assert.True(row[0] != null && row[3] != null);
		Play.Wait(2);
		Assert.Equal("100", Play.Text("Score"));
	}

	[Fact]
	public void ObjectiveBringsTheCoopAndWalkingInCompletesTheLevelThenNextOpensTheNextLevel()
	{
		PlayLevel("a2");
		Assert.False(ApplicationManager.singleton.LevelUnlocked("a3"));
		// Leaves one red tile with the chicken on it at (0, 0). After half a second the empty cell
		// found is swapped into (1, 0), next to her.
		Lay(0, 0);
		Play.Wait(0.5f);
		GridLocation gap = (GridLocation)Board.EmptyLocationList()[0];
		Board.SwapTiles(gap, Board.gridLocationGrid[1, 0]);
		// Adding 2 reaches the objective of 2: the spawner stops allowing spawns, and on the next
		// frame the coop fills (1, 0) with the tile count back at 15.
		ObjectiveManager.Add(2);
		Assert.False(TileSpawner.singleton.allowMoreSpawns);
		Engine.Frame();
		Assert.Equal(Tile.Type.Coop, Board.TileAtLocation(Board.gridLocationGrid[1, 0]).type);
		Assert.Equal(15, Board.Tiles().Count);

		// Up to 1000 frames for her to walk into the coop and the complete panel to appear.
		for (int i = 0; i < 1000 && !Play.Active("LevelComplete(Clone)"); i++) Engine.Frame();
		Assert.NotNull(GameObject.Find("CoopFollowIn").GetComponent<CoopEnding>());
		Assert.Equal(1, GoalManager.Current());
		Play.Wait(3);
		Assert.True(PauseMonitor.IsPaused());
		int score = ScoreManager.GetScore();
		Assert.True(score > 0);
		// n0 formats with group separators and no decimals, so 1234 shows as 1,234 in an en-US
		// culture.
		Assert.Equal(string.Format("{0:n0}", score), Play.Text("LevelScoreText"));
		Assert.Equal(score, ApplicationManager.singleton.ScoreFromLevel("a2"));
		int stars = ApplicationManager.singleton.StarsFromLevel("a2");
		Assert.Equal(ApplicationManager.singleton.CurrentStars(), stars);
		// Egg i is lit exactly when i is at most the stars earned, e.g. 2 stars light Egg1 and
		// Egg2.
		for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, Host.Find("Egg" + i).guiTexture.enabled);
		Assert.True(ApplicationManager.singleton.LevelUnlocked("a3"));
		Assert.Equal(1f, GameObject.Find("CoopDarkness").transform.localScale.x);

		Host.Tap("NextButton");
		Play.Wait(4);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("a3", ApplicationManager.singleton.CurrentLevelName());
		Assert.Equal("Take Your Time", Play.Text("GameStartTitle"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ReadyTitleHoldsThePauseThenThePauseButtonPausesAndResumeGoesOn()
	{
		PlayLevel("a2");
		// The game stays paused during the ready title. After 3 seconds the title is gone and the
		// music plays at full volume.
		Assert.True(PauseMonitor.IsPaused());
		Assert.Equal("First Steps", Play.Text("GameStartTitle"));
		Play.Wait(3);
		Assert.False(Play.Active("GameStartTitle"));
		Assert.False(PauseMonitor.IsPaused());
		Assert.Equal(1f, MusicManager.singleton.audio.volume);
		Assert.True(MusicManager.singleton.audio.isPlaying);

		Host.Tap("PauseButton");
		Assert.True(PauseMonitor.IsPaused());
		Assert.Equal("Level 2", Play.Text("PauseLevelText"));
		// Pausing drops the music to 0.3 and freezes the clock text across 2 seconds of waiting.
		// Resuming restores volume 1 and the clock moves again.
		Assert.Equal(0.3f, MusicManager.singleton.audio.volume);
		string clock = Play.Text("Time");
		Play.Wait(2);
		Assert.Equal(clock, Play.Text("Time"));

		Host.Tap("ResumeButton");
		Assert.False(PauseMonitor.IsPaused());
		Assert.False(Play.Active("PauseMenu(Clone)"));
		Assert.Equal(1f, MusicManager.singleton.audio.volume);
		Play.Wait(2);
		Assert.NotEqual(clock, Play.Text("Time"));
	}

	[Fact]
	public void FirstChickenOfA3IsDescribedOverAPausedGameAndDoneFliesBackAndResumes()
	{
		PlayLevel("a3");
		Vector3 home = Camera.mainCamera.transform.position;
		// Four seconds in, the describer board for the chicken has paused the game and brought the
		// camera within 15 units of her.
		Play.Wait(4);
		Assert.True(PauseMonitor.IsPaused());
		Assert.Equal("Chicken", Play.Text("DescriberTitle"));
		Assert.StartsWith("This is your chicken.", Play.Text("DescriberText"));
		Vector3 chicken = GameObject.Find("Chicken").transform.position;
		Assert.True(Vector3.Distance(Camera.mainCamera.transform.position, chicken) < 15);

		Host.Tap("DoneButton");
		// Done dismisses the board, and after 1.5 seconds the camera is back where it started and
		// play resumes.
		Play.Wait(1.5f);
		Assert.False(Play.Active("EntityDescriberBoard(Clone)"));
		Assert.Equal(home, Camera.mainCamera.transform.position);
		Assert.False(PauseMonitor.IsPaused());
		// a3 has a negative time: the clock counts up.
		int clock = TimeManager.Current();
		Play.Wait(2);
		// Two seconds of play add exactly 2 to Current, e.g. 5 becomes 7.
		Assert.Equal(clock + 2, TimeManager.Current());
	}

	/// <summary>
	/// A 3 by 3 level named a2 but titled Quick, with 2 seconds on the clock, so it times out soon
	/// after its ready title. Its 8 tiles leave one cell empty.
	/// </summary>
	const string QuickLevel = "<level><Name>a2</Name><Title>Quick</Title><Grid><Width>3</Width><Height>3</Height></Grid>" +
		"<TileCombo>2</TileCombo><Objective>2</Objective><Time>2</Time><GoalRequired>1</GoalRequired><Spawners>" +
		"<Spawner><Type>Tile</Type><CountAtStart>8</CountAtStart><MinSameTime>8</MinSameTime><MaxSameTime>8</MaxSameTime><MaxForLevel>99</MaxForLevel></Spawner>" +
		"<Spawner><Type>Chicken</Type><CountAtStart>1</CountAtStart><MaxSameTime>1</MaxSameTime><MaxForLevel>1</MaxForLevel></Spawner></Spawners></level>";

	[Fact]
	public void LevelFromXmlTimesOutToTheFailedPanelThenRetryAndLevelSelect()
	{
		Play.BootTo("Menu", 8);
		ApplicationManager.singleton.LoadModeConfig("Arcade");
		ApplicationManager.singleton.LoadLevelXml(QuickLevel);
		// Four seconds cover the load and the start of the ready title, and five more let the 2
		// seconds run out.
		Play.Wait(4);
		Assert.Equal("Quick", Play.Text("GameStartTitle"));
		Assert.Equal(3f, Board.gridSize.x);
		Play.Wait(5);
		Assert.Equal("0:00", Play.Text("Time"));
		Assert.Equal(Color.red, Host.Find("Time").guiText.material.color);
		Assert.Null(GameObject.Find("Chicken"));
		Assert.Equal("Level Failed", Play.Text("LevelFailedTitle"));
		Assert.False(Play.Active("LevelComplete(Clone)"));
		// a3 has no recorded score after this failed run and reads back as -1.
		Assert.Equal(-1, ApplicationManager.singleton.ScoreFromLevel("a3"));

		// Retry replays the same XML level, as its Quick title shows, not the a2 level's First
		// Steps.
		Host.Tap("RetryButton");
		Play.Wait(4);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Quick", Play.Text("GameStartTitle"));
		Play.Wait(3);
		Host.Tap("PauseButton");
		// Level select from the pause menu returns to Menu with the Levels screen recorded as last
		// shown.
		Host.Tap("LevelSelectButton");
		Play.Wait(4);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Levels", ApplicationManager.singleton.lastMenuDisplayed);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SlidePushesTheRowOnlyTowardsAGapAndGridLocationRules()
	{
		PlayLevel("a2");
		// Lays patterns 0, 1 and 2 at x 0 to 2 with (3, 0) left empty, stops spawns so that gap
		// stays, and puts pattern 3 at (0, 1) above the row.
		Lay(0, 0, 1, 2);
		TileSpawner.StopSpawningTiles();
		Board.AddTileToLocation(((GameObject)UnityEngine.Object.Instantiate(TileSpawner.singleton.tilePrefabs[3].gameObject)).GetComponent<Tile>(), Board.gridLocationGrid[0, 1]);
		Play.Wait(0.5f);
		Tile[] row = { Board.tileGrid[0, 0], Board.tileGrid[1, 0], Board.tileGrid[2, 0] };
		// Towards the edge with no gap: nothing moves.
		TileControl.SlideTile(Board.gridLocationGrid[0, 1], Board.gridLocationGrid[0, 0]);
		// Along the row: the three tiles shift one cell into the gap at (3, 0).
		TileControl.SlideTile(Board.gridLocationGrid[0, 0], Board.gridLocationGrid[1, 0]);
		Play.Wait(0.2f);
		Assert.Null(Board.tileGrid[0, 0]);
		for (int x = 0; x < 3; x++) Assert.Same(row[x], Board.tileGrid[x + 1, 0]);
		// Cells are 8 units apart here, so the last tile, now at x = 3, sits at 3 * 8 = 24.
		Assert.Equal(new Vector3(24, 0, 0), row[2].transform.position);
		// The tile at (0, 1) was not moved by the first slide.
		Assert.NotNull(Board.tileGrid[0, 1]);

		GridLocation o = new GridLocation(1, 1);
		// IsLinear holds for a shared row or column. IsNear holds only for the four direct
		// neighbours, so diagonal (2, 2) and two-away (3, 1) fail.
		Assert.True(GridLocation.IsLinear(o, new GridLocation(1, 3)));
		Assert.False(GridLocation.IsLinear(o, new GridLocation(2, 2)));
		Assert.True(GridLocation.IsNear(o, new GridLocation(0, 1)));
		Assert.False(GridLocation.IsNear(o, new GridLocation(2, 2)));
		Assert.False(GridLocation.IsNear(o, new GridLocation(3, 1)));
		// AddNormal steps one cell along the vector's larger axis, e.g. (-1, 0.2) goes left to (0,
		// 1). With equal parts, as in (1, 1), it gives the same location.
		Assert.True(o.AddNormal(new Vector3(-1, 0.2f, 0)).Equals(new GridLocation(0, 1)));
		Assert.True(o.AddNormal(Vector3.up).Equals(new GridLocation(1, 2)));
		Assert.True(o.AddNormal(Vector3.down).Equals(new GridLocation(1, 0)));
		Assert.True(o.AddNormal(Vector3.right).Equals(new GridLocation(2, 1)));
		Assert.True(o.AddNormal(new Vector3(1, 1, 0)).Equals(o));
	}

	[Fact]
	public void WaypointPathReversalLeavesTheOriginalAndWalksBack()
	{
		WaypointPath path = new WaypointPath();
		path.AddPoint(new Vector3(-4, 0, 0));
		path.AddPoint(Vector3.zero);
		path.AddPoint(new Vector3(4, 0, 0));
		path.currentIndex = 1;
		// Start and End give the current leg: the original's leg 0 to 4 becomes the copy's 4 to 0,
		// while the original still starts at 0. CanMoveNext advances to the next leg and is false
		// at the last one.
		WaypointPath back = path.ReversedCopy();
		Assert.Equal(new Vector3(4, 0, 0), back.Start());
		Assert.Equal(Vector3.zero, back.End());
		Assert.Equal(Vector3.zero, path.Start());
		Assert.True(back.CanMoveNext());
		Assert.Equal(new Vector3(-4, 0, 0), back.End());
		Assert.False(back.CanMoveNext());
		// Turned at a point on the leg from 0 to 4: the copy walks from there back to 0.
		WaypointPath turned = path.ReversedCopyAtLocation(new Vector3(1, 0, 0));
		Assert.Equal(new Vector3(1, 0, 0), turned.Start());
		Assert.Equal(Vector3.zero, turned.End());
		// Reverse works in place and resets the index to 0, so Start becomes 4.
		path.Reverse();
		Assert.Equal(0, path.currentIndex);
		Assert.Equal(new Vector3(4, 0, 0), path.Start());
	}

	[Fact]
	public void TriggerMultipliersAndLevelEndScoringKeepTheBestScoreAndStarsApart()
	{
		PlayLevel("a2");
		TriggerConfig combo = new TriggerConfig { Score = 10, ScoreMultiplier = 5, Objective = 1, ObjectiveMultiplier = 1, Time = 2, TimeMultiplier = 1 };
		float clock = TimeManager.singleton.starting;
		// With count 3 and factor 2: score 10 + 3 * 5 * 2 = 40, objective 1 + 3 * 1 = 4, and 2 + 3
		// * 1 = 5 added to the clock.
		combo.DoTrigger(3, 2, Vector3.zero);
		Assert.Equal(10 + 3 * 5 * 2, ScoreManager.GetScore());
		Assert.Equal(1 + 3, ObjectiveManager.Current());
		Assert.Equal(clock + 2 + 3, TimeManager.singleton.starting);
		Assert.True(Play.Active("PowerUpText(Clone)"));
		// Without the second factor it counts as 1: 10 + 3 * 5 = 25 more, 65 in all.
		combo.DoTrigger(3, Vector3.zero);
		Assert.Equal(40 + 10 + 15, ScoreManager.GetScore());

		ApplicationManager app = ApplicationManager.singleton;
		app.SetLevelScore("a2", 900);
		app.SetLevelStars("a2", 0);
		// Tops the run up to 450 before scoring the level end.
		ScoreManager.AddScore(450 - 65);
		app.DoLevelEndScoring();
		// The stored best of 900 stays, but stars rise from 0 to the 2 this run earns.
		Assert.Equal(900, app.ScoreFromLevel("a2"));
		Assert.Equal(2, app.StarsFromLevel("a2"));
		app.SetLevelScore("a2", 100);
		app.SetLevelStars("a2", 3);
		app.DoLevelEndScoring();
		// A stored 100 is replaced by 450 while the 3 stars stay, so score and stars each keep
		// their own best.
		Assert.Equal(450, app.ScoreFromLevel("a2"));
		Assert.Equal(3, app.StarsFromLevel("a2"));
	}
}
