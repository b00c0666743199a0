/*
 * Spawns tiles in an order set by comma-separated index patterns, placing each at a random empty
 * grid location from TileManager. Each spawn instantiates the pattern's tile prefab, may parent a
 * random prop of matching tile type to it, and asks the entity spawners in turn for one object to
 * sit on the tile. StopSpawningTiles clears allowMoreSpawns through the singleton set in Awake,
 * after which SpawnObject returns null.
 */
using UnityEngine;
using System.Collections;

internal class TileSpawner : EntitySpawnManager
{
    // Inspector
    public Tile[] tilePrefabs=new Tile[0];
    public TileProp[] tileProps=new TileProp[0];
    public bool allowMoreSpawns=true;
    public EntitySpawnManager []entitySpawners=new EntitySpawnManager[0];

    // creation
    private ArrayList patternsList=new ArrayList();
    private Pattern pattern=new Pattern();

    public static TileSpawner singleton=null;

    public static void StopSpawningTiles()
    {
        if (singleton==null)
            return;
        singleton.allowMoreSpawns=false;
    }

    void Awake()
    {
        singleton=this;
        DoAwake();
        AssemblePatterns();
    }
    
    void AssemblePatterns()
    {
        // Each number indexes tilePrefabs, so every value must stay below that array's length.
        patternsList.Add(new Pattern("0,5,2,8,3,4,2,6,6,3,5,8,1,7,0"));
        patternsList.Add(new Pattern("3,4,7,1,3,5,1,2,8,4,7,6,3,8,5,1"));
        patternsList.Add(new Pattern("3,7,6,4,8,2,4,7,6,1,0,4,2,7,8,3"));
        GetNextPattern();
    }

    /// <summary>
    /// The pick is random among all patterns, so the same pattern may come up again; Reset starts
    /// it over from its first entry.
    /// </summary>
    void GetNextPattern()
    {
        pattern=(Pattern)patternsList[Randomize.Integer(0,patternsList.Count)];
        pattern.Reset();
    }

    public override GameObject SpawnObject()
    {
        if (allowMoreSpawns==false)
            return null;

        // The pattern advances before the null-prefab and empty-location checks, so a spawn that
        // fails still uses up a pattern step.
        Tile tile=tilePrefabs[pattern.Next()];
        if (pattern.HasCycled())
            GetNextPattern();
        if (tile==null)
            return null;
        ArrayList openList=TileManager.singleton.EmptyLocationList();
        if (openList.Count<=0)
            return null;
        GridLocation location=(GridLocation)openList[Randomize.Integer(0,openList.Count)];
        // create tile
        ArrayList tileProps=GetProps(tile.type);
        // create tile from tile.gameObject
        GameObject tileObject=(GameObject)Instantiate(tile.gameObject);
        // add random prop to tile
        if (tileProps.Count>0 && CanSpawnProps())
        {
            TileProp prop=(TileProp)tileProps[Randomize.Integer(0,tileProps.Count)];
            GameObject propObject=(GameObject)Instantiate(prop.gameObject);
            propObject.transform.parent=tileObject.transform;
        }
        totalSpawned++;
        // add object to tile
        GameObject objectToSpawn = null;
        // The first spawner that returns a non-null object wins; a spawner that can spawn but
        // returns null lets the next one try.
        foreach (EntitySpawnManager spawner in entitySpawners)
        {
            if (objectToSpawn != null)
                break;
            if (spawner.CanSpawnObject())
                objectToSpawn = spawner.SpawnObject();
        }
        Tile newTile=(Tile)tileObject.GetComponent(typeof(Tile));
        if (objectToSpawn!=null)
        {
            objectToSpawn.transform.parent=tileObject.transform;
            // DontRequireReceiver keeps objects without these methods from raising an error.
            objectToSpawn.SendMessage("SetCurrentTile",newTile,SendMessageOptions.DontRequireReceiver);
            objectToSpawn.SendMessage("SetOnTile",newTile,SendMessageOptions.DontRequireReceiver);
        }
        // Add the tile to its location
        TileManager.singleton.AddTileToLocation(newTile,location);
        // totalSpawned was already incremented above, so only the first tile gets a description,
        // and only when a non-empty one is set.
        if (totalSpawned == 1 && sDescription != string.Empty)
        {
            EntityDescriptionManager.Add(tileObject, spawnerConfigType, sDescription);
        }
        return tileObject;
    }

    /// <summary>
    /// Counts every tile TileManager holds, not only the ones this spawner created.
    /// </summary>
    public override int AliveCount()
    {
        return TileManager.singleton.tiles.Count;
    }

    public ArrayList GetProps(Tile.Type thisType)
    {
        ArrayList propList=new ArrayList();
        foreach (TileProp p in tileProps)
            if (p.type==thisType)
                propList.Add(p);
        return propList;
    }

    bool CanSpawnProps()
    {
        return true;
    }
}
