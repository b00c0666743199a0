/*
 * At start, gives the GUI texture a random entry from textures; an empty array leaves the texture
 * unchanged.
 */
using UnityEngine;

internal class ImageRandomizer : MonoBehaviour {

	public Texture2D[] textures = new Texture2D[0];

	private void Start () {
		if (textures.Length <= 0) return;

		guiTexture.texture = textures[Randomize.Integer(0, textures.Length)];
	}
}
