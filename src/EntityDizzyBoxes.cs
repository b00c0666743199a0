/*
 * Each Dizzy call throws the last remaining box off the entity, and Kill is sent on the call that
 * empties the list. Example: with 3 boxes, lastIndex starts at 2, the calls throw boxes 2, 1 and
 * 0, and the third call sends Kill. With no boxes, the first call sends Kill at once.
 */
using System;
using UnityEngine;
using System.Collections;

class EntityDizzyBoxes : MonoBehaviour
{
	public GameObject[] boxObjects = new GameObject[ 0 ];
	private int lastIndex;

	void Start()
    {
		this.lastIndex = this.boxObjects.Length - 1;
	}

	public void Dizzy()
    {
		if( this.lastIndex >= 0 )
        {
			GameObject box = this.boxObjects[ lastIndex ];
			this.ThrowBox( box );
			lastIndex--;
		}

		if( lastIndex >= 0 )
        {
			return;
		}

        this.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
	}

	private void ThrowBox( GameObject box )
    {
        if( box == null )
        {
            return;
        }

		// The box is detached so that it moves independently of the entity.
		box.transform.parent = null;
		
		Vector3 moveDir = new Vector3( Randomize.Float( -1f, 1f ), 0, Randomize.Float( -1f, 1f ) );
		moveDir = Vector3.Normalize( moveDir );

		Hashtable moveArgs = new Hashtable();
		// The box slides 32 units in a random horizontal direction over 0.7 s and is destroyed
		// after the same 0.7 s, on a pauseable delay.
		moveArgs.Add( "position", box.transform.position + ( moveDir * 32f ) );
		moveArgs.Add( "time", 0.7f );
		moveArgs.Add( "easetype", iTween.EaseType.linear );
		
		iTween.MoveTo( box, moveArgs );

		DelayThenDestroy delayThenDestroy = (DelayThenDestroy)box.AddComponent( typeof( DelayThenDestroy ) );
		delayThenDestroy.delayTime = 0.7f;
		delayThenDestroy.delayType = Delay.DelayType.Pauseable;
	}
}
