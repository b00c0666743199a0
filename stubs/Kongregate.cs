// Stand-in for the Kongregate web portal's stats and sign-in API. It is never connected here:
// SubmitStat prints what it would send and sends nothing.
using UnityEngine;

public static class Kongregate
{
	public static bool isConnected { get { return false; } }

	public static void SubmitStat(string statName, int value)
	{
		Debug.Log("Kongregate (not connected) would submit stat \"" + statName + "\" = " + value);
	}
}
