/*
 * After delay seconds, starts one iTween scale tween toward end lasting time seconds; when
 * ignoreTimeScale is set, both the wait and the tween run on real time.
 */
using UnityEngine;
using System.Collections;

internal class DelayScale : MonoBehaviour {
	
	public bool ignoreTimeScale;
	public float delay;
	public float time;
	public Vector3 end = Vector3.zero;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	private Delay timeout = new Delay();
	private void Start() {
		
		if (ignoreTimeScale) {
			timeout = new Delay(Delay.DelayType.Unpauseable);
		}
		
		timeout.Begin(delay);
	}
	
	private void Update() {
		
		if (!timeout.IsDone()) return;
		
		// Disabling stops Update, so the tween starts only once.
		enabled = false;
		
		Hashtable h = new Hashtable();
	
		h.Add("scale", end);
		h.Add("time", time);
		h.Add("ignoretimescale", ignoreTimeScale);
		h.Add("oncompletetarget", gameObject);
		h.Add("easetype", easeType);
	
		iTween.ScaleTo(gameObject, h);
	}
	
}
