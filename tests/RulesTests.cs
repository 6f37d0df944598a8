// Scene-free rules: saved progress over a restart, the helpers, and the weapon rules the store rests on.
using System;
using UnityEngine;
using Xunit;

public class RulesTests
{
	public RulesTests ()
	{
		// xUnit builds a new instance for each fact, so this call runs before every test, and the
		// facts below rely on the starting state it leaves, such as 1000 coins, weapons 1 and 7
		// active and gun 7 in the sub slot.
		Behind.Managers ();
	}

	// A restart: the save file is read afresh (the save script reloads when the folder changes).
	static void Restart ()
	{
		// The folder is changed and then put back, so each access after this call reads the save
		// file again.
		string dir = Application.persistentDataPath;
		Application.persistentDataPath = dir + "-elsewhere";
		// The call is made only to make the save script notice the changed folder. Its result is
		// unused.
		PreviewLabs.PlayerPrefs.HasKey (PlayerR.PlayerCoins);
		// Restoring the folder makes the next read load the real save file again.
		Application.persistentDataPath = dir;
	}

	[Fact]
	public void SavedProgressSurvivesARestart ()
	{
		PlayerR p = PlayerRManager.player;
		WeaponR bolt = GameR.weaponManager.GetWeapon (3);
		bolt.setActive (true, false);
		bolt.setClips (9, false);
		bolt.setLV (2, false);
		GameR.weaponManager.EquipeGun (3);
		GameR.mapManager.GetMapByIndex (2).setMapRank (4, 3);
		GameR.modeManager.setModeActive (GameMode.KnifeMode);
		GameR.modeManager.setStars (GameMode.BreakBomb, 2, 5, 3);
		// Per-map levels are not flushed by their setter; the coins of the round end are.
		GameR.modeManager.setSniperModeLevel (1, 6);
		// Setting the coins after the sniper level means their save also carries that level across
		// the restart.
		p.setCoins (4321);
		GameR.SetSensitivityValue (1.5f);
		GameR.SetSmoothSpeed (0.8f);
		for (int i = 0; i < 9; i++) {
			GameR.gameManager.AddYDCount ();
		}
		// The count in memory reaches 9, but the count read back after the restart is lower.
		Assert.Equal (9, GameR.gameManager.ydcount);

		Restart ();
		// Only the map manager is replaced globally. The other managers stay local, and each is
		// built from the save that was just reloaded.
		GameR.mapManager = new MapManagerR ();
		ModeManagerR modes = new ModeManagerR ();
		WeaponManagerR weapons = new WeaponManagerR ();
		p = new PlayerR ();
		Assert.Equal (4321, p.coins);
		Assert.Equal (3, p.curSelectedMainGun);
		Assert.Equal (3, p.curSelectedGun);
		Assert.True (weapons.GetWeapon (3).active);
		// Weapon 4 was never changed, so it stays inactive. Only what was set is restored.
		Assert.False (weapons.GetWeapon (4).active);
		Assert.Equal (9, weapons.GetWeapon (3).clips);
		Assert.Equal (2, weapons.GetWeapon (3).LV);
		Assert.Equal (3, GameR.mapManager.GetMapByIndex (2).getMapRank (4));
		Assert.True (modes.getModeActive (GameMode.KnifeMode));
		Assert.False (modes.getModeActive (GameMode.SniperMode));
		Assert.Equal (3, modes.getStars (GameMode.BreakBomb, 2, 5));
		Assert.Equal (6, modes.getSniperModeLevel (1));
		// Map 0 never had a sniper level saved, so it reads the default of 1.
		Assert.Equal (1, modes.getSniperModeLevel (0));
		Assert.Equal (1.5f, PreviewLabs.PlayerPrefs.GetFloat (GameR.sensitivityStr, 0));
		Assert.Equal (0.8f, PreviewLabs.PlayerPrefs.GetFloat (GameR.smoothSpeedStr, 0));
		// The count of exits stopped being saved at 8.
		Assert.Equal (7, new GameManagerR ().ydcount);
	}

	[Fact]
	public void ZombieLevelUnlocksMaps ()
	{
		Assert.False (GameR.mapManager.GetMapByIndex (1).active);
		// After the restart, level 25 unlocks maps 0 to 2 but not maps 3 and 4.
		GameR.modeManager.SetZombieModeLevel (25);
		Restart ();
		MapManagerR maps = new MapManagerR ();
		Assert.True (maps.GetMapByIndex (0).active);
		Assert.True (maps.GetMapByIndex (1).active);
		Assert.True (maps.GetMapByIndex (2).active);
		Assert.False (maps.GetMapByIndex (3).active);
		Assert.False (maps.GetMapByIndex (4).active);
		Assert.Equal (25, new ModeManagerR ().zombieModeLevel);
	}

	[Fact]
	public void ShopBuysAllAsManyAsCoveredOrNone ()
	{
		ShowMessage msg = Widgets.Fill (new GameObject ("Message").AddComponent<ShowMessage> ());
		PlayerR p = PlayerRManager.player;
		Assert.Equal (1000, p.coins);

		// The player starts with 1000 coins. Three items at 200 cost 600, so all three are bought
		// and 400 coins are left.
		Assert.Equal (3, Shop.Buy (3, 200));
		Assert.Equal (400, p.coins);
		Assert.Equal ("Bought for 600 coins.", msg.guiText.text);

		// Five items at 150 would cost 750, but 400 coins cover only 2. Those two cost 300, which
		// leaves 100.
		Assert.Equal (2, Shop.Buy (5, 150));
		Assert.Equal (100, p.coins);
		Assert.Equal ("Bought for 300 coins.", msg.guiText.text);

		// 100 coins cover none of the 500-coin items. The message gives the full price of 2 × 500
		// = 1000.
		Assert.Equal (0, Shop.Buy (2, 500));
		Assert.Equal (100, p.coins);
		Assert.Equal ("Not enough coins: 1000 needed.", msg.guiText.text);
		// A price of zero buys nothing.
		Assert.Equal (0, Shop.Buy (1, 0));

		// Buy2 buys the same way without the message of success.
		Assert.Equal (3, Shop.Buy2 (5, 30));
		// 100 coins cover 3 of the five items at 30, so 90 are spent and 10 are left. The earlier
		// message stays.
		Assert.Equal (10, p.coins);
		Assert.Equal ("Not enough coins: 1000 needed.", msg.guiText.text);
	}

	[Fact]
	public void Base64AndDistance ()
	{
		// Non-ASCII text checks that the round trip keeps multi-byte characters.
		string s = "Sniper ×4 — é";
		Assert.Equal (s, Base64.DecodeBase64 (Base64.EncodeBase64 (s)));
		Assert.Equal ("aGk=", Base64.EncodeBase64 ("hi"));
		Assert.Throws<FormatException> (() => Base64.DecodeBase64 ("not base64!"));
		// The height is ignored. In 3D the distance would be √(9+25+16) ≈ 7.07, but X and Z alone
		// give √(9+16) = 5.
		Assert.Equal (5f, ToolsR.Distance2Pos (new Vector3 (0, 5, 0), new Vector3 (3, 0, 4)));
	}

	[Fact]
	public void WeaponsParsedFromWeaponsXml ()
	{
		WeaponManagerR wm = GameR.weaponManager;
		WeaponR bolt = wm.GetWeapon (3);
		Assert.Equal ("Bolt Sniper", bolt.name);
		Assert.Equal (2500, bolt.price);
		Assert.Equal (60, bolt.clipPrice);
		Assert.Equal (6, bolt.clips);
		Assert.Equal (2f, bolt.RELOAD);
		Assert.Equal ("Combat Knife", wm.GetWeapon (19).name);
		// There are 20 weapons, numbered 0 to 19.
		Assert.Throws<ArgumentOutOfRangeException> (() => wm.GetWeapon (20));
		for (int i = 0; i < 20; i++) {
			Assert.Equal (Array.IndexOf (WeaponManagerR.wpSniperIndex, i) >= 0, wm.GetWeapon (i).bSniper);
			// At the start, only weapons 1 and 7 are active.
			Assert.Equal (i == 1 || i == 7, wm.GetWeapon (i).active);
		}
	}

	[Fact]
	public void WeaponAttackPowerGrowsByAFifthALevel ()
	{
		WeaponR bolt = GameR.weaponManager.GetWeapon (3);
		Assert.Equal (70f, bolt.attackPower);
		bolt.setLV (2, false);
		// The asserted values fit 70 × (1 + LV/5): LV 2 gives 70 × 1.4 = 98 and LV 5 gives 70 × 2
		// = 140. The precision of 3 digits allows for float rounding.
		Assert.Equal (98f, bolt.attackPower, 3);
		bolt.setLV (5, false);
		Assert.Equal (140f, bolt.attackPower, 3);
		Assert.Equal (500, bolt.UpgradeToLvNeedCoins ());
	}

	[Fact]
	public void EquipeGunFillsMainOrSubSlot ()
	{
		WeaponManagerR wm = GameR.weaponManager;
		PlayerR p = PlayerRManager.player;
		wm.EquipeGun (4);
		Assert.Equal (4, p.curSelectedMainGun);
		// Gun 4 fills the main slot and leaves the starting sub gun 7 in place.
		Assert.Equal (7, p.curSelectedSubGun);
		wm.EquipeGun (0);
		Assert.Equal (4, p.curSelectedMainGun);
		// Gun 0 takes the sub slot instead, becomes the current gun, and pushes gun 7 out of the
		// sub slot.
		Assert.Equal (0, p.curSelectedSubGun);
		Assert.Equal (0, p.curSelectedGun);
		Assert.True (wm.CheckCurGunEquiped (4));
		Assert.False (wm.CheckCurGunEquiped (7));
		// A current gun in neither slot gives way to the main gun.
		p.setCurSelectedGun (12);
		wm.EquipeCurSelectedGun ();
		Assert.Equal (4, p.curSelectedGun);
	}

	[Fact]
	public void EquipSniperWpPutsTheFirstActiveSniperInTheSubSlot ()
	{
		WeaponManagerR wm = GameR.weaponManager;
		PlayerR p = PlayerRManager.player;
		wm.GetWeapon (1).setActive (false, false);
		// Weapon 1 is turned off, so the first active sniper found is 5, ahead of 6.
		wm.GetWeapon (5).setActive (true, false);
		wm.GetWeapon (6).setActive (true, false);
		wm.EquipSniperWp ();
		Assert.Equal (5, p.curSelectedSubGun);
		// An equipped sniper is kept.
		p.setCurSelectedSubGun (6);
		wm.EquipSniperWp ();
		Assert.Equal (6, p.curSelectedSubGun);
	}
}
