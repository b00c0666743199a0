/*
 * Each frame mutes this object's AudioSource when music is disabled, or while paused if
 * muteOnPause is set.
 */
using UnityEngine;

class MusicMonitor : MonoBehaviour
{
	public bool muteOnPause;
	
	// Update is called once per frame
	void Update ()
	{
		bool mute = false;
		
		if(!ApplicationManager.musicEnabled) mute = true;
		
		if(muteOnPause && PauseMonitor.singleton != null && PauseMonitor.IsPaused())
		{
			mute = true;
		}
		
		this.audio.mute = mute;
	}
}
