/*
 * Static front for GameCenterBinding that acts only once an instance's Awake has stored itself as
 * singleton and Game Center reports itself available. Score and achievement posts are silently
 * dropped unless the local player is authenticated.
 */
using UnityEngine;

internal class GameCenterWrapper : MonoBehaviour
{
	public static GameCenterWrapper singleton=null;

	void Awake ()
	{
		singleton=this;
	}

	public static void Authenticate()
	{
		if (SingletonValid()==false)
			return;
		GameCenterBinding.authenticateLocalPlayer();
	}

	public static void PostScore(string levelString, int score)
	{
		// Nothing is queued, so a score sent before authentication completes is lost.
		if (Authenticated()==false)
			return;
		GameCenterBinding.reportScore(score,levelString);
	}

	public static void PostAchievement(string achievementName, float percentage)
	{
		if (Authenticated()==false)
			return;
		GameCenterBinding.reportAchievement(achievementName,percentage);
	}

	public static bool SingletonValid()
	{
		if (GameCenterBinding.isGameCenterAvailable()==false)
			return false;
		if (singleton==null)
			return false;
		return true;
	}

	public static bool Authenticated()
	{
		if (SingletonValid()==false)
			return false;
		return GameCenterBinding.isPlayerAuthenticated();
	}
}
