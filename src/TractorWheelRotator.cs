/*
 * Each physics step, spins all four assigned wheels about their own local x axis by wheelSpeed
 * degrees, so 1.0 at 50 steps a second gives 50 degrees per second.
 */
using UnityEngine;

class TractorWheelRotator:MonoBehaviour
{
	
	public GameObject rearLeftWheel;
	public GameObject rearRightWheel;
	public GameObject frontLeftWheel;
	public GameObject frontRightWheel;
	
	public float wheelSpeed = 1.0f;
	
	void FixedUpdate()
	{
		
		Vector3 v = Vector3.right * wheelSpeed;
		
		rearLeftWheel.transform.Rotate( v, Space.Self );
		rearRightWheel.transform.Rotate( v, Space.Self );
		frontLeftWheel.transform.Rotate( v, Space.Self );
		frontRightWheel.transform.Rotate( v, Space.Self );		
	}
	
}
