/*
 * Destroys its own game object after delayTime seconds; the default clock keeps running while
 * Time.timeScale is 0.
 */
using UnityEngine;

internal class DelayThenDestroy : MonoBehaviour {
	
	public float delayTime;
	public Delay.DelayType delayType = Delay.DelayType.Unpauseable;
	private Delay timeout = new Delay();

	private void Start() {
		timeout = new Delay(delayType);
		timeout.Begin(delayTime);
	}
	
	private void Update() {
		if (timeout.IsDone()) {
			Destroy(gameObject);
		}
	}
	
}
