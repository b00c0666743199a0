/*
 * On RunAction, sends the message named functionCall with functionParam as its argument to a
 * target object, and resolves the target by name only when none is assigned.
 */
using UnityEngine;

internal class ButtonAction : MonoBehaviour {
	
	public GameObject targetObject;
	public string targetObjectName = string.Empty;
	
	public string functionCall = string.Empty;
	public string functionParam = string.Empty;
	
	public virtual void RunAction() {
		
		if (functionCall == string.Empty) return;
		
		if (targetObject == null) {
			if (targetObjectName == string.Empty) return;
			
			// The found object stays in targetObject, so later calls skip the name lookup.
			targetObject = GameObject.Find(targetObjectName);
		}
		
		if (targetObject == null) return;
		
		targetObject.SendMessage(functionCall, functionParam, SendMessageOptions.DontRequireReceiver);
	}
	
}
