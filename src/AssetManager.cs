/*
 * Holds inspector-filled arrays of prefabs, sound clips, music tracks and tutorial textures, and
 * exposes the instance from the latest Awake as singleton. Each lookup scans one array in order
 * and returns the first asset whose name equals the argument, or null when none matches.
 */
using UnityEngine;

public class AssetManager : MonoBehaviour 
{
    public static AssetManager singleton = null;
    public GameObject[] prefabs = new GameObject[0];
    public AudioClip[] audioClips = new AudioClip[0];
    public AudioClip[] musicTracs = new AudioClip[0];
    public Texture2D[] tutorialImages = new Texture2D[0];

    void Awake()
    {
        singleton = this;
    }
    
    /// <summary>
    /// Linear scan, so with duplicate names the earlier array entry wins, and an empty array
    /// returns null.
    /// </summary>
    public GameObject GetPrefabName( string prefabName )
    {
        foreach ( GameObject prefab in prefabs )
        {
            if ( prefab.name == prefabName ) return prefab;
        }
        return null;
    }

    public Texture2D GetTutorialImageName( string prefabName )
    {
        foreach ( Texture2D thisTex in tutorialImages )
        {
            if ( thisTex.name == prefabName ) return thisTex;
        }
        return null;
    }
    
    public AudioClip GetAudioName( string audioName )
    {
        foreach ( AudioClip audioClip in audioClips )
        {
            if ( audioClip.name == audioName ) return audioClip;
        }
        return null;
    }
    
    public AudioClip GetMusicName( string audioName )
    {
        foreach ( AudioClip audioClip in musicTracs )
        {
            if ( audioClip.name == audioName ) return audioClip;
        }
        return null;
    }
}
