/*
 * Tracks a chain of same-theme tiles passed to AddComboTile. The chain breaks on a tile of a
 * different theme or on one already in the chain. The combo then completes: if the chain reached
 * the level's TileCombo minimum, its tiles get Kill, the trigger fires with the count and
 * multiplier, and the multiplier grows. The static monitorList lets RemoveTileFromMonitors reach
 * every registered monitor. Instances join it in Awake and leave it on Kill or Destroy.
 */
using System;
using UnityEngine;
using System.Collections;

class EntityComboMonitor : MonoBehaviour
{
    public static ArrayList monitorList = new ArrayList();

    public static void AddMonitor( EntityComboMonitor comboMonitor )
    {
        monitorList.Add( comboMonitor );
    }

    public static void RemoveMonitor( EntityComboMonitor comboMonitor )
    {
        monitorList.Remove( comboMonitor );
    }

    public static void RemoveTileFromMonitors( Tile thisTile )
    {
        foreach( EntityComboMonitor comboMonitor in monitorList )
        {
            comboMonitor.RemoveTile( thisTile );
        }
    }

    public AudioClip comboAudioClip = null;

    public AudioClip tileAddAudioClip = null;

	public int comboMultiplier = 1;
	public int tileCountMin = 0;

    private ArrayList tileList = new ArrayList();
	private Tile.Theme lastTheme = Tile.Theme.None;

	public TriggerConfig trigerConfig = new TriggerConfig();

	void Awake()
    {
        // Without an application manager or current level, Awake returns before registering, and
        // tileCountMin stays at 0. With that value, CompleteCombo never kills any tiles.
        if( ApplicationManager.singleton == null )
        {
            return;
        }

        if( ApplicationManager.singleton.currentLevel == null )
        {
            return;
        }

        this.tileCountMin = ApplicationManager.singleton.currentLevel.TileCombo;
		// Disabled because nothing here needs Update.
		this.enabled = false;
        AddMonitor( this );
	}

    public void ResetMulitiplier()
    {
        this.comboMultiplier = 1;
    }

	public void Kill()
    {
        RemoveMonitor( this );
    }

    public void Destroy()
    {
        RemoveMonitor( this );
    }

	public void ClearComboTiles()
    {
        this.tileList.Clear();
        this.gameObject.SendMessage( "KillFootprints", null, SendMessageOptions.DontRequireReceiver );
	}

	public void RemoveTile( Tile thisTile )
    {
        this.tileList.Remove( thisTile );
    }

	public void AddComboTile( Tile thisTile )
    {
        if( this.tileList.Count <= 0 )
        {
            this.lastTheme = thisTile.theme;
        }
		else if( thisTile.theme != this.lastTheme || this.tileList.Contains( thisTile ) == true )
        {
			// The repeated tile is removed before completing, so it is neither counted nor killed,
			// and it then starts the new chain. Example: A, B, C of one theme and then A again
			// completes B and C with a count of 2, and the new chain starts with A.
			this.tileList.Remove( thisTile );
			this.CompleteCombo();
			lastTheme = thisTile.theme;
		}

        // The volume rises with chain length and is capped at 1. Example: 3 tiles gives 3/7 ≈
        // 0.43, and the last argument becomes 0.4 + 0.5 × 0.43 ≈ 0.61, with a range from 0.4 to
        // 0.9.
        float vol = System.Convert.ToSingle( this.tileList.Count ) / 7f;

        if( vol > 1f )
        {
            vol = 1f;
        }

        // The count is checked before the tile is added, so the first tile of a chain plays no
        // sound.
        if( this.tileList.Count > 0 )
        {
            AudioEffect.PlayClip( this.tileAddAudioClip,
                                    0.99f,
                                    0.4f + 0.5f * vol );
        }

		this.tileList.Add( thisTile );

        TileManager.singleton.HighlightTheme( thisTile.theme, this.tileList );
	}

	private void CompleteCombo()
    {  
		// The combo needs both a positive minimum and a chain at least that long.
		if( this.tileList.Count >= this.tileCountMin && this.tileCountMin > 0 )
        {
            foreach( Tile tile in tileList )
            {
                // BroadcastMessage also reaches the tile's children, and it passes this monitor's
                // object as the argument.
                tile.gameObject.BroadcastMessage( "Kill", this.gameObject, SendMessageOptions.DontRequireReceiver );
            }

			// The multiplier is used before it is incremented, so the first completed combo fires
			// with 1.
			this.trigerConfig.DoTrigger( this.tileList.Count, this.comboMultiplier, this.transform.position );
			this.comboMultiplier++;
		}
		// Runs whether or not the combo scored, which resets the chain and sends KillFootprints to
		// this object.
		this.ClearComboTiles();
	}

    public void SetConfig( ObjectConfig objectConfig )
    {
        if( objectConfig == null )
        {
            return;
        }

        if( objectConfig.OnTileCombo == null )
        {
            return;
        }

        this.trigerConfig = objectConfig.OnTileCombo;
    }
}
