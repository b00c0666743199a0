/*
 * Decides which grid tiles an entity may enter. LocationValid looks the tile up through
 * TileManager and defers to ValidTile, which rejects a missing tile, a coop tile unless
 * canMoveToCoop is set, a tile that is not still, and a tile holding an object whose name is
 * listed in entitiesToAvoid.
 */
using UnityEngine;

class EntityMovementBase : MonoBehaviour
{
    public bool canMoveToCoop;

    [System.NonSerialized]
    public EntityBase entityBase;
    public EntitySpawnManager entitySpawner;
    public bool isDizzy;
    public string[] entitiesToAvoid = new string[0];

    public void SetDizzy(bool thisDizzy)
    {
        isDizzy = thisDizzy;
    }
    
    /// <summary>
    /// Named to match the SetSubSpawner message EntitySpawnManager.SpawnObject sends to each new
    /// object.
    /// </summary>
    public void SetSubSpawner(EntitySpawnManager thisSpawnManager)
    {
        entitySpawner = thisSpawnManager;
    }
    
    void Awake()
    {
        entityBase = (EntityBase)gameObject.GetComponent(typeof(EntityBase));
    }
    
    public void GetBase()
    {
    }
    
    public void AddTileCombo(Tile lastTile, Tile nextTile)
    {
    }
    
    public virtual bool LocationValid(GridLocation location)
    {
        Tile tile = TileManager.singleton.TileAtLocation(location);
        if (tile == null)
            return false;

        return ValidTile(tile);
    }
    
    public virtual bool ValidTile(Tile tile)
    {
        if (tile == null)
            return false;

        if (tile.type == Tile.Type.Coop && !canMoveToCoop)
            return false;
            
        if (!tile.IsStill())
            return false;
        
        foreach (string entityType in entitiesToAvoid)
            if (tile.HasGameObjectByName(entityType, tile.transform))
                return false;

        return true;
    }
}
