/*
 * Resolves what happens when two entities' colliders overlap. Each collider registers itself with
 * EntityCollisionManager, which calls CollidedWithSource on the target. Both sides then run
 * DoPreCollisions against each other to apply score, time, objective, goal and super rewards.
 * After that, the target's kill, destroy and deflect lists decide which side receives Kill,
 * Destroy or Deflect. targetsHit and previousTargetsHit limit the rewards to one application per
 * continuous contact. SetConfig loads the reward values from an ObjectConfig.
 */
using System;
using UnityEngine;
using System.Collections;

class EntityCollider : MonoBehaviour
{
    public EntityBase.EntityType entityType;
	/// <summary>
	/// A positive value is sent as the StartSuper argument to whichever collider touches this one.
	/// </summary>
	public int iSuperSource;
    public int iScore;
    public int iTime;
    public int iObjective;
    public int iGoal;

    public bool IsSuper = false;
    public AudioClip superCollisionAudio;

    [System.NonSerialized]
    public EntityBase entityBase;

    /// <summary>
    /// Source types listed here skip this collider's rewards only. The kill, destroy and deflect
    /// lists still run for them.
    /// </summary>
    public EntityBase.EntityType[] ignoreEntities = new EntityBase.EntityType[ 0 ];
    public EntityBase.EntityType[] killsEntities = new EntityBase.EntityType[ 0 ];
    public EntityBase.EntityType[] destroysEntities = new EntityBase.EntityType[ 0 ];
    public EntityBase.EntityType[] deflectsEntities = new EntityBase.EntityType[ 0 ];

    /// <summary>
    /// targetsHit holds the colliders reported during the current frame. previousTargetsHit holds
    /// the colliders that have stayed in contact since an earlier frame.
    /// </summary>
    private ArrayList targetsHit = new ArrayList();
    private ArrayList previousTargetsHit = new ArrayList();

    public void SetSuper( bool thisSuper )
    {
        this.IsSuper = thisSuper;
    }

    /// <summary>
    /// Removed first, so a Start sent again (EntityMovementUFO re-sends it to what it sets down)
    /// does not register this collider twice.
    /// </summary>
    void Start()
    {
        EntityCollisionManager.Remove( this );
        EntityCollisionManager.AddSource( this );
    }

    void LateUpdate()
    {
        // The loop counts down because it removes entries while walking the list. A pair that was
        // not reported this frame is dropped, so its next overlap counts as a new contact.
        for( int i = previousTargetsHit.Count -1; i >= 0; i-- )
        {
            if( this.targetsHit.Contains( previousTargetsHit[ i ] ) == false )
            {
                this.previousTargetsHit.Remove( previousTargetsHit[ i ] );
            }
        }

        this.targetsHit.Clear();
    }

    /// <summary>
    /// Example: on the first frame of contact this returns false and records the pair. On each
    /// later frame of contact it returns true. After one frame without contact, LateUpdate drops
    /// the pair, and the next contact returns false again.
    /// </summary>
    public bool TargetHitLastFrame( EntityCollider targetCollider )
    {
        if( this.previousTargetsHit.Contains( targetCollider ) == true )
        {
            if( this.targetsHit.Contains( targetCollider ) == false )
            {
                this.targetsHit.Add( targetCollider );
            }
            
            return true;
        }

        this.previousTargetsHit.Add( targetCollider );
        this.targetsHit.Add( targetCollider );

        return false;
    }

    public void Destroy()
    {
        EntityCollisionManager.Remove( this );
    }

    public void DoPreCollisions( EntityCollider sourceCollider )
    {
        foreach( EntityBase.EntityType entityType in this.ignoreEntities )
        {
            if( sourceCollider.entityType == entityType )
            {
                return;
            }
        }

        // The manager visits each pair in both orders within one frame. The first visit records
        // the pair and the second returns true here, so the rewards apply once.
        if( sourceCollider.TargetHitLastFrame( this ) == true )
        {
            return;
        }

		// The values used are this collider's own, so they describe what touching this entity
		// gives to the other one.
		if( this.iSuperSource > 0 )
		{
			sourceCollider.gameObject.SendMessage( "StartSuper", iSuperSource, SendMessageOptions.DontRequireReceiver );
		}
        
        if( this.iTime != 0 )
        {
            TimeManager.Add( this.iTime );
        }

        if( this.iObjective != 0 )
        {
            ObjectiveManager.Add( this.iObjective );
        }

        if( this.iGoal != 0 )
        {
            GoalManager.Add( this.iGoal );
        }

	    if( this.iScore != 0 )
	    {
            ScoreManager.ShowPowerUpText( iScore.ToString(), this.transform.position );
		    ScoreManager.AddScore( iScore );
	    }
    }

    public void CollidedWithSource( EntityCollider sourceCollider )
    {
        // The source's rewards are applied first, then this collider's.
        sourceCollider.DoPreCollisions( this );
        this.DoPreCollisions( sourceCollider );

        // These lists belong to the target and are matched against the source's type. Unlike the
        // rewards, they run on every frame the two overlap.
        foreach( EntityBase.EntityType entityType in this.killsEntities )
        {
            if( sourceCollider != null && sourceCollider.entityType == entityType )
            {
                // A source that is not super, or any contact with a Coop, sends Kill to the
                // source. A super source survives instead, plays its super audio and sends Kill to
                // this object.
                if( sourceCollider.IsSuper == false || this.entityType == EntityBase.EntityType.Coop )
                {
                    sourceCollider.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
                }
                else
                {
                    AudioEffect.PlayClip( sourceCollider.superCollisionAudio );
                    this.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
                }
            }
        }

        foreach( EntityBase.EntityType entityType in this.destroysEntities )
        {
            if( sourceCollider != null && sourceCollider.entityType == entityType )
            {
                // Here a source that is not super receives Destroy, which skips its OnKill
                // handling. The super case still sends Kill to this object.
                if( sourceCollider.IsSuper == false || this.entityType == EntityBase.EntityType.Coop )
                {
                    sourceCollider.gameObject.SendMessage( "Destroy", null, SendMessageOptions.DontRequireReceiver );
                }
                else
                {
                    AudioEffect.PlayClip( sourceCollider.superCollisionAudio );
                    this.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
                }
            }
        }

        foreach( EntityBase.EntityType entityType in this.deflectsEntities )
        {
            if( sourceCollider != null && sourceCollider.entityType == entityType )
            {
                // Deflection has no Coop exception, so a super source always kills the deflector.
                if( sourceCollider.IsSuper == false )
                {
                    sourceCollider.gameObject.SendMessage( "Deflect", null, SendMessageOptions.DontRequireReceiver );
                }
                else
                {
                    AudioEffect.PlayClip( sourceCollider.superCollisionAudio );
                    this.gameObject.SendMessage( "Kill", null, SendMessageOptions.DontRequireReceiver );
                }
            }
        }
    }

    public void SetConfig( ObjectConfig objectConfig )
    {
        if( objectConfig == null )
        {
            return;
        }

        // If there is no Collision section, the values already set are kept.
        if( objectConfig.Collision == null )
        {
            return;
        }

        this.iScore = objectConfig.Collision.Score;
        this.iTime = objectConfig.Collision.TimeMod;
        this.iObjective = objectConfig.Collision.Objective;
        this.iGoal = objectConfig.Collision.Goal;
		this.iSuperSource = objectConfig.Collision.SuperSource;
    }
}
