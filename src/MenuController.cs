/*
 * Switches the main menu between mode selection, level selection and credits. Mode selection is a
 * scene object that is toggled on and off. Level selection and credits are instantiated from
 * prefabs and destroyed when hidden, with the live instance held in a field. Every Show method
 * records a menu name in lastMenuDisplayed, which other scripts read on later visits. On a first
 * visit, Awake hides mode selection and a four-second delay turns it back on in Update.
 */
using UnityEngine;

class MenuController : MonoBehaviour
{
	
	public static MenuController singleton = null;
	
	public GameObject modeSelectMenuObj;
	public GameObject levelSelectPrefab;
	
	GameObject levelSelectMenuObj;
	
	public GameObject creditsPrefab;
	
	GameObject creditsMenuObj;
	
	Delay mainDelay = new Delay(Delay.DelayType.Unpauseable);
	
	void Awake()
	{
		singleton = this;
		// An empty lastMenuDisplayed marks the first visit, the same test ChickenHudAnimation uses
		// to play its intro.
		if(ApplicationManager.singleton != null && ApplicationManager.singleton.lastMenuDisplayed == string.Empty)
		{
			mainDelay.Begin(4f);
			modeSelectMenuObj.SetActiveRecursively(false);
		}
	}
	
	void Update()
	{
		if(mainDelay.IsDone())
		{
			mainDelay.Reset();
			modeSelectMenuObj.SetActiveRecursively(true);
		}
	}
	
	public void HideModeSelection()
	{
		if(modeSelectMenuObj == null) return;
		modeSelectMenuObj.SetActiveRecursively(false);
	}
	
	public void ShowModeSelection()
	{
		if(modeSelectMenuObj == null) return;
		// The other two menus are cleared first so only mode selection remains visible.
		HideLevelSelection();
		HideCredits();
		modeSelectMenuObj.SetActiveRecursively(true);	
		ApplicationManager.singleton.lastMenuDisplayed = "Main";	
	}
	
	public void ShowLevelSelection()
	{
		if(levelSelectPrefab == null) return;
		// Destroying any existing instance first means repeated calls rebuild the page, which is
		// how MenuLevelSelection pages through the levels.
		HideLevelSelection();
		ApplicationManager.singleton.lastMenuDisplayed = "Levels";	
		levelSelectMenuObj = (GameObject)GameObject.Instantiate(levelSelectPrefab);		
	}
	
	public void HideLevelSelection()
	{
		if(levelSelectMenuObj == null) return;
		Destroy(levelSelectMenuObj);
		levelSelectMenuObj = null;
	}
	
	public void ShowCredits()
	{
		if(creditsPrefab == null) return;
		// Unlike ShowLevelSelection, this also hides mode selection itself.
		HideModeSelection();
		HideCredits();
		ApplicationManager.singleton.lastMenuDisplayed = "Credits";		
		creditsMenuObj = (GameObject)GameObject.Instantiate(creditsPrefab);		
	}
	
	public void HideCredits()
	{
		if(creditsMenuObj == null) return;
		Destroy(creditsMenuObj);
		creditsMenuObj = null;
	}
}
