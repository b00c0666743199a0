/*
 * Drives the game as a player would, through Play and Host, and checks what the menu scene shows.
 * It covers the timed intro that keeps buttons off, the sound, music and credits buttons, the mode
 * carousel with its page dots, and the level grid built from saved prefs. Each test boots afresh,
 * so prefs start empty. Time passes only in simulated seconds given to Play.Wait.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the mode carousel and level select, and the rules they rest on.</summary>
public class MenuTests
{
	/// <summary>
	/// Screen point clicked to choose whichever mode the carousel currently shows.
	/// </summary>
	static readonly Vector3 Centre = new Vector3(512, 384, 0);

	/// <summary>
	/// Splits at the first slash only, so "LevelButton1/StarHolder/Star1" finds LevelButton1 and
	/// then its nested child path. It reports that child's own active flag, even when the child is
	/// hidden.
	/// </summary>
	static bool On(string path)
	{
		string[] p = path.Split('/', 2);
		return Host.Find(p[0]).transform.Find(p[1]).gameObject.active;
	}

	/// <summary>
	/// Reads the page dots left to right by x and strips their texture prefix, giving "on,off" when
	/// the first of two modes is shown.
	/// </summary>
	static string Dots()
	{
		return string.Join(",", Engine.ActiveObjects().Where(g => g.name == "PageDot(Clone)")
			.OrderBy(g => g.transform.position.x).Select(g => g.guiTexture.texture.name.Replace("page dot ", "")));
	}

	[Fact]
	public void IntroLocksButtonsThenTitleEffectsTogglesAndCreditsWork()
	{
		// Output is captured so the test can check that the Game Center sign-in line is absent
		// during the intro and present after it.
		TextWriter console = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		Play.BootTo("Menu", 0.8f);
		Assert.True(Play.Active("cluck"));
		// At 4.0 s of play, mode selection is still not up; 0.3 s later it is, but buttons stay
		// locked for about two seconds more.
		Play.Wait(3.2f);
		Assert.False(Play.Active("ModeSelection"));
		Play.Wait(0.3f);
		Assert.True(Play.Active("ModeSelection"));
		Assert.False(ImageButton.buttonsEnabled);
		Assert.DoesNotContain("Game Center", log.ToString());
		Play.Wait(2);
		Console.SetOut(console);
		Assert.True(ImageButton.buttonsEnabled);
		Assert.Contains("Game Center (not available) would sign in", log.ToString());
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(Kernal)));
		Assert.Equal(new Vector3(0.06f, 0.08f, 1f), Host.Find("Popcorn3").transform.localScale);
		Assert.StartsWith("menu background ", Host.Find("Background").guiTexture.texture.name);

		Host.Tap("SoundButton");
		Assert.True(Host.Find("click").audio.mute);
		Assert.True(Host.Find("Title").audio.mute);
		Host.Tap("MusicButton");
		Assert.True(Host.Find("Music").audio.mute);
		Host.Tap("SoundButton");
		Host.Tap("MusicButton");
		Assert.False(Host.Find("Music").audio.mute || Host.Find("Title").audio.mute);

		Host.Tap("CreditsButton");
		Assert.StartsWith("Design, code and art by the\n", Play.Text("CreditsText"));
		Assert.False(Play.Active("ModeSelection"));
		Host.Tap("CreditsBackButton");
		Play.Wait(0.1f);
		Assert.False(Play.Active("CreditsText"));
		Assert.True(Play.Active("ModeSelection"));
	}

	[Fact]
	public void SwipeAndArrowsTurnTheCarouselAndTheShownModeOpensLevelSelect()
	{
		Play.BootTo("Menu", 7);
		Assert.Equal(new[] { "Arcade", "Challenge" }, Engine.ActiveObjects().Where(g => g.name == "ButtonText").Select(g => g.guiText.text));
		Assert.Equal("on,off", Dots());
		Host.Swipe(-120);
		Play.Wait(1);
		Assert.Equal(-0.577f, Host.Find("Buttons").transform.position.x, 3);
		Assert.Equal("off,on", Dots());
		Host.Tap("PreviousModeButton");
		Play.Wait(1);
		Assert.Equal("on,off", Dots());
		Host.Tap("NextModeButton");
		Play.Wait(1);
		Host.Click(Centre);
		Assert.Equal("Challenge", ApplicationManager.singleton.currentMode.Name);
		Assert.False(Play.Active("ModeSelection"));
		Assert.Equal(3, Engine.ActiveObjects().Count(g => g.name == "LevelButtonImage"));
	}

	[Fact]
	public void SavedScoresShowEggsAndUnlockAndOnlyOpenLevelsStart()
	{
		Play.Boot();
		// Arcade level 1 is saved with 150 points and two stars, and level 2 with a score of 0,
		// which leaves it open. Level 3 has no entry and shows locked, with its stars hidden.
		PlayerPrefs.SetInt("a1Sc", 150);
		PlayerPrefs.SetInt("a1STa", 2);
		PlayerPrefs.SetInt("a2Sc", 0);
		Play.Wait(7);
		Host.Click(Centre);
		Assert.Equal("1", Host.Find("LevelButton1").transform.Find("LevelNumberText").guiText.text);
		Assert.Equal(new[] { true, true, false, false }, new[] { On("LevelButton1/StarHolder/Star1"),
			On("LevelButton1/StarHolder/Star2"), On("LevelButton1/StarHolder/Star3"), On("LevelButton1/LevelLock") });
		Assert.Equal("2", Host.Find("LevelButton2").transform.Find("LevelNumberText").guiText.text);
		Assert.False(On("LevelButton2/StarHolder/Star1") || On("LevelButton2/LevelLock"));
		Assert.True(On("LevelButton3/LevelLock"));
		Assert.False(On("LevelButton3/StarHolder"));
		Assert.False(Play.Active("BackButton"));

		Host.Tap("LevelButton3");
		Assert.False(ApplicationManager.isLoading);
		// Arcade's 12 levels at 10 per page leave two on the second page, which has no Next of its
		// own.
		Host.Tap("NextButton");
		Assert.Equal(2, Engine.ActiveObjects().Count(g => g.name == "LevelButtonImage"));
		Assert.False(Play.Active("NextButton"));
		Host.Tap("BackButton");
		Host.Tap("LevelButton2");
		Play.Wait(3.6f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("a2", ApplicationManager.singleton.currentLevel.Name);
	}

	[Fact]
	public void LevelNamesClampToTheEndOfTheMode()
	{
		ModeConfig arcade = ModeConfig.LoadMasterList().FindByName("Arcade");
		// LevelNames(start, count) stops at Arcade's last level, so a window from index 10 gives
		// two names and one from 12 gives none.
		Assert.Equal(10, arcade.LevelNames(0, 10).Count);
		Assert.Equal(new[] { "a11", "a12" }, arcade.LevelNames(10, 10).Cast<string>());
		Assert.Equal(new[] { "a12" }, arcade.LevelNames(11, 1).Cast<string>());
		Assert.Empty(arcade.LevelNames(12, 10));
	}

	[Fact]
	public void UnpauseableDelaysRunWhilePausedAndPauseableOnesWait()
	{
		Play.BootTo("Menu", 0.5f);
		// With time stopped, the intro still reaches mode selection, but the button unlock waits
		// until time runs again.
		Time.timeScale = 0;
		Play.Wait(7);
		Assert.True(Play.Active("ModeSelection"));
		Assert.False(ImageButton.buttonsEnabled);
		Time.timeScale = 1;
		Play.Wait(6);
		Assert.True(ImageButton.buttonsEnabled);
	}
}
