/*
 * Each time a timer with a random length between emitDelay.x and emitDelay.y ends, spawns
 * emitCount copies of kernalPrefab near this position and passes each one the shared explosion
 * center.
 */
using UnityEngine;

class KernalEmitter:MonoBehaviour
{
	public Transform explosionCenter;
	public GameObject kernalPrefab;
	public Vector2 emitDelay = Vector2.zero;
	public Delay emitTimer = new Delay();
	public float xVariance = 0.2f;
	public int emitCount = 1;
	
	void Start()
	{
		Time.timeScale = 1;
		emitTimer.BeginWithRandom( emitDelay.x, emitDelay.y );
	}
	
	void Update()
	{
		if( kernalPrefab == null )
		{
			return;
		}
		
		if( emitTimer.IsDone() == false )
		{
			return;
		}
		
		// The timer restarts before emitting, so the next interval counts from this frame.
		emitTimer.BeginWithRandom( emitDelay.x, emitDelay.y );
		
		for( int i = 0; i < emitCount; i++ )
		{
			Emit();
		}
	}
	
	void Emit()
	{
		Vector3 position = this.transform.position;
		// The shift is xVariance/2 minus a random 0..xVariance, so 0.2 moves x by -0.1 to +0.1.
		position.x -= xVariance / 2 - Randomize.Float( 0, xVariance );
		
		GameObject temp = (GameObject)GameObject.Instantiate( kernalPrefab, position, Quaternion.identity );
		
		// The message is sent before the copy's Start runs, so Kernal already has the center when
		// it applies its force.
		temp.SendMessage( "SetExplosionCenter", explosionCenter, SendMessageOptions.DontRequireReceiver );
		
	}
}
