/*
 * Drives the game from boot through the loader into the menu and on into a level, checking the
 * loaded scene, the mode and level lists, the version text and the loading tips.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Boot, the loading screen and its tips, LoaderCheck.</summary>
public class BootTests
{
	[Fact]
	public void BootOpensTheMenuAndALaterLoadShowsATipForAbout3Seconds()
	{
		Play.Boot();
		Assert.Equal("Loader", Application.loadedLevelName);
		Play.Wait(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(new ArrayList { "Arcade", "Challenge" }, ApplicationManager.singleton.modeList.NameList());
		Assert.NotNull(ApplicationManager.singleton.levelList.FindByName("a12"));
		Assert.Equal("1.0.0", Play.Text("VersionText"));
		Assert.False(Play.Active("LoadingText"));
		Play.Wait(7);
		Host.Click(new Vector3(512, 384, 0));
		Host.Tap("LevelButton1");
		// After the tap, the menu is still loaded 3.3 seconds later, with a tip from tipArray on
		// the loading text. Tutorial 1 is in 0.3 seconds after that, so the tip shows for roughly
		// 3.3 to 3.6 seconds.
		Play.Wait(3.3f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains(Play.Text("LoadingText"), Host.Find("LoadingText").GetComponent<RandomTip>().tipArray.Cast<string>());
		Play.Wait(0.3f);
		Assert.Equal("Tutorial 1", Application.loadedLevelName);
		Assert.False(Play.Active("LoadingText"));
	}

	[Fact]
	public void StartingTheMenuFirstGoesBackToTheLoader()
	{
		Engine.Reset();
		// With the singleton cleared, the menu starts as if the game had never booted: the first
		// frame still shows Menu and the second has gone back to Loader.
		ApplicationManager.singleton = null;
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel("Menu");
		Engine.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("Loader", Application.loadedLevelName);
		Play.Wait(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TipsComeEachOncePerCycleThenRepeat()
	{
		Play.Boot();
		RandomTip tips = Host.Find("LoadingText").GetComponent<RandomTip>();
		// Two full cycles: with n tips, the first n calls must be a permutation of tipArray and
		// the next n must repeat them in the same order, e.g. B, A, C then B, A, C.
		string[] shown = new string[2 * tips.tipArray.Count];
		for (int i = 0; i < shown.Length; i++)
		{
			tips.ShowRandomTip();
			shown[i] = tips.guiText.text;
		}
		int n = tips.tipArray.Count;
		Assert.Equal(tips.tipArray.Cast<string>().OrderBy(s => s), shown.Take(n).OrderBy(s => s));
		Assert.Equal(shown.Take(n), shown.Skip(n));
	}
}
