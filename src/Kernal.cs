/*
 * Plays a sound and pushes its rigidbody once from the explosion center on Start, then destroys
 * its own object once destroyDelay has run out.
 */
using UnityEngine;

class Kernal:MonoBehaviour
{

    public AudioClip emitSound;
	public UnityEngine.Transform explosionCenter;
	public Vector2 fallOff = new Vector2( 0.5f, 1.0f );
	public Vector2 force = new Vector2( 0.22f, 0.25f );
	public float destroyDelay = 2.0f;
	Delay destroyTime = new Delay();
	
	void Start()
	{
		// The timer starts before the null check, so a kernel with no center still gets destroyed.
		destroyTime.Begin( destroyDelay );
		
		if( explosionCenter == null )
		{
			return;
		}
		
		AudioEffect.PlayClip( emitSound );
		
		// Each Vector2 gives the two bounds for Randomize.Float: with the defaults the force is
		// drawn from 0.22 to 0.25 and the radius from 0.5 to 1.
		rigidbody.AddExplosionForce( Randomize.Float( force.x, force.y ), explosionCenter.position, Randomize.Float( fallOff.x, fallOff.y ) );
	}
	
	void Update()
	{
		
		if( destroyTime.IsDone() == false )
		{
			return;
		}
	
		GameObject.Destroy( this.gameObject );
	}
	
	public void SetExplosionCenter( Transform explosionTransform )
	{
		explosionCenter = explosionTransform;	
	}
    	
}
