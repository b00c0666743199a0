/*
 * Tracks objective progress and shows it in the attached GUIText as the current count, or as
 * "current / required" when required is above 0. Every display refresh at or above a positive
 * required count asks the tile spawner to stop spawning tiles. Add also plays the increase sound.
 * The static helpers do nothing, or return 0 or false, when no instance exists.
 */
using UnityEngine;

public class ObjectiveManager : MonoBehaviour 
{
    public static ObjectiveManager singleton = null;

    public AudioClip increaseAudioClip;
    public int required = 0;
    public int current = 0;

    public static void SetRequired( int thisInt )
    {
        if ( singleton == null ) return;
        singleton.required = thisInt;
        // Refreshing here means that lowering required to the current count or below also stops
        // spawning.
        singleton.UpdateDisplay();
    }

    public static int Required()
    {
        if ( singleton == null ) return 0;
        return singleton.required;
    }

    public static void Add( int thisInt )
    {
        if ( singleton == null ) return;
        AudioEffect.PlayClip(singleton.increaseAudioClip);
        singleton.current += thisInt;
        singleton.UpdateDisplay();
    }

    public static bool Complete()
    {
        if ( singleton == null ) return false;
        return singleton.current >= singleton.required;
    }
    
    public static int Current()
    {
        if ( singleton == null ) return 0;
        return singleton.current;
    }

    void Awake()
    {
        enabled = false;
        singleton = this;
        UpdateDisplay();
    }
    
    void UpdateDisplay()
    {
        string extra = string.Empty;
        if ( required > 0 )
        {
            extra = " / "+required;
            // The stop request is repeated on each refresh after the goal is reached. With
            // required 20 and current 20, the text is "20 / 20" and spawning stops.
            if ( current >= required )
            {
                TileSpawner.StopSpawningTiles();
            }
        }
        // With required 0 only the count is shown, for example "7", and spawning is never stopped
        // from here.
        guiText.text = current.ToString() + extra;
    }
}
