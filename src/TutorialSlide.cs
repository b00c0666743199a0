/*
 * Detects a drag while enabled: it records where a press or touch starts and ends, and on release
 * sends RunAction to its own object if the start ray hits this collider's bounds and the end ray
 * hits those of Waypoint-TileSlide2. It starts disabled, and SetEnabled turns it on and off.
 */
using UnityEngine;

class TutorialSlide:MonoBehaviour
{
	bool touchTrigger = false;
	
	Vector3 touchStartPosition = Vector3.zero;
	Vector3 touchEndPosition = Vector3.zero;
	
	GameObject targetObj = null;
	
	void Awake()
	{
		
	}
	
	public void SetEnabled( bool thisEnabled )
	{
		enabled = thisEnabled;
	}
	
	void Start()
	{
		targetObj = GameObject.Find( "Waypoint-TileSlide2" );
		// Disabled after the target is found, so input is read only between SetEnabled calls.
		enabled = false;
	}
	
	void Update()
	{
		// Platforms that match no case, the Windows editor among them, read no input.
		switch( Application.platform )
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				DoMouseInput();		
			break;
			
			case RuntimePlatform.IPhonePlayer:	
				DoTouchInput();			
			break;
		}
	}
	
	void DoMouseInput()
	{
		
		// touchTrigger marks a press in progress, so the start position is taken only on its first
		// held frame.
		if( Input.GetMouseButton( 0 ) && !touchTrigger )
		{
			touchTrigger = true;
			touchStartPosition = Input.mousePosition;
		}
		
		if( Input.GetMouseButton( 0 ) )
		{
			touchEndPosition = Input.mousePosition;
		}
		
		// The first frame the button is up after a press counts as the release.
		if( !Input.GetMouseButton( 0 ) && touchTrigger )
		{
			touchTrigger = false;
			
			CheckDone();
		}
	}
	
	void DoTouchInput()
	{
		Touch[] touch = Input.touches;
		
		foreach( Touch thisTouch in touch )
		{
			// All touches share one start field, so with several fingers the latest began touch is
			// paired with whichever one ends.
			if( thisTouch.phase == TouchPhase.Began )
			{
				touchStartPosition = thisTouch.position;
			}
			
			if( thisTouch.phase == TouchPhase.Ended )
			{
				touchEndPosition = thisTouch.position;
			
				CheckDone();
			}
		}
	}
	
	void CheckDone()
	{	
		if( ScreenPositionInBounds( touchStartPosition, this.collider.bounds ) && ScreenPositionInBounds( touchEndPosition, targetObj.collider.bounds ) )
		{
			this.gameObject.SendMessage( "RunAction", null, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	bool ScreenPositionInBounds( Vector3 thisScreenPosition, Bounds thisBounds )
	{
		Ray ray = Camera.mainCamera.ScreenPointToRay( thisScreenPosition );
		return thisBounds.IntersectRay( ray );
	}
	
}
