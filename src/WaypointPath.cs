using UnityEngine;
using System.Collections;

/// <summary>
/// A class that easily allows you to move waypoints.
/// </summary>
class WaypointPath {
	public int currentIndex = 0;
	/// <summary>
	/// A list of waypoints of varying length.
	/// </summary>
	public ArrayList path = new ArrayList();
	public WaypointPath() {
	}
	public void AddPoint(Vector3 thisPoint) {
		path.Add(thisPoint);
	}
	public void InsertPoint( Vector3 thisPoint ) {
		// The new point becomes End(), splitting the current leg.
		path.Insert(currentIndex+1, thisPoint );
	}
	public WaypointPath Copy () {
		// currentIndex is not copied, so the copy restarts at its first leg.
		WaypointPath ret = new WaypointPath();
		ret.path = (ArrayList)path.Clone();
		return ret;
	}
	/// <summary>
	/// Returns the path point at the given index.
	/// </summary>
	public Vector3 Path(int index) {
		if (index<0 || index >= path.Count)
			return Vector3.zero;
		return (Vector3)path[index];
	}
	public Vector3 Start() {
		return Path(currentIndex);
	}
	public Vector3 End() {
		return Path(currentIndex+1);
	}
	/// <summary>
	/// Returns the distance from Start() to End()
	/// </summary>
	public float Distance() {
		// Unlike Path(), this indexes the list directly, so it throws when there is no point after
		// currentIndex.
		return Vector3.Distance(((Vector3)path[currentIndex]), ((Vector3)path[currentIndex+1]));
	}
	/// <summary>
	/// Increments the internal index and returns value based on whether or not there is a next path point.
	/// </summary>
	/// <returns>True, if there is a next path point. False otherwise and index will point to the last index</returns>
	public bool CanMoveNext() {
		// The index advances even when false is returned, so repeated calls move it past the last
		// leg.
		currentIndex++; //< not checked since the offset would be -1 anyways
		if (currentIndex>=path.Count-1)
			return false;
		return true;
	}
	/// <summary>
	/// Reverses the Waypoint path.
	/// </summary>
	public void Reverse () {
		currentIndex=0;
		path.Reverse();
	}
	/// <summary>
	/// Returns a new Waypoint path which is a copy of this one except reversed.
	/// </summary>
	public WaypointPath ReversedCopy () {
		WaypointPath ret = new WaypointPath();
		ret.path = (ArrayList)path.Clone();
		ret.path.Reverse();
		return ret;
	}
	public WaypointPath ReversedCopyAtLocation ( Vector3 thisPoint ) {
		WaypointPath ret = new WaypointPath();
		ret.path = (ArrayList)path.Clone();
		ret.currentIndex = currentIndex;
		ret.path.Insert(ret.currentIndex+1,thisPoint);
		// Counts the points after the inserted one, which after the reverse is the index of the
		// inserted point, so the copy starts there. With 5 points and currentIndex 1, the count
		// is 6 and this gives 3.
		int insertedIndex = ret.path.Count-(ret.currentIndex+2);
		ret.path.Reverse();
		ret.currentIndex = insertedIndex;
		return ret;
	}
	public override string ToString () {
		string ret = string.Empty;
		foreach (Vector3 p in path)
			ret += p;
		return ret;
	}
}
