/*
 * Shows the game modes as a row of buttons that can be swiped sideways, with one page-indicator
 * dot per mode. Awake fetches the mode names, and Start builds a button and an indicator for each
 * one. Start then either reopens level selection when returning from it or plays an intro tween on
 * the first visit. A single-cursor drag moves the row directly; on release it snaps to the nearest
 * page, or to a neighbour on a quick flick. Tapping the centre button loads the mode under the
 * current offset and opens level selection.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

class MenuModeSelection : MonoBehaviour
{
	
	public GameObject buttonPrefab;
	public GameObject inactivePagePrefab;
	public GameObject activePagePrefab;
	
	public GameObject buttonHolderObj;
	public GameObject indicatorHolderObj;
	
	public GameObject upperHolder;
	public GameObject lowerHolder;
	
	/// <summary>
	/// X position of the button holder; it becomes more negative as pages advance, and page =
	/// round(-offset / buttonXOffset).
	/// </summary>
	float currentButtonOffset;
	
	bool mouseTrigger;

	int activeIndicatorIndex;
	/// <summary>
	/// Page the row last snapped to, used to tell a flick from a drag that already reached another
	/// page.
	/// </summary>
	int lastPage;	
	
	ArrayList modeNames = new ArrayList();
	ArrayList pageIndicators = new ArrayList();
	
	Vector3 mousePositionStart = Vector3.zero;
	
	/// <summary>
	/// Spacing between mode buttons, which is also the page width used for snapping.
	/// </summary>
	float buttonXOffset = 0.5772792f;
	float indicatorXOffset = 0.05f;
	
	bool cursorLastFrame = true;	
	
	public float flickThreashold = 50;
		
	void Awake()
	{
		if(ApplicationManager.singleton == null) return;
		modeNames = ApplicationManager.singleton.modeList.NameList();
	}
	
	void Start()
	{
		if(ApplicationManager.singleton == null) return;
		for(int i = 0; i < modeNames.Count; i++)
		{
			CreateButton(i);
			CreateIndicator(i);
		}
		if(ApplicationManager.singleton.lastMenuDisplayed != string.Empty)
		{
			// Only a return from "Levels" reopens level selection; other values simply show this
			// menu without the intro.
			if(ApplicationManager.singleton.lastMenuDisplayed == "Levels")
			{
				MenuController.singleton.HideModeSelection();
				MenuController.singleton.ShowLevelSelection();
			}
		}
		else
		{					
			Hashtable ht = new Hashtable();
			ht.Add("scale", new Vector3(1f,4f,1f));
			ht.Add("time",1.3f);
			ht.Add("delay",0.0f);
			ht.Add("ignoretimescale",true);
			ht.Add("easetype", iTween.EaseType.bounce);
			iTween.ScaleFrom(upperHolder, ht);

			ht = new Hashtable();
			ht.Add("y",-4f);
			ht.Add("time",2f);
			ht.Add("ignoretimescale",true);
			ht.Add("easetype", iTween.EaseType.easeOutCubic);
			iTween.MoveFrom(lowerHolder, ht);
		}
		
	}
	
	public void CurrentModeTouched()
	{
		int pageIndex = GetPagePosition(-currentButtonOffset);
		// GetPagePosition can fall outside the list after an overshooting drag, so the index is
		// clamped before use.
		if(pageIndex < 0) pageIndex = 0;
		if(pageIndex >= modeNames.Count) pageIndex = modeNames.Count - 1;
		ApplicationManager.singleton.LoadModeConfig((string)modeNames[pageIndex]);
		MenuController.singleton.HideModeSelection();
		MenuController.singleton.ShowLevelSelection();
		
	}
	
	public void PreviousModeTouched()
	{
		MoveToPage(GetPagePosition(-currentButtonOffset) - 1);		
	}
	
	public void NextModeTouched()
	{
		MoveToPage(GetPagePosition(-currentButtonOffset) + 1);		
	}

	void Update()
	{	
		ProcessInput();
	}
	
	void ProcessInput()
	{		
		if(ApplicationManager.isLoading) return;
		// Multi-touch and no-touch frames are ignored.
		if(CursorMonitor.cursors.Count != 1) return;
		Cursor thisCursor = (Cursor)CursorMonitor.cursors[0];

		switch(thisCursor.phase)
		{
		case Cursor.Phase.Began:	
			break;
		case Cursor.Phase.Moved:
			// The pixel delta is divided by the screen width, so a 96-pixel drag on a 960-pixel
			// screen moves the row by 0.1.
			currentButtonOffset = currentButtonOffset + (thisCursor.deltaPosition.x / Screen.width);
			buttonHolderObj.transform.position = new Vector3(currentButtonOffset,buttonHolderObj.transform.position.y,buttonHolderObj.transform.position.z);
			break;
		case Cursor.Phase.Ended:
			int pageIndex = GetPagePosition(-currentButtonOffset);
			// A flick only moves a page when the drag alone did not. For example, offset -0.25
			// gives 0.25 / 0.577 ≈ 0.43, which rounds to page 0. If lastPage is 0 and the total
			// drag is -80 pixels, past a threshold of 50, the row goes to page 1. A rightward drag
			// goes back.
			if(pageIndex == lastPage)
			{
				if(Math.Abs(thisCursor.totalDeltaPosition.x) >= flickThreashold)
				{
					if(thisCursor.totalDeltaPosition.x > 0) pageIndex--;									
					if(thisCursor.totalDeltaPosition.x < 0) pageIndex++;									
				}
			}			
			MoveToPage(pageIndex);
			break;
		}
	}
	
	int GetPagePosition(float thisOffset)
	{		
		// Math.Round rounds exact halves to even; for example, an offset of 1.2 gives 1.2 / 0.577
		// ≈ 2.08, which is page 2.
		return Convert.ToInt16(Math.Round(thisOffset / buttonXOffset));
	}
	
	void MoveToPage(int thisPageIndex)
	{
		if(thisPageIndex < 0) thisPageIndex = 0;
		if(thisPageIndex >= modeNames.Count) thisPageIndex = modeNames.Count - 1;
		lastPage = thisPageIndex;
		
		Hashtable ht = new Hashtable();
		Vector3 newPosition = new Vector3(-(thisPageIndex * buttonXOffset),buttonHolderObj.transform.position.y,buttonHolderObj.transform.position.z);
		float distance = Vector3.Distance(newPosition,buttonHolderObj.transform.position);
		// The offset jumps to the target at once, so a drag that starts mid-tween continues from
		// the target position.
		currentButtonOffset = newPosition.x;
		ht.Add("position",newPosition);
		// Tween time is half the distance, so one page (about 0.577) takes about 0.29 s. Ignoring
		// the time scale keeps it running while PauseMonitor holds Time.timeScale at 0.
		ht.Add("time",Math.Abs(distance / 2));
		ht.Add("ignoretimescale",true);
		ht.Add("easetype", iTween.EaseType.easeOutSine);
		iTween.MoveTo(buttonHolderObj,ht);
		SetPageIndicator(thisPageIndex);
	}
	
	void SetPageIndicator(int thisPageIndex)
	{
		// The old dot is swapped to inactive before the new one is made active; when both indices
		// match, the dot ends up active.
		SetIndicatorPrefab(activeIndicatorIndex,inactivePagePrefab);
		activeIndicatorIndex = thisPageIndex;
		SetIndicatorPrefab(activeIndicatorIndex,activePagePrefab);
	}
	
	void SetIndicatorPrefab(int thisPageIndex, GameObject thisPrefab)
	{	
		// The replacement keeps the old dot's parent and world position and takes its list slot,
		// so indicator indices stay aligned with the modes.
		GameObject oldObj = (GameObject)pageIndicators[thisPageIndex];
		Transform t = oldObj.transform.parent;
		Vector3 v = oldObj.transform.position;
		Destroy(oldObj);
		oldObj = (GameObject)GameObject.Instantiate(thisPrefab);
		oldObj.transform.position = v;
		oldObj.transform.parent = t;
		pageIndicators[thisPageIndex] = oldObj;
	}
	
	void CreateButton(int thisPageIndex)
	{
		string modeName = (string)modeNames[thisPageIndex];
		
		if(buttonHolderObj == null) buttonHolderObj = FindChild("Buttons",transform);
		GameObject buttonObj = (GameObject)GameObject.Instantiate(buttonPrefab);
		buttonObj.transform.parent = buttonHolderObj.transform;	
		buttonObj.transform.localPosition = Vector3.zero;				
		// Button i sits at i × buttonXOffset locally, so a holder x of -i × buttonXOffset centres
		// page i.
		buttonObj.transform.Translate(thisPageIndex * buttonXOffset,0f,0f);
		
		GameObject textObj = FindChild("ButtonText",buttonObj.transform);
		textObj.guiText.text = modeName;
	}
	
	void CreateIndicator(int thisPageIndex)
	{		
		GameObject prefab = activePagePrefab;
		// Only the first dot starts active, matching activeIndicatorIndex's initial 0.
		if(thisPageIndex > 0) prefab = inactivePagePrefab;
		GameObject indicatorObj = (GameObject)GameObject.Instantiate(prefab);
		indicatorObj.transform.parent = indicatorHolderObj.transform;	
		indicatorObj.transform.localPosition = new Vector3(0f,0f,indicatorObj.transform.position.z);
		indicatorObj.transform.Translate(indicatorXOffset * thisPageIndex,0f,0f,Space.Self);
		// Each dot after the first shifts the holder left by half a spacing to keep the row
		// centred: three dots at 0, 0.05 and 0.10 end up at -0.05, 0 and 0.05.
		if(thisPageIndex > 0) indicatorHolderObj.transform.Translate(-(indicatorXOffset * 0.5f),0f,0f);
		pageIndicators.Add(indicatorObj);
	}
	
	/// <summary>
	/// Same depth-first, descendants-first search as in MenuLevelSelection.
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
}
