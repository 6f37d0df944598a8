// Scene 0 "UI2" built in code as the game's scene would hold it, blank art.
using System;
using UnityEngine;

public static class MenuScene
{
	/// <summary>
	/// Set in Build before any Btn or Buttons call, because both hand its OnClick to the buttons.
	/// </summary>
	static BtnClick btnClick;

	static UIButton Btn (Transform parent, string name)
	{
		return Widgets.Button (parent, name, btnClick.OnClick);
	}

	/// <summary>
	/// Every panel made here goes on Host.panels, which `show` lists.
	/// </summary>
	static GameObject Panel (Transform parent, string name)
	{
		GameObject p = Widgets.Child (parent, name);
		Host.panels.Add (p);
		return p;
	}

	public static void Build ()
	{
		// Emptying the list first keeps the previous scene's panels out of `show`.
		Host.panels.Clear ();
		// The "Games" object, tagged and named alike, carries the game's state, sound resources
		// and sound manager in this scene.
		GameObject games = new GameObject ("Games");
		games.tag = "Games";
		games.AddComponent<GameR> ();
		games.AddComponent<GameSoundResR> ();
		games.AddComponent<GameSoundManager> ();
		btnClick = new GameObject ("BtnClick").AddComponent<BtnClick> ();
		Transform root = new GameObject ("UI Root").transform;

		// The store frame and its panels; the level picker sits inside the frame.
		Store store = Widgets.Add<Store> (root, "Store");
		store.storeObj = Panel (root, "StorePanel");
		Transform frame = store.storeObj.transform;
		// All of the frame's buttons share one click handler; what sets them apart is their object
		// names.
		Widgets.Buttons (frame, btnClick.OnClick, "TabMap", "Weapon", "Shop", "Defense", "Set", "Rank", "Play", "Back", "Rate", "Task", "ACHV", "Game1");
		store.map = Panel (frame, "MapPanel");
		Widgets.Buttons (store.map.transform, btnClick.OnClick, "Map1", "Map2", "Map3", "Map4", "Rank1", "Rank2", "Rank3", "Rank4");
		// Four score labels: rankScores[i] is "RankScore" + (i + 1), so index 0 goes with Map1.
		store.rankScores = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			store.rankScores [i] = Widgets.Add<UILabel> (store.map.transform, "RankScore" + (i + 1));
		}
		store.weapon = Panel (frame, "WeaponPanel");
		Transform wp = store.weapon.transform;
		// Icons for the guns the main and sub slots take (WeaponManagerR.mainGunIndex, subGunIndex).
		store.wps = new UISprite[8];
		for (int i = 0; i < store.wps.Length; i++) {
			store.wps [i] = Widgets.Add<UISprite> (wp, "LW" + (i + 1));
			// Each gun icon also works as a button and gets a child "Label".
			store.wps [i].gameObject.AddComponent<UIButton> ().onClick.Add (btnClick.OnClick);
			Widgets.Add<UILabel> (store.wps [i].transform, "Label");
		}
		store.wpPrice = Widgets.Add<UILabel> (Widgets.Child (wp, "PriceGroup").transform, "wpPrice");
		// UnlockButton goes under PriceGroup, as a sibling of wpPrice.
		Btn (store.wpPrice.transform.parent, "UnlockButton");
		store.equipBtn = Btn (wp, "EquipButton").gameObject;
		store.buyClips = Btn (wp, "BuyClipsButton").gameObject;
		store.shop = Panel (frame, "ShopPanel");
		store.defense = Panel (frame, "DefensePanel");
		Widgets.Buttons (store.defense.transform, btnClick.OnClick, "Add", "Reduce", "BuyM", "Upgrade");
		store.medicalCount = Widgets.Add<UILabel> (store.defense.transform, "medicalCount");
		store.medicalCount.text = "1";
		store.set = Panel (frame, "SetPanel");
		store.sensitivity = Widgets.Add<UISlider> (store.set.transform, "SensitivitySlider");
		store.sensitivity.onChange.Add (store.OnSSliderChange);
		store.smoothSpeedSlider = Widgets.Add<UISlider> (store.set.transform, "SmoothSlider");
		store.smoothSpeedSlider.onChange.Add (store.OnSSliderChange2);
		Widgets.Fill (store, wp, "force", "frate", "reload", "clips", "capacity", "wpName", "clipPrice", "equip", "selectedWp", "selectWpBg");
		Widgets.Fill (store, store.defense.transform, "medicalPrice", "defensePoint", "inputCoins", "updateToNeed", "watchAds");
		Widgets.Fill (store, store.set.transform, "sensitivityV", "smoothSpeedLabel");
		Widgets.Fill (store, frame);

		LevelS levelS = Widgets.Add<LevelS> (root, "LevelS");
		levelS.levelObj = Panel (frame, "LevelPanel");
		Transform lp = levelS.levelObj.transform;
		// Play and Back are the store frame's, around the picker.
		Widgets.Buttons (lp, btnClick.OnClick, "Pre", "Next");
		levelS.level = Widgets.Child (lp, "level").transform;
		// Nine level tiles: tpS[i − 1] is "Sprite" + i, carrying a sprite, a "Label" and the
		// button "Level" + i.
		levelS.tpS = new TweenPosition[9];
		for (int i = 1; i <= 9; i++) {
			levelS.tpS [i - 1] = Widgets.Add<TweenPosition> (levelS.level, "Sprite" + i);
			levelS.tpS [i - 1].gameObject.AddComponent<UISprite> ();
			Widgets.Add<UILabel> (levelS.tpS [i - 1].transform, "Label");
			Btn (levelS.tpS [i - 1].transform, "Level" + i);
		}
		Widgets.Fill (levelS, lp);

		Menu menu = Widgets.Add<Menu> (root, "Menu");
		menu.menuObj = Panel (root, "MenuPanel");
		Widgets.Buttons (menu.menuObj.transform, btnClick.OnClick, "PlayBtn3", "Rate", "Share", "Set", "Exit", "More", "Game1", "Game2");
		Loading loading = Widgets.Add<Loading> (root, "Loading");
		loading.loadObj = Panel (root, "LoadingPanel");
		// Loading, like the exit, rate and message panels below, starts hidden.
		loading.loadObj.SetActive (false);

		ExitFps1 exit = Widgets.Add<ExitFps1> (root, "ExitFps1");
		exit.exitFps1 = Panel (root, "ExitPanel");
		Widgets.Buttons (exit.exitFps1.transform, btnClick.OnClick, "Exit", "Rate", "Close");
		exit.exitFps1.SetActive (false);

		PlayRateFps1 rate = Widgets.Add<PlayRateFps1> (root, "PlayRateFps1");
		rate.playRateFps1 = Panel (root, "RatePanel");
		Widgets.Buttons (rate.playRateFps1.transform, btnClick.OnClick, "Close", "Rate");
		rate.playRateFps1.SetActive (false);

		ShowMessage msg = Widgets.Add<ShowMessage> (root, "ShowMessage");
		msg.msgPanel = Panel (root, "MessagePanel");
		Widgets.Fill (msg, msg.msgPanel.transform);
		// msg.guiText exists only once the Fill above has run, so the fade must be added after it;
		// it goes from 0 to 1.
		TweenAlpha fade = msg.guiText.gameObject.AddComponent<TweenAlpha> ();
		fade.from = 0;
		fade.to = 1;
		msg.ta = new TweenAlpha[] { fade };
		msg.msgPanel.SetActive (false);

		LevelInfoFps1 info = Widgets.Add<LevelInfoFps1> (root, "LevelInfoFps1");
		info.levelInfo = Panel (root, "LevelInfoPanel");
		// These two buttons go to LevelInfoFps1's own OnClick, not to btnClick.
		Widgets.Button (info.levelInfo.transform, "PlayBtn", info.OnClick);
		Widgets.Button (info.levelInfo.transform, "CloseBtn", info.OnClick);
		Widgets.Fill (info, info.levelInfo.transform);
	}
}
