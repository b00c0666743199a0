/*
 * Pauses the game when the object wakes and shows the current level's title, or "Ready?" when that
 * title is empty; Start then blocks the pause menu and disables the component.
 */
using UnityEngine;

class GameStartTitle:MonoBehaviour
{
	
	void Awake()
	{
		//used to set the pause up - easy hack
		PauseMonitor.AllowPauseMenu( false );
		PauseMonitor.PauseGame();
		PauseMonitor.AllowPauseMenu( true );
		
		// With no manager or no current level, the text keeps its inspector value.
		if( ApplicationManager.singleton == null )
		{
			return;
		}
		
		if( ApplicationManager.singleton.currentLevel == null )
		{
			return;
		}

		guiText.text = ApplicationManager.singleton.currentLevel.Title;
		if( ApplicationManager.singleton.currentLevel.Title == string.Empty )
		{
			guiText.text = "Ready?";
		}
		
	}
	
	void Start()
	{
		PauseMonitor.AllowPauseMenu( false );
		enabled = false;
	}

}
