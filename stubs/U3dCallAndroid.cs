// Stand-in for the game's bridge to its Android side (the device): the device check always refuses, requests are only logged.
using UnityEngine;

public class U3dCallAndroid
{
	// Device data sent at login.
	public static string a = "";

	// The game's device check: there is no device here, so it always answers false.
	public static bool c() { return false; }

	public static void OpenExitDialog() { Debug.Log("U3dCallAndroid.OpenExitDialog()"); }
	public static void rateGame() { Debug.Log("U3dCallAndroid.rateGame()"); }
	public static void ShareOther() { Debug.Log("U3dCallAndroid.ShareOther()"); }
	public static void OpenDownload(string s) { Debug.Log("U3dCallAndroid.OpenDownload(" + s + ")"); }
	public static void ShowLeaderboardsRequested(int a1, int a2) { Debug.Log("U3dCallAndroid.ShowLeaderboardsRequested(" + a1 + "," + a2 + ")"); }
	public static void showQuests(string s) { Debug.Log("U3dCallAndroid.showQuests(" + s + ")"); }
	public static void ShowAchievementsRequested(int a1) { Debug.Log("U3dCallAndroid.ShowAchievementsRequested(" + a1 + ")"); }
	public static void showRateGame() { Debug.Log("U3dCallAndroid.showRateGame()"); }
}
