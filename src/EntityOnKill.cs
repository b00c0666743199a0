/*
 * On a Kill message, plays each listed clip and spawns each listed prefab at its position, unless
 * IsSuper, set by SetSuper, is true. Disabled in Awake because it needs no Update.
 */
using UnityEngine;

class EntityOnKill : MonoBehaviour
{
    public bool IsSuper = false;
    public AudioClip[] audioClipsToSpawn = new AudioClip[ 0 ];
    public GameObject[] prefabsToSpawn = new GameObject[ 0 ];

	void Awake()
    {
        this.enabled = false;
	}

    public void SetSuper( bool thisSuper )
    {
        this.IsSuper = thisSuper;
    }

    public void Kill()
    {
        if( IsSuper == true )
        {
            return;
        }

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
