/*
 * Shows a loading overlay in state LOADING and restores the previous state on hide. It hides
 * itself after 5 s unless HideLoadingDeleay cancels that timer; in that case it hides after 0.5 s
 * and also sets Ads.LoadingAdsShowed.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public static Loading loadScript=null;
	public GameObject loadObj;
	private GameState preState;
	
	// Use this for initialization
	void Awake () {
		loadScript=this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowLoading(bool bShow) {
		if(bShow) {
			preState=GameR.gameState;
			GameR.gameState=GameState.LOADING;
			loadObj.SetActive(true);
			Invoke("HideLoading",5);
		} else {
			GameR.gameState=preState;
			loadObj.SetActive(false);
		}
	}
	
	public void HideLoading() {
		ShowLoading(false);
		Menu.menuScript.ShowMenu(true);
	}
	
	private  void HideLDeleay() {
		Ads.LoadingAdsShowed=true;
		ShowLoading(false);
		Menu.menuScript.ShowMenu(true);
	}
	
	
	public void HideLoadingDeleay() {
		CancelInvoke("HideLoading");
		Invoke("HideLDeleay",0.5f);
	}
	
}
