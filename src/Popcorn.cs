/*
 * On Start, tweens the scale to endScale over animTime after animDelay, ignoring time scale, and
 * plays popAudio after the same delay when a clip is set.
 */
using UnityEngine;
using System.Collections;

class Popcorn:MonoBehaviour
{
	public AudioClip popAudio;
	public float animTime = 0;
	public float animDelay = 0;	
	public iTween.EaseType easeType = iTween.EaseType.bounce;
	public Vector3 endScale = Vector3.zero;
	
	void Start()
	{
		Hashtable ht = new Hashtable();
		
		ht.Add ("ignoretimescale", true );
		ht.Add ("scale", endScale );
		ht.Add ("time", animTime );
		ht.Add ("delay", animDelay );
		ht.Add ("easetype", easeType );
		
		iTween.ScaleTo( this.gameObject, ht );
		
		// Without a clip, the scale tween still runs and only the sound is skipped.
		if( popAudio == null )
		{
			return;
		}
		
		iTween.Stab( this.gameObject, popAudio, animDelay );

	}
}
