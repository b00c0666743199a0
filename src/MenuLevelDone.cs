/*
 * Shows the level-end screen after secondsDelay. Awake stops the level clock and hides every child
 * object. When the delay ends, Update pauses the game without the pause menu, swaps the music for
 * doneMusic, fills in the score and egg icons, submits the score as a per-level stat, and then
 * reveals the children.
 */
using UnityEngine;

class MenuLevelDone : MonoBehaviour
{
	
	public float secondsDelay;
	public GUIText scoreText;
	
	public Delay activeDelay = new Delay(Delay.DelayType.Unpauseable);
	
	public GUITexture eggTexture1;
	public GUITexture eggTexture2;
	public GUITexture eggTexture3;
	
	public AudioClip doneMusic;
	
	void Awake()
	{
		TimeManager.Stop();
		foreach(Transform t in transform)
		{
			t.gameObject.SetActiveRecursively(false);
		}
		activeDelay.Begin(secondsDelay);
	}
	
	void Update()
	{
		if(activeDelay.IsDone())
		{
			PauseMonitor.AllowPauseMenu(false);
			PauseMonitor.PauseGame();
			MusicManager.Stop();
			AudioEffect.PlayClip(doneMusic);
			int eggCount = 0;
			int myScore = 0;
			if(ApplicationManager.singleton != null)
			{
				myScore = ApplicationManager.singleton.CurrentScore();
				eggCount = ApplicationManager.singleton.CurrentStars();
				// Stat names are one-based, so level index 2 is submitted as "Level 3".
				Kongregate.SubmitStat("Level " + 
					(ApplicationManager.singleton.CurrentLevelIndex() + 1),
					myScore);
			}				
			
			// "{0:n0}" adds group separators with no decimals, e.g. 12345 becomes "12,345" in an
			// English culture.
			if(scoreText != null) scoreText.text = string.Format("{0:n0}", myScore);
			// Eggs are disabled from the top down: with eggCount 1, eggs 2 and 3 are hidden.
			if(eggTexture1 != null && eggCount < 1) eggTexture1.enabled = false;
			if(eggTexture2 != null && eggCount < 2) eggTexture2.enabled = false;
			if(eggTexture3 != null && eggCount < 3) eggTexture3.enabled = false;
			
			foreach(Transform t in transform)
			{
				t.gameObject.SetActiveRecursively(true);
			}			
			activeDelay.Reset();
		}
	}
}
