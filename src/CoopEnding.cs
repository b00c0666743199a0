using UnityEngine;
using System.Collections;

/// <summary>
/// Camera sweep for reaching the coop: swings out behind the coop toward the player, then flies
/// over the player and into the coop.
/// </summary>
class CoopEnding:MonoBehaviour
{
	private Vector3 waypoint2 = Vector3.zero;
	private Vector3 finalWaypoint = Vector3.zero;
	private GameObject camWatch;
	
	private void Start()
	{
		PauseMonitor.AllowPauseMenu( false );
		
		GameObject watchTarget = GameObject.Find("CoopCameraWaypoint");
		GameObject player = GameObject.Find("Chicken");
	
		Vector3 coopPosition = watchTarget.transform.position;
		Vector3 playerPosition = player.transform.position;
		
		//zero off the y position since its irrelavent for this application of the vector math
		playerPosition.y = coopPosition.y;
		
		
		//Find the direction of the player from the coop and normalize it so we can use it like a unit vector, thus scaling our vector directly on the axes
		Vector3 pointDirection = Vector3.Normalize( playerPosition - coopPosition );
		
		//How far away we want camera from coop
		float offset = 16;
		
		//starting cam waypoint - away from the coop in the direction of the player
		Vector3 waypoint1 = coopPosition + pointDirection * offset;
		// Keeps the chicken's true height, since only the direction vector needed flattening.
		waypoint2 = player.transform.position;
		// Stops 1.5 units short of the coop on the player side, for example 1.5 units along x when
		// the chicken is due east.
		finalWaypoint = coopPosition + pointDirection * 1.5f;
		
		// A temporary object that exists only to give the tween a target position and a rotation
		// facing the coop; destroyed when the camera gets there.
		camWatch = new GameObject();
		camWatch.transform.position = waypoint1;
		camWatch.transform.LookAt( watchTarget.transform );
		
		//Move the main camera to the cam waypoint
		Hashtable ht = new Hashtable();
		ht.Add( "position", camWatch.transform );
		ht.Add( "time", 1.0f );
		ht.Add( "oncomplete", "CoopEndingCamReady" );
		ht.Add( "oncompletetarget", gameObject );
		// Ignores time scale so the 1 second move holds its length while the game runs at half
		// speed below.
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.MoveTo( Camera.mainCamera.gameObject, ht );
		
		//Rotate the main camera to the normal of the cam waypoint
		ht = new Hashtable();
		ht.Add( "rotation", camWatch.transform );
		ht.Add( "time", 1.0f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.RotateTo( Camera.mainCamera.gameObject, ht );
		
		//slow the game down while the camera moves
		Time.timeScale = 0.5f;
	}
	
	public void CoopEndingCamReady()
	{
		Time.timeScale = 1;
		Destroy( camWatch );

		// Lifts the pass over the player by one unit before ending near the coop.
		Vector3[] thePath = { waypoint2 + Vector3.up * 1, finalWaypoint };
		
		//Move the main camera to waypoint2 and final wayoint
		Hashtable ht = new Hashtable();
		ht.Add( "path", thePath );
		ht.Add( "time", 1.5f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "easetype", iTween.EaseType.easeInOutCubic );
		
		iTween.MoveTo( Camera.mainCamera.gameObject, ht );
	}
	
}
