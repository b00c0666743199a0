/*
 * Spawns GameObjects from a prefab under limits copied from the level's ObjectConfig for
 * spawnerConfigType. DoAwake loads that config and leaves the component enabled only when
 * selfSpawning is set; otherwise objects spawn only when other code calls SpawnObject. Each Update
 * spawns at most one object, then drops destroyed objects from entities, which the caps read.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

class EntitySpawnManager : MonoBehaviour
{
    public GameObject entityPrefab;
    public bool selfSpawning;
    public bool canDictateObjectiveRequirement;
    public EntitySpawnManager subSpawnManager;
    public bool limitWithSubSpawner;
    
    public int iMinForLevel;
    public int iMaxForLevel;
    public int iMinSameTime;
    public int iMaxSameTime;
    public int iCountAtStart;
    public int iOnObjective;
    public int iOnTime;
    public int iOnTile;
    public EntitySpawnConfig spawnConfig;
    
    public int totalSpawned;
    public int tileCount;
    public string spawnerConfigType = "Chicken";
    
    public Vector2 vDelayMinMax = Vector2.zero;
    public string sDescription = string.Empty;
    
    public ObjectConfig config = new ObjectConfig(); 
    [System.NonSerialized]
    public ArrayList entities = new ArrayList();
    private Delay spawnDelay = new Delay();

    void Awake()
    {
        DoAwake();
    }
    
    public void DoAwake()
    {
        // Without an application manager or level, enabled is left as it was and the fields keep
        // their inspector values.
        if (ApplicationManager.singleton == null)
            return;
        
        if (ApplicationManager.singleton.currentLevel == null)
            return;
        
        SetConfig(ApplicationManager.singleton.currentLevel.FindSpawnerByType(spawnerConfigType));
        enabled = selfSpawning;
    }
    
    public void KillAll()
    {
        // Kill goes to every tracked object; setting the total to 9999 then makes MaxSpawned true
        // for any iMaxForLevel up to 9999, so no more spawn.
        for (int index = entities.Count - 1; index >= 0; index--)
            ((GameObject)entities[index]).SendMessage("Kill", gameObject, SendMessageOptions.DontRequireReceiver);
        totalSpawned = 9999;
    }
    
    void Update()
    {
        if (CanSpawnObject())
            SpawnObject();
        
        //Clean out old entities
        for (int index = entities.Count - 1; index >= 0; index--)
            if ((GameObject)entities[index] == null)
                entities.Remove(entities[index]);
    }
    
    public virtual GameObject SpawnObject()
    {
        if (entityPrefab == null)
            return null;
        
        GameObject newObject = (GameObject)Instantiate(entityPrefab);
        if (newObject != null)
        {
            newObject.name = spawnerConfigType;
            Add(newObject);
            newObject.SendMessage("SetConfig", config, SendMessageOptions.DontRequireReceiver);
            newObject.SendMessage("SetSpawnManager", this, SendMessageOptions.DontRequireReceiver);
            if (subSpawnManager != null)
                newObject.SendMessage("SetSubSpawner", subSpawnManager, SendMessageOptions.DontRequireReceiver);
        }

        return newObject;
    }



    public bool CanSpawnObject()
    {
        if (MaxAlive()) return false;
        if (MaxSpawned()) return false;
        // Below the starting count or minimum alive, a spawn happens at once, bypassing the
        // objective, time, tile and delay gates.
        if (!MinSpawned()) return true;
        if (!ObjectiveReady()) return false;
        if (!TimeReady()) return false;
        // TileReady and DelayReady change state when called, so they are checked last and only
        // after the other gates pass.
        if (!TileReady()) return false;
        if (!DelayReady()) return false;
        
        return true;
    }
    
    public bool DelayReady()
    {
        // A zero maximum turns the delay off. Otherwise the first call starts a random delay and
        // returns false, and the first call after it finishes resets it and returns true, giving
        // one spawn per delay.
        if (vDelayMinMax.y == 0)
            return true;
        
        if (!spawnDelay.IsActive())
        {
            spawnDelay.BeginWithRandom(vDelayMinMax.x, vDelayMinMax.y);
            return false;
        }
        
        if (spawnDelay.IsDone())
        {
            spawnDelay.Reset();
            return true;
        }
        
        return false;
    }
    
    public bool TileReady()
    {
        if (iOnTile == 0)
            return true;
        
        // Counts calls that reach this gate: with iOnTile 3, only every third call returns true.
        tileCount++;
        if (tileCount >= iOnTile)
        {
            tileCount = 0;
            return true;
        }
        
        return false;
    }
    
    public bool TimeReady()
    {
        // The time gate needs an exact match, while the objective gate below accepts any value at
        // or above its target.
        return iOnTime == 0 || TimeManager.Current() == iOnTime;
    }
    
    public bool ObjectiveReady()
    {
        return iOnObjective == 0 || ObjectiveManager.Current() >= iOnObjective;
    }

    public virtual void Add(GameObject thisGameObject)
    {
        totalSpawned++;
        entities.Add(thisGameObject);
        // Only the first spawn of this manager registers a description, and only a non-empty one.
        if (totalSpawned == 1 && sDescription != string.Empty)
            EntityDescriptionManager.Add(thisGameObject, spawnerConfigType, sDescription);
    }
    
    public virtual void Remove(GameObject thisGameObject)
    {
        entities.Remove(thisGameObject);
    }

    public virtual int AliveCount()
    {
        // With limitWithSubSpawner, the sub-manager's objects count too: 2 here plus 3 there
        // against iMaxSameTime 5 reaches the cap.
        if (subSpawnManager != null && limitWithSubSpawner)
            return entities.Count + subSpawnManager.entities.Count;
        return entities.Count;
    }
    
    public virtual int SpawnedCount()
    {
        return totalSpawned;
    }

    public virtual bool MaxAlive()
    {
        return AliveCount() >= iMaxSameTime;
    }
    
    public virtual bool MinSpawned()
    {
        // Both must hold: with iCountAtStart 2 and iMinSameTime 1, two spawns in total and one
        // alive are needed.
        return SpawnedCount() >= iCountAtStart && AliveCount() >= iMinSameTime;
    }
    
    public virtual bool MaxSpawned()
    {
        return SpawnedCount() >= iMaxForLevel;
    }	

    public void SetConfig(ObjectConfig objectConfig)
    {
        if (objectConfig == null)
            return;
        
        config = objectConfig;
        CopyConfig(config);
    }
    
    public void CopyConfig(ObjectConfig objectConfig)
    {
        if (objectConfig == null)
            return;
        
        // Delay
        vDelayMinMax = new Vector2(objectConfig.SpawnDelay.Min, objectConfig.SpawnDelay.Max);
        iMinForLevel = objectConfig.MinForLevel;
        iMaxForLevel = objectConfig.MaxForLevel;
        iMinSameTime = objectConfig.MinSameTime;
        iMaxSameTime = objectConfig.MaxSameTime;
        iCountAtStart = objectConfig.CountAtStart;
        iOnObjective = objectConfig.OnObjective;
        iOnTime = objectConfig.OnTime;
        iOnTile = objectConfig.OnTile;
        sDescription = objectConfig.Description;
    }
}
