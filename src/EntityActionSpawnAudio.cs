/*
 * Plays the assigned clip through AudioEffect at volume 1 and pitch 1; no clip, no sound.
 */
using UnityEngine;

class EntityActionSpawnAudio : EntityActionBase
{
    public AudioClip clip;

    void Awake()
    {
        this.enabled = false;
    }

    public override void DoAction()
    {
        if(clip == null) { return; }
        AudioEffect.PlayClip(clip);
    }
}
