/*
 * After delayTime seconds on the chosen clock, finds the object named gameObjectName, sends it
 * methodName with methodParam, then disables itself.
 */
using UnityEngine;

internal class DelayThenMessage : MonoBehaviour {
	
	public float delayTime;
	public string gameObjectName = string.Empty;
	public string methodName = string.Empty;
	public string methodParam = string.Empty;
	
	public Delay.DelayType delayType = Delay.DelayType.Unpauseable;
	private Delay timeout = new Delay();

	private void Start() {
		timeout = new Delay(delayType);
		timeout.Begin(delayTime);
	}
	
	private void Update() {
		
		if (timeout.IsDone()) {
			
			if (gameObjectName != string.Empty && methodName != string.Empty) {
				
				GameObject findObj = GameObject.Find(gameObjectName);
				
				if (findObj != null) {
					findObj.SendMessage(methodName, methodParam, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Disabled even when a name is blank or no object is found, so the send is tried only
			// once.
			enabled = false;
		}
	}
	
}
