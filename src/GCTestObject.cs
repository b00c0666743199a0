using UnityEngine;

public class GCTestObject : MonoBehaviour
{
	public GUIText statusText;
	
	void Awake ()
	{
		// Renaming the class changes which object name the callbacks must target.
		gameObject.name = GetType().ToString() ; // name this object for GameKit callbacks
	}
	
	public void receiveTime (string data)
	{
		statusText.text = data;
	}
}
