/*
 * Plays audioClip through AudioEffect once delayTime seconds pass on the chosen clock, then
 * disables itself so the clip plays only once.
 */
using UnityEngine;

internal class DelayThenAudio : MonoBehaviour {
	
	public AudioClip audioClip;
	public float delayTime;
	public Delay.DelayType delayType = Delay.DelayType.Unpauseable;
	private Delay timeout = new Delay();

	private void Start() {
		timeout = new Delay(delayType);
		timeout.Begin(delayTime);
	}
	
	private void Update() {
		
		if (timeout.IsDone()) {
			AudioEffect.PlayClip(audioClip);
			enabled = false;
		}
		
	}
	
}
