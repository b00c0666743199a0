/*
 * Keeps one persistent object across scene loads that holds the mode and level lists, the mode and
 * level being played, and each level's best score and stars in PlayerPrefs. Scene changes go
 * through LoadScene, which records the target scene, shows the loading HUD, starts loadDelay and
 * enables the component. Update then issues the load when loadDelay is done, starts a short
 * loadingDelay, and when that is done hides the HUD, clears isLoading and disables itself again. A
 * stored score of -1 (the PlayerPrefs default) marks a level as locked, and unlocking writes 0.
 * Score and star values are only ever raised by level-end scoring.
 */
using UnityEngine;

internal class ApplicationManager : MonoBehaviour
{
    public static ApplicationManager singleton;
    /// <summary>
    /// True from the moment LoadScene shows the loading HUD until the loadingDelay branch of Update
    /// hides it; it stays false on loads made without a HUD.
    /// </summary>
    public static bool isLoading = false;
    /// <summary>
    /// Replaced in Awake by the text of a "version" TextAsset in Resources when one exists;
    /// otherwise this default stays.
    /// </summary>
    public static string versionString = "0.0.0";
    public static bool musicEnabled = true;
    public static bool soundEnabled = true;

    /// <summary>
    /// Set back to 0 only when LoadModeConfig switches to a mode with a different name.
    /// </summary>
    public int lastLevelDisplayIndex = 0;
    public GameObject loadingHudObject;

    public string mainSceneToLoad = "Menu";

    /// <summary>
    /// Written by LoadScene and read by Update when loadDelay is done, so the scene chosen last
    /// before the delay ends is the one that loads.
    /// </summary>
    string sceneToLoadNext = string.Empty;

    /// <summary>
    /// Two-step timer: loadDelay covers the wait before the load call, loadingDelay the wait after
    /// it before the HUD is hidden.
    /// </summary>
    Delay loadDelay = new Delay( Delay.DelayType.Unpauseable );
    Delay loadingDelay = new Delay( Delay.DelayType.Unpauseable );

    /// <summary>
    /// Set to "Main" or "Levels" just before the Menu scene is loaded.
    /// </summary>
    public string lastMenuDisplayed = string.Empty;

    //for level data
    public ModeList modeList;
    public LevelList levelList;

    //for keeping track of current level being played
    public ModeConfig currentMode = new ModeConfig();
    public LevelConfig currentLevel = new LevelConfig();

    /// <summary>
    /// Makes the first LoadScene call, the one made from Start, wait 0.1 s with no tip instead of
    /// 3.51 s with one.
    /// </summary>
    bool firstRun = true;

    public static string GetVersion()
    {
        return versionString;
    }

    public void ToggleSound()
    {
        soundEnabled = !soundEnabled;
    }

    public void ToggleMusic()
    {
        musicEnabled = !musicEnabled;
    }

	void Awake ()
    {
        LoadVersionInfo();

        singleton = this;
        DontDestroyOnLoad( gameObject );
		
		modeList = ModeConfig.LoadMasterList();
        levelList = LevelConfig.LoadMasterList();
        
        // With an empty level list, currentLevel stays the blank LevelConfig made by the field
        // initializer.
        if ( levelList.levels.Count > 0 )
        {
            currentLevel = (LevelConfig)(levelList.levels[0]);
        }
	}
    
    void Start()
    {
        // Disabled first so Update does not run until LoadScene re-enables it, and not at all if
        // LoadScene finds no HUD and loads directly.
        enabled = false;
        LoadScene( mainSceneToLoad );
        
        bool ready = Kongregate.isConnected;
    }

	void Update () 
    {        
        if ( loadDelay.IsDone() )
        {
            loadingDelay.Begin( 0.01f );
            loadDelay.Reset();
            // Time.timeScale is a global that survives scene loads, so it is set to 1 here so the
            // new scene does not start paused or slowed.
            Time.timeScale = 1;
            Application.LoadLevel( sceneToLoadNext );
        }
        
        // Runs after the load call; ending here turns off Update and clears the loading state
        // until the next LoadScene.
        if ( loadingDelay.IsDone() )
        {
            loadingDelay.Reset();
            enabled = false;
            isLoading = false;
            if ( loadingHudObject != null )
            {
                loadingHudObject.SetActiveRecursively(false);
            }
        }
    }
    
    void LoadVersionInfo()
    {
        // A missing asset leaves versionString at its previous value.
        TextAsset version = Resources.Load("version", typeof(TextAsset)) as TextAsset;
        if ( version != null )
        {
            versionString = version.text;
        }
    }

    public void LoadLevelXml( string levelXml )
    {
        currentLevel = LevelConfig.LevelFromXmlString( levelXml );
        LoadScene("Game");
    }

    public void LoadModeConfig( string thisModeName )
    { 
        string lastModeName = string.Empty;
        if ( currentMode != null ) {
            lastModeName = currentMode.Name; 
        }
        print ("Loading mode config:" +thisModeName );
        // lastModeName is taken before currentMode is replaced. Loading the same mode again keeps
        // lastLevelDisplayIndex.
        currentMode = modeList.FindByName(thisModeName);
        
        if ( currentMode.Name != lastModeName )
        {
            lastLevelDisplayIndex = 0;
        }
    }

    public void LoadLevelConfig( string thisLevelName )
    { 
        print ("Loading level config:" + thisLevelName );
        currentLevel = levelList.FindByName( thisLevelName );
    }

    public void LoadNextLevelConfig()
    {
        // Steps to the level that the current mode names as following the current level, then
        // makes sure that level has a stored score so it counts as unlocked.
        if ( currentMode == null ) return;
        if ( currentLevel == null ) return;
        LoadLevelConfig( currentMode.NextLevelName( currentLevel.Name ) );
        UnlockCurrentLevel();
    }

    public void UnlockNextLevel()
    {
        if ( currentMode == null ) return;
        if ( currentLevel == null ) return;

        // Unlocks the next level without making it current. An existing score, including 0, is
        // left alone.
        LevelConfig thisLevel = levelList.FindByName( currentMode.NextLevelName(currentLevel.Name) );
        if ( thisLevel == null ) return;
        if ( thisLevel.Name == string.Empty ) return;
        int thisScore = ScoreFromLevel( thisLevel.Name );
        
        // Only a level still at the -1 default gets 0. A level that already has a best score keeps
        // it.
        if ( thisScore < 0 )
        {
            SetLevelScore( thisLevel.Name, 0 );
        }
    }

    public void UnlockCurrentLevel()
    {
        string thisLevelName = CurrentLevelName();
        if ( thisLevelName == string.Empty ) return;
        int thisScore = ScoreFromLevel( thisLevelName );
        
        if ( thisScore < 0 )
        {
            SetLevelScore( thisLevelName, 0 );
        }
    }
    
    public string CurrentLevelName()
    {
        if ( currentLevel == null ) return string.Empty;
        return currentLevel.Name;
    }

    public int CurrentLevelIndex()
    {
        if ( currentMode == null ) return -1;
        return currentMode.LevelIndexFromName(CurrentLevelName());
    }

    public int LevelIndex(string lvlName )
    {
        if ( currentMode == null ) return -1;
        return currentMode.LevelIndexFromName(lvlName);
    }

    public int CurrentScore()
    {
        return ScoreManager.singleton.GetCurrent();
    }

    public int CurrentStars()
    {
        int score = CurrentScore();
        int stars = 0;
        // Each threshold is tested on its own. With StarScore1 = 100, StarScore2 = 200, StarScore3
        // = 300 and a score of 250, the first two tests pass and the result is 2.
        if ( score >= currentLevel.StarScore1 ) stars++;
        if ( score >= currentLevel.StarScore2 ) stars++;
        if ( score >= currentLevel.StarScore3 ) stars++;
        return stars;
    }

    public void DoLevelEndScoring()
    {
        string thisLevelName = CurrentLevelName();
        
        int thisScore = ScoreManager.singleton.GetCurrent();
        int oldScore = ScoreFromLevel( thisLevelName );
         
        int stars = 0;
        if ( thisScore >= currentLevel.StarScore1 ) stars++;
        if ( thisScore >= currentLevel.StarScore2 ) stars++;
        if ( thisScore >= currentLevel.StarScore3 ) stars++;
        int oldStars = StarsFromLevel(thisLevelName);
        
        // Score and stars are raised independently, each only when the new value beats the stored
        // one. A first completion always writes the score, because any score of 0 or more beats
        // the -1 default.
        if ( thisScore > oldScore )
        {
            SetLevelScore( thisLevelName, thisScore );
        }
        
        if ( stars > oldStars )
        {
            SetLevelStars( thisLevelName, stars );
        }
    }

    public int ScoreFromLevel( string thisLevelName )
    {
        // Keys are the level name plus a suffix, so two levels with the same name share a record.
        // A level with no key returns -1, meaning locked.
        return PlayerPrefs.GetInt(thisLevelName+"Sc", -1);
    }

    public int StarsFromLevel( string thisLevelName )
    {
        return PlayerPrefs.GetInt(thisLevelName+"STa", 0);
    }
    
    /// <summary>
    /// Writes the value to PlayerPrefs, then submits it as a stat named "Level " plus the one-based
    /// index in the current mode. A level at index 0 gives "Level 1", and without a mode the index
    /// -1 gives "Level 0".
    /// </summary>
    public void SetLevelScore( string thisLevelName, int thisScore )
    {
        //updates local cache
        PlayerPrefs.SetInt(thisLevelName+"Sc", thisScore);
        
        //submits stat to kongregate if logged in
        Kongregate.SubmitStat ("Level "+(LevelIndex(thisLevelName)+1), thisScore);
    }
    
    public void SetLevelStars( string thisLevelName, int thisStars )
    {
        PlayerPrefs.SetInt(thisLevelName+"STa", thisStars);
    }

    public bool LevelUnlocked( string thisLevelName )
    {
        // Unlocked means any stored score other than -1, so writing 0 is enough to unlock.
        if ( ScoreFromLevel( thisLevelName ) == -1 ) return false;
        return true;
    }

    public void LoadMainMenu()
    {
        lastMenuDisplayed = "Main";
        LoadScene("Menu");
    }

    public void LoadLevelSelectMenu()
    {
        lastMenuDisplayed = "Levels";
        LoadScene("Menu");
    }
    
    public void StartLevel()
    {
        LoadGame();
    }

    public void StartNextLevel()
    {
        LoadNextLevelConfig();
        
        // Reaching here with currentLevel null after stepping is treated as the end of the mode.
        // ModeComplete is loaded directly, skipping the loading HUD and delays.
        if ( currentLevel == null )
        {
            Application.LoadLevel("ModeComplete");
        }
        else
        {
            LoadGame();
        }
    }

    public void LoadGame()
    { 
        if ( currentMode == null ) return;
        if ( currentLevel == null ) return;
        
        // The level named "a1" opens the "Tutorial 1" scene, and every other level opens "Game".
        if ( currentLevel.Name == "a1" )
        {
            LoadScene("Tutorial 1");
        }
        else
        {
            LoadScene("Game");
        }
    }

    void LoadScene( string thisSceneName )
    {
        sceneToLoadNext = thisSceneName;
        // Without a HUD object the scene loads at once and the component is not enabled.
        if ( loadingHudObject == null )
        {
            Time.timeScale = 1;
            Application.LoadLevel(thisSceneName);
            return;
        }
        
        isLoading = true;
        loadingHudObject.SetActiveRecursively(true);
        
        // Tips are only broadcast after the first load. DontRequireReceiver lets the HUD have no
        // ShowRandomTip handler.
        if ( !firstRun )
        {
            loadingHudObject.BroadcastMessage("ShowRandomTip", null, SendMessageOptions.DontRequireReceiver);
        }
        
        if ( !firstRun )
        {
            loadDelay.Begin( 3.5f + 0.01f );
        }
        else
        {
            loadDelay.Begin( 0.1f );
        }
        firstRun = false;
		
		enabled = true;
    }

    public static void Debug( string msg )
    {
        print (msg);
    }
}
