using UnityEngine;

/// <summary>
/// Tutorial tap.
/// </summary>
class TutorialTap : MonoBehaviour {
	
	/// <summary>
	/// Latched on the first frame the mouse button is held, so the start position is taken once per
	/// press and CheckDone runs once on release.
	/// </summary>
	bool touchTrigger;
	
	Vector3 touchStartPosition = Vector3.zero;
	Vector3 touchEndPosition = Vector3.zero;
	
	void Awake() {
		//Disable component on startup
		enabled = false;
	}
	
	// Function to enable / disable this component
	public void SetEnabled(bool thisEnabled) {
		enabled = thisEnabled;
	}
	
	// Recognises input from either mouse (for debugging) or touch events (for game)
	void Update() {
		// Platforms not listed here read no input at all, so the component does nothing on them
		// even when enabled.
		switch(Application.platform){
		case RuntimePlatform.OSXEditor: case RuntimePlatform.OSXWebPlayer: case RuntimePlatform.WindowsWebPlayer: {
            DoMouseInput();
            break;
		}
		case RuntimePlatform.IPhonePlayer: {
			DoTouchInput();
			break;
			}
		}
	}
	
	// Testing / debug script for computer
	void DoMouseInput() {
		// Detect for when a mouse button is pressed
		if(Input.GetMouseButton(0) && !touchTrigger) {
			touchTrigger = true;
			touchStartPosition = Input.mousePosition;
        }
		// Constantly check for touch end position
		if(Input.GetMouseButton(0)) {
			touchEndPosition = Input.mousePosition;
		}  	
        // Detect for when a mouse button is released
        if(!Input.GetMouseButton(0) && touchTrigger) {
            touchTrigger = false;
			CheckDone();
        }
	}
	
	// Script to run on actual phone
	void DoTouchInput() {
		// Each touch's start and end share the same two fields, so with several fingers the start
		// of one touch can be paired with the end of another.
		foreach (Touch touch in Input.touches) {
			// finger is put down
 			if (touch.phase == TouchPhase.Began) {
				touchStartPosition = touch.position;
 			}
			
			// finger released
			if (touch.phase == TouchPhase.Ended) {
				touchEndPosition = touch.position;
				CheckDone();
			}
		}
	}
	
	// Check if touch / tap was effective
	void CheckDone() {
		// A tap counts only when both the press and the release points hit the collider's bounds.
		// Sliding off the target and back still counts.
		if(ScreenPositionInBounds(touchStartPosition, collider.bounds) && ScreenPositionInBounds(touchEndPosition, collider.bounds)) {
				gameObject.SendMessage("RunAction", null, SendMessageOptions.DontRequireReceiver);
			}	
	}
	
	// Check if screen position is in game world bounds
	bool ScreenPositionInBounds(Vector3 thisScreenPosition, Bounds thisBounds) {
		// The bounds are tested against a ray from the main camera, so the hit test follows
		// whatever that camera sees.
		Ray touchPos = Camera.mainCamera.ScreenPointToRay(thisScreenPosition);
		return thisBounds.IntersectRay(touchPos);
	}
}
