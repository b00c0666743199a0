/*
 * Runs a timed super mode on an object. The component starts disabled; StartSuper enables it,
 * sends SetSuper true, plays music and clips, grows the object by 1.5 and spawns child effects.
 * When superTime ends, Update shrinks it back and starts a one-second cooldown. After that,
 * StopSuper sends SetSuper false, destroys the effects and the component disables itself.
 */
using UnityEngine;
using System.Collections;

class EntitySuper : MonoBehaviour
{
    public AudioClip superMusic;
    public float superDelay = 5;
    public Delay superTime = new Delay();
    private ArrayList particleObjs = new ArrayList();

    public AudioClip[] audioClipsToSpawn = new AudioClip[0];
    public GameObject[] prefabsToSpawn = new GameObject[0];
    
    private Delay cooldownDelay = new Delay();

    void Awake()
    {
        // Disabled so Update only runs while super mode is active.
        enabled = false;
    }
    
    public void StartSuper(int superInt)
    {
        // A call during a super or its cooldown is ignored, since the component stays enabled
        // until the cooldown ends.
        if (enabled)
            return;

        enabled = true;
        // The int argument overwrites the inspector value and sets both the super length and the
        // music length.
        superDelay = superInt;
        superTime.Begin(superDelay);
        
        gameObject.SendMessage("SetSuper", true, SendMessageOptions.DontRequireReceiver);
        MusicManager.PlayClip(superMusic, superDelay);
        
        Hashtable tween = new Hashtable();
        tween.Add("scale", transform.localScale * 1.5f);
        tween.Add("time", 1.5f);
        tween.Add("easetype", iTween.EaseType.bounce);
        iTween.ScaleTo(gameObject, tween);
        
        foreach (AudioClip clip in audioClipsToSpawn)
            AudioEffect.PlayClip(clip);
        
        foreach (GameObject prefab in prefabsToSpawn)
        {
            GameObject particleObj = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
            // Each is kept in particleObjs, so StopSuper destroys them all.
            particleObj.transform.parent = gameObject.transform;
            particleObjs.Add(particleObj);
        }
    }
    
    void Update()
    {
        if (cooldownDelay.IsActive() && cooldownDelay.IsDone())
        {
            cooldownDelay.Reset();
            
            StopSuper();
            enabled = false;
        }

        if (superTime.IsActive() && superTime.IsDone())
        {
            superTime.Reset();
            
            EndingSuper(); 
        }
    }

    private void StopSuper()
    {
        gameObject.SendMessage("SetSuper", false, SendMessageOptions.DontRequireReceiver);
        foreach (GameObject obj in particleObjs)
        {
            if (obj != null)
                Destroy(obj);
        }
        particleObjs.Clear();
    }
    
    private void EndingSuper()
    {
        Hashtable tween = new Hashtable();
        // Divides by the factor StartSuper multiplied by.
        tween.Add("scale", transform.localScale / 1.5f);
        tween.Add("time", 0.8f);
        tween.Add("easetype", iTween.EaseType.bounce);
        iTween.ScaleTo(gameObject, tween);
        cooldownDelay.Begin(1f);
        
    }
}
