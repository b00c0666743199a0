/*
 * Moves a bee between random tiles of the grid. After a random wait it picks any tile; if that
 * tile passes ValidTile, the bee turns toward it, flies there with iTween and settles on arrival.
 * While the isDizzy field is set, no new flight starts. A failed pick leaves the timer done, so a
 * new random tile is tried every frame.
 */
using UnityEngine;
using System.Collections;

internal class MovementBee : MovementBase {
	
	public Vector2 waitDelay = Vector2.zero;
	public AudioClip beginMoveAudio;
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
				MoveToTarget();
			}
		}
	}
	
	private void WaitStart() {
		waitTimer.BeginWithRandom(waitDelay.x, waitDelay.y);
	}
	
	private void MoveToTarget(){
		
		foreach(Transform child in transform) {
			if (child.animation != null) {
				child.animation.Play();	
			}
		}
		
		// Detached from the tile so the tween moves the bee in world space, free of the tile's
		// movement.
		transform.parent = null;
		
		// Flight time scales with distance: 6 units at speed 3 takes 2 seconds, starting after the
		// 0.2-second turn.
		float inTime = Vector3.Distance(targetLocation.ToVector3(), transform.position) / speed;
		
		Hashtable h = new Hashtable();	
		h.Add("looktarget", targetLocation.ToVector3());
		h.Add("time", 0.2f);
		h.Add("axis", "y");
		h.Add("easetype", iTween.EaseType.easeInOutCubic);
		iTween.LookTo(gameObject, h);

		h = new Hashtable();
		h.Add("position", targetLocation.ToVector3());
		h.Add("time", inTime);
		h.Add("delay", 0.2f);
		h.Add("oncompletetarget", gameObject);
		h.Add("oncomplete", "MoveToTargetDone");
		h.Add("easetype", iTween.EaseType.easeInOutCubic);
		iTween.MoveTo(gameObject, h);
		
		AudioEffect.PlayClip(beginMoveAudio);
	}
	
	public void MoveToTargetDone() {
		
		foreach(Transform child in transform) {
			if (child.animation != null) {
				child.animation.Stop();	
			}
		}
		
		tile = TileManager.singleton.TileAtLocation(targetLocation);
		
		// If the tile is no longer valid on arrival, a zero wait makes Update pick a new target
		// once any time has passed.
		if (!ValidTile(tile)) {
			waitTimer.Begin(0);	
		}else{
			WaitStart();
			gameObject.transform.parent = tile.gameObject.transform;
		}
	}
	
	public GridLocation FindTargetLocation() {
		Tile thisTile = (Tile) TileManager.singleton.tiles[Randomize.Integer(0, TileManager.singleton.tiles.Count)];
		if (thisTile == null) return null;
		if (!ValidTile(thisTile)) return null;
		return thisTile.gridLocation;
	}
	
	public override bool LocationValid(GridLocation targetLocation) {
		if (targetLocation == null) return false;
		if (targetLocation.Equals(lastLocation)) return false;
		return base.LocationValid(targetLocation);
	}
	
}
