/*
 * Loads startingScene when no ApplicationManager singleton exists yet, then disables itself.
 */
using UnityEngine;

internal class LoaderCheck : MonoBehaviour {

	public string startingScene = "Loader";
	
	private void Awake () {
		if (ApplicationManager.singleton == null) {
			Application.LoadLevel(startingScene);
		}
		
		enabled = false;
	}
	
}
