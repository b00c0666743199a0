using UnityEngine;

// Controls movement and rotation behaviour for tiles

class TileControl : MonoBehaviour {
	public float flickThreashhold = 20.0f;
	public static TileControl singleton = null;	
		
	void Awake() {
		// The last TileControl to wake becomes the singleton, and TileCursor reads
		// flickThreashhold from it.
		singleton = this;
	}
	
	void Update() {
		// Halt if game is paused
		if(PauseMonitor.IsPaused()) { return; }
		// Input keeps being read while the game is unpaused. The tiles still animate during a
		// pause, because their tweens ignore timescale.
		foreach (Cursor cursor in CursorMonitor.cursors) {
			TileCursor.Update(cursor);
		}
	}
	
	// Converts screen position to grid location
	public static GridLocation Vector3ToGridLocation(Vector3 inputPosition) {
		Ray touchPosition = Camera.mainCamera.ScreenPointToRay(inputPosition);
	   	// Returns the first cell whose bounds the ray hits, scanning x and then y. It returns null
	   	// when the grid has not been created or the point is off the board.
	   	for (int x = 0; x < TileManager.singleton.boundsGrid.GetLength(0); x++) {
			for (int y = 0; y < TileManager.singleton.boundsGrid.GetLength(1); y++) {
				if(TileManager.singleton.boundsGrid[x,y].IntersectRay(touchPosition)) {
					return TileManager.singleton.gridLocationGrid[x,y];
				}
			}
		}
		return null;
	}
		
	// Slides tile from source to target location
	public static void SlideTile(GridLocation sourceLocation, GridLocation targetLocation) {
		if(sourceLocation == null || targetLocation == null) { return; }
		
		// Cannot move onto same tile
		if(sourceLocation.Equals(targetLocation)) { return; }
		
		// Movement has to be linear
		if(!GridLocation.IsLinear(sourceLocation, targetLocation)) { return; }
		
		// Check if target is one tile away
		if(!GridLocation.IsNear(sourceLocation, targetLocation)) { return; }
		
		Tile sourceTile = TileManager.singleton.TileAtLocation(sourceLocation);
		if(sourceTile == null) { return; }
		
		// Cannot move a rotating tile
		if(!sourceTile.IsStill()) { return; }
		
		// Calculate direction of movement
		Vector2 direction = targetLocation.ToVector2() - sourceLocation.ToVector2();
		
		// track current and next node
		Vector2 currentNode = sourceLocation.ToVector2();
		// This walks from the source through the target until it finds the first empty cell. If
		// the row is full up to the edge, nothing moves.
		Vector2 nextNode = currentNode + direction;
		
		// Look for free space along path of movement		
		bool spaceFound = false;
		
		while(nextNode.x < TileManager.singleton.gridSize.x && nextNode.y < TileManager.singleton.gridSize.y && nextNode.x >= 0 && nextNode.y >= 0) {
			if(TileManager.singleton.TileAtLocation(new GridLocation(nextNode)) == null) {
				spaceFound = true;
				break;
			}
			nextNode += direction;
		}
		
		if(!spaceFound) { return; }
		
		// Reset direction to move in the opposite direction to found space
		direction *= -1;
				
		// Shuffle tiles along path to move back to target location
		while(nextNode != currentNode) {
			Vector2 shuffleNode = nextNode;
			nextNode += direction;
			sourceTile = TileManager.singleton.TileAtLocation(new GridLocation(nextNode));
			if(sourceTile != null) {
				TileManager.singleton.SwapTiles(new GridLocation(shuffleNode), new GridLocation(nextNode));
			}
		}
	}	
}
