/*
 * Keeps the object disabled and at zero scale until DoIt is called; after a one-second unpauseable
 * delay, a 0.2-second delay drives its x and y scale from Delta() each frame.
 */
using UnityEngine;

class CoopDarkness:MonoBehaviour
{
	
	Delay startDelay = new Delay( Delay.DelayType.Unpauseable );
	Delay delta = new Delay( Delay.DelayType.Unpauseable );
	
	void Awake() 
	{
		enabled = false;
		this.transform.localScale = Vector3.zero;
	}
	
	public void DoIt()
	{
		startDelay.Begin( 1 );
		
		enabled = true;
	}
	
	void Update()
	{
		if( startDelay.IsActive() && startDelay.IsDone() )
		{
			startDelay.Reset();
			
			delta.Begin( 0.2f );
		}
		
		if( delta.IsActive() )
		{
			// Z stays 1, so only the x and y axes change size.
			transform.localScale = new Vector3( delta.Delta(), delta.Delta(), 1 );
			
			if( delta.IsDone() )
			{
				delta.Reset();
			}
		}
	}
}
