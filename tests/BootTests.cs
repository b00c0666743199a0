using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLoadsTheListsAndOpensTheMenu()
	{
		Play.Boot();
		Assert.Equal("Loader", Application.loadedLevelName);
		Play.Wait(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(ApplicationManager.singleton.modeList.modes.Count >= 2);
		Assert.Equal("a1", ApplicationManager.singleton.currentLevel.Name);
		Assert.Equal("1.0.0", ApplicationManager.GetVersion());
	}
}
