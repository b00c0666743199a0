/*
 * Runs a timed speed boost. StartBoost turns the particle emitters on, enables Update and begins
 * the active delay. While that delay runs, the movement multiplier is held at 1. A cooldown delay
 * follows, during which the multiplier follows boostCoolDown.iDelta(). When the cooldown ends, the
 * emitters and the component are switched off. The enabled flag doubles as the guard against
 * starting a second boost.
 */
using UnityEngine;

class EntityBoosterBurst : MonoBehaviour
{
    public AudioClip boostAudio;

	public ParticleEmitter[] emitters = new ParticleEmitter[ 0 ];

	public float timeActive = 3f;
	public float timeCoolDown = 1f;

	public Delay boostTime = new Delay();
	public Delay boostCoolDown = new Delay();

	public MovementBase movementBase = null;

	void Awake()
    {
	}

	void Start()
    {
		this.movementBase = (MovementBase)this.gameObject.GetComponent( typeof( MovementBase ) );
		// Starts disabled so that Update runs only during a boost.
		this.enabled = false;
	}

	public void StartBoost()
    {
        if( PauseMonitor.IsPaused() == true )
        {
            return;
        }

		if( this.movementBase == null )
        {
			return;
		}
		
		// A boost already in progress, or its cooldown, leaves this component enabled, so a second
		// call is ignored.
		if( this.enabled == true )
        {
			return;
		}

		foreach( ParticleEmitter emitter in this.emitters )
        {
			emitter.emit = true;
		}

		this.enabled = true;
		boostTime.Begin( this.timeActive );

        AudioEffect.PlayClip( boostAudio );
	}
	
	void Update()
    {
        if( this.boostTime.IsActive() == true )
        {
            this.movementBase.SetBoostMultiplier( 1f );
            
            if( this.boostTime.IsDone() == true )
            {
                this.boostTime.Reset();
                this.boostCoolDown.Begin( this.timeCoolDown );
            }
        }

        if( this.boostCoolDown.IsActive() == true )
        {
            if( this.boostCoolDown.IsDone() == true )
            {
			    this.boostCoolDown.Reset();
			    this.enabled = false;
			    
			    foreach( ParticleEmitter emitter in this.emitters )
                {
				    emitter.emit = false;
			    }
            }

			// This runs on the frame the cooldown finishes as well, after the Reset and after the
			// component has been disabled.
			this.movementBase.SetBoostMultiplier( boostCoolDown.iDelta() );
		}
	}
}
