/*
 * Hops a fox across the grid. After a random wait it collects, in each of four directions, the
 * nearest enterable location within maxTravel steps, picks one at random and jumps there along an
 * arc with iTween. On landing it settles on the tile and restarts the wait, retries on the next
 * check if the tile is no longer valid, or sends Kill if there is no tile. While the isDizzy field
 * is set, no new jump starts.
 */
using UnityEngine;
using System.Collections;

internal class MovementFox : MovementBase {
	
	public int maxTravel = 2;
	public Vector2 waitDelay = Vector2.zero;
	public GameObject landingParticlePrefab;
	private GridLocation targetLocation;
	private GridLocation lastLocation;
	private Delay waitTimer = new Delay();
	
	private void Start() {
		WaitStart();	
	}
	
	private void Update() {
		if (isDizzy) {
			return;	
		}
		
		if (waitTimer.IsDone()) {
			targetLocation = FindTargetLocation();
			
			if (targetLocation != null) {
				waitTimer.Reset();	
				MoveToTarget(CreateMovementPath(targetLocation.ToVector3()));
			}
		}
	}
	
	private void WaitStart() {
		waitTimer.BeginWithRandom(waitDelay.x, waitDelay.y);
	}
	
	private Vector3[] CreateMovementPath(Vector3 targetPosition) {
		
		Vector3[] path = new Vector3[3];
		
		path[0] = gameObject.transform.position;
		path[2] = targetPosition;
		// The middle point sits halfway along the jump and is raised by half the distance: from
		// (0,0,0) to (4,0,0) it is (2,2,0).
		path[1] = (path[0] + (path[2] - path[0]) / 2) + (Vector3.up * (Vector3.Distance(path[0], path[2]) * 0.5f)); 
		
		return path;
	}
	
	private void MoveToTarget(Vector3[] thisPath) {
		
		//jump off tile, jump to tile
		gameObject.transform.parent = null;
		TurnToPosition(thisPath[2]);
		Hashtable h = new Hashtable();
		
		// Time follows the straight-line distance, so 4 units at speed 3 take about 1.33 seconds.
		float moveTime = Vector3.Distance(thisPath[2], thisPath[0]) / speed;
		
		h.Add("path", thisPath);
		h.Add("time", moveTime);
		h.Add("delay", 0.1f);
		h.Add("oncomplete", "MoveToTargetDone");
		h.Add("oncompletetarget", gameObject);
		h.Add("easetype", iTween.EaseType.easeInCubic);
		
		iTween.MoveTo(gameObject, h);
		
	}
	
	public void MoveToTargetDone() {
		
		tile = TileManager.singleton.TileAtLocation(targetLocation);
		
		// No tile at the target sends Kill with the fox's object as the parameter.
		if (tile == null) {
			gameObject.SendMessage("Kill", gameObject, SendMessageOptions.DontRequireReceiver);
			return;
		}

		if (landingParticlePrefab != null) {
			Instantiate(landingParticlePrefab,
				transform.position,
				Quaternion.identity);
		}
		
		if (!ValidTile(tile)) {
			waitTimer.Begin(0);	
		}else{
			WaitStart();
		}
		// The fox parents to the tile even when the tile is invalid, so it moves with the tile
		// while waiting to retry.
		gameObject.transform.parent = tile.gameObject.transform;
	}

	
	private void TurnToPosition(Vector3 thisPosition) {
		
		Hashtable h = new Hashtable();	
		h.Add("looktarget", thisPosition);
		h.Add("time", 0.1f);
		h.Add("axis", "y");
		h.Add("easetype", iTween.EaseType.easeInOutCubic);
		
		iTween.LookTo(gameObject, h);
		
	}
	public GridLocation FindTargetLocation() {
		
		// Without a tile there are no targets, and Update retries every frame.
		if (tile == null) return null;
		
		ArrayList targetLocations = new ArrayList();
		GridLocation sourceLocation = tile.gridLocation;
		
		targetLocations.AddRange(LocationsInDirection(sourceLocation, Vector3.left));
		targetLocations.AddRange(LocationsInDirection(sourceLocation, Vector3.right));
		targetLocations.AddRange(LocationsInDirection(sourceLocation, Vector3.up));
		targetLocations.AddRange(LocationsInDirection(sourceLocation, Vector3.down));
		
		if (targetLocations.Count <= 0) return null;
		return (GridLocation) targetLocations[Randomize.Integer(0, targetLocations.Count)];
		
	}
	
	private ArrayList LocationsInDirection(GridLocation sourceLocation, Vector3 direction) {
		
		ArrayList validLocations = new ArrayList();
		
		if (sourceLocation == null) return validLocations;
		
		// Returns at the first valid step, so each direction adds at most one location. With
		// maxTravel 2, a blocked first square still allows a jump to the second.
		for (int i = 1; i <= maxTravel; i++) {
			
			GridLocation newLocation = sourceLocation.Add(direction * i);	
			
			if (LocationValid(newLocation)) {
				validLocations.Add(newLocation);
				return validLocations;
			}
			
		}
		
		return validLocations;
	}
	
	
	/// <summary>
	/// Used by LocationsInDirection; rejects the previous location before the base grid check.
	/// </summary>
	public override bool LocationValid(GridLocation targetLocation) {
		if (targetLocation == null) return false;
		if (targetLocation.Equals(lastLocation)) return false;
		return base.LocationValid(targetLocation);
	}
	
}
