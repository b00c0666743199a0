/*
 * Per-entity component that holds an entity's base type, entity type, super flag, tile, config and
 * owning spawn manager. It fires the config's triggers and the matching EntityActionBase
 * components at spawn, kill and destroy. Kill and Destroy are usually reached by SendMessage from
 * colliders and other components. Kill runs its own triggers and then sends Destroy, so a killed
 * entity runs OnKill and then OnDestroy.
 */
using System;
using UnityEngine;

class EntityBase : MonoBehaviour
{
    public enum BaseType
    {
        Player,
        Enemy,
        Collectable,
    }

    public enum EntityType
    {
        None,
        Chicken,
        Coin,
        Clock,
        Coop,
        Fox,
		Tractor,
        Egg,
        Chick,
        Boxes,
        Bee,
        Worm,
    }

    public BaseType baseType;

    public EntityType entityType;

    public bool IsSuper = false;

    /// <summary>
    /// Not serialized, so it is set only at runtime through SetSpawnManager and is never saved with
    /// a scene or prefab.
    /// </summary>
    [System.NonSerialized]
    public EntitySpawnManager entitySpawnManager = null;

    public Tile currentTile;

    /// <summary>
    /// SetConfig ignores null, so once it has been assigned this field keeps a config object for
    /// the triggers in Start, Kill and Destroy.
    /// </summary>
    public ObjectConfig config = new ObjectConfig();

    public EntitySpawnConfig spawnConfig = null;

    /// <summary>
    /// Disabled once Start has run, because it needs no Update.
    /// </summary>
    void Start()
    {
        this.config.OnSpawn.DoTrigger( 1, this.transform.position );
        this.DoActions( EntityActionBase.ActionType.OnSpawn );
        this.enabled = false;
    }

    /// <summary>
    /// Fires the entity actions on this object whose actionType is the given moment.
    /// </summary>
    void DoActions( EntityActionBase.ActionType moment )
    {
        foreach( EntityActionBase action in this.GetComponents( typeof( EntityActionBase ) ) )
        {
            if( action.actionType == moment ) action.DoAction();
        }
    }

    public void SetSuper( bool thisSuper )
    {
        this.IsSuper = thisSuper;
    }

    public virtual void Kill()
    {
        this.config.OnKill.DoTrigger( 1, this.transform.position);
        this.DoActions( EntityActionBase.ActionType.OnKill );
        // SendMessage calls Destroy on every component of the object that has one. EntityCollider,
        // EntityComboMonitor and EntityOnDestroy therefore react in the same call as
        // EntityBase.Destroy.
        this.gameObject.SendMessage( "Destroy", null, SendMessageOptions.DontRequireReceiver );
    }

    public virtual void Destroy()
    {
        this.config.OnDestroy.DoTrigger( 1, this.transform.position );
        this.DoActions( EntityActionBase.ActionType.OnDestroy );

        if( this.entitySpawnManager != null )
        {
            // The object is unregistered before it is destroyed, so the manager does not keep a
            // reference to it.
            this.entitySpawnManager.Remove( this.gameObject );
        }

        GameObject.Destroy( this.gameObject );
    }

    public void SetConfig( ObjectConfig objectConfig )
    {
        if( objectConfig == null )
        {
            return;
        }

        this.config = objectConfig;
    }

    public void SetSpawnManager( EntitySpawnManager spawnManager )
    {
        this.entitySpawnManager = spawnManager;
    }

    public void SetCurrentTile( Tile thisTile )
    {
        this.currentTile = thisTile;
    }
}
