/*
 * Watches a spawn manager each frame and ends the level once it has spawned its maximum and none
 * of its entities are alive. It blocks the pause menu, quietens the music, and shows the complete
 * or failed menu depending on the goal check. On completion it first adds bonus score for surplus
 * objectives and for the clock value, runs level-end scoring and unlocks the next level. The
 * static IsActive reports whether an ending menu has been created.
 */
using UnityEngine;

class LevelEndMonitor : MonoBehaviour
{
	public static LevelEndMonitor singleton = null;
	
	public EntitySpawnManager spawnersToMonitor;
	
	public GameObject completeMenuPrefab;
	public GameObject failedMenuPrefab;
	
	GameObject endingObject;
	
	void Awake()
	{
		singleton = this;
	}
	
	public static bool IsActive()
	{
		if(singleton == null) return false;
		if(singleton.endingObject == null) return false;
		return true;
	}
	
	void Update()
	{
		if(ApplicationManager.singleton == null) return;
		if(spawnersToMonitor == null) return;
		// The stored ending menu keeps this check from firing again on later frames.
		if(endingObject != null) return;
		if(spawnersToMonitor.AliveCount() <= 0 && spawnersToMonitor.MaxSpawned())
		{
			PauseMonitor.AllowPauseMenu(false);		
			MusicManager.Quiet();			
			if(IsComplete())
			{
				if(ApplicationManager.singleton.currentLevel.ObjectiveBonusScoreMultiplier != 0)
				{
					// For example, 7 objectives done with 5 required and a multiplier of 100 adds
					// 200.
					int completeExtra = ObjectiveManager.Current() - ObjectiveManager.Required();
					ScoreManager.AddScore(completeExtra * ApplicationManager.singleton.currentLevel.ObjectiveBonusScoreMultiplier);
				}
				if(ApplicationManager.singleton.currentLevel.TimeBonusScoreMultiplier != 0)
				{
					// TimeManager.Current is rounded to whole seconds, so 12 s with a multiplier
					// of 50 adds 600.
					ScoreManager.AddScore(TimeManager.Current() * ApplicationManager.singleton.currentLevel.TimeBonusScoreMultiplier);
				}
				ApplicationManager.singleton.DoLevelEndScoring();				
				ApplicationManager.singleton.UnlockNextLevel();
				endingObject = (GameObject)GameObject.Instantiate(completeMenuPrefab);
			}	
			else
			{
				endingObject = (GameObject)GameObject.Instantiate(failedMenuPrefab);				
			}
		}
	}
		
	bool IsComplete()
	{
		return GoalManager.Complete();		
	}
}
