/*
 * Waits a random delay read from the sub-delay config, then spawns one entity from the assigned
 * spawn manager at this object's position and removes this object. Start takes the bounds from the
 * EntityBase spawnConfig. SetConfig can restart the delay from a given ObjectConfig. Nothing
 * spawns until SetSubSpawner has supplied a manager, because Update checks for one on every frame.
 */
using UnityEngine;

class EntityActionTriggerSpawner : MonoBehaviour
{
    public EntitySpawnManager entitySpawner = null;
    public AudioClip spawnAudioClip = null;

    public GameObject spawnFxPrefab = null;

    public Vector2 delayMinMax = Vector2.zero;
    private Delay spawnDelay = new Delay();

    private EntityBase entityBase;

    public void SetSubSpawner( EntitySpawnManager thisSpawnManager )
    {
        this.entitySpawner = thisSpawnManager;
    }

	void Awake()
    {
        // Cached so that Start can read the spawn config and Update can read the current tile.
        entityBase = (EntityBase)this.gameObject.GetComponent( typeof( EntityBase ) ); 
	}

    void Start()
    {
        // If any link in the config chain is missing, Start returns before the delay is begun.
        if( entityBase == null )
        {
            return;
        }

        if( entityBase.spawnConfig == null )
        {
            return;
        }

        if( entityBase.spawnConfig.config == null )
        {
            return;
        }

        if( entityBase.spawnConfig.config.SubDelay == null )
        {
            return;
        }

        this.delayMinMax.x = entityBase.spawnConfig.config.SubDelay.Min;
        this.delayMinMax.y = entityBase.spawnConfig.config.SubDelay.Max;
        spawnDelay.BeginWithRandom( delayMinMax.x, delayMinMax.y );
    }

    public void SetConfig( ObjectConfig objectConfig )
    {
        if( objectConfig == null )
        {
            return;
        }

        if( objectConfig.SubDelay == null )
        {
            return;
        }

        this.delayMinMax.x = objectConfig.SubDelay.Min;
        this.delayMinMax.y = objectConfig.SubDelay.Max;
        spawnDelay.BeginWithRandom( delayMinMax.x, delayMinMax.y );
    }

	void Update()
    {
        // Both checks must pass, so a finished delay does nothing until SetSubSpawner has given a
        // manager.
        if( spawnDelay.IsDone() == true && this.entitySpawner != null )
        {
            AudioEffect.PlayClip( spawnAudioClip );

            if( spawnFxPrefab  != null )
            {
                Instantiate( spawnFxPrefab, this.transform.position, Quaternion.identity );
            }

            GameObject entityObj = entitySpawner.SpawnObject();
            entityObj.transform.position = this.gameObject.transform.position;
            entityObj.transform.parent = entityBase.currentTile.gameObject.transform;
            // The spawned entity's EntityBase.SetCurrentTile receives the tile, so it knows which
            // tile it is on as well as being parented to it.
            entityObj.SendMessage( "SetCurrentTile", entityBase.currentTile, SendMessageOptions.DontRequireReceiver );
            // The Destroy message reaches EntityBase.Destroy on this object. That fires the
            // OnDestroy triggers and unregisters the object from its spawn manager before the
            // GameObject is destroyed.
            this.gameObject.SendMessage( "Destroy", null, SendMessageOptions.DontRequireReceiver );
        }
	}
}
