/*
 * Spawns entity prefabs for one spawner type under limits read from the current level's config.
 * OnStart looks up the ObjectConfig by spawnerConfigType, passes its tile-combo setting to a
 * ComboManager on the same object, and spawns the starting count. Each frame, Update stops if the
 * alive or lifetime cap is reached. Otherwise it tops up to the minimum alive count and, once the
 * time or objective gate opens, spawns one more per finished spawn delay. Entities are tracked in
 * the entities list, which the caps and RemoveTiles read.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

class EntityManager : MonoBehaviour
{
    public GameObject entityPrefab;
    
    public int totalSpawned;
    public bool canDictateObjectiveRequirement;
    public ComboManager comboManager;
    public string spawnerConfigType = "Chicken";
    
    public EntityManager[] removeTilesInManagers = new EntityManager[0];
    
    [System.NonSerialized]
    public bool configFound = true;

    public ArrayList entities = new ArrayList();
    public ObjectConfig Spawner = new ObjectConfig();
    public ArrayList spawnDelays = new ArrayList();

    void Awake()
    {
        // Null when the object has no ComboManager; the combo methods below then do nothing.
        comboManager = (ComboManager)gameObject.GetComponent(typeof(ComboManager));
    }

    void Start()
    {
        OnStart();
    }

    public void OnStart()
    {
        // Without an application manager or level, Spawner keeps the config created with the field
        // and configFound stays true.
        if (ApplicationManager.singleton != null && ApplicationManager.singleton.currentLevel != null)
            Spawner = ApplicationManager.singleton.currentLevel.FindSpawnerByType(spawnerConfigType);
        
        // A missing spawner entry disables the component, so Update never runs, and the start
        // spawns are skipped.
        if (Spawner == null)
        {
            configFound = false;
            enabled = false;
        }
        
        if (configFound)
        {
            if (comboManager != null)
                comboManager.OnTileCombo = Spawner.OnTileCombo;
            
            for (int index = 0; index < Spawner.CountAtStart; index++)
                SpawnObject();
        }
    }
    
    public void KillAll()
    {
        // MaxSpawned then reports true whenever MaxForLevel is at most 9999, so Update stops
        // spawning; live entities are left alone.
        totalSpawned = 9999;
    }
    
    void Update()
    {
        if (MaxAlive() || MaxSpawned()) //Check number of entites is not too many
            return;

        // The count is taken once before the loop, so MinSameTime 3 with 1 alive spawns exactly 2
        // this frame.
        for (int im = MinToSpawn(); im > 0; im--) //Check if we need to spawn more
            SpawnObject();

        if (!TimeOrObjectiveReady()) //Check if we are at the right time or objetive.
            return;

        // At most one delay is pending; when it finishes it is removed and one entity spawns, and
        // the next frame queues a fresh delay.
        AddSpawnDelay();
        if (spawnDelays.Count > 0 && ((Delay)spawnDelays[0]).IsDone())
        {
            spawnDelays.Remove(spawnDelays[0]);
            SpawnObject();
        }
    }
    
    public ArrayList RemoveTiles(ArrayList tileList)
    {
        // Removes from the caller's list the tile each tracked entity stands on, and returns that
        // same list.
        foreach (EntityBase entity in entities)
            tileList.Remove(entity.currentTile);
        return tileList;
    }

    public void AddCollisionConfig(GameObject targetObject)
    {
        EntityCollider collider = (EntityCollider)targetObject.GetComponent(typeof(EntityCollider));
        if (collider == null)
            return;
    }
    
    public bool TimeOrObjectiveReady()
    {
        // A zero OnObjective or OnTime turns that gate off. The objective gate opens at or above
        // its value, but the time gate opens only on the exact value, e.g. OnTime 30 passes only
        // while TimeManager.Current() is 30.
        if (Spawner.OnObjective == 0 && Spawner.OnTime == 0)
            return true;
        
        if (Spawner.OnObjective != 0 && ObjectiveManager.Current() < Spawner.OnObjective)
            return false;
        
        if (Spawner.OnTime != 0 && TimeManager.Current() != Spawner.OnTime)
            return false;
        
        return true;
    }
    
    public void AddComboTile(Tile lastTile,Tile currentTile)
    {
        if (!comboManager)
            return;
        
        comboManager.AddTile(lastTile, currentTile);
    }
    
    public void ClearComboTiles()
    {
        if (!comboManager)
            return;
        
        comboManager.ClearTiles();
    }
    
    public void AddSpawnDelay()
    {
        if (spawnDelays.Count > 0)
            return;
        
        spawnDelays.Add(new Delay(Spawner.SpawnDelay.Min, Spawner.SpawnDelay.Max));
    }
    
    public virtual void Add(EntityBase entityBase) //virtual 
    {
        entities.Add(entityBase);
    }

    public virtual void Remove(EntityBase entityBase) //virtual
    {
        entities.Remove(entityBase);
    }
    
    public virtual void SpawnObject() //virtual
    {
        if (entityPrefab == null)
            return;

        print("Spawning type:" + entityPrefab.name);
        GameObject newObject = (GameObject)Instantiate(entityPrefab);
        AddCollisionConfig(newObject);
        EntityBase newEntity = (EntityBase)newObject.GetComponent(typeof(EntityBase));
        entities.Add(newEntity);
        totalSpawned++;
    }

    public virtual int AliveCount() //virtual
    {
        return entities.Count;
    }
    
    public virtual int SpawnedCount() //virtual 
    {
        return totalSpawned;
    }

    public virtual bool MaxAlive() //virtual 
    {
        // A null Spawner counts as being at the limit, which makes Update return before spawning.
        if (Spawner == null)
            return true;


        return AliveCount() >= Spawner.MaxSameTime;
    }
    
    public virtual int MinToSpawn() //virtual
    {
        int need = Spawner.MinSameTime - AliveCount();
        return need > 0 ? need : 0;
    }
    
    public virtual bool MaxSpawned() //virtual
    {
        if (Spawner == null)
            return true;
        
        return SpawnedCount() >= Spawner.MaxForLevel;
    }
}
