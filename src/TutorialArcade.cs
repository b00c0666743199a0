using UnityEngine;
using System.Collections;

/// <summary>
/// Scripted tutorial state machine. Each working state runs once in Update, then parks in
/// WaitForNext until Next or a callback moves on to nextState.
/// </summary>
class TutorialArcade:MonoBehaviour
{

	/// <summary>
	/// LevelComplete is only reached if something outside sets it; no state here leads to it.
	/// </summary>
	public enum State
	{
		WaitForNext,
		Start,
		IntroduceChicken,
		IntroduceRotating,
		MoveChickenAfterRotating,
		IntroduceSliding,
		MoveChickenAfterSliding,
		IntroduceCoop,
		IntroduceBounce,
		MoveToCoop,
		MoveIntoCoop,
		LevelComplete
	};

	public GameObject nextButton;
	public AudioClip comboSound;
	public AudioClip coopSound;
	public AudioClip bounceSound;
	
	public State state = State.Start;
	public State nextState = State.IntroduceChicken;
	

	public GameObject coopObj;
	public GameObject levelCompletePrefab;

	void Start()
	{
		coopObj = GameObject.Find( "Tile_Coop" );
		// Hidden until the IntroduceCoop step.
		coopObj.SetActiveRecursively( false );
		
		//Required number of tiles to win this level
		ObjectiveManager.SetRequired( 2 );
		
		//Our next button for this tutorial
		nextButton = GameObject.Find( "NextButton" );
		
		//The starting state and ending state are hardcoded here. always start with start and end with intro to move chciken
		SetState( State.Start, State.IntroduceChicken );
	}
	
	void Update()
	{
		switch( state )
		{
			//state that moves camera to the waypoint to give tutorial instructions
			case State.Start:
				// Snaps without animation so the first frame already shows the start view.
				MoveCameraToWaypoint( "Waypoint-Start", false );
				SetDescriptor( "How To Play", "Welcome to Chicken Escape. Lets go through some quick examples on how to play." );
				SetState( State.WaitForNext, State.IntroduceChicken );
			break;
			
			//state that moves camera to show relationship to player and the chicken on the road
			case State.IntroduceChicken:
				MoveCameraToWaypoint( "Waypoint-Chicken" );
				SetDescriptor( "The Chicken", "The chicken is constantly moving so you must guide her." );
				SetState( State.WaitForNext, State.IntroduceRotating );
			break;
			
			//state that moves camera to give tutorial instructions of tile rotation
			case State.IntroduceRotating:
				// The next button is hidden while the player must act and comes back from a tween
				// callback such as RotateTileDone or BounceDone.
				nextButton.SetActiveRecursively( false );
				MoveCameraToWaypoint( "Waypoint-Rotating" );
				SetDescriptor( "Rotating Tiles", "To rotate any tile, simply tap on the tile.  Give it a try!" );
				StartFingerTapping();
				SetState( State.WaitForNext, State.MoveChickenAfterRotating );
			break;
			
			//state that rotates the tile, after which the chicken moves to the next waypoint
			case State.MoveChickenAfterRotating:
				// Reached through Next, which the tap watcher is expected to call; the tile turns
				// and the chicken walks on whether or not the player tapped it.
				RotateTile();
				StopFingerTapping();
				// Same waypoint again to re-centre the camera in case it drifted.
				MoveCameraToWaypoint( "Waypoint-Rotating" );
				SetDescriptor( "Combos", "To make a combo the chicken has to walk across 2 or more consecutive tiles of the same 'color'." );
				SetState( State.WaitForNext, State.IntroduceSliding );
			break;
	
			//state that moves the camera 
			case State.IntroduceSliding:
				nextButton.SetActiveRecursively( false );
				StartFingerSliding();
				MoveCameraToWaypoint( "Waypoint-CameraSlideTile" );
				SetDescriptor( "Sliding Tiles", "Now try to make a combo by sliding the tile into position for chicken." );
				SetState( State.WaitForNext, State.MoveChickenAfterSliding );
			break;
			
			//state that moves a tile and from there, moves the chicken to a different waypoint
			case State.MoveChickenAfterSliding:
				// The slide finishes in SlideTileDone, which moves the chicken and then awards the
				// combo.
				SlideTile();
				StopFingerSliding();
				SetDescriptor( "Great!", "Good job.  The chicken made a combo by walking over two red tiles!" );
				SetState( State.WaitForNext, State.IntroduceCoop );
			break;
			
			//state that moves the camera off to look at the coop
			case State.IntroduceCoop:
				// Turned on again here after being hidden in Start.
				coopObj.SetActiveRecursively( true );
				AudioEffect.PlayClip( coopSound );
				MoveCameraToWaypoint( "Waypoint-CameraCoop" );
				SetDescriptor( "Chicken Coop", "The chicken coop appears after completing the required number of tiles." );
				SetState( State.WaitForNext, State.IntroduceBounce );
			break;
			
			//state that moves the chicken to the crappy waypoint and moves camera to the bounce point for instructions
			case State.IntroduceBounce:
				nextButton.SetActiveRecursively( false );
				// BounceDone turns the chicken round and shows Next once the walk ends.
				MoveChickenToWaypoint( "Waypoint-ChickenMove3", 1.0f, "BounceDone" );
				MoveCameraToWaypoint( "Waypoint-CameraBounce" );
				SetDescriptor( "Failed Combo", "If there are no tiles to move onto the chicken will turn around and you will lose the current combo." );
				SetState( State.WaitForNext, State.MoveToCoop );
			break;

			//state that moves chicken to coop and camera to waypoint for instruction that next button will appear on successfull destination
			case State.MoveToCoop:
				nextButton.SetActiveRecursively( false );
				MoveChickenToWaypoint( "Waypoint-ChickenMove2", 1.0f, "HomeStretch" );
				MoveCameraToWaypoint( "Waypoint-CameraHomeStretch" );
				SetDescriptor( "Home Stretch!", "The level ends when you guide chicken back into her coop." );
				SetState( State.WaitForNext, State.MoveIntoCoop );
			break;
			
			//state that moves chicken into coop to finish the level
			case State.MoveIntoCoop:
				nextButton.SetActiveRecursively( false );
				MoveIntoCoop();
				// The camera takes 1.8 seconds, longer than the chicken's 0.2 turn and 1 second
				// walk, so the chicken is hidden before the level complete screen appears.
				MoveCameraToWaypoint( "Waypoint-CameraFinish", 1.8f, "ShowLevelComplete" );
				
				//gotta nuke this stuff or lvl complete will still get beneath it
				GameObject.Find( "EntityDescriberBoard" ).SetActiveRecursively( false );
				// Parks on WaitForNext with the button hidden, so the tutorial does not loop back
				// to Start.
				SetState( State.WaitForNext, State.Start );
				
				if( ApplicationManager.singleton != null )
				{
					ApplicationManager.singleton.DoLevelEndScoring();
					ApplicationManager.singleton.UnlockNextLevel();
				}
				
			break;

			//Placeholder for showing the level complete screen from tutorial
			case State.LevelComplete:
				SetState( State.WaitForNext, State.Start );
				GameObject.Instantiate( levelCompletePrefab );
			break;			
			
		}
	}
	
	/// <summary>
	/// Turns the chicken toward the first coop point, then walks it along both points at constant
	/// speed and hides it when done.
	/// </summary>
	public void MoveIntoCoop()
	{
		
		Vector3[] thePath = new Vector3[ 2 ];
		
		thePath[ 0 ] = GameObject.Find( "Waypoint-ChickenMove4" ).transform.position;
		thePath[ 1 ] = GameObject.Find( "Waypoint-ChickenMove5" ).transform.position;
		
		Hashtable ht = new Hashtable();
		ht.Add( "looktarget", thePath[ 0 ] );
		ht.Add( "time", 0.2f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.LookTo( GameObject.Find( "Chicken" ), ht );
		
		ht = new Hashtable();
		ht.Add( "path", thePath );
		ht.Add( "time", 1.0f );
		ht.Add( "oncomplete", "LevelComplete" );
		ht.Add( "oncompletetarget", this.gameObject );
		ht.Add( "easetype", iTween.EaseType.linear );
		
		iTween.MoveTo( GameObject.Find( "Chicken" ), ht );
	}
	
	//used as a callback for anim since if the chicken dissapears on vector = 0,0,0 bad shit happens.
	public void LevelComplete()
	{
		GameObject.Find( "Chicken" ).SetActiveRecursively( false );
	}
	
	public void ShowLevelComplete()
	{
		// Stops the music before the level complete screen is made.
		GameObject.Find( "Music" ).audio.Stop();
		GameObject.Instantiate( levelCompletePrefab );
	}
	
	public void HomeStretch()
	{		
		nextButton.SetActiveRecursively( true );
	}
	
	public void BounceDone()
	{
		
		AudioEffect.PlayClip( bounceSound );
		
		Hashtable ht = new Hashtable();
		ht.Add( "looktarget", GameObject.Find( "Waypoint-ChickenMove2" ).transform.position );
		ht.Add( "time", 0.5f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.LookTo( GameObject.Find( "Chicken" ), ht );
		nextButton.SetActiveRecursively( true );
	}
	
	/// <summary>
	/// Does nothing if the tile is gone, which also skips the chicken move and the combo.
	/// </summary>
	void SlideTile()
	{
		GameObject tileObj = GameObject.Find( "SecondTile" );
		if( tileObj == null )
		{
			return;
		}
			
		Hashtable ht = new Hashtable();
		ht.Add( "position", GameObject.Find( "Waypoint-TileSlide2" ).transform.position );
		ht.Add( "time", 0.2f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "oncomplete", "SlideTileDone" );
		ht.Add( "oncompletetarget", gameObject );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.MoveTo( tileObj, ht );
	}
	
	public void SlideTileDone()
	{
		MoveChickenToWaypoint( "Waypoint-ChickenMove2", 2.0f, "ShowFirstCombo" );
	}
	
	public void ShowFirstCombo()
	{
		GameObject tempObj = GameObject.Find( "SecondTile" );
		// Kill is optional on the tiles; the score and objective are still granted.
		tempObj.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
		
		tempObj = GameObject.Find( "FirstTile" );
		tempObj.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
		AudioEffect.PlayClip( comboSound );
		
		// Two tiles for the objective and 200 points for the first combo.
		ObjectiveManager.Add( 2 );
		ScoreManager.AddScore( 200 );
		
		nextButton.SetActiveRecursively( true );
	}
	
	void RotateTile()
	{
		GameObject tileObj = GameObject.Find( "FirstTile" );
		if( tileObj == null )
		{
			return;
		}
		
		Hashtable ht = new Hashtable();
		// Absolute rotation to 90 degrees on y, so running it twice does not turn further.
		ht.Add( "y", 90 );
		ht.Add( "time", 0.2f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "oncomplete", "RotateTileDone" );
		ht.Add( "oncompletetarget", gameObject );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.RotateTo( tileObj, ht );
	}
	
	public void RotateTileDone()
	{
		nextButton.SetActiveRecursively( true );
		MoveChickenToWaypoint( "Waypoint-ChickenMove1", 1.0f );
	}

	/// <summary>
	/// Moves the chicken with no completion callback.
	/// </summary>
	void MoveChickenToWaypoint( string waypointName, float thisTime )
	{
		MoveChickenToWaypoint( waypointName, thisTime, string.Empty );
	}
	
	void MoveChickenToWaypoint( string waypointName, float thisTime, string functionToCall )
	{
		GameObject waypointObj = GameObject.Find( waypointName );
		if( waypointObj == null )
		{
			return;
		}
		
		// Detaches the chicken so the tween moves it in world space and not with a tile it may be
		// riding.
		GameObject.Find("Chicken").transform.parent = null;
		
		Hashtable ht = new Hashtable();
		ht.Add( "looktarget", GameObject.Find( waypointName ).transform.position );
		ht.Add( "time", 0.2f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.LookTo( GameObject.Find( "Chicken" ), ht );
		
		ht = new Hashtable();
		ht.Add( "position", waypointObj.transform.position );
		ht.Add( "time", thisTime );
		// An empty name means no callback; iTween would otherwise try to call a method with an
		// empty name.
		if( functionToCall != string.Empty )
		{
			ht.Add( "oncomplete", functionToCall );
			ht.Add( "oncompletetarget", gameObject );
		}
		// Linear so the chicken walks at a steady pace.
		ht.Add( "easetype", iTween.EaseType.linear );
		
		iTween.MoveTo( GameObject.Find( "Chicken" ), ht );
	}
	
	//swiping mechanic
	void StartFingerSliding()
	{
		//setup the tile watcher
		GameObject tempObj = GameObject.Find( "Waypoint-TileSlide1" );
		// Turns on the slide watcher, which sits on this waypoint.
		tempObj.SendMessage( "SetEnabled", true, SendMessageOptions.DontRequireReceiver );
		
		//animate the finger sliding from right to left to hand hold player
		GameObject finger = GameObject.Find( "Finger" );
		finger.guiTexture.enabled = true;

		Vector3[] path = new Vector3[ 2 ];
		
		path[ 0 ] = GameObject.Find( "Waypoint-FingerSlide2" ).transform.position;
		path[ 1 ] = GameObject.Find( "Waypoint-FingerSlide3" ).transform.position;
		
		finger.transform.position = GameObject.Find( "Waypoint-FingerSlide1" ).transform.position;
		
		Hashtable ht = new Hashtable();
		ht.Add( "path", path );
		ht.Add( "time", 1.0f );
		// The one second delay lets the camera finish its one second move before the hint starts.
		ht.Add( "delay", 1.0f );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		ht.Add( "looptype", iTween.LoopType.loop );
		
		iTween.MoveTo( finger, ht );
	}
	
	//swiping mechanic
	void StopFingerSliding()
	{
		//setup the tile watcher
		GameObject tempObj = GameObject.Find( "Waypoint-TileSlide1" );
		tempObj.SendMessage( "SetEnabled", false, SendMessageOptions.DontRequireReceiver );
		
		GameObject finger = GameObject.Find( "Finger" );
		finger.guiTexture.enabled = false;
		
		// Stopping the tween ends the looping path so it cannot move the hidden finger.
		iTween.Stop( finger );
	}
	
	//tap mechanic
	void StartFingerTapping()
	{
		//setup the tile watcher
		GameObject tempObj = GameObject.Find( "Waypoint-TileTap" );
		tempObj.SendMessage( "SetEnabled", true, SendMessageOptions.DontRequireReceiver );
		
		GameObject finger = GameObject.Find( "Finger" );
		finger.guiTexture.enabled = true;

		Vector3[] path = new Vector3[ 2 ];
		
		// Index 1 is the start; the finger is placed there and the loop goes to the end point and
		// back.
		path[ 1 ] = GameObject.Find( "Waypoint-FingerTapStart" ).transform.position;
		path[ 0 ] = GameObject.Find( "Waypoint-FingerTapEnd" ).transform.position;

		finger.transform.position = path[ 1 ];
		
		Hashtable ht = new Hashtable();
		ht.Add( "path", path );
		ht.Add( "time", 1.0f );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		ht.Add( "looptype", iTween.LoopType.loop );
		
		iTween.MoveTo( finger, ht );
	}
	
	//tap mechanic
	void StopFingerTapping()
	{
		
		//setup the tile watcher
		GameObject tempObj = GameObject.Find( "Waypoint-TileTap" );
		tempObj.SendMessage( "SetEnabled", false, SendMessageOptions.DontRequireReceiver );
		
		GameObject finger = GameObject.Find( "Finger" );
		finger.guiTexture.enabled = false;
		
		iTween.Stop( finger );
	}
	
	//tutorial mechanics
	
	public void Next()
	{
		state = nextState;
	}
	
	void SetState( State thisState, State thisNextState )
	{
		state = thisState;
		nextState = thisNextState;
	}
	
	void MoveCameraToWaypoint( string waypointName )
	{
		MoveCameraToWaypoint( waypointName, 1.0f );
	}
	
	void MoveCameraToWaypoint( string waypointName, float thisTime )
	{
		MoveCameraToWaypoint( waypointName, thisTime, string.Empty );
	}
	
	/// <summary>
	/// The callback, if given, fires when the move ends; the rotation runs for the same time with
	/// no callback.
	/// </summary>
	void MoveCameraToWaypoint( string waypointName, float thisTime, string functionToCall )
	{
		GameObject waypointObj = GameObject.Find( waypointName );
		if( waypointObj == null )
		{
			return;
		}
	
		//Move the main camera to the normal of the cam waypoint
		Hashtable ht = new Hashtable();
		ht.Add( "position", waypointObj.transform );
		ht.Add( "time", thisTime );
		ht.Add( "ignoretimescale", true );
		if( functionToCall != string.Empty )
		{
			ht.Add( "oncomplete", functionToCall );
			ht.Add( "oncompletetarget", gameObject );
		}
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.MoveTo( Camera.mainCamera.gameObject, ht );
		
		//Rotate the main camera to the normal of the cam waypoint
		ht = new Hashtable();
		ht.Add( "rotation", waypointObj.transform );
		ht.Add( "time", thisTime );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.RotateTo( Camera.mainCamera.gameObject, ht );
	}
	
	/// <summary>
	/// With animation the default one second move is used; without it the camera snaps to the
	/// waypoint's position and rotation.
	/// </summary>
	void MoveCameraToWaypoint( string waypointName, bool withAnimation )
	{
		if( withAnimation )
		{
			MoveCameraToWaypoint( waypointName );
			return;
		}
		
		GameObject waypointObj = GameObject.Find( waypointName );
		if( waypointObj == null )
		{
			return;
		}
		
		Camera.mainCamera.gameObject.transform.position = waypointObj.transform.position;
		Camera.mainCamera.gameObject.transform.rotation = waypointObj.transform.rotation;
	}
	
	void SetDescriptor( string title, string desc )
	{
		GameObject titleObj = GameObject.Find( "Title" );
		GameObject descObj = GameObject.Find( "Description" );
		
		titleObj.guiText.text = title;
		descObj.guiText.text = desc;
		
	}

}
