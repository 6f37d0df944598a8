// Stand-in for the ad service: it only logs what it was asked and never shows or rewards anything.
using UnityEngine;

public class Ads
{
	public static Ads ads = new Ads();
	public static bool HasPlayedGame;
	public static bool bFirst;
	public static bool LoadingAdsShowed;

	public void showAllAds() { Debug.Log("Ads.showAllAds()"); }
	public void showAllAds2() { Debug.Log("Ads.showAllAds2()"); }
	public void hideAdmob() { Debug.Log("Ads.hideAdmob()"); }
	public void displayAdmob() { Debug.Log("Ads.displayAdmob()"); }
}
