/*
 * Shows a floating text label at a world position. Create converts the position to screen
 * fractions, instantiates the prefab there and calls Show. Show sets the text and floats it
 * upward, and the object is destroyed when the tween completes.
 */
using UnityEngine;
using System.Collections;

internal class PowerUpText : MonoBehaviour {
	
	public static void Create(PowerUpText prefab, 
		string labelText,
		Vector3 thisPosition) {
		
		if (prefab == null) return;
		
		Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(thisPosition);
		screenPoint.z = 10;
		
		// Example: screen point (240, 160) on a 480×320 screen becomes (0.5, 0.5), with z set to
		// 10.
		screenPoint.x = (screenPoint.x / Screen.width);
		screenPoint.y = (screenPoint.y / Screen.height);
		
		GameObject newPrefab = (GameObject)Instantiate(prefab.gameObject, screenPoint, Quaternion.identity);
		PowerUpText puText = (PowerUpText)newPrefab.GetComponent(typeof(PowerUpText));
		if (puText != null) {
			puText.Show(labelText);
		}
		
	}
	
	private void Awake () {
		 // The component needs no Update; it only reacts to Show and to the iTween completion
		 // callback.
		 enabled = false;
	 }
	
	
	public void Show(string thisLabel) {
		
		if (guiText == null) {
			Destroy (gameObject);
			return;
		}
		
		guiText.text = thisLabel;
		
		Hashtable h = new Hashtable();
		
		// Rises 0.3 screen heights over one second of real time, then OnDone destroys the object.
		h.Add("y", 0.3f);
		h.Add("time", 1f);
		h.Add("ignoretimescale", true);
		h.Add("oncomplete", "OnDone");
		h.Add("oncompletetarget", gameObject);
		h.Add("easetype", iTween.EaseType.linear);
		
		iTween.MoveBy(gameObject, h);
		
	}
	
	public void OnDone() {
		Destroy (gameObject);
	}

	
}
