using UnityEngine;
using System;

// Stores the X and Y grid location of an object
class GridLocation {
	public int x;
	public int y;
	
	public GridLocation() {}
	public GridLocation(int thisX, int thisY) { x = thisX; y = thisY; }
	/// <summary>
	/// Convert.ToInt16 rounds to the nearest integer, with halves going to the even number (2.5
	/// becomes 2, 3.5 becomes 4), and throws for values outside the short range.
	/// </summary>
	public GridLocation(float thisX, float thisY) { x = Convert.ToInt16(thisX); y = Convert.ToInt16(thisY); }
	public GridLocation(Vector2 vector) { x = Convert.ToInt16(vector.x); y = Convert.ToInt16(vector.y); }
	
	// Randomizer
	public static System.Random randomSeed = new System.Random(System.DateTime.Now.Millisecond);
	
	// Get GridLocation relative to this Vector3;
	public GridLocation AddVector(Vector3 thisVec) {
		GridLocation newLoc = new GridLocation(this.x, this.y);
		// The world Z component maps to grid y, matching ToVector3, which places grid y on the Z
		// axis.
		newLoc.x += Convert.ToInt16(thisVec.x);
		newLoc.y += Convert.ToInt16(thisVec.z);
		return newLoc;
	}
	
	public bool IsInside(Vector2 thisSize) {
		if(x < 0 || y < 0) { return false; }
		// Valid cells run from 0 to size-1 inclusive on each axis.
		if(x >= thisSize.x || y >= thisSize.y) return false;
		return true;
	}
	
	// Generates a random grid location
	public static GridLocation Random(Vector2 thisSize)  {
		return new GridLocation(Randomize.Integer(0, (int)thisSize.x), Randomize.Integer(0, (int)thisSize.y));
	}
	
	public static Vector2 Direction(GridLocation sourceLocation, GridLocation targetLocation) {
		if(sourceLocation == null || targetLocation == null) { return Vector2.zero; }
		return new Vector2(targetLocation.x - sourceLocation.x, targetLocation.y - sourceLocation.y);
	}
	
	public static GridLocation Add(GridLocation source, GridLocation target) {
		GridLocation result = new GridLocation();
		if(source != null) result = source.Copy();
		if(target != null) {
			result.x += target.x;
			result.y += target.y;
		}
		return result;
	}
	
	public GridLocation Add(Vector3 direction) {
		// This reads direction.y, not z as AddVector does, and casting to int truncates toward
		// zero (0.9 becomes 0).
		return new GridLocation { x = this.x + (int)direction.x, y = this.y + (int)direction.y };		
	}
	
	public GridLocation AddNormal(Vector3 direction) {
		GridLocation result = Copy();
		// Each move snaps to an axis only within 20 degrees of it. A diagonal such as 45 degrees
		// matches no branch and returns an unchanged copy.
		float angleToLeft = Vector3.Angle(direction, Vector3.left);
		float angleToUp = Vector3.Angle(direction, Vector3.up);
		if(angleToLeft <= 20) { result.x-=1; }
		if(angleToLeft >= 70 && angleToLeft <= 110 && angleToUp <=20) { result.y+=1; }
		if(angleToLeft >= 70 && angleToLeft <= 110 && angleToUp >=160) { result.y-=1; }
		if(angleToLeft >= 160) { result.x+=1; }
		return result;
	}
	
	public GridLocation Copy() {
		return new GridLocation(x,y);
	}
	
	// check if source is in the same horizontal of vertical line as target
	public static bool IsLinear(GridLocation sourceLocation, GridLocation targetLocation) {
		if(sourceLocation == null || targetLocation == null) { return false; }
		// The exact angle comparisons hold for grid offsets, because these are multiples of 8 that
		// lie exactly on the axes. Equal locations give a zero vector, which the caller rules out
		// beforehand.
		float target = Vector3.Angle(targetLocation.ToVector3() - sourceLocation.ToVector3(), Vector3.left);
		if(target == 0 || target == 90 || target == 180) { return true; }
		return false;
	}
	
	// check if target is 1 tile away from source
	public static bool IsNear(GridLocation sourceLocation, GridLocation targetLocation) {
		Vector2 direction = Direction(sourceLocation, targetLocation);
		// This is true only for the four orthogonal neighbours at distance 1; diagonals and equal
		// cells return false.
		if((direction.x == 0 && Math.Abs(direction.y) == 1) || (direction.y == 0 && Math.Abs(direction.x) == 1)) {
			return true;				
		}
		return false;
	}
	
	// converts grid to Vector3 position
	public Vector3 ToVector3() {
		// Each cell is 8 world units wide. For example, (2,1) maps to (16, 0, 8).
		return new Vector3(x * 8, 0, y * 8);
	}
	
	public Vector2 ToVector2() {
		return new Vector2(x, y);
	}
		
	public override string ToString() {
		return "("+x+","+y+")";
	}
	
	// Test if two gridLocations are equal
	public static bool IsEqual(GridLocation sourceLoc, GridLocation targetLoc) {
		if(sourceLoc == null || targetLoc == null) { return false; }
		// This resolves to the typed Equals overload, which compares coordinates rather than
		// references.
		return sourceLoc.Equals(targetLoc);
	}
	
	// Override equals function
	public bool Equals(GridLocation newLoc) {
		if (newLoc == null) return false;
		return (x == newLoc.x) && (y == newLoc.y);
	}
	
	// Check if two gridlocations are linear (in line with the X or Y axis from one another)
	public bool isInLine(GridLocation newLoc) {
		if(newLoc == null) return false;
		// XOR means exactly one axis matches, so a location is not counted as in line with itself.
		if((newLoc.x == x) ^ (newLoc.y == y)) { return true; }
		return false;
	}
	
	// Check if two gridlocations are near (within 2 nodes from one another)
	public bool isNear(GridLocation newLoc) {
		if(newLoc == null) return false;
		// This uses XOR across four tests, so it is true when an odd number of them hold. Diagonal
		// offsets such as (1,1) also satisfy it, which is why isNextTo also requires isInLine.
		if((newLoc.x + 1 == x) ^ (newLoc.x - 1 == x) ^ (newLoc.y - 1 == y) ^ (newLoc.y + 1 == y)) {
			return true;
		} 
		return false;
	}
	
	public bool isNextTo(GridLocation newLoc) {
		return (isNear(newLoc) && isInLine(newLoc) && !Equals(newLoc));
	}
}
