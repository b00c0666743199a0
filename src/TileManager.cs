/*
 * Keeps the game board as a singleton. The grid size comes from the current level's grid config
 * when one exists, and the board has parallel per-cell arrays of tiles, 8-by-8 pick bounds and
 * cached GridLocation objects, plus a flat list of placed tiles. Awake sizes and fills these
 * arrays and frames the main camera. Tiles enter through AddTileToLocation, change cells through
 * SwapTiles, and leave through DestroyTileAtLocation or Tile's RemoveFromGrid, each of which keeps
 * grid and list in step. It also drives each tile's glow for the highlighted theme.
 */
using UnityEngine;
using System.Collections;

class TileManager : MonoBehaviour {
	public static TileManager singleton = null;
	public ArrayList tiles = new ArrayList();
	/// <summary>
	/// Zero-sized until CreateGrid runs in Awake.
	/// </summary>
	public Tile[,] tileGrid = new Tile[0,0];
	public Bounds[,] boundsGrid = new Bounds[0, 0];
	public GridLocation[,] gridLocationGrid = new GridLocation[0, 0];
	/// <summary>
	/// Defaults to 3 by 3 and is replaced by the level's Width and Height when a current level
	/// exists.
	/// </summary>
	public Vector2 gridSize = new Vector2(3,3);
	public Tile.Theme hightlightTheme = Tile.Theme.None;
	GridConfig gridConfig = new GridConfig();
	
	// Singleton instance
	void Awake() {
		singleton = this;	
		enabled = false;
		
		// Set grid size if config is detected
		if(ApplicationManager.singleton != null) {
			if(ApplicationManager.singleton.currentLevel != null) {
				gridConfig = ApplicationManager.singleton.currentLevel.Grid;
				gridSize = new Vector2(gridConfig.Width, gridConfig.Height);
			}
		}
		
		// Set up grid array and other behaviour
		CreateGrid();
		SetupCamera();
	}
	
	public void HighlightTheme(Tile.Theme theme, ArrayList listToIgnore) {
		hightlightTheme = theme;
		foreach (Tile tile in tiles) {
			if(tile.theme == theme) {
				// Tiles of the highlighted theme that appear in listToIgnore lose their glow too.
				// listToIgnore must not be null, because it is read for every tile of the theme.
				if(listToIgnore.Contains(tile)) {
					tile.SetGlowing(false);
				} else {
					tile.SetGlowing(true);
				}
			} else {
				tile.SetGlowing(false);
			}
		}
	}
	
	/// <summary>
	/// Walks backward so each removal leaves the indices still to be checked unchanged. The list
	/// passed in is itself changed and returned.
	/// </summary>
	public static ArrayList RemoveCoopTilesFromList(ArrayList thisTileList) {
		for(int i = thisTileList.Count-1; i >= 0; i--){
			if(((Tile)thisTileList[i]).type == Tile.Type.Coop) {
				thisTileList.Remove(thisTileList[i]);
			}
		}
		return thisTileList;
	}
	
	/// <summary>
	/// Overwrites the cell without removing any previous tile from tiles, so the target should be
	/// an empty in-bounds cell; CoopSpawner picks one from EmptyLocationList.
	/// </summary>
	public void AddTileToLocation(Tile tile, GridLocation targetLocation) {
		tile.gameObject.transform.position = targetLocation.ToVector3();
		tile.gridLocation = targetLocation;
		tileGrid[targetLocation.x, targetLocation.y] = tile;
		tiles.Add(tile);	
		// Only a match turns the glow on; a tile of another theme keeps whatever glow it already
		// has.
		if(tile.theme == hightlightTheme) {
			tile.SetGlowing(true);
		}
	}
	
	public ArrayList Tiles() {
		// A shallow clone: removing coops leaves the tiles list itself intact, while the Tile
		// objects are shared.
		ArrayList tileList = (ArrayList)tiles.Clone();
		foreach(Tile tile in tiles) {
			if(tile.type == Tile.Type.Coop) {
				tileList.Remove(tile);
			}
		}
		return tileList;
	}
	
	public ArrayList EmptyLocationList() {
		ArrayList locationOpen = new ArrayList();
		for(int x = 0; x < gridSize.x; x++) {
			for(int y = 0; y < gridSize.y; y++) {
				if(tileGrid[x,y] == null) {
					// Adds the cached per-cell GridLocation objects rather than copies, so
					// changing one changes the cell's shared instance.
					locationOpen.Add(gridLocationGrid[x,y]);
				} 
			}
		}
		return locationOpen;
	}
	
	void CreateGrid() {
		tileGrid = new Tile[(int)gridSize.x, (int)gridSize.y];
		boundsGrid = new Bounds[(int)gridSize.x, (int)gridSize.y];
		gridLocationGrid = new GridLocation[(int)gridSize.x, (int)gridSize.y];
		for(int x = 0; x < gridSize.x; x++) {
			for(int y = 0; y < gridSize.y; y++) {
				gridLocationGrid[x,y] = new GridLocation(x,y);
				// Each cell's bounds are centred on its world position, 8 across and 1 high,
				// matching ToVector3's spacing. TileControl picks cells by casting a ray against
				// them.
				boundsGrid[x,y] = new Bounds(gridLocationGrid[x,y].ToVector3(), new Vector3(8, 1, 8));	
			}
		}
		GameObject tileBorder = GameObject.Find("TileBorder");
		if(tileBorder != null) {
			tileBorder.transform.localScale = new Vector3(gridSize.x, 1, gridSize.y);
			// For a 3-by-3 grid the border scales to (3,1,3) and sits at (8, 0, 8.5).
			tileBorder.transform.position = new Vector3(gridSize.x*0.5f*8-4, 0, gridSize.y*0.5f*8-3.5f);
		}
	}
	
	// Sets up orthogrpahic camera
	void SetupCamera() {
		// Centres the camera over the grid; for 3 by 3 that is (8, 0, 8).
		Camera.mainCamera.transform.position = new Vector3(gridSize.x*8/2-4, 0, gridSize.y*8/2-4);
		
		float ratioCoefficientHeight = 0;
		float ratioCoefficientWidth = 1;
		float ratioCoefficientHeightMultiplier = 1;
		float ratioCoefficientWidthMultiplier = 1;
		
		// The longer screen side gets a multiplier equal to its ratio to the shorter side; the
		// other multiplier stays 1.
		if(Screen.height < Screen.width) {
			ratioCoefficientWidthMultiplier = (float)Screen.width/Screen.height;
		}
		if(Screen.height > Screen.width) {
			ratioCoefficientHeightMultiplier = (float)Screen.height/Screen.width;
		}
				
		ratioCoefficientHeight = gridSize.y*8*ratioCoefficientWidthMultiplier;
		ratioCoefficientWidth = gridSize.x * 6 * ratioCoefficientHeightMultiplier;
		
		// The pull-back distance is the larger of 8 units per row (scaled for landscape) and 6 per
		// column (scaled for portrait). A 3-by-3 grid on a 1.5 landscape screen gives 36 against
		// 18, so 36.
		if(ratioCoefficientHeight > ratioCoefficientWidth) {
			ratioCoefficientWidth = ratioCoefficientHeight;
		}
		
		// Translate moves along the camera's own axes, so the distance is applied straight
		// backward from where the camera faces.
		Camera.mainCamera.transform.Translate(Vector3.back * ratioCoefficientWidth, Camera.mainCamera.transform);
		Camera.mainCamera.transform.Translate(Vector3.down * 1, Camera.mainCamera.transform);
	}
	
	/// <summary>
	/// Either cell may be empty. The grid arrays swap first, then each moved tile starts its Move
	/// tween and takes the other cell's GridLocation object.
	/// </summary>
	public void SwapTiles(GridLocation sourceLocation, GridLocation targetLocation) {
		Tile sourceTile  = TileAtLocation(sourceLocation);
		Tile targetTile = TileAtLocation(targetLocation);
		tileGrid[sourceLocation.x, sourceLocation.y] = targetTile;
		tileGrid[targetLocation.x, targetLocation.y] = sourceTile;
		if(targetTile != null) {
			targetTile.Move(sourceLocation);
			targetTile.gridLocation = sourceLocation;
		}
		if(sourceTile != null) {
			sourceTile.Move(targetLocation);
			sourceTile.gridLocation = targetLocation;
		}
	}
	
	public Tile TileAtLocation(GridLocation targetLocation) {
		if(targetLocation == null) return null;
		// Cells outside the grid, including negative ones, yield null instead of an index error.
		if(!targetLocation.IsInside(gridSize))  { return null; } 
		return tileGrid[targetLocation.x, targetLocation.y];

	}
		
	/// <summary>
	/// Clears the cell and the list before Tile.Destroy. Tile's own RemoveFromGrid then finds
	/// gridLocation null and leaves the grid alone.
	/// </summary>
	public void DestroyTileAtLocation(GridLocation targetLocation) {
		Tile tile = TileAtLocation(targetLocation);
		if(tile == null) return;
		tileGrid[targetLocation.x, targetLocation.y] = null;
		tile.gridLocation = null;
		tiles.Remove(tile);
		tile.Destroy();
	}
	
	public bool LocationValid(GridLocation targetLocation) {
		if(targetLocation == null) return false;
		return targetLocation.IsInside(gridSize);
	}
}
