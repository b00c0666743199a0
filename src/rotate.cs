/*
 * Spins the object about its up axis, rotSpeed degrees/second.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	public float rotSpeed;
	void Start () {
	}
	
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime*rotSpeed);
	}
}
