/*
 * Holds a copy of one spawner's settings as plain fields. LoadConfig finds the entry by name in
 * the current level and passes it to SetConfig, which keeps the ObjectConfig and copies its
 * limits, gates and spawn delay.
 */
using UnityEngine;

class EntitySpawnConfig : MonoBehaviour
{
    public int MinForLevel;
    public int MaxForLevel;
    public int MinSameTime;
    public int MaxSameTime;
    public int CountAtStart;
    public int OnObjective;
    public int OnTime;
    public int OnTile;
    public ObjectConfig config;
    public Vector2 delayMinMax = Vector2.zero;
    
    public void LoadConfig(string configName)
    {
        // With no application manager, level or matching entry, the fields keep their earlier
        // values.
        if (ApplicationManager.singleton == null)
            return;
        
        if (ApplicationManager.singleton.currentLevel == null)
            return;
        
        SetConfig(ApplicationManager.singleton.currentLevel.FindSpawnerByType(configName));
    }
    
    public void SetConfig(ObjectConfig objectConfig)
    {
        if (objectConfig == null)
            return;
        config = objectConfig;
        // Delay
        MinForLevel = objectConfig.MinForLevel;
        MaxForLevel = objectConfig.MaxForLevel;
        MinSameTime = objectConfig.MinSameTime;
        MaxSameTime = objectConfig.MaxSameTime;
        CountAtStart = objectConfig.CountAtStart;
        OnObjective = objectConfig.OnObjective;
        OnTime = objectConfig.OnTime;
        OnTile = objectConfig.OnTile;
        // x holds the minimum delay and y the maximum.
        delayMinMax.x = objectConfig.SpawnDelay.Min;
        delayMinMax.y = objectConfig.SpawnDelay.Max;
    }
}
