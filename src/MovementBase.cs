/*
 * Base for entities that move on the grid. It keeps the current tile and parents the object to it,
 * decides which tiles may be entered, runs a dizzy timer and computes the speed boost. Subclasses
 * call ValidTile or LocationValid to choose targets, then settle on them through SetOnTile or by
 * parenting directly.
 */
using UnityEngine;

internal class MovementBase : MonoBehaviour {
	
	public Tile tile;
	public bool canMoveToCoop;
	public float boostMax;
	public bool canBeDizzied;
	public EntityBase.EntityType[] avoidEntities = new EntityBase.EntityType[0];
	public EntitySpawnManager subSpawner;
	public bool isDizzy;
	
	public float speed = 3f;
	public float dizzyTime = 5f;
	private Delay dizzyDelay = new Delay();
	public bool boostValid = true;
	/// <summary>
	/// Stays 0 until SetBoostMultiplier is called, so Boost returns 0 until then.
	/// </summary>
	private float boostMultiplier;
	
	public void SetDizzy(bool thisDizzy) {
		isDizzy = thisDizzy;
		if (thisDizzy) dizzyDelay.Begin(dizzyTime); else dizzyDelay.Reset();
	}
	
	private void Awake() {	
		
	}
	
	public void SetSubSpawner(EntitySpawnManager thisSpawner) {
		subSpawner = thisSpawner;	
	}
	
	public virtual void SetCurrentTile(Tile thisTile) {
		SetOnTile(thisTile);	
	}
	
	public void SetOnTile(Tile thisTile) {
		tile = thisTile;
		CenterOnTile(tile);
	}
	
	public void SetBoostMultiplier(float thisFloat) {
		boostMultiplier = thisFloat;
	}
	
	public float Boost() {
		if (!boostValid) return 0f;
		// Example: boostMax 2 with a multiplier of 0.5 adds 1 to speed.
		return boostMax * boostMultiplier;
	}
	
	/// <summary>
	/// Reports dizzy while the timer runs. The call that finds the timer done resets it and still
	/// returns true, so the next call returns false. The isDizzy field changes only through
	/// SetDizzy.
	/// </summary>
	public bool IsDizzy() {
		
		if (dizzyDelay.IsActive()) {
			
			if (dizzyDelay.IsDone()) {
				dizzyDelay.Reset();
			}
			
			return true;
		}
		
		return false;
	}
	
	public void CenterOnTile(Tile thisTile) {
		if (thisTile == null) return;
		
		transform.position = thisTile.gameObject.transform.position;
		// Parenting makes the object move along with the tile.
		transform.parent = thisTile.transform;
	}
	
	public void SetConfig(ObjectConfig objectConfig) {
		
		if (objectConfig == null) {
			return;	
		}
		
		speed = objectConfig.Speed;
		boostMax = objectConfig.Boost;
	}
	
	public virtual bool LocationValid(GridLocation location) {
		Tile tile = TileManager.singleton.TileAtLocation(location);
		if (tile == null) return false;
		return ValidTile(tile);
	}
	
	public virtual bool ValidTile(Tile tile) {
		if (tile == null) return false;
		
		if ((tile.type == Tile.Type.Coop) && (!canMoveToCoop)) {
			return false;
		}
		
		if (!tile.IsStill()) {
			return false;	
		}
		
		// Any EntityCollider under the tile whose type is in avoidEntities blocks the tile; an
		// empty avoidEntities blocks nothing.
		EntityCollider[] colliders = tile.gameObject.GetComponentsInChildren<EntityCollider>();
		foreach(EntityCollider col in colliders) {
			foreach(EntityBase.EntityType entType in avoidEntities) {
				if (col.entityType == entType) {
					return false;	
				}
			}
		}
		
		return true;
	}
}
