/*
 * Walks the object along waypoint paths on its tile and on to neighbouring tiles, sending combo
 * messages as it goes. Each Update picks a random path if none is held, moves by the distance
 * earned since the last frame, and turns toward the path end over 0.2 seconds after each new
 * segment. At the end of a path it continues onto the tile ahead when both tiles are still and the
 * next one is valid. Otherwise it plays the bounce clip, takes a path on its own tile chosen by
 * PathLessThan and resets the combo. Losing its tile sends Kill.
 */
using UnityEngine;

internal class MovementChicken : MovementBase {
	
	public WaypointPath path;
	public AudioClip wallBounceAudio;
	private Delay turnDelta = new Delay(Delay.DelayType.Unpauseable);
	private float lastMoveTime;
	private Vector3 endPosition = Vector3.zero;
	
	private bool coopFinish;
	
	private void Start() {
		// Clears any inspector-set path, so ValidatePath chooses one from the starting tile on the
		// first Update.
		path = null;
	}
	
	private void Update() {
		
		if (tile == null) {
			enabled = false;	
			gameObject.SendMessage("Kill", null, SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		ValidatePath();
		
		DoMovement();
		
		LookDownPath();
	}
	
	private void ValidatePath() {
		if (path != null) return;
		if (tile == null) return;
		
		gameObject.SendMessage("AddComboTile", tile, SendMessageOptions.DontRequireReceiver);
		path = (WaypointPath)tile.paths[Randomize.Integer(0, tile.paths.Count)];
		if (path != null) path = path.Copy(); 
		path.currentIndex = 1;
		// Distance is counted from now, not from an earlier frame.
		lastMoveTime = Time.time;
		endPosition = tile.PositionRelative(path.End());
		turnDelta.Begin(0.2f);
	}
	
	private void DoMovement() {
		if (path == null) return;
		if (tile == null) return;
		
		if (tile.type == Tile.Type.Coop) {
			// coopFinish makes the coop ending start only once per chicken.
			if (!coopFinish) {
				coopFinish = true;
				CameraFollowInCoop();
			}
		}
		
		// lastMoveTime keeps advancing while dizzy, so time spent dizzy does not turn into
		// distance on recovery.
		if (IsDizzy()) {
			lastMoveTime = Time.time;
			return;
		}
		
		endPosition = tile.PositionRelative(path.End());
		
		float travelDistance = Travel();
		float targetDistance = Vector3.Distance(endPosition, transform.position);
		Vector3 targetDirection = Vector3.Normalize(endPosition - transform.position);
		
		// When short of the end point, move the full distance. Otherwise stop on the end point and
		// spend the rest on the next path below.
		if (targetDistance > travelDistance) {
			transform.Translate(targetDirection * travelDistance, Space.World);
		}else{
			
			transform.Translate(targetDirection * targetDistance, Space.World);
			
			travelDistance -= targetDistance;
			
			if (!path.CanMoveNext()) {
				
				WaypointPath newPath = null;
				Tile newTile = null;
				
				if (tile.IsStill()) {
					// Looks for the tile one grid step along the current heading.
					newTile = TileManager.singleton.TileAtLocation(tile.gridLocation.AddVector(targetDirection));
					if (newTile != null) {
						if (newTile.IsStill()) {
							if (ValidTile(newTile)) {
								newPath = newTile.PathLessThan(1f, transform.position);
							}
						}
					}
				}
				
				if ((newTile != null) && (newPath != null)) {
					
					if (newPath != null) newPath = newPath.Copy(); 
					
					tile = newTile;
					transform.parent = tile.transform;
					
					path = newPath;
					path.currentIndex = 0;
					gameObject.SendMessage("AddComboTile", tile, SendMessageOptions.DontRequireReceiver);
					
				}else{
					
					// No way forward: stay on this tile, take the path PathLessThan picks here,
					// and restart the combo from this tile.
					AudioEffect.PlayClip(wallBounceAudio);
					path = tile.PathLessThan(1f, transform.position);
					if (path != null) path = path.Copy(); 
					if (path != null) path.currentIndex = 0;
					
					gameObject.SendMessage("ClearComboTiles", null, SendMessageOptions.DontRequireReceiver);
					gameObject.SendMessage("AddComboTile", tile, SendMessageOptions.DontRequireReceiver);
					
					gameObject.SendMessage("ResetMulitiplier", null, SendMessageOptions.DontRequireReceiver);
				}
				
			}
			
			// With no path starting here, ValidatePath picks one of the tile's paths next frame.
			if (path == null) return;
			endPosition = tile.PositionRelative(path.End());
			targetDirection = Vector3.Normalize(endPosition - transform.position);
			transform.Translate(targetDirection * travelDistance, Space.World);
			
			// Each new segment restarts the 0.2-second turn toward its end.
			turnDelta.Begin(0.2f);
			
		}
		
	}
	
	public void Deflect() {
		ReverseOnSpot();
	}
	
	/// <summary>
	/// Requires a current path. Builds a path from the points up to and including the current index
	/// plus the current local position, reverses it so it starts here, and turns the object 180
	/// degrees at once.
	/// </summary>
	public void ReverseOnSpot() {
		
		WaypointPath thisPath = new WaypointPath();
		for (int i = 0; i <= path.currentIndex; i++) {
			thisPath.path.Add((Vector3) path.path[i]);
		}
		
		thisPath.AddPoint(gameObject.transform.localPosition);
		path = thisPath.ReversedCopy();
		path.currentIndex = 0;
		
		gameObject.SendMessage("ClearComboTiles", null, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("ResetMulitiplier", null, SendMessageOptions.DontRequireReceiver);
		
		gameObject.transform.Rotate(0, 180, 0);
		
	}
	
	private void LookDownPath() {
		if (path == null) return;
		if (!turnDelta.IsActive()) return;
		
		Vector3 targetDirection = endPosition - gameObject.transform.position;
		
		if (targetDirection != Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
			// Slerping from the current rotation by a fraction that rises from 0 to 1 over 0.2
			// real seconds ends exactly facing the path end. The zero-vector check above skips
			// LookRotation when no direction exists.
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRotation, turnDelta.Delta());
		}
		
		if (turnDelta.IsDone()) {
			turnDelta.Reset();
		}
	}
	
	private float Travel() {
		// Example: 0.02 seconds since the last move, at speed 3 with boost 1, gives 0.08 units.
		float thisDistance = (Time.time - lastMoveTime) * (speed + Boost());
		lastMoveTime = Time.time;
		return thisDistance;
	}
	
	/// <summary>
	/// Sets boostValid to false so Boost returns 0, and adds CoopEnding to the object named
	/// CoopFollowIn if one exists.
	/// </summary>
	public void CameraFollowInCoop() {
		boostValid = false;
		GameObject coopFollowIn = GameObject.Find("CoopFollowIn");
		if (coopFollowIn != null) {
			coopFollowIn.AddComponent(typeof(CoopEnding));
		}
	}
	
}
