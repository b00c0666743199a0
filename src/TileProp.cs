using UnityEngine;

class TileProp : MonoBehaviour {
	public Tile.Type type = Tile.Type.Cross;
	
	// Disable components on startup (player drawn)
	void Awake() {
		// Starts disabled so that Update and any other per-frame methods do not run until
		// something enables it.
		enabled = false;
	}
}
