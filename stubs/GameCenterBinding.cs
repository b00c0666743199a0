// Stand-in for the iOS Game Center plugin. Game Center is not available and no player is signed in
// here: each call prints what it would have done.
using UnityEngine;

public static class GameCenterBinding
{
	public static bool isGameCenterAvailable() { return false; }
	public static bool isPlayerAuthenticated() { return false; }

	public static void authenticateLocalPlayer()
	{
		Debug.Log("Game Center (not available) would sign in the local player");
	}

	public static void reportScore(long score, string leaderboardId)
	{
		Debug.Log("Game Center (not available) would report score " + score + " to " + leaderboardId);
	}

	public static void reportAchievement(string achievementId, float percentComplete)
	{
		Debug.Log("Game Center (not available) would report achievement " + achievementId + " at " + percentComplete);
	}
}
