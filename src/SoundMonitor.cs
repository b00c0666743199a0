/*
 * Each frame mutes this object's AudioSource when sound is disabled, or while paused if
 * muteOnPause is set.
 */
using UnityEngine;

class SoundMonitor : MonoBehaviour
{
	public bool muteOnPause;
	
	// Update is called once per frame
	void Update ()
	{
		bool mute = false;
		
		if(!ApplicationManager.soundEnabled) mute = true;
		
		if(muteOnPause && PauseMonitor.singleton != null && PauseMonitor.IsPaused())
		{
			mute = true;
		}
		
		this.audio.mute = mute;
	}
}
