// The menu scene UI2 through the host behind the device check, and the branches it rests on.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Behind.Menu, which resets the engine and the game's statics. Later
/// Behind.Run calls carry on from what the earlier ones left, so the order of the commands inside a
/// test matters.
/// </summary>
public class MenuTests
{
	// The host's output after the commands must hold each of the lines.
	static void Has (string output, params string[] lines)
	{
		// This is a substring check, so a trailing "\n" pins the end of a line: "panels:
		// MenuPanel\n" fails on "panels: MenuPanel, LoadingPanel".
		foreach (string l in lines) {
			Assert.Contains (l, output);
		}
	}

	/// <summary>
	/// "wait 4.8" is still inside loading, and 4.8 + 0.3 = 5.1 s is past it, so the switch to the
	/// menu falls between the two checks.
	/// </summary>
	[Fact]
	public void LoadingThenMenu_ReturnOpensPicker ()
	{
		// A click during loading is ignored.
		Has (Behind.Menu ("show", "wait 4.8", "click PlayBtn3", "show"), "state: LOADING", "panels: MenuPanel, LoadingPanel");
		Has (Behind.Run ("wait 0.3", "show"), "state: MENU", "panels: MenuPanel\n");

		// Loading UI2 again while the game statics are kept, then running one frame, should open
		// the level picker rather than the main menu.
		Engine.LoadScene ("UI2");
		Engine.Frame ();
		// The trailing space in "state: LEVEL " keeps a LEVELINFO state from passing.
		Has (Behind.Run ("show"), "state: LEVEL ", "panels: StorePanel, LevelPanel\n");
	}

	[Fact]
	public void HideLoadingDeleayShowsMenuAfterHalfASecond ()
	{
		// The flag is cleared first, so the assert below can only pass if HideLoadingDeleay sets
		// it.
		Ads.LoadingAdsShowed = false;
		Behind.Menu ();
		Loading.loadScript.HideLoadingDeleay ();
		// 0.6 s is just past the half-second delay the test name gives.
		Has (Behind.Run ("wait 0.6", "show"), "state: MENU", "panels: MenuPanel\n");
		Assert.True (Ads.LoadingAdsShowed);
		// The 5 s fallback was cancelled: the menu is not shown again over the picker.
		Has (Behind.Run ("click PlayBtn3", "wait 5", "show"), "state: LEVEL ");
	}

	[Fact]
	public void MainMenuButtons ()
	{
		// The main menu has no Close button, so the host reports it. OpenDownload is matched
		// without its argument.
		Has (Behind.Menu ("wait 6", "click Rate", "click Share", "click Game1", "click Close"),
			"device: rateGame()", "device: ShareOther()", "device: OpenDownload(", "no button Close");
		Has (Behind.Run ("click Set", "show"), "state: SET", "panels: StorePanel, SetPanel");
		Has (Behind.Run ("click Back", "click PlayBtn3", "show"), "state: LEVEL ", "panels: StorePanel, LevelPanel");
		// Back from the picker and then Exit opens the exit dialog over the menu.
		Has (Behind.Run ("click Back", "click Exit", "show"), "state: EXIT", "panels: MenuPanel, ExitPanel");
		// Inside the exit dialog, Rate still reaches the device, and Close returns to the bare
		// menu.
		Has (Behind.Run ("click Rate", "click Close", "show"), "device: rateGame()", "state: MENU", "panels: MenuPanel\n");
		// The first Exit opens the dialog and the second one quits.
		Has (Behind.Run ("click Exit", "click Exit"), "the game quit");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void StoreMaps ()
	{
		Behind.Menu ();
		// Map index 1 is unlocked to level 7 and shows as RankScore2, while the first map stays at
		// level 1.
		GameR.modeManager.setSniperModeLevel (1, 7);
		// The map buttons are hidden until TabMap opens the map panel over the picker.
		Has (Behind.Run ("wait 6", "click PlayBtn3", "click Map2", "click TabMap", "show"),
			"no button Map2", "state: MAP", "panels: StorePanel, MapPanel, LevelPanel", "RankScore1: 1", "RankScore2: 7");
		// Rank2 asks for the board with level 7 and map 2. Map2 then chooses that map with its
		// highest unlocked level, 7, and returns to the picker. Rank clicked in the picker leaves
		// it there.
		Has (Behind.Run ("click Rank2", "click Map2", "click Rank", "show"),
			"device: ShowLeaderboardsRequested(7,2)", "state: LEVEL ", "panels: StorePanel, LevelPanel\n",
			"mapName: Downtown", "CHOOSED LEVEL:7");
		Assert.Equal (2, GameR.mapManager.GetCurMapIndex ());
	}

	[Fact]
	public void StoreWeapons ()
	{
		Behind.Menu ("wait 6");
		PlayerR p = PlayerRManager.player;
		// 3100 coins pay the 3000 unlock and leave 100 for the clip step below.
		p.setCoins (3100);
		// LW1 is locked: its price shows, clips can't be bought nor the gun equipped.
		string o = Behind.Run ("click PlayBtn3", "click Weapon", "click LW1", "show", "click BuyClipsButton", "click EquipButton");
		Has (o, "state: WEAPON", "wpName: Assault Rifle", "wpPrice: 3000", "clipPrice: 300", "no button BuyClipsButton", "no button EquipButton");

		o = Behind.Run ("click UnlockButton", "show");
		Has (o, "Bought for 3000 coins.", "coins: 100");
		Assert.DoesNotContain ("wpPrice", o);
		// Unlocking also equips the gun: both the sub-gun and current-gun indices become 0.
		Assert.True (GameR.weaponManager.GetWeapon (0).active);
		Assert.Equal (0, p.curSelectedSubGun);
		Assert.Equal (0, p.curSelectedGun);

		// Five clips cost 300: 100 coins cover one.
		Has (Behind.Run ("click BuyClipsButton", "show"), "Bought for 60 coins.", "clips: 5", "coins: 40");

		// Too few coins: nothing bought, the gun stays locked.
		Has (Behind.Run ("click LW3", "click UnlockButton", "show"), "Not enough coins: 6000 needed.", "coins: 40");
		// LW3 is weapon 2. Its 6000 price is far above the 40 coins left.
		Assert.False (GameR.weaponManager.GetWeapon (2).active);

		// Equipping weapon 7 makes it both the sub gun and the current gun; the main-gun index
		// reads 1.
		Behind.Run ("click LW8", "click EquipButton");
		Assert.Equal (7, p.curSelectedSubGun);
		Assert.Equal (1, p.curSelectedMainGun);
		Assert.Equal (7, p.curSelectedGun);
	}

	[Fact]
	public void StoreDefense ()
	{
		// Reduce at a count of 1 leaves it at 1, so the count does not go below one kit.
		string o = Behind.Menu ("wait 6", "click PlayBtn3", "click Defense", "click Reduce", "show");
		Has (o, "state: DEFENSE", "medicalCount: 1", "medicalPrice: 50", "Defense:0", "Need 500 Coins.");
		// Two Adds make 3 kits at 50 each, so 1000 − 150 = 850 coins. The medical total goes from
		// 1 to 4.
		Has (Behind.Run ("click Add", "click Add", "click BuyM", "show"), "medicalCount: 3", "Bought for 150 coins.", "medical: 4", "coins: 850");
		Assert.Equal (4, GameR.propManager.getMedical ().getCount ());
		// The upgrade costs 500: 850 − 500 = 350 coins, and level 2 then asks 1000.
		Has (Behind.Run ("click Upgrade", "show"), "Defense:1", "coins: 350", "Upgrade To Defense 2 Need 1000 Coins.");
		// 350 < 1000, so neither the defense level nor the coins change.
		Has (Behind.Run ("click Upgrade", "show"), "Not enough coins: 1000 needed.", "Defense:1", "coins: 350");
		Assert.Equal (1, PlayerRManager.player.deflevel);
	}

	[Fact]
	public void StoreSettings ()
	{
		// Before the slides the labels show the defaults Behind.Managers read, 0.3 and 0.5. Slider
		// 0.5 shows 1.20 and slider 0.2 shows 0.60. The set panel has no slider named Sensitivity.
		string o = Behind.Menu ("wait 6", "click Set", "show", "slide SensitivitySlider 0.5", "slide SmoothSlider 0.2", "slide Sensitivity 1", "show");
		Has (o, "sensitivityV: 0.3", "smoothSpeedLabel: 0.5", "no slider Sensitivity", "sensitivityV: 1.20", "smoothSpeedLabel: 0.60");
		// The precision of 3 decimal places allows for float rounding of the slid values.
		Assert.Equal (1.2f, GameR.sensitivityValue, 3);
		Assert.Equal (0.6f, GameR.smoothSpeed, 3);
		// Rate, Task, ACHV and Game1 each reach the device, and Back leaves the set panel for the
		// menu.
		Has (Behind.Run ("click Rate", "click Task", "click ACHV", "click Game1", "click Back", "show"),
			"device: rateGame()", "device: showQuests(0)", "device: ShowAchievementsRequested(1)", "device: OpenDownload(", "state: MENU");
	}

	[Fact]
	public void LevelPicker ()
	{
		Behind.Menu ("wait 6");
		// Map 0 is unlocked up to level 3, which is the choice the picker starts on.
		GameR.modeManager.setSniperModeLevel (0, 3);
		Has (Behind.Run ("click PlayBtn3", "click Back", "show"), "state: MENU");
		// Pre on page 0 and a locked level keep the page and the choice.
		Has (Behind.Run ("click PlayBtn3", "click Pre", "click Level5", "show"), "state: LEVEL ", "Label: 1\n", "CHOOSED LEVEL:3");
		// A locked level loads nothing.
		Assert.Equal (-1, GangsterManagerS.curSelectLevel);
		// 0.2 s after the locked click the scene is still UI2, so no load was started.
		Has (Behind.Run ("wait 0.2", "show"), "scene: UI2", "panels: StorePanel, LevelPanel\n");
		// Level2 is unlocked (2 ≤ 3). It sets the level and the scene name and starts the async
		// load that finishes within 0.2 s.
		Has (Behind.Run ("click Level2", "show"), "CHOOSED LEVEL:2");
		Assert.Equal (2, GangsterManagerS.curSelectLevel);
		Assert.Equal ("map1", LevelS.LScene);
		Assert.NotNull (GameR.async);
		Has (Behind.Run ("wait 0.2", "show"), "scene: map1");

		// Play plays the chosen level, here the highest unlocked one.
		Behind.Menu ("wait 6");
		// This is a fresh menu with the same unlock, so Play takes the highest unlocked level, 3.
		GameR.modeManager.setSniperModeLevel (0, 3);
		Has (Behind.Run ("click PlayBtn3", "click Play", "wait 0.2", "show"), "scene: map1");
		Assert.Equal (3, GangsterManagerS.curSelectLevel);
	}

	[Fact]
	public void EscapeGoesBack ()
	{
		// While loading Escape does nothing.
		Has (Behind.Menu ("key Escape", "show"), "state: LOADING");
		// Once loading is over, Escape on the main menu opens the exit dialog.
		Has (Behind.Run ("wait 6", "key Escape", "show"), "state: EXIT", "ExitPanel");
		// Close shuts the dialog. In the picker, Escape returns to the menu.
		Has (Behind.Run ("click Close", "click PlayBtn3", "key Escape", "show"), "state: MENU", "panels: MenuPanel\n");
		// Escape from the weapon panel goes straight to the menu, not back to the picker.
		Has (Behind.Run ("click PlayBtn3", "click Weapon", "key Escape", "show"), "state: MENU", "panels: MenuPanel\n");
	}

	[Fact]
	public void RatePopup ()
	{
		Behind.Menu ("wait 6");
		// The popup is opened directly, over the main menu.
		PlayRateFps1.playRateScript.ShowPlayRate ();
		// Exit of the menu beneath belongs to no case of the popup.
		Has (Behind.Run ("show", "click Exit", "click Rate", "show"), "state: RATE", "RatePanel", "device: rateGame()");
		// Close dismisses the popup and returns to the menu.
		Has (Behind.Run ("click Close", "show"), "state: MENU", "panels: MenuPanel\n");
		// The Exit click made while the popup was up did not quit.
		Assert.False (Application.quitRequested);
	}

	[Fact]
	public void LevelInfo ()
	{
		Behind.Menu ("wait 6", "click PlayBtn3");
		// Hostage-rescue level 5 gives the tasks shown below: 2 hostages and 10 gangsters.
		GameR.modeManager.setCurMode (GameMode.HostageRescue);
		HostageRescueModeManager.curSelectLevel = 5;
		LevelInfoFps1.levelInfoFps1.ShowLevelInfo (true);
		Has (Behind.Run ("show"), "state: LEVELINFO", "LevelInfoPanel", "task: Rescue Hostages:2", "task2: Kill Gangsters:10");
		// CloseBtn returns to the picker the info panel was opened from.
		Has (Behind.Run ("click CloseBtn", "show"), "state: LEVEL ", "panels: StorePanel, LevelPanel\n");

		LevelInfoFps1.levelInfoFps1.ShowLevelInfo (true);
		// Once PlayBtn is clicked, the load waits with scene activation held back until the
		// progress slider is full.
		Behind.Run ("click PlayBtn", "click PlayBtn");
		Assert.Equal (GameState.PROGRESS, GameR.gameState);
		UISlider slider = LevelInfoFps1.levelInfoFps1.slider;
		Assert.True (slider.gameObject.activeInHierarchy);
		Assert.False (GameR.async.allowSceneActivation);
		Behind.Run ("wait 0.1");
		// The slider is full after 0.1 s, and 0.3 s later the map scene is active.
		Assert.Equal (1f, slider.value);
		Has (Behind.Run ("wait 0.3", "show"), "scene: map1");
	}

	[Fact]
	public void ShowMessageFadesInAndOut ()
	{
		Behind.Menu ("wait 6");
		ShowMessage.msg.showMsg ("Hello");
		Has (Behind.Run ("show"), "MessagePanel", "guiText: Hello");
		UILabel text = ShowMessage.msg.guiText;
		Behind.Run ("wait 0.1");
		// 0.1 s in, the label is partly faded in; by 0.6 s it is opaque, and by 3.2 s it has faded
		// out.
		Assert.InRange (text.alpha, 0.05f, 0.5f);
		Behind.Run ("wait 0.5");
		Assert.Equal (1f, text.alpha);
		Behind.Run ("wait 2.6");
		Assert.Equal (0f, text.alpha);
		// HideMsg removes the panel and empties the label.
		ShowMessage.msg.HideMsg ();
		Assert.DoesNotContain ("MessagePanel", Behind.Run ("show"));
		Assert.Equal ("", text.text);
	}

	[Fact]
	public void StoreBtnResponseTellsWhetherAPanelReplacedThePicker ()
	{
		Behind.Menu ("wait 6", "click PlayBtn3");
		Store store = Store.storeScript;
		// Each case runs in turn on the shared state. Rank and Nothing leave the state the
		// previous case set (SET, then MAP), which is why their expected state repeats it.
		foreach (var c in new[] {
			new { name = "Weapon", replaced = true, state = GameState.WEAPON },
			new { name = "Shop", replaced = true, state = GameState.SHOP },
			new { name = "Defense", replaced = true, state = GameState.DEFENSE },
			new { name = "Set", replaced = true, state = GameState.SET },
			new { name = "Rank", replaced = false, state = GameState.SET },
			new { name = "TabMap", replaced = false, state = GameState.MAP },
			new { name = "Nothing", replaced = false, state = GameState.MAP },
			new { name = "Back", replaced = false, state = GameState.MENU },
		}) {
			// StoreBtnResponse reads the button name from this static field, not from an argument.
			BtnClick.btnname = c.name;
			Assert.Equal (c.replaced, store.StoreBtnResponse ());
			Assert.Equal (c.state, GameR.gameState);
		}
		// Play with no level chosen yet: on a fresh save map 0 is unlocked only to level 1.
		BtnClick.btnname = "Play";
		Assert.False (store.StoreBtnResponse ());
		// No level chosen: the map's highest unlocked one is played.
		Assert.Equal (1, GangsterManagerS.curSelectLevel);
		Assert.Equal ("map1", Store.LScene);
	}

	[Fact]
	public void LevelPickerPagesOfNine ()
	{
		Behind.Menu ("wait 6");
		// Twelve levels unlocked means page 0 holds 1–9 and page 1 holds 10–18.
		GameR.modeManager.setSniperModeLevel (0, 12);
		string o = Behind.Run ("click PlayBtn3", "click Next", "click Next", "click Pre", "show");
		// The "\n" keeps "Label: 1" from matching "Label: 10" and similar labels. After Next,
		// Next, Pre the picker shows page 1, and the choice stays 12.
		Has (o, "Label: 10\n", "Label: 18\n", "CHOOSED LEVEL:12");
		Assert.DoesNotContain ("Label: 9\n", o);
		// Page 1: Level2 is 11, chosen (yellow); 10 and 12 are unlocked (green), 13 locked (grey).
		Has (Behind.Run ("click Level2", "show"), "CHOOSED LEVEL:11");
		Assert.Equal (11, GangsterManagerS.curSelectLevel);
		Transform level = LevelS.levelScript.level;
		Assert.Equal (Color.green, level.FindChild ("Sprite1").GetComponent<UISprite> ().color);
		Assert.Equal (Color.yellow, level.FindChild ("Sprite2").GetComponent<UISprite> ().color);
		Assert.Equal (Color.green, level.FindChild ("Sprite3").GetComponent<UISprite> ().color);
		Assert.Equal (Color.grey, level.FindChild ("Sprite4").GetComponent<UISprite> ().color);
		// tpS[3] is the fourth button, level 13, which is locked.
		Assert.False (LevelS.levelScript.tpS [3].enabled);
	}

	[Fact]
	public void BtnClickRoutesByState ()
	{
		// The menu's one Exit button: nothing in the picker or with no screen, the dialog from the
		// menu, quitting from the dialog.
		Behind.Menu ("wait 6");
		// The state is set by hand. In each of these states Exit neither opens the dialog nor
		// changes the state.
		foreach (GameState s in new[] { GameState.LEVEL, GameState.NATURE, GameState.WEAPON }) {
			GameR.gameState = s;
			Assert.DoesNotContain ("ExitPanel", Behind.Run ("click Exit", "show"));
			Assert.Equal (s, GameR.gameState);
		}
		GameR.gameState = GameState.MENU;
		Has (Behind.Run ("click Exit", "show"), "state: EXIT", "ExitPanel");
		Has (Behind.Run ("click Exit"), "the game quit");
	}

	[Fact]
	public void EscapeTable ()
	{
		Behind.Menu ("wait 6");
		// ShowStore opens the panel and the state is set to match. Escape from any of these panels
		// returns to the menu.
		foreach (GameState s in new[] { GameState.SHOP, GameState.SET, GameState.MAP, GameState.WEAPON, GameState.DEFENSE }) {
			Store.storeScript.ShowStore (true, s);
			GameR.gameState = s;
			Has (Behind.Run ("key Escape", "show"), "state: MENU", "panels: MenuPanel\n");
		}
		// In these states Escape changes nothing. The trailing space in "state: LEVELINFO "
		// separates the name from what follows it.
		foreach (GameState s in new[] { GameState.EXIT, GameState.RATE, GameState.LEVELINFO, GameState.LOADING }) {
			GameR.gameState = s;
			Has (Behind.Run ("key Escape", "show"), "state: " + s + " ", "panels: MenuPanel\n");
		}
	}
}
