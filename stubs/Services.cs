// Stand-ins for the outside services, none of which is here: GAManager for the analytics service
// (events are printed), InAppHandler for store billing (it answers unpaid: ads are not removed and
// nothing is bought unless a test's own call reports a purchase), and PlayServicesManager for the
// sign-in and leaderboard service (there is no sign-in, so the leaderboard cannot open).
using System;
using UnityEngine;

public class GAManager : MonoBehaviour
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("[analytics] " + eventName);
	}
}

public static class InAppHandler
{
	public static event Action<bool> AdStatusRecieved;
	public static event Action<int> CashPurchased;

	public static void initialize()
	{
		if (AdStatusRecieved != null) AdStatusRecieved(false);
	}

	/// <summary>For tests only: reports a completed purchase of coins, and of ad removal when adsRemoved.</summary>
	public static void ReportPurchase(int coins, bool adsRemoved)
	{
		PreferenceManager.incrementPlayerCoins(coins);
		if (CashPurchased != null) CashPurchased(coins);
		if (adsRemoved && AdStatusRecieved != null) AdStatusRecieved(true);
	}
}

public static class PlayServicesManager
{
	public static void ShowLeaderboard()
	{
		Debug.Log("[leaderboard] cannot open: no sign-in service here");
	}
}
