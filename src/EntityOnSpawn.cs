/*
 * Plays each listed clip and spawns each listed prefab at the object's position once, in Start,
 * and then disables itself.
 */
using UnityEngine;

class EntityOnSpawn : MonoBehaviour
{
    public AudioClip[] audioClipsToSpawn = new AudioClip[ 0 ];
    public GameObject[] prefabsToSpawn = new GameObject[ 0 ];

	void Awake()
    {
	}

    void Start()
    {
        foreach( AudioClip audioClip in this.audioClipsToSpawn )
        {
            AudioEffect.PlayClip( audioClip );
        }

        foreach( GameObject obj in this.prefabsToSpawn )
        {
            GameObject.Instantiate( obj, this.transform.position, Quaternion.identity );
        }

        this.enabled = false;
    }
}
