/*
 * Writes the application version into this object's GUI text, if it has one.
 */
using UnityEngine;

class VersionDisplay : MonoBehaviour
{
	void Awake()
	{
		if(guiText == null) return;
		guiText.text = ApplicationManager.GetVersion();
	}
}
