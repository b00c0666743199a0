/*
 * Plays the tutorial through its screens by tapping Next and by tapping and sliding tiles, then
 * checks the complete panel, the saved stars and the unlock this leaves in the menu. A second test
 * checks that asking for the level after a mode's last one opens the mode-complete scene, whose
 * button returns to mode selection.
 */
using UnityEngine;
using Xunit;

/// <summary>The tutorial and the mode-complete scene.</summary>
public class TutorialTests
{
	static string Title() { return Play.Text("Title"); }

	static void Next(string title)
	{
		Host.Tap("NextButton");
		Play.Wait(1.5f);
		Assert.Equal(title, Title());
	}

	/// <summary>
	/// World position, used to check that objects have reached their waypoints.
	/// </summary>
	static Vector3 At(string name) { return Host.Find(name).transform.position; }

	[Fact]
	public void TutorialTakesATapAndASlideOnItsTilesThenEndsOnTheCompletePanelWithLevel2Open()
	{
		// Arcade's a1 opens as the tutorial scene, with two objectives to reach.
		Play.Level("a1");
		Assert.Equal("Tutorial 1", Application.loadedLevelName);
		Assert.Equal("How To Play", Title());
		Assert.Equal("0 / 2", Play.Text("Objective"));
		Assert.False(Play.Active("Tile_Coop"));
		Next("The Chicken");
		Next("Rotating Tiles");
		// On this screen Next is hidden until the tile is turned, and a finger hint shows.
		Assert.False(Play.Active("NextButton"));
		Assert.True(Host.Find("Finger").guiTexture.enabled);

		// Only a tap on the tile counts: it turns, the chicken walks onto it and Next comes back.
		Host.Click(new Vector3(900, 384, 0));
		// A click away from the tile leaves the screen unchanged.
		Play.Wait(1);
		Assert.Equal("Rotating Tiles", Title());
		Host.Tap("FirstTile");
		Play.Wait(1.5f);
		Assert.Equal("Combos", Title());
		Assert.Equal(90, Host.Find("FirstTile").transform.eulerAngles.y, 1);
		Assert.Equal(At("Waypoint-ChickenMove1"), At("Chicken"));
		Assert.False(Host.Find("Finger").guiTexture.enabled);

		// Only a slide from the tile onto the gap counts; then the chicken makes the combo.
		Next("Sliding Tiles");
		// A slide the wrong way does not count; only the opposite slide moves the tile into the
		// gap.
		Host.Swipe(220);
		Play.Wait(1);
		Assert.Equal("Sliding Tiles", Title());
		Host.Swipe(-220);
		Play.Wait(2.5f);
		Assert.Equal("Great!", Title());
		Assert.Equal(At("Waypoint-TileSlide2"), At("SecondTile"));
		Assert.Equal(At("Waypoint-ChickenMove2"), At("Chicken"));
		Assert.Equal("2 / 2", Play.Text("Objective"));

		Next("Chicken Coop");
		Assert.True(Play.Active("Tile_Coop"));
		Next("Failed Combo");
		Assert.Equal(At("Waypoint-ChickenMove3"), At("Chicken"));
		Next("Home Stretch!");
		Host.Tap("NextButton");
		Play.Wait(5);
		Assert.False(Play.Active("Chicken") || Play.Active("EntityDescriberBoard"));
		Assert.Equal("Level Complete", Play.Text("LevelCompleteTitle"));
		// The run ends with 200 points and three stars saved for a1, which opens level 2 in the
		// menu.
		Assert.Equal("200", Play.Text("LevelScoreText"));
		Assert.Equal(3, ApplicationManager.singleton.StarsFromLevel("a1"));

		Host.Tap("MenuButton");
		Play.Wait(4);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("2", Host.Find("LevelButton2").transform.Find("LevelNumberText").guiText.text);
		Assert.False(Host.Find("LevelButton2").transform.Find("LevelLock").gameObject.active);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void NextAfterTheLastLevelOfAModeShowsModeCompleteAndItsButtonGoesToTheMainMenu()
	{
		Play.BootTo("Menu", 8);
		// c3 is the last of Challenge's three levels.
		ApplicationManager.singleton.LoadModeConfig("Challenge");
		ApplicationManager.singleton.LoadLevelConfig("c3");
		// What the complete panel's Next button sends.
		ApplicationManager.singleton.StartNextLevel();
		Play.Wait(0.1f);
		Assert.Equal("ModeComplete", Application.loadedLevelName);
		Assert.StartsWith("Mode complete", Play.Text("ModeCompleteText"));
		Host.Tap("MainMenuButton");
		Play.Wait(4);
		Assert.Equal("Menu", Application.loadedLevelName);
		// The return goes to mode selection, not to level select.
		Assert.True(Play.Active("ModeSelection"));
		Assert.False(Play.Active("LevelSelectTitle"));
		Assert.Empty(Engine.errors);
	}
}
