/*
 * Keeps one persistent instance that loads every level and mode definition at startup and tracks
 * the selected mode and level. Static accessors read that shared instance and fall back to empty
 * strings, -1, false or empty lists when it, the mode or the level is missing. A mode must be
 * chosen with SetMode before SetLevel or SetNextLevel can pick a level, and levels are ordered by
 * the mode's levelNames while their data comes from the global levels list by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class ConfigManager : MonoBehaviour {
    public enum Platform { iPhone, iPad, Kongregate, Facebook };
    public enum Version { Lite, Full };
    public Platform platform;
    public Version version = Version.Full;
	
	public List<LevelConfig> levels = new List<LevelConfig>();
    public List<ModeConfig> modes = new List<ModeConfig>();
	
    public ModeConfig mode;
    public LevelConfig level; 
    
    public static ConfigManager singleton = null;
    
    void Awake()
    {
        // Any later instance's Awake overwrites this reference; the object survives scene loads so
        // the selection persists between scenes.
        singleton = this;
		
		DontDestroyOnLoad(this.gameObject);
		
		// Paths join the enum names, so platform iPhone with version Full reads
		// XML/iPhoneFull/Levels.
		levels = LevelConfig.LoadMasterList("XML/" + platform.ToString() + version.ToString() + "/Levels");
		modes = ModeConfig.LoadMasterList("XML/" + platform.ToString() + version.ToString() + "/Modes");

        print("Modes:" + modes.Count);
        print("Levels:" + levels.Count);
    }
    
    public static bool LevelLocked(string lvlName)
    {
        // Any nonzero stored value counts as locked; a missing key reads as 0.
        return Convert.ToBoolean(PlayerPrefs.GetInt(lvlName+"_Locked", 0));
    }
    
    public static void UnlockLevel(string lvlName)
    {
        PlayerPrefs.SetInt(lvlName+"_Locked", 0);
    }
    
    public static void SetMode(string thisString)
    {
        if (singleton == null) { return; }
        
        // The level is cleared even when no mode matches, in which case the previous mode stays;
        // if names repeat, the last match wins.
        singleton.level = null;
        foreach(ModeConfig thisMode in singleton.modes)
        {
            if (thisMode.Name == thisString)
            {
                singleton.mode = thisMode;
            }
        }
    }

    public static void SetLevel(string thisString)
    {
        if (singleton == null) { return; }
        if (singleton.mode == null) { return; }

        singleton.level = null;
        // Only names listed in the current mode are accepted, and the result is null if no loaded
        // level has that name.
        foreach (string lvlName in singleton.mode.levelNames)
        {
            if (lvlName == thisString) 
            { 
                singleton.level = singleton.FindLevel(lvlName); 
            }
        }
    }

    public static void SetNextLevel()
    {
        if (singleton == null) { return; }
        if (singleton.mode == null) { return; }
        if (singleton.level == null) { return; }

        // With levelNames A, B, C and level B, index 1 leads to C; from C, index 3 is past the end
        // and leaves level null, so CanLoad then returns false.
        int i = singleton.FindLevelIndex(singleton.level.Name);
        singleton.level = null;
        if (i == -1) { return; }
        singleton.level = singleton.FindLevelByIndex(i+1);
    }
    
    public static string ModeName()
    {
        if (singleton == null) { return string.Empty; }
        if (singleton.mode == null) { return string.Empty; }
        return singleton.mode.Name;
    }

    public static int LevelIndex()
    {
        if (singleton == null) { return -1; }
        if (singleton.mode == null) { return -1; }
        if (singleton.level == null) { return -1; }

        return singleton.FindLevelIndex(singleton.level.Name);
    }

    public static string LevelName()
    {
        if (singleton == null) { return string.Empty; }
        if (singleton.mode == null) { return string.Empty; }
        if (singleton.level == null) { return string.Empty; }

        return singleton.level.Name;
    }

    public static string FriendlyLevelName()
    {
        if (singleton == null) { return string.Empty; }
        if (singleton.mode == null) { return string.Empty; }
        if (singleton.level == null) { return string.Empty; }

        int i = singleton.FindLevelIndex(singleton.level.Name);

        // Numbers are 1-based: index 0 gives "Level 1".
        return "Level " + (i+1);
    }

    public static string FriendlyLevelName(int index)
    {
        if (singleton == null) { return string.Empty; }
        if (singleton.mode == null) { return string.Empty; }

        return "Level "+(index+1);
    }
    
    public static List<string> Modes()
    {
        List<string> modes = new List<string>();
        if (singleton == null) { return modes; }
        
        foreach(ModeConfig thisMode in singleton.modes)
        {
            modes.Add(thisMode.Name);
        }
        
        return modes;
    }
    
    /// <summary>
    /// Returns up to iLength names from iIndex, clamped to the end of the mode's list. A start at or
    /// past the end gives an empty list.
    /// </summary>
    public static List<string> LevelNames(int iIndex, int iLength)
    {
        List<string> levels = new List<string>();
        if (singleton == null) { return levels; }
        if (singleton.mode == null) { return levels; }
        if (iIndex >= singleton.mode.levelNames.Count) { return levels; }
        // With 5 names, iIndex 3 and iLength 4, the length is cut to 2 and names 3 and 4 are
        // returned.
        if (iIndex + iLength >= singleton.mode.levelNames.Count) { iLength = singleton.mode.levelNames.Count - iIndex; }
        
        for (int i = iIndex; i < iIndex + iLength; i++)
        {
            levels.Add(singleton.mode.levelNames[i]);
        }
        
        return levels;
    }
    
    public static bool CanLoad()
    {
        if (singleton == null) { return false; }
        if (singleton.mode == null) { return false; }
        if (singleton.level == null) { return false; }
        
        return true;
    }

    /// <summary>
    /// Returns the first loaded level with this name, or null.
    /// </summary>
    LevelConfig FindLevel(string thisLvlName)
    {
        foreach (LevelConfig level in levels)
        {
            if (level.Name == thisLvlName)
            {
                return level;
            }
        }

        return null;
    }

    /// <summary>
    /// Position in the current mode's order, not in the global levels list; -1 when absent or no
    /// mode is set.
    /// </summary>
    int FindLevelIndex(string thisLvlName)
    {
        if (mode == null) { return -1; }

        for (int i = 0; i < mode.levelNames.Count; i++ )
        {
            if (mode.levelNames[i] == thisLvlName)
            {
                return i;
            }
        }

        return -1;
    }

    LevelConfig FindLevelByIndex(int thisLvlIndex)
    {
        if (mode == null) { return null; }
        if (thisLvlIndex >= mode.levelNames.Count) { return null; }

        return FindLevel(mode.levelNames[thisLvlIndex]);
    }
}
