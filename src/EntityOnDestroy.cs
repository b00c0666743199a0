/*
 * When the object receives a Destroy message, plays each listed clip and spawns each listed prefab
 * at its position. Disabled in Awake because it needs no Update.
 */
using UnityEngine;

class EntityOnDestroy : MonoBehaviour
{
    public AudioClip[] audioClipsToSpawn = new AudioClip[ 0 ];
    public GameObject[] prefabsToSpawn = new GameObject[ 0 ];

	void Awake()
    {
        this.enabled = false;
	}

    public void Destroy()
    {
        foreach( AudioClip audioClip in this.audioClipsToSpawn )
        {
            AudioEffect.PlayClip( audioClip );
        }

        foreach( GameObject obj in this.prefabsToSpawn )
        {
            GameObject.Instantiate( obj, this.transform.position, Quaternion.identity );
        }
    }
}
