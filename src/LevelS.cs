/*
 * Drives the level-select screen for the current map. It hides the store tabs and lays out nine
 * level buttons per page, coloured by whether each level is unlocked. It turns button clicks into
 * a chosen level and an asynchronous load of that map's scene. The unlocked limit comes from
 * getSniperModeLevel with a zero-based map index, while curMapIndex is one-based, hence the -1
 * wherever both meet. The chosen level is handed to GangsterManagerS.curSelectLevel before the
 * scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelS : MonoBehaviour {
	public static LevelS levelScript =null;

	public GameObject levelObj;
	public GameState preState;
	public UISprite map;
	public GameObject loading;
	public UILabel mapName;
	public TweenPosition[] tpS;
	public UILabel curLevel;
	public Transform level;
	public static int curSelectLevel=-1;
	public static string LScene="map";
	private int curPage=0;
    private int levelCount=9;
    private int selectedLevel=1;
    
	// Use this for initialization
	void Start () {
		levelScript=this;
		ShowLevelS(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowLevelS(bool bShow) {
		if(bShow) {
			Store.storeScript.UpdateStore();
			 loading.SetActive(false);
			Store .storeScript.ShowWeapon(false);
			Store .storeScript.ShowMap(false);
			Store .storeScript.ShowShop(false);
			Store.storeScript.ShowDefense(false);
			Store.storeScript.ShowSet(false);
			preState=GameR.gameState;
			GameR.SetGameState(GameState.LEVEL);
			mapName.text=""+GameR.mapManager.GetMapByIndex(GameR.mapManager.curMapIndex-1).name;
			curPage=0;
			map.spriteName="map"+(GameR.mapManager.curMapIndex);
			ShowLevel(false);
			levelObj.SetActive(true);
		} else {
			levelObj.SetActive(false);
		}
	}
	
	public void LevelBtnResponse() {
		if("Pre".Equals(BtnClick.btnname)) {
			if(curPage<=0) {
				return;
			}
			curPage--;
			ShowLevel(false);
		}
		else if("Next".Equals(BtnClick.btnname)) {
			curPage++;
			ShowLevel(false);
		}
		else if(BtnClick.btnname.StartsWith("Level")) {
            // Button names carry their slot number, so Level3 on page 1 gives 3 + 9 * 1 = 12.
            int tempSelectedLevel=int.Parse(BtnClick.btnname.Replace("Level",""))+levelCount*curPage;
            int selectableLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex - 1);
			Debug.Log("selectedLevel:"+tempSelectedLevel);
			// A locked pick leaves selectedLevel unchanged and loads nothing.
			if(tempSelectedLevel<=selectableLevel) {
                Debug.Log("selectedLevel:"+selectedLevel);
                selectedLevel=tempSelectedLevel;
                // ShowLevel(true) must run first: it copies selectedLevel into curSelectLevel,
                // which the next line hands to GangsterManagerS.
                ShowLevel(true);
                GangsterManagerS.curSelectLevel=curSelectLevel;
                loading.SetActive(true);
                StartCoroutine(loadScene());
            }
		}
		else if("Back".Equals(BtnClick.btnname)) {			
			ShowLevelS(false);
			Store .storeScript.ShowStore(false,GameState.MENU);
			Menu.menuScript.ShowMenu(true);	
		} else if("Play".Equals(BtnClick.btnname)){
			GangsterManagerS.curSelectLevel=curSelectLevel;
            loading .SetActive(true);
			StartCoroutine(loadScene());
            if(Ads.HasPlayedGame||Ads.bFirst) {
				Ads.ads.showAllAds();
			}
		}  else if(Store.storeScript.StoreBtnResponse()) {
			ShowLevelS(false);
		}
		
	}
	
	private void ShowLevel(bool bSelectedLevel) { 
		Store.storeScript.storeObj.SetActive(true);
		for(int i=0;i<levelCount;i++) {
			// Level number shown in slot i, e.g. page 2, slot 0 gives 2 * 9 + 1 = 19.
			int l=curPage*levelCount+(i+1);
			UISprite btnS=level.FindChild("Sprite"+(i+1)).GetComponent<UISprite>();
			UILabel label=btnS.transform.FindChild("Label").GetComponent<UILabel>();
			int selectableLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1);
			if(selectableLevel>=l) {				
				btnS.color=Color.green;
				tpS[i].enabled=true;
				tpS[i].ResetToBeginning();
				tpS[i].Play();
				label.text=""+l;
			} else {				
				btnS.color=Color.grey;
				tpS[i].enabled=false;
				label.text=""+l;
			}
			// Without a pick the highest unlocked level is chosen; that level's button is then
			// drawn yellow, overriding green or grey.
			if(!bSelectedLevel) {
                curSelectLevel=selectableLevel;
            } else {
                curSelectLevel=selectedLevel;
            }
            if(curSelectLevel==l) {
				btnS.color=Color.yellow;
			}           
            curLevel.text="CHOOSED LEVEL:"+curSelectLevel;
		}
	}
	
    
    IEnumerator loadScene(){
        LScene="map"+GameR.mapManager.curMapIndex;
        GameR.async=Application.LoadLevelAsync(LScene);
        yield return GameR.async;
     }

}
