/*
 * Spawns a copy of the assigned prefab at this object's position with no rotation; does nothing
 * without a prefab.
 */
using UnityEngine;

class EntityActionSpawnPrefab : EntityActionBase
{
    public GameObject prefab;

    void Awake()
    {
        this.enabled = false;
    }

    public override void DoAction()
    {
        if (prefab == null) { return; }
        Instantiate(this.prefab, this.transform.position, Quaternion.identity);
    }
}
