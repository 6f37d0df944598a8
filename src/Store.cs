/*
 * Runs the tabbed store (map, weapon, shop, defense and settings panels) and the Escape key
 * handling for the menu screens. ShowStore hides every panel and then opens the one matching the
 * requested state. Each Show method also sets GameR's state, so Update can route Escape to the
 * right Back handler. Button handlers read the clicked name from BtnClick.btnname and spend coins
 * through Shop.Buy. They then redraw the panel and the coin and medical counters with UpdateStore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Store : MonoBehaviour {
	public static Store storeScript=null;

	public GameObject storeObj;
	public GameObject map;
	public GameObject weapon;
	public GameObject shop;
	public GameObject defense;
	public GameObject set;
	public UILabel medical;
	public UILabel coins;
	public GameObject loading;
	public UILabel[] rankScores;
	public UISprite[] wps;
	public UILabel force;
	public UILabel frate;
	public UILabel reload;
	public UILabel clips;
	public UILabel capacity;
	public UILabel wpName;
	public UILabel wpPrice;
	public UILabel clipPrice;
	public GameObject equipBtn;
	public GameObject equip;
	public GameObject buyClips;
	public UISprite selectedWp;
	private int curSWp=0;

	public UILabel medicalCount;
	public UILabel medicalPrice;
	public UILabel defensePoint;
	public UILabel inputCoins;
	public UILabel updateToNeed;
	public GameObject watchAds;
	public UISlider sensitivity;
	public UILabel sensitivityV;
	public UISlider smoothSpeedSlider;
	public UILabel smoothSpeedLabel;
	public UILabel curLevel;
	public static string LScene="map";
	// Use this for initialization
	void Start () {
		
		storeScript=this;
		ShowStore(false,GameState.NATURE);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is turned into a synthetic click on Exit or Back for the current state; states
		// not listed ignore it.
		if(Input.GetKeyUp (KeyCode.Escape)) {
			switch (GameR.gameState) {
			case GameState.MENU:
				BtnClick.btnname="Exit";
				Menu.menuScript.MenuBtnResponse();
				break;
			case GameState.SHOP:
			case GameState.SET:
			case GameState.MAP:
			case GameState.WEAPON:
			case GameState.DEFENSE:
				BtnClick.btnname="Back";
				StoreBtnResponse();
				break;
			case GameState.LEVEL:
				BtnClick.btnname="Back";
				LevelS.levelScript.LevelBtnResponse();
				break;
			}
		}
	}
	public void UpdateStore() {
		medical.text=""+GameR.propManager.getMedical().getCount();
		coins.text=""+PlayerRManager.player.coins;
	}
	/// <summary>
	/// Every panel is turned off first, so at most one is visible after a show call; the default
	/// case leaves only the store frame.
	/// </summary>
	public void ShowStore(bool bShow,GameState gameState) {
		if(bShow) {
			map.SetActive(false);
			weapon.SetActive(false);
			shop.SetActive(false);
			defense.SetActive(false);
			set.SetActive(false);
			UpdateStore();
			switch (gameState) {
			case GameState.MAP:
				ShowMap(true);
				break;
			case GameState.WEAPON:
				ShowWeapon(true);
				break;
			case GameState.SHOP:
				ShowShop(true);
				break;
			case GameState.DEFENSE:
				ShowDefense(true);
				break;
			case GameState.SET:
				ShowSet(true);
				break;
			default:
				break;
			}
			storeObj.SetActive(true);
		} else {
			map.SetActive(false);
			weapon.SetActive(false);
			shop.SetActive(false);
			defense.SetActive(false);
			set.SetActive(false);
			storeObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns true only for tabs that open a store panel; LevelS uses that to hide its own screen.
	/// TabMap returns false because it shows the level screen itself.
	/// </summary>
	public bool StoreBtnResponse() {
		switch (BtnClick.btnname) {
		case "TabMap":
			LevelS .levelScript.ShowLevelS(true);
			ShowStore(true,GameState.MAP);
			return false;
		case "Weapon":
			ShowStore(true,GameState.WEAPON);
			return true;
		case "Shop":						
			ShowStore(true,GameState.SHOP);
			return true;
		case "Defense":
			ShowStore(true,GameState.DEFENSE);
			return true;
		case "Set":
			ShowStore(true,GameState.SET);
			return true;
		case "Rank":	
			U3dCallAndroid. ShowLeaderboardsRequested(GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex - 1),GameR.mapManager.curMapIndex);
			break;
		case "Play":
			if(Ads.HasPlayedGame||Ads.bFirst) {
				if(Ads.bFirst) {
					Ads.ads.showAllAds2();
				}
			}
			// -1 means no level was picked on the level screen, so the highest unlocked level of
			// the current map is played.
			if(GangsterManagerS.curSelectLevel==-1) {
				GangsterManagerS.curSelectLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1);
			}
            loading .SetActive(true);
			StartCoroutine(loadScene());
			return false;            
		case "Back":
			ShowStore(false,GameState.MENU);
			Menu.menuScript.ShowMenu(true);
			return false;
		case "Rate":
			U3dCallAndroid.rateGame();
			return false;
		case "Task":
			U3dCallAndroid.showQuests(""+PlayerRManager.player.killCount);
			return false;
		case "ACHV":	
			// Reports the highest unlocked level across the four maps, e.g. levels 3, 7, 2, 5 give
			// 7.
			int tempLevel=0;
			for(int i=0;i<4;i++) {
				int curLevel=GameR.modeManager.getSniperModeLevel(i);
				if(tempLevel<curLevel) {
					tempLevel=curLevel;
				}
			}
			 U3dCallAndroid.ShowAchievementsRequested (tempLevel);
			break;
		case "Game1":
			U3dCallAndroid.OpenDownload ("com.fenvorix.counter.army.mission3d");
			break;
		default:
			break;
		}
		return false;
	}
	/// <summary>
	/// Builds the scene name from the one-based map index, e.g. map 2 loads scene map2, and stores
	/// the async operation in GameR.async.
	/// </summary>
	IEnumerator loadScene(){
	        LScene="map"+GameR.mapManager.curMapIndex;
	        GameR.async=Application.LoadLevelAsync(LScene);
	        yield return GameR.async;
	     }

	// Map
	public void ShowMap(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.MAP);
			// Each map's label shows its unlocked level, using zero-based map indexes 0 to 3.
			rankScores[0].text=""+GameR.modeManager.getSniperModeLevel(0);
			rankScores[1].text=""+GameR.modeManager.getSniperModeLevel(1);
			rankScores[2].text=""+GameR.modeManager.getSniperModeLevel(2);
			rankScores[3].text=""+GameR.modeManager.getSniperModeLevel(3);
			map.SetActive(true);
		} else {
			map.SetActive(false);
		}
	}
	
	public void MapBtnResponse() {
		if(BtnClick.btnname.StartsWith("Map")) {
			// Map2 gives 2, the one-based index that LevelS reads back through curMapIndex.
			int mapIndex=int.Parse(BtnClick.btnname.Replace("Map",""));
			GameR.mapManager.SetCurMapIndex(mapIndex);
			LevelS.levelScript.ShowLevelS(true);
		} else  if(BtnClick.btnname.StartsWith("Rank") && BtnClick.btnname != "Rank") {
			int mapIndex=int.Parse(BtnClick.btnname.Replace("Rank",""));
			U3dCallAndroid. ShowLeaderboardsRequested(GameR.modeManager.getSniperModeLevel(mapIndex-1),mapIndex);
		}
	}

	//Weapon
	public void ShowWeapon(bool bShow) {
		if(bShow) {
			GameR.SetGameState (GameState.WEAPON);
			for(int i=0;i<wps.Length;i++)  {
				wps[i].transform.FindChild("Label").GetComponent<UILabel>().text=GameR.weaponManager.GetWeapon(i).name;
				if(i==curSWp) {
					// The highlight background is reparented onto the tile of the selected weapon
					// and centred on it.
					selectWpBg.parent=wps[i].transform;
					selectWpBg.localPosition=Vector3.zero;
				}
			}
			WeaponR weaponR=GameR.weaponManager.GetWeapon(curSWp);
			selectedWp.spriteName=weaponR.spriteName;
			force.text=""+weaponR.attackPower;
			frate.text=""+weaponR.FRATES;
			reload.text=""+weaponR.RELOAD+"S";
			clips.text=""+weaponR.clips;
			
			capacity.text=""+weaponR.bulletsPerClip;			
			wpName.text=""+weaponR.name;
			wpPrice.text=""+weaponR.price;			
			// Shows clipPrice times five, matching the quantity of five that BuyClipsButton passes
			// to Shop.Buy.
			clipPrice.text=""+weaponR.clipPrice*5;
			// 装备按钮
			if(GameR.weaponManager.CheckCurGunEquiped(curSWp)) {
				equip.SetActive(true);
				equipBtn.SetActive(false);
			} else {
				equip.SetActive(false);
				equipBtn.SetActive(true);
			}
			// A locked weapon shows its price and hides both equip and clip buying; an unlocked
			// one hides the price and offers clips.
			if(weaponR.active) {
				wpPrice.transform.parent.gameObject.SetActive(false);
				buyClips.SetActive(true);
			} else {
				wpPrice.transform.parent.gameObject.SetActive(true);
				equipBtn.SetActive(false);
				buyClips.SetActive(false);
			}
			weapon.SetActive(true);
		} else {
			weapon.SetActive(false);
		}
	}
	public Transform selectWpBg;
	public void WeaponBtnResponse() {
		if(BtnClick.btnname.StartsWith("LW")) {
			// LW3 selects zero-based weapon 2.
			int wItem=int.Parse(BtnClick.btnname.Replace("LW",""));
			curSWp=wItem-1;
			ShowWeapon(true);
		} else if("UnlockButton".Equals(BtnClick.btnname)) {
			WeaponR weaponR=GameR.weaponManager.GetWeapon(curSWp);
			// A positive result from Shop.Buy counts as a purchase, and the weapon is then
			// unlocked and equipped at once. The counters are refreshed either way.
			int total=Shop.Buy(1,weaponR.price);
			if(total>0) {
				weaponR.setActive(true,false);			
				GameR.weaponManager.EquipeGun(curSWp);
				ShowWeapon(true);
			}
			UpdateStore();
		} else if("EquipButton".Equals(BtnClick.btnname)) {	
			GameR.weaponManager.EquipeGun(curSWp);
			ShowWeapon(true);
			GameSoundResR.gameSoundRes.PlayEquip();
		} else if("BuyClipsButton".Equals(BtnClick.btnname)) {
			WeaponR weaponR=GameR.weaponManager.GetWeapon(curSWp);
			if(!weaponR.active) {
				ShowMessage.msg.showMsg(GameStringR.cantBuyBullet);
				return;
			}	
			int price=weaponR.getClipPrice();
			// Requests five clips; the positive count returned is what gets added to the weapon's
			// clips.
			int total=Shop.Buy(5,price);
			if(total>0) {
				weaponR.setClips(weaponR.clips+total,false);							
				GameR.gameSoundRes.PlayBuyBullet();
				ShowWeapon(true);
			}
			UpdateStore();
		}
	}
	
	//Shop
	public void ShowShop(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.SHOP);
			shop.SetActive(true);
		} else {
			shop.SetActive(false);
		}
	}
	
	public void ShopBtnResponse() {
		
	}	
	
	
	//Defense
	public void ShowDefense(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.DEFENSE);
			// Total cost is count times unit price, e.g. 3 kits at 50 coins show 150.
			medicalPrice.text=""+int.Parse(medicalCount.text)*GameR.propManager.getMedical().price;
			defensePoint.text="Defense:"+PlayerRManager.player.deflevel;
			// Shows the coins needed to reach the next defense level, the same amount Upgrade
			// spends.
			updateToNeed.text="Upgrade To Defense "+(PlayerRManager.player.deflevel+1)+"\r\nNeed "+NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1)+" Coins.";
			defense.SetActive(true);
		} else {
			defense.SetActive(false);
		}
	}
	
	public void DefenseBtnResponse() {
		switch (BtnClick.btnname) {
		case "Add":
			medicalCount.text=""+(int.Parse(medicalCount.text)+1);
			ShowDefense(true);
			break;
		case "Reduce":
			int tempMedicals=int.Parse(medicalCount.text);
			// Reduce stops at one, so these buttons keep the count shown at least one.
			if(tempMedicals<=1) {
				return;
			}
			medicalCount.text=""+(tempMedicals-1);
			ShowDefense(true);
			break;
		case "BuyM":
			PropR propR=GameR.propManager.getMedical();
			// Buys the shown number of kits and adds the count Shop.Buy returns to the stock.
			int total=Shop.Buy(int.Parse(medicalCount.text),propR.price);
			if(total>0) {
				propR.setCount(propR.count+total,false);
				ShowDefense(true);
				UpdateStore();
			}
			break;
		case "Upgrade":
			int coins=NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			int total1=Shop.Buy(1,coins);
			if(total1>0) {
				PlayerRManager.player.setDefLevel(PlayerRManager.player.deflevel+1);
				ShowDefense(true);
				UpdateStore();
			}
			break;
		default:
			break;
		}
	}
	
	//Set
	public void ShowSet(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.SET);
			// Slider position and value are linked by position = value * 0.5 - 0.1, the inverse of
			// OnSSliderChange, e.g. a value of 1 sits at 0.4.
			sensitivity.value=GameR.sensitivityValue*0.5f-0.1f;
			sensitivityV.text=""+GameR.sensitivityValue;
			smoothSpeedSlider.value=GameR.smoothSpeed*0.5f-0.1f;
			smoothSpeedLabel.text=""+GameR.smoothSpeed;
			set.SetActive(true);
		} else {
			set.SetActive(false);
		}
	}
	
	public void SetBtnResponse() {
		
	}	
	
	public void OnSSliderChange() {		
		// Inverse of ShowSet, (position + 0.1) * 2, so a slider running 0 to 1 yields 0.2 to 2.2,
		// e.g. 0.4 gives 1.00.
		GameR.sensitivityValue=(sensitivity.value+0.1f)*2;
		sensitivityV.text=""+(GameR.sensitivityValue.ToString("0.00"));
	}
	public void OnSSliderChange2() {		
		// Same mapping as sensitivity, applied to GameR.smoothSpeed.
		GameR.smoothSpeed=(smoothSpeedSlider.value+0.1f)*2;
		smoothSpeedLabel.text=""+(GameR.smoothSpeed.ToString("0.00"));
	}
	
	
}
