/*
 * Shows the one-based level number, e.g. index 0 gives "Level 1"; a negative index leaves the text
 * unchanged.
 */
using UnityEngine;

class PauseLevelText : MonoBehaviour
{
	void Start()
	{
		if(ApplicationManager.singleton == null) return;
		int thisIndex = ApplicationManager.singleton.CurrentLevelIndex();
		if(thisIndex < 0) return;		
		guiText.text = "Level " + (thisIndex + 1).ToString();
	}
}
