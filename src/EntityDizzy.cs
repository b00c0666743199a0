/*
 * Makes the entity dizzy after three Dizzy calls, each coming within 0.7 s of the previous one. It
 * then begins a delay of dizzyTime, sends SetDizzy true and attaches an indicator object. Update
 * is enabled only while the entity is dizzy. It waits for the delay, sends SetDizzy false and
 * removes the indicator.
 */
using UnityEngine;

class EntityDizzy : MonoBehaviour
{
	public int dizzyTime = 0;

	public int counter = 0;

	private float dizzyCountTime = 0.7f;

    public Delay dizzyDelay = new Delay();

	public GameObject dizzyPrefab;

	private GameObject dizzyObj;

	private float lastCountTime;

	void Awake()
    {
		this.enabled = false;
		this.lastCountTime = Time.time;
	}

    public void SetConfig( ObjectConfig objectConfig )
    {
        if( objectConfig == null )
        {
            return;
        }

        this.dizzyTime = objectConfig.Dizzy;
    }

	void Update()
    {
        if( this.dizzyDelay.IsDone() == false )
        {
            return;
        }

        this.dizzyDelay.Reset();
        this.enabled = false;
        this.gameObject.SendMessage( "SetDizzy", false, SendMessageOptions.DontRequireReceiver );

        if( this.dizzyObj != null )
        {
            GameObject.Destroy( this.dizzyObj );
        }

        this.dizzyObj = null;
	}

	public void Dizzy()
    {
        // Calls are ignored while the entity is already dizzy, so counts do not build up during
        // the effect.
        if( this.dizzyDelay.IsActive() == true )
        {
            return;
        }

		// Example: calls at 0, 0.5 and 1.0 s make the counter 1, 2 and 3, and the entity turns
		// dizzy. Calls at 0 and 0.8 s reset the count on the second call, leaving it at 1.
		if( Time.time - this.lastCountTime >= this.dizzyCountTime )
        {
			counter = 0;
		}

		counter++;
		this.lastCountTime = Time.time;

		if( counter < 3 )
        {
			return;
		}
		
		counter = 0;

        this.dizzyDelay.Begin( dizzyTime );
		this.enabled = true;
        this.gameObject.SendMessage( "SetDizzy", true, SendMessageOptions.DontRequireReceiver );

		if( this.dizzyPrefab != null )
        {
			this.dizzyObj = (GameObject)GameObject.Instantiate( this.dizzyPrefab, this.transform.position, Quaternion.identity );
		}

		if( this.dizzyObj != null )
        {
			this.dizzyObj.transform.parent = this.gameObject.transform;
		}
	}
}
