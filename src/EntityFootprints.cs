/*
 * Drops a footprint every delay seconds, alternating it 0.2 to either side of the path and
 * parenting it to the chicken's current tile. Each print is tracked so that Kill or KillFootprints
 * can remove them one after another.
 */
using UnityEngine;
using System.Collections;

class EntityFootprints : MonoBehaviour
{
	public GameObject footprintPrefab;

	private MovementChicken movementChicken;

	public float delay = 1f;
    public Delay spawnDelay = new Delay();
	private float offset = -0.2f;

	private ArrayList prints = new ArrayList();

	void Awake()
    {
		this.movementChicken = (MovementChicken)this.gameObject.GetComponent( typeof( MovementChicken ) );
		
		if( this.movementChicken == null )
        {
			// Disabled without a MovementChicken, because Update reads that component's tile.
			this.enabled = false;
		}

        this.spawnDelay.Begin( this.delay );
	}

	void Update()
    {
        if( this.spawnDelay.IsDone() == false )
        {
            return;
        }

        if( this.footprintPrefab == null )
        {
            return;
        }

        this.spawnDelay.Begin( this.delay );

		// The print is placed 0.01 above the object.
		GameObject footprint = (GameObject)GameObject.Instantiate( footprintPrefab, this.transform.position + Vector3.up * 0.01f, this.transform.rotation );
		footprint.transform.Translate( Vector3.right * offset, Space.Self );
		
		// Only the two literals are ever assigned to offset, so this exact comparison is enough to
		// toggle sides.
		if( offset == 0.2f )
        {
			offset = -0.2f;
		}
		else
        {
			offset = 0.2f;
		}

		footprint.transform.parent = this.movementChicken.tile.transform;

        this.prints.Add( footprint );
	}
	
	public void KillFootprints()
    {
        this.Kill();
    }

	public void Kill()
    {
		// Removals are staggered, so three prints are destroyed after 0.05, 0.10 and 0.15 s.
		float killDelay = 0.05f;

		foreach( GameObject footprint in prints )
        {
			if( footprint != null )
            {
                DelayThenDestroy delayThenDestroy = (DelayThenDestroy)footprint.AddComponent( typeof( DelayThenDestroy ) );
                delayThenDestroy.delayTime = killDelay;
				delayThenDestroy.delayType = Delay.DelayType.Pauseable;
				killDelay += 0.05f;
			}
		}
		
		this.prints.Clear();
	}
}
