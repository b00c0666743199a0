/*
 * Tracks each pointer that went down on a tile, keyed by cursor id in a static list, and turns its
 * phases into tile actions. Dragging slides the tile toward the cell under the pointer. A short
 * tap turns the tile. A flick that never left the start cell slides the tile one step in the
 * flick's direction. An entry removes itself on end or cancel, or when its tile is gone.
 */
using UnityEngine;
using System.Collections.Generic;

class TileCursor {
	public int cursorId;
	public Tile tile;
	public GridLocation startLocation;
	static public List<TileCursor> cursors = new List<TileCursor>();
	bool rotateValid = true;
	Vector3 startPosition = Vector3.zero;
	
	public TileCursor(Cursor cursor, Tile thisTile) {
		// Only a Began phase registers the cursor; in any other phase the object is built but
		// never enters the list.
		if(cursor.phase != Cursor.Phase.Began) { return; }
		cursorId = cursor.id;
		tile = thisTile;
		startLocation = tile.gridLocation;
		startPosition = cursor.position;
		cursors.Add(this);
	}
	
	static public void Update(Cursor cursor) {
		// The first entry with a matching id handles the event. A cursor with no entry is picked
		// up only on Began over a tile.
		for (int i = cursors.Count-1; i >= 0; i--) {
			if(cursors[i].cursorId == cursor.id) {
				cursors[i].update(cursor);
				return;
			}
		}
		if(cursor.phase != Cursor.Phase.Began) { return; }
		Tile tileUnderMouse = TileForPosition(cursor.position);
		if(tileUnderMouse == null) { return; }
		new TileCursor(cursor, tileUnderMouse);
	}
	
	static public Tile TileForPosition(Vector3 thisPosition) {
		GridLocation loc = TileControl.Vector3ToGridLocation(thisPosition);
		if(loc == null) return null;
		return TileManager.singleton.TileAtLocation(loc);
	}
	
	void update(Cursor cursor) {
		if(tile == null) { Kill(); return; }
		
		// other positions if cursor is moving
		GridLocation cursorGrid = null;

		switch (cursor.phase) {
		case Cursor.Phase.Began:
			rotateValid = true;
			tile = TileForPosition(cursor.position);
			if(tile == null) {Kill(); return; }
			startLocation = tile.gridLocation;
			startPosition = cursor.position;
			break;
		case Cursor.Phase.Stationary:
			cursorGrid = TileControl.Vector3ToGridLocation(cursor.position);
			TileControl.SlideTile(tile.gridLocation, cursorGrid);
			break;
		case Cursor.Phase.Moved:
			cursorGrid = TileControl.Vector3ToGridLocation(cursor.position);
			TileControl.SlideTile(tile.gridLocation, cursorGrid);
			if(cursorGrid != null) {
				// Once the pointer leaves the start cell, the gesture stops counting as a tap or
				// flick.
				if(!cursorGrid.Equals(startLocation)) { rotateValid = false; }
			}
			break;
		case Cursor.Phase.Ended:
			cursorGrid = TileControl.Vector3ToGridLocation(cursor.position);
			if(rotateValid) {
				// Pointer travel of at least flickThreashhold (20 by default) counts as a flick.
				// AddNormal turns its direction into one grid step from the cell under the
				// pointer; a move straight to the right targets x+1.
				if(Vector3.Distance(startPosition, cursor.position) >= TileControl.singleton.flickThreashhold) {
					if(cursorGrid != null) {
						TileControl.SlideTile(tile.gridLocation, cursorGrid.AddNormal(Vector3.Normalize(cursor.position - startPosition)));
					}
				} else {
					tile.Turn();
				}
			} else {
				TileControl.SlideTile(tile.gridLocation, cursorGrid);
			}
			Kill();
			break;
		case Cursor.Phase.Canceled:
			Kill();
			break;
		}
	}
	
	public void Kill() {
		cursors.Remove(this);
	}
}
