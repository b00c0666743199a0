/*
 * Builds one page of the level-select grid. Starting at lastLevelDisplayIndex, it asks the current
 * mode for up to ten level names and fills the button objects in order. Locked levels show blank,
 * unlocked ones show their number and earned eggs, and buttons past the end are hidden. Paging
 * writes a new start index and asks MenuController to rebuild the menu, whose fresh Start reads
 * it. A button passes its one-based slot to LevelIndexHit, which loads and starts that level.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

class MenuLevelSelection : MonoBehaviour
{	
	private int startingLevelIndex;
	
	public GameObject[] levelButtons = new GameObject[0];
	private GameObject nextButtonObj;
	private GameObject backButtonObj;
			
	/// <summary>
	/// Page size, also used as the step for next and previous paging.
	/// </summary>
	private int levelDisplayMax = 10;
	
	ArrayList levelNames = new ArrayList();
	
	void Start()
	{			
		startingLevelIndex = ApplicationManager.singleton.lastLevelDisplayIndex;
		levelNames = ApplicationManager.singleton.currentMode.LevelNames(startingLevelIndex,levelDisplayMax);
		
		//set up level buttons		
		for(int i = 0; i < levelButtons.Length; i++)
		{
			if(i < levelNames.Count)
			{
				// Slot i stands for overall level startingLevelIndex + i; overall level 0 is shown
				// as playable even when it is not recorded as unlocked.
				if(!ApplicationManager.singleton.LevelUnlocked((string)levelNames[i]) && startingLevelIndex + i != 0)
				{
					ShowUnknownLevel(levelButtons[i]);
				}
				else
				{					
					int eggCount = ApplicationManager.singleton.StarsFromLevel((string)levelNames[i]);
					ShowLevelButton(levelButtons[i], i + startingLevelIndex, eggCount);
				}
			}
			else
			{
				HideLevelButton(levelButtons[i]);	
			}	
		}
				
		//hide next button
		if(ApplicationManager.singleton.currentMode.LevelCount() <= startingLevelIndex + levelDisplayMax)
		{
			// For example, with 25 levels and a start of 20, 25 <= 30, so there is no next page
			// and the button is hidden.
			if(nextButtonObj == null) nextButtonObj = FindChild("NextButton",transform);
			if(nextButtonObj != null) nextButtonObj.SetActiveRecursively(false);
		}
		
		//hide back button
		if(startingLevelIndex <= 0)
		{
			// Only the first page hides the back button.
			if(backButtonObj == null) backButtonObj = FindChild("BackButton",transform);
			if(backButtonObj != null) backButtonObj.SetActiveRecursively(false);
		}		
	}
	
	public void HideLevelButton(GameObject levelObj)
	{
		levelObj.SetActiveRecursively(false);				
	}
	
	public void ShowUnknownLevel(GameObject levelObj)
	{
		GameObject levelTextObj = FindChild("LevelNumberText",levelObj.transform);
		if(levelTextObj != null) levelTextObj.guiText.text = string.Empty;
		
		GameObject starHolder = FindChild("StarHolder",levelObj.transform);
		if(starHolder != null) starHolder.SetActiveRecursively(false);
			
		GameObject imageObj = FindChild("LevelButtonImage",levelObj.transform);
		ImageButton imageButton = null;
		if(imageObj != null) imageButton = (ImageButton)imageObj.GetComponent(typeof(ImageButton));
		if(imageButton != null) imageButton.enabled = false;
	}
	
	public void ShowLevelButton(GameObject levelObj, int levelIndex, int eggCount)
	{
		GameObject levelTextObj =  FindChild("LevelNumberText",levelObj.transform);
		GameObject thisEgg = null;
		
		if(levelTextObj != null) levelTextObj.guiText.text = (levelIndex + 1).ToString();
		// Stars are hidden from the highest down: eggCount 2 hides only Star3, and 0 hides all
		// three.
		if(eggCount < 3)
		{
			thisEgg = FindChild("Star3",levelObj.transform);
			if(thisEgg != null) thisEgg.active = false;
		}
		if(eggCount < 2)
		{
			thisEgg = FindChild("Star2",levelObj.transform);
			if(thisEgg != null) thisEgg.active = false;
		}
		if(eggCount < 1)
		{
			thisEgg = FindChild("Star1",levelObj.transform);
			if(thisEgg != null) thisEgg.active = false;
		}
		GameObject lockObj = FindChild("LevelLock",levelObj.transform);
		if(lockObj != null) lockObj.SetActiveRecursively(false);				
	}
	
	public void NextLevelSet()
	{
		// For example, a start of 10 becomes 20.
		ApplicationManager.singleton.lastLevelDisplayIndex = startingLevelIndex + levelDisplayMax;
		MenuController.singleton.ShowLevelSelection();		
	}
	
	public void PreviousLevelSet()
	{
		// Clamped at zero, so a start of 5 goes to 0 rather than -5.
		ApplicationManager.singleton.lastLevelDisplayIndex = startingLevelIndex - levelDisplayMax;
		if(ApplicationManager.singleton.lastLevelDisplayIndex < 0)
		{
			ApplicationManager.singleton.lastLevelDisplayIndex = 0;
		}
		MenuController.singleton.ShowLevelSelection();				
	}
	
	public void Home()
	{
	}
	
	public void LevelIndexHit(string thisIndex)
	{
		// The index is the one-based slot on this page, so "3" picks levelNames[2], which is level
		// 13 when the page starts at 10. A non-numeric string makes Convert.ToInt16 throw a
		// FormatException.
		ApplicationManager.singleton.LoadLevelConfig((string)levelNames[Convert.ToInt16(thisIndex) - 1]);
		ApplicationManager.singleton.StartLevel();
	}
	
	/// <summary>
	/// Depth-first search that checks each child's descendants before the child itself, so a deeper
	/// match under an earlier child wins over a later direct child; returns null when nothing
	/// matches.
	/// </summary>
	GameObject FindChild(string childName, Transform parentTransform)
	{
		if(parentTransform == null) return null;
		GameObject childObj = null;
		foreach(Transform t in parentTransform)
		{			
			childObj = FindChild(childName,t);
			if(childObj != null) return childObj;
			if(t.name == childName) return t.gameObject;
		}
		return null;
	}		
	
	ArrayList GetLevelNames(int startIndex, int length)
	{
		ArrayList returnList = new ArrayList();
		// length works as an end index: (2, 5) gives "Level 3", "Level 4" and "Level 5".
		for(int i = startIndex; i < length; i++)
		{
			returnList.Add("Level " + (i + 1));
		}
		return returnList;
	}
	
	bool LevelAvailable(int thisLevelIndex)
	{
		if(thisLevelIndex > 5) return false;
		return true;
	}
	
	int LevelCount()
	{
		return 25;
	}
}
