/*
 * Builds the ModeComplete scene: a LoaderCheck, a CursorMonitor, a centred message, and a button
 * sending LoadMainMenu to ApplicationManager.
 */
using UnityEngine;

static partial class Scenes
{
	static void ModeComplete()
	{
		Add<LoaderCheck>(Obj("LoaderCheck"));
		Add<CursorMonitor>(Obj("CursorMonitor"));
		Text("ModeCompleteText", null, 0.5f, 0.6f, "Mode complete! Every level is done.");
		Button("MainMenuButton", null, 0.5f, 0.3f, 0.25f, 0.1f, "ApplicationManager", "LoadMainMenu", string.Empty);
	}
}
