/*
 * Plays background music from musicClips. SetRandom picks a track and starts a one-second fade-in.
 * PlayClip with a duration plays a temporary clip. When that clip's time is up, Update starts a
 * one-second fade-out, and at the end of the fade SetRandom picks a new track. Update also
 * restarts playback whenever a clip is set but not playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
    public static MusicManager singleton = null;
    
    public AudioClip[] musicClips = new AudioClip[0];
    
    Delay tempClipDelay = new Delay();
    Delay fadeInDelay = new Delay(Delay.DelayType.Unpauseable);
    Delay fadeOutDelay = new Delay();

    void Awake()
    {
        singleton = this;
    }
    
    void Start()
    {
        SetRandom();
    }

	// Update is called once per frame
	void Update () 
    {
        //transition from one track to another as in update so it becomes independant of speed/time
        if ( fadeInDelay.IsActive() )
        {
            // SetRandom sets the volume to 0 before starting this delay, and here the volume
            // follows fadeInDelay.Delta() on each frame the fade is active.
            audio.volume = fadeInDelay.Delta();
            if ( fadeInDelay.IsDone() )
            {
                fadeInDelay.Reset();
            }
        }

        if ( fadeOutDelay.IsActive() )
        {
            audio.volume = fadeOutDelay.iDelta();
            if ( fadeOutDelay.IsDone() )
            {
                fadeOutDelay.Reset();
                // Ending a fade-out always switches to a new random track and starts a fade-in.
                SetRandom();
            }
        }
        
        // The temporary clip is not cut off at once. Its time running out only starts the
        // fade-out.
        if ( tempClipDelay.IsActive() && tempClipDelay.IsDone() )
        {
            tempClipDelay.Reset();
            fadeOutDelay.Begin( 1 );
        }
        
        if ( audio.clip == null ) return;
        
        // Restarting a stopped clip makes a non-looping track play again from the start.
        if ( audio.isPlaying ) return;
        audio.Play();
	}

    public void SetRandom()
    {
        fadeInDelay.Begin( 1.0f );
        audio.volume = 0.0f;

        // With no clips, the volume has already been set to 0 and the fade-in started, and the
        // current clip stays as it was.
        if ( musicClips.Length <= 0 ) return;
        audio.clip = musicClips[ Randomize.Integer(0,musicClips.Length)];
        audio.Play();
    }

    public static void Play()
    {
        if ( singleton == null ) return;
		if ( singleton.audio.isPlaying ) return;
        singleton.audio.Play();
    }

    public static void Stop()
    {
        if ( singleton == null ) return;
        // Playback keeps running at zero volume, and an active fade overwrites the volume on the
        // next Update.
        singleton.audio.volume = 0;
    }
    
    public static void Quiet()
    {
        if ( singleton == null ) return;
        singleton.audio.volume = 0.3f;
    }
    
    public static void Loud()
    {
        if ( singleton == null ) return;
        singleton.audio.volume = 1f;
    }
    
    public static void PlayClip( AudioClip thisClip, float thisTime  )
    {
        if ( singleton == null ) return;
        if ( thisClip == null ) return;
        singleton.tempClipDelay.Begin( thisTime );
        singleton.audio.clip = thisClip;
        singleton.audio.Play();
    }
    
    /// <summary>
    /// Sets volume to 1 and the loop flag but starts no delay, so this clip keeps playing until
    /// another call replaces it.
    /// </summary>
    public static void PlayClip( AudioClip thisClip, bool thisLoop  )
    {
        if ( singleton == null ) return;
        if ( thisClip == null ) return;
        singleton.audio.clip = thisClip;
        singleton.audio.Play();
        
        //set volume 
        singleton.audio.volume = 1;
        
        singleton.audio.loop = thisLoop;
    }
    
}
