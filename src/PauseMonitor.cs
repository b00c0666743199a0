/*
 * Controls pausing through a static singleton. Pause sets Time.timeScale to 0, quietens the music
 * and instantiates the pause menu; Resume reverses these steps and re-allows the menu. The static
 * pauseable flag lets other code block the menu while still pausing. The game starts paused
 * because Awake sets timeScale to 0, and IsPaused reports true when no monitor exists.
 */
using UnityEngine;

class PauseMonitor : MonoBehaviour
{
	public static PauseMonitor singleton = null;
	
	public static bool pauseable;
	
	public GameObject pauseMenuPrefab;
	
	GameObject pauseMenuObj;
	
	bool paused;
	
	public static void AllowPauseMenu(bool thisPausable)
	{
		pauseable = thisPausable;
	}
	
	public static void PauseGame()
	{
		if(singleton == null) return;
		singleton.Pause();
	}
	
	public static void ResumeGame()
	{
		if(singleton == null) return;
		singleton.Resume();
	}
	
	public static bool IsPaused()
	{
		if(singleton == null) return true;
		return singleton.Paused();
	}
	
	void Awake()
	{
		paused = true;
		Time.timeScale = 0;
		MusicManager.Quiet();
		singleton = this;
		enabled = false;
		pauseable = true;
	}
	
	public bool Paused()
	{
		return paused;
	}
	
	public void Pause()
	{
		// Awake leaves paused true, so Pause has no effect until Resume has run once.
		if(paused) return;
		paused = true;		
		Time.timeScale = 0;
		MusicManager.Quiet();
		ShowPauseMenu();
	}
	
	public void Resume()
	{
		paused = false;
		Time.timeScale = 1;
		MusicManager.Loud();
		HidePauseMenu();
		// This undoes any earlier AllowPauseMenu(false).
		pauseable = true;
	}
	
	public void ShowPauseMenu()
	{
		// When pauseable is false, Pause still freezes time and skips only the menu, as
		// MenuLevelDone relies on.
		if(!pauseable) return;
		if(pauseMenuObj != null) return;
		if(pauseMenuPrefab == null) return;
		pauseMenuObj = (GameObject)GameObject.Instantiate(pauseMenuPrefab);
	}
	
	public void HidePauseMenu()
	{
		if(pauseMenuObj == null) return;
		Destroy(pauseMenuObj);
		pauseMenuObj = null;
	}
}
