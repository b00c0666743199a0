/*
 * Singleton that, on each frame, tests every registered collider against every other one by bounds
 * overlap and calls CollidedWithSource on the target of each overlapping pair. The static
 * AddSource, AddTarget and Remove do nothing until Awake has set the singleton. Remove clears an
 * entry from both lists.
 */
using UnityEngine;
using System.Collections;

class EntityCollisionManager : MonoBehaviour
{
    public ArrayList sources = new ArrayList();
    public ArrayList targets = new ArrayList();

    public static EntityCollisionManager singleton = null;

    public static void AddSource( EntityCollider entityCollider )
    {
        if( singleton == null )
        {
            return;
        }

        singleton.sources.Add( entityCollider );
    }

    public static void AddTarget( EntityCollider entityCollider )
    {
        if( singleton == null )
        {
            return;
        }

        singleton.targets.Add( entityCollider );
    }

    public static void Remove( EntityCollider entityCollider )
    {
        if( singleton == null )
        {
            return;
        }

        singleton.sources.Remove( entityCollider );
        singleton.targets.Remove( entityCollider );
    }
    
	void Awake()
    {
        singleton = this;
    }

    void Update()
    {
        for( int i = sources.Count -1; i >= 0; i-- )
        {
            ProcessSource( (EntityCollider)sources[ i ] );
        }
    }

    public void ProcessSource( EntityCollider source )
    {
        if( source == null )
        {
            return;
        }

        ProcessTargets( source );
    }

    public void ProcessTargets( EntityCollider source )
    {
        // Targets are taken from the sources list. Each pair is therefore visited twice per frame,
        // once with each collider as the source.
        for( int i = sources.Count -1; i >= 0; i-- )
        {
            ProcessTarget( source, (EntityCollider)sources[ i ] );
        }
    }

    public void ProcessTarget( EntityCollider source, EntityCollider target )
    {
        if( target == null )
        {
            return;
        }

        // This skips testing a collider against itself.
        if( source == target )
        {
            return;
        }

        ProcessCollision( source, target );
    }

    private void ProcessCollision( EntityCollider source, EntityCollider target )
    {
        // This compares the world-space bounding boxes of the two colliders rather than using
        // physics contact events.
        if( source.gameObject.collider.bounds.Intersects( target.gameObject.collider.bounds ) == true )
        {
            target.CollidedWithSource( source );
        }
    }
}
