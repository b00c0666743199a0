/*
 * Sets the playback speed of the object's default animation clip to speed.
 */
using UnityEngine;

internal class AnimationScaler : MonoBehaviour {

	public float speed = 1f;

	public void Awake() {
		animation[animation.clip.name].speed = speed;
	}
	
	public void Start() {
		animation[animation.clip.name].speed = speed;
	}

}
