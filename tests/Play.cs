using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, with saved prefs in a fresh file of the test's own.</summary>
static class Play
{
	public static void Boot()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Host.Boot();
	}

	/// <summary>Boots and runs until the named scene is built and its loading screen is gone.</summary>
	public static void BootTo(string scene, float seconds)
	{
		Boot();
		Engine.Run(seconds);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>Boots to the menu past its intro (buttons on), with a fixed seed, opens the level of
	/// Arcade and waits out its loading screen.</summary>
	public static void Level(string level)
	{
		Randomize.randomSeed = new System.Random(7);
		BootTo("Menu", 8);
		ApplicationManager.singleton.LoadModeConfig("Arcade");
		ApplicationManager.singleton.LoadLevelConfig(level);
		ApplicationManager.singleton.StartLevel();
		Engine.Run(4);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	public static string Text(string name) { return Host.Find(name).guiText.text; }

	public static bool Active(string name) { return GameObject.Find(name) != null; }
}
