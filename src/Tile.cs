/*
 * Drives one board tile. When it wakes it builds waypoint paths in its own local space from its
 * Type and fades a glow object to show whether its Theme matches TileManager's highlight. Turns,
 * slides, spawning and removal are short iTween animations that ignore time scale. The tile's
 * gridLocation is kept in step with TileManager's tileGrid cell and tiles list, and RemoveFromGrid
 * clears both. Kill spins and shrinks the tile, and the rotation tween's oncomplete calls Destroy,
 * so the object is removed only after that 0.2-second animation ends.
 */
using UnityEngine;
using System;
using System.Collections;

class Tile : MonoBehaviour {
	public AudioClip turnAudioClip;
	public AudioClip slideAudioClip;
	
	public GameObject tileGlow;
	
	public Type type = Type.Turn; 
	
	public enum Type { Straight, Cross, Turn, Coop };
	
	public Theme theme = Theme.None;
	
	public enum Theme { Red, Blue, Yellow, None }; 
	
	/// <summary>
	/// Set to null once the tile leaves the grid; RemoveFromGrid checks for null before it touches
	/// tileGrid.
	/// </summary>
	public GridLocation gridLocation = new GridLocation(0,0); 
	/// <summary>
	/// Holds WaypointPath objects in the tile's local space, filled by CreatePaths from Awake.
	/// </summary>
	public ArrayList paths = new ArrayList();  
	/// <summary>
	/// Starts true, so the first SetGlowing(false) in Awake fades the glow out, while a first call
	/// with true changes nothing.
	/// </summary>
	bool glowing = true;
	
	// Enable / disable glow

	public void SetGlowing(bool thisGlow) {
		if(tileGlow == null) { return; }
		Hashtable scaleInHash = new Hashtable();
		scaleInHash.Add("time", 0.2f);
		scaleInHash.Add("easetype", iTween.EaseType.linear);
		scaleInHash.Add("ignoretimescale", true);
		// A tween runs only when the state changes, so repeated calls with the same value do
		// nothing.
		if (glowing && !thisGlow) {
			scaleInHash.Add("color", new Color(1,1,1,0));
			iTween.ColorTo(tileGlow, scaleInHash);
			iTween.ScaleFrom(tileGlow, scaleInHash);
			glowing = false;
		} else if (!glowing && thisGlow) {
			scaleInHash.Add("color", new Color(1,1,1,1));
			iTween.ColorTo(tileGlow, scaleInHash);
			glowing = true;
		}
	}
	
	void Awake() {
		// Create paths for type of tile
		CreatePaths();
		
		// If TileManager exists, then  match highlight theme
		if(TileManager.singleton != null) {
			// A theme equal to the current highlight keeps the glow. Any other theme, or no
			// TileManager at all, fades it out.
			if(TileManager.singleton.hightlightTheme != theme) {
				SetGlowing(false);
			} else {
				SetGlowing(true);
			}
		} else {
			SetGlowing(false);
		}
	}
	
	void Start() {
		Hashtable scaleInHash = new Hashtable();
		scaleInHash.Add("time", 0.2f);
		// The tile starts 290 degrees back around y and spins forward to its placed angle while it
		// grows from zero, both over 0.2 seconds.
		scaleInHash.Add("y", gameObject.transform.eulerAngles.y - 290);
		scaleInHash.Add("easetype", iTween.EaseType.linear);
		scaleInHash.Add("ignoretimescale", true);
		iTween.RotateFrom(gameObject, scaleInHash);
			
		scaleInHash = new Hashtable();
		scaleInHash.Add("scale", Vector3.zero);
		scaleInHash.Add("time", 0.2f);
		scaleInHash.Add("easetype", iTween.EaseType.linear);
		scaleInHash.Add("ignoretimescale", true);
		iTween.ScaleFrom(gameObject, scaleInHash);			
	}
	
	/// <summary>
	/// Takes the tile off the grid and the spawner's list at once, so nothing finds it during the
	/// 0.2-second exit animation.
	/// </summary>
	public void Kill() {
		// Remove self from grid
		RemoveFromGrid();
		
		// Remove self from TileSpawner list
		if(TileSpawner.singleton != null) { 
			TileSpawner.singleton.Remove(gameObject);
		} 
			
		// Set up animation hash values for moving the game object off-screen, then rotate to normal and destroy
		Hashtable scaleOutHash = new Hashtable();
		scaleOutHash.Add("time", 0.2f);
		// RotateFrom starts 290 degrees ahead and spins into the current angle. When it finishes,
		// oncomplete calls Destroy on this tile.
		scaleOutHash.Add("y", gameObject.transform.eulerAngles.y + 290);
		scaleOutHash.Add("easetype", iTween.EaseType.linear);
		scaleOutHash.Add("ignoretimescale", true);
		
		// Appply animation
		scaleOutHash.Add("oncomplete", "Destroy");
		scaleOutHash.Add("oncompletetarget", gameObject);
		iTween.RotateFrom(gameObject, scaleOutHash);
		
		scaleOutHash = new Hashtable();
		scaleOutHash.Add("scale", Vector3.zero);
		scaleOutHash.Add("time", 0.2f);
		scaleOutHash.Add("easetype", iTween.EaseType.linear);
		scaleOutHash.Add("ignoretimescale", true);
		iTween.ScaleTo(gameObject, scaleOutHash);
	}
	
	/// <summary>
	/// Runs RemoveFromGrid again. After Kill, gridLocation is already null, so only the tiles-list
	/// removal repeats, and it finds nothing to remove.
	/// </summary>
	public void Destroy() {
		RemoveFromGrid();
		UnityEngine.Object.Destroy(gameObject);
	}
	
	void RemoveFromGrid() {
		if(TileManager.singleton == null) { return; }
		TileManager.singleton.tiles.Remove(this);
		if(gridLocation != null) { 
			// The cell is cleared and gridLocation nulled, so a second call skips this block.
			TileManager.singleton.tileGrid[gridLocation.x, gridLocation.y] = null;
			gridLocation = null;
		}
	}
	
	// Checks if tile is still (not rotating or moving)
	public bool IsStill() {
		// Any running iTween marks the tile as busy. Turn checks this, and so does
		// TileControl.SlideTile before it moves a tile.
		if(iTween.Count(gameObject) <= 0) { return true; }
		return false;
	}
	
	// Find position relative to this tile's transform
	public Vector3 PositionRelative(Vector3 thisVector) {
		return gameObject.transform.TransformPoint(thisVector);
	}

	// Test if tile has a path with start points less than thisDistance from position
	public WaypointPath PathLessThan(float distance, Vector3 position) {
		foreach (WaypointPath thisPath in paths) {
			// Only each path's first point is compared, converted to world space through the
			// tile's transform, so the tile's rotation decides which path lines up with a
			// position. The first path in list order within the distance is returned.
			if(Vector3.Distance(PositionRelative(thisPath.Path(0)), position) <= distance) {
				return thisPath;
			}
		}
		return null;
	}
	
	// Turns tile by 90 degrees
	public void Turn() {
		// Taps during a slide or spin are ignored, because any tween running blocks the turn.
		if(!IsStill()) { return; }
		gameObject.BroadcastMessage("Dizzy", null, SendMessageOptions.DontRequireReceiver);
		Hashtable turnHash = new Hashtable();							
		turnHash.Add("time", 0.05f);
		// Rotates to the current y angle plus 90 in 0.05 seconds; at 270 degrees the target is
		// 360.
		turnHash.Add("y", gameObject.transform.eulerAngles.y + 90);
		turnHash.Add("easetype", iTween.EaseType.linear);
		turnHash.Add("ignoretimescale", true);
		iTween.RotateTo(gameObject, turnHash);	
		AudioEffect.PlayClip(turnAudioClip);
	}
	
	// Moves tile to target location
	public void Move(GridLocation targetLocation) {
		Hashtable moveHash = new Hashtable();							
		moveHash.Add("time", 0.05f);
		// ToVector3 spaces cells 8 units apart, so cell (2,1) moves to (16,0,8). gridLocation is
		// not changed here; TileManager.SwapTiles sets it after calling Move.
		moveHash.Add("position", targetLocation.ToVector3()); 
		moveHash.Add("easetype", iTween.EaseType.linear);
		moveHash.Add("ignoretimescale", true);
		iTween.MoveTo(gameObject, moveHash);
		AudioEffect.PlayClip(slideAudioClip);
	}
	
	// Finds named sub object 
	public GameObject FindSubEntity(string entityName) {
		Transform ent = FindGameObjectByName(entityName, transform);
		if(ent != null) { return ent.gameObject; }
		return null;
	}
	
	// Test if tile has sub entity by name
	public Transform FindGameObjectByName(string objName, Transform thisTransform) {
		// Depth-first search: this transform is checked first, then each child subtree in order,
		// and the first match is returned.
		if(thisTransform.name == objName) {
			return thisTransform;
		}
		Transform thisResult = null;
		foreach (Transform obj in thisTransform) {
			thisResult = FindGameObjectByName(objName, obj);
			if(thisResult != null) {
				return thisResult;
			}
		}
		return null;
	}
	
	// Test if tile has sub entity by name
	public bool HasGameObjectByName(string objName, Transform thisTransform) {
		if(thisTransform.name == objName) {
			return true;
		}
		foreach (Transform obj in thisTransform) {
			if(HasGameObjectByName(objName, obj)) {
				return true;
			}
		}
		return false;
	}
		
	// Defines paths for all tiles
	void CreatePaths() {
		// Points lie on an 8-unit cell, so ±4 on x or z is the middle of an edge. Each path is
		// added together with its reversed copy, so a walker can enter from either end.
		WaypointPath newPath = new WaypointPath();
		switch(this.type) {
			// Coop paths rise to a height of 2 at the centre of the cell.
			case(Type.Coop):
				newPath.AddPoint(new Vector3(0f,0f,-4f));
				newPath.AddPoint(new Vector3(0f,2f,0f));
				newPath.AddPoint(new Vector3(0f,0f,4f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				newPath = new WaypointPath();
				newPath.AddPoint(new Vector3(-4f,0f,0f));
				newPath.AddPoint(new Vector3(0f,2f,0f));
				newPath.AddPoint(new Vector3(4f, 0f,0f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				break;
			case(Type.Straight):
				newPath.AddPoint(new Vector3(4f, 0f, 0f));
				newPath.AddPoint(new Vector3(0f, 0f, 0f));
				newPath.AddPoint(new Vector3(-4f, 0f, 0f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				break;
			case(Type.Cross):
				newPath.AddPoint(new Vector3(0f,0f,-4f));
				newPath.AddPoint(new Vector3(0f,0f,0f));
				newPath.AddPoint(new Vector3(0f,0f,4f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				newPath = new WaypointPath();
				newPath.AddPoint(new Vector3(-4f,0f,0f));
				newPath.AddPoint(new Vector3(0f,0f,0f));
				newPath.AddPoint(new Vector3(4f, 0f,0f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				break;
			// A Turn joins the -z edge to the +x edge through the centre: one bend, usable in both
			// directions.
			case(Type.Turn):
				newPath.AddPoint(new Vector3(0f,0f,-4f));
				newPath.AddPoint(new Vector3(0f,0f,0f));
				newPath.AddPoint(new Vector3(4f,0f,0f));
				paths.Add(newPath);
				paths.Add(newPath.ReversedCopy());
				break;
		}
	}
}
