/*
 * Runs a timed intro on the first menu visit. Image buttons stay disabled while unpauseable
 * delays, one per entry in delayTimes, each play the clip at the same index when they expire. A
 * separate delay then re-enables the buttons, calls the two authenticate methods and posts an
 * achievement. When lastMenuDisplayed shows a menu was already visited, the intro is skipped: the
 * animation is stopped and the buttons are enabled at once.
 */
using UnityEngine;

class ChickenHudAnimation : MonoBehaviour
{	
	public float[] delayTimes = new float[0];
	public AudioClip[] clips = new AudioClip[0];
	public Delay[] delays = new Delay[0];
	public float buttonsEnabledTime = 6f;
	Delay buttonsEnabledDelay = new Delay();
	
	void Start()
	{
		if(ApplicationManager.singleton == null) return;
		if(ApplicationManager.singleton.lastMenuDisplayed != string.Empty)
		{
			ImageButton.buttonsEnabled = true;
			animation.playAutomatically = false;
			animation.Stop();
			return;
		}
		ImageButton.buttonsEnabled = false;
		buttonsEnabledDelay.Begin(buttonsEnabledTime);
		// Any delays set in the inspector are replaced by ones built from delayTimes.
		delays = new Delay[delayTimes.Length];
		for(int i = 0; i < delayTimes.Length; i++)
		{
			delays[i] = new Delay(Delay.DelayType.Unpauseable);
			delays[i].Begin(delayTimes[i]);
		}
	}
	
	void Update()
	{
		for(int i = 0; i < delays.Length; i++)
		{
			if(delays[i].IsActive() && delays[i].IsDone())
			{
				delays[i].Reset();
				// Delays with no clip at their index expire silently.
				if(i < clips.Length) AudioEffect.PlayClip(clips[i]);
			}
		}
		if(buttonsEnabledDelay.IsActive() && buttonsEnabledDelay.IsDone())
		{
			buttonsEnabledDelay.Reset();
			ImageButton.buttonsEnabled = true;
			GameCenterBinding.authenticateLocalPlayer();
			GameCenterWrapper.Authenticate();
			GameCenterWrapper.PostAchievement("Ran the game!",1f);			
		}
	}
}
