/*
 * Counts progress toward a level goal. required is read from the current level's GoalRequired in
 * Start. The static helpers do nothing, or return 0 or false, when no instance exists.
 */
using UnityEngine;

public class GoalManager : MonoBehaviour 
{
    public static GoalManager singleton = null;
    public int current = 0;
    public int required = 0;
    
    public static void Add( int thisInt )
    {
        if ( singleton == null ) return;
        singleton.current += thisInt;
    }

    public static int Current()
    {
        if ( singleton == null ) return 0;
        return singleton.current;
    }

    public static bool Complete()
    {
        if ( singleton == null ) return false;
        // Complete once current reaches required. With required 10, a current of 10 gives true. A
        // level with GoalRequired 0, or no level at all, is complete from the start.
        return singleton.current >= singleton.required;
    }
    
    void Awake ()
    {
        singleton = this;
    }
    
    void Start()
    {
        if ( ApplicationManager.singleton == null ) return;
        
        if ( ApplicationManager.singleton.currentLevel == null ) return;
        
        required = ApplicationManager.singleton.currentLevel.GoalRequired;
    }

}
