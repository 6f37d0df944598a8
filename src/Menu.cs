/*
 * Runs the main menu and routes its buttons to the level screen, settings, rating, sharing and
 * exit.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public static  Menu  menuScript=null;
	public GameObject  menuObj;
	public static bool bStarted=false;
	// Use this for initialization
	void Start () {
		menuScript=this;
		ShowMenu(true);
		
		// bStarted is static, so it survives scene reloads. The first start shows the loading
		// overlay, and any later return to this scene skips the menu and opens level selection.
		if(bStarted) {
			ShowMenu(false);
			LevelS.levelScript.ShowLevelS(true);
		}else {
			Loading.loadScript.ShowLoading(true);
		}
		bStarted=true;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowMenu(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.MENU);
			menuObj.SetActive(true);
		} else {
			menuObj.SetActive(false);
		}
	}
	
	public void DelayOpenExitDialog() {
		U3dCallAndroid.OpenExitDialog();
	}
	
	public void MenuBtnResponse() {		
		switch (BtnClick.btnname) {
        case "PlayBtn3":
			ShowMenu(false);
			LevelS .levelScript .ShowLevelS(true);
            break;
		case "Rate":
			U3dCallAndroid.rateGame();
			break;
		case "Share":			
			U3dCallAndroid.ShareOther();
			break;
		case "Set":
			ShowMenu(false);
			Store .storeScript .ShowStore(true,GameState.SET);
			break;
		case "Exit":
			// Exit is also the name Store.Update sends when Escape is pressed on the menu.
			Ads.ads.showAllAds();
			ExitFps1.exitScript.ShowExit();
			break;
        case "More":
			break;
		case "Game1":
			U3dCallAndroid.OpenDownload ("com.fenvorix.counter.army.mission3d");
			break;
		case "Game2":
			break;
		}
	}
	
}
