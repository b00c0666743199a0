/*
 * Acts as a screen button: each frame it turns the transform's position and scale, read as
 * fractions of the screen, into a pixel rectangle, then watches the single active cursor. A press
 * that ends inside the rectangle, within 10 units of where it began, plays the click clip and
 * sends RunAction to the object's own components.
 */
using UnityEngine;

internal class ImageButton : MonoBehaviour {
	
	/// <summary>
	/// Shared by every button; false blocks input on all of them.
	/// </summary>
	public static bool buttonsEnabled = true;
	public AudioClip clickAudioClip;
	
	private Rect bounds = new Rect(0, 0, 0, 0);
	private Vector3 cursorStartPosition = Vector3.zero;
	
	/// <summary>
	/// Same computation as UpdateBounds, so the rectangle exists before the first Update.
	/// </summary>
	private void Start() {
		bounds.width = Screen.width * transform.lossyScale.x;
		bounds.height = Screen.height * transform.lossyScale.y;
		bounds.x = (Screen.width * transform.position.x) - bounds.width / 2;
		bounds.y = (Screen.height * transform.position.y) - bounds.height / 2;		
	}
	
	private void Update() {
		UpdateBounds();
		ProcessInput();
	}
	
	public void UpdateBounds() {
		// Example: on a 480×320 screen, position (0.5, 0.5) and scale (0.25, 0.25) give a 120×80
		// rectangle at (180, 120), centred on the screen.
		bounds.width = Screen.width * transform.lossyScale.x;
		bounds.height = Screen.height * transform.lossyScale.y;
		bounds.x = (Screen.width * transform.position.x) - bounds.width / 2;
		bounds.y = (Screen.height * transform.position.y) - bounds.height / 2;
	}
	
	private void ProcessInput() {
		
		if (ApplicationManager.isLoading) return;
		
		if (!buttonsEnabled) return;
		
		int totalCursors = CursorMonitor.cursors.Count;
		
		// Zero cursors or several cursors are ignored, so multi-touch never presses a button.
		if ( totalCursors != 1 ) {
			return;
		}
		
		Cursor cursor = (Cursor) CursorMonitor.cursors[0];
		
		switch ( cursor.phase ) {
		case Cursor.Phase.Began:
			cursorStartPosition = cursor.position;
			break;
		case Cursor.Phase.Ended:
			if (bounds.Contains(cursor.position) && Vector3.Distance(cursor.position, cursorStartPosition) <= 10f) {
				AudioEffect.PlayClip(clickAudioClip);
				gameObject.SendMessage("RunAction", null, SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
		
	}
	
}
