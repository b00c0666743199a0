using UnityEngine;
using System.Collections;

/// <summary>
/// Collects runs of same-themed tiles and rewards a run once it reaches the level's minimum length.
/// </summary>
internal class ComboManager : MonoBehaviour {
    [System.NonSerialized]
    public EntityBase entityBase;
    
    int tileCountMin = 0;
    ArrayList tileList = new ArrayList();
    Tile.Theme lastTheme = Tile.Theme.Blue;
    
    public AudioClip comboAudioClip;
    public TriggerConfig OnTileCombo = new TriggerConfig();

    void Awake()
    {
        GetBase();
        enabled = true;
    }
    
    void Start () {
        if ( ApplicationManager.singleton == null ) return;
        if ( ApplicationManager.singleton.currentLevel == null ) return;
        
        tileCountMin = ApplicationManager.singleton.currentLevel.TileCombo;
        
        // Turns itself off once the minimum is read; the combo logic runs only through AddTile
        // calls.
        enabled = false;
    }
    
    public void GetBase()
    {
        entityBase = (EntityBase)(gameObject.GetComponent(typeof(EntityBase)));
    }
    
    public void ClearTiles()
    {
        tileList.Clear();
    }
    
    public void AddTile(Tile lastTile, Tile currentTile)
    {
        if ( tileList.Count <= 0 )
        {
            //if the last tile and this tile are the same, add to the combo
            if ( currentTile.theme == lastTile.theme )
            {
                // A combo only starts when two tiles in a row share a theme, and that theme is
                // then locked in.
                lastTheme = lastTile.theme;
                tileList.Add(lastTile);
            }
            //otherwise, we can't combo because not enough original tiles
        }
        else  //a combo is started
        {
            //if the last tile is not the combo theme, 
            if ( lastTile.theme != lastTheme )
            {
                //remove the current tile
                tileList.Remove(currentTile);
                //reset the combo
                CompleteCombo();
            }
            else  //otherwise, add the last tile
            {
                tileList.Add(lastTile);
                if ( currentTile.theme != lastTile.theme || tileList.Contains( currentTile ) )   //stop collection once not the combo theme or have retraced a step
                {                
                    //remove the current tile
                    tileList.Remove(currentTile);
                    //attempt to complete the combo
                    CompleteCombo();
                }
            }
        }
    }
    
    void CompleteCombo()
    {
        //check if there are enough tiles - if so, reward
        if ( tileList.Count >= tileCountMin && tileCountMin > 0 )
        {
            if ( OnTileCombo != null )
                OnTileCombo.DoTrigger( tileList.Count, ((Tile)tileList[tileList.Count-1]).gameObject.transform.position );
            
            AudioEffect.PlayClip(comboAudioClip);
            
            foreach ( Tile thisTile in tileList )
            {
                // Every tile in the run is removed, and the list is cleared whether or not the run
                // paid out.
                thisTile.Kill();
            }
        }
        //reset the combo in any case
        tileList.Clear();
    }
}
