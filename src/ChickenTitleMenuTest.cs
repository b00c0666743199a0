/*
 * On start, the object rises from a height of -0.5 to its placed position over 0.8 seconds; half a
 * second in, it springs from a flattened 0.3 height back to its full scale with a bounce.
 */
using UnityEngine;
using System.Collections;

class ChickenTitleMenuTest : MonoBehaviour {
	void Start() {
		BounceUp();
	}
	
	public void BounceUp() {
		Hashtable liftHash = new Hashtable();
		liftHash.Add("position", new Vector3(transform.position.x, -0.5f, transform.position.z));
		liftHash.Add("time", 0.8f);
		liftHash.Add("easetype", iTween.EaseType.linear);
		iTween.MoveFrom(gameObject, liftHash);
		
		liftHash = new Hashtable();
		liftHash.Add("scale", new Vector3(transform.localScale.x, 0.3f, 1));
		liftHash.Add("delay", 0.5f);
		liftHash.Add("time", 0.6f);
		liftHash.Add("easetype", iTween.EaseType.bounce);
		iTween.ScaleFrom(gameObject, liftHash);
	}
}
