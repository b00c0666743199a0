/*
 * Spawns coop tiles into random empty cells of the shared tile grid, registers each with
 * TileManager and keeps its own list of the tiles it placed.
 */
using UnityEngine;
using System.Collections;

class CoopSpawner : EntitySpawnManager {
	public Tile coopPrefab;
	ArrayList tileList = new ArrayList();
	public AudioClip spawnClip;
	
	void Start() {
		// A positive objective count is passed to ObjectiveManager only when this spawner may set
		// the requirement.
		if(iOnObjective > 0 && canDictateObjectiveRequirement) {
			ObjectiveManager.SetRequired(iOnObjective);
		}
	}
	
	// Spawns a coop tile at a random empty position in the tileManager grid
	public override GameObject SpawnObject() {
		if(entityPrefab == null) { return null; }
		
		ArrayList openList = TileManager.singleton.EmptyLocationList();
		// When the grid is full the spawn returns null before the clip plays or anything is
		// created.
		if(openList.Count <= 0) { return null; }
		
		AudioEffect.PlayClip(spawnClip);
		
		GridLocation targetLoc = (GridLocation)openList[Randomize.Integer(0, openList.Count)];
		GameObject newEntity = (GameObject)Instantiate(entityPrefab);
		newEntity.SendMessage("SetConfig", config, SendMessageOptions.DontRequireReceiver);
		Tile newTile = (Tile)newEntity.GetComponent(typeof(Tile));
		TileManager.singleton.AddTileToLocation(newTile, targetLoc);
		tileList.Add(newTile);
		totalSpawned++;
		// Only the first spawn with a non-empty description registers it, so later coops add no
		// repeat entries.
		if(totalSpawned == 1 && sDescription != string.Empty) {
			EntityDescriptionManager.Add(newTile.gameObject, spawnerConfigType, sDescription);
		}
		return newEntity;
	}
}
