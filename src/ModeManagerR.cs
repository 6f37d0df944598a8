/*
 * Tracks the current game mode, which purchasable modes are unlocked, zombie-mode progress, and
 * per-map levels and stars, storing them in PreviewLabs.PlayerPrefs. The constructor calls
 * initMode to load saved state, and setters write to the same keys. SetZombieModeLevel also
 * unlocks maps through the map manager as the zombie level reaches set thresholds. CreateModeRoles
 * uses curMode to choose which mode manager spawns the enemies for a match.
 */
using UnityEngine;

public class ModeManagerR  {
	
	public const string ModeActive = "mode.active";
	
	public const string ZombieModeLevel = "ZombieModeLevel";
	
	public const string ZombieModeStars = "ZombieModeStars";
	
	public const string BombBreakModeLevel = "BombBreakModeLevel";
	
	public const string HostageRescueModeLevel = "HostageRescueModeLevel";
	
	public const string SniperModeLevel = "SniperModeLevel";
	
	public const string BombBreakModeStars = "BombBreakModeStars";
	
	public const string HostageRescueModeStars = "HostageRescueModeStars";
	
	public const string SniperModeStars = "SniperModeLevelStars";
	
	private bool sniperModeActive = false;
	
	private bool knifeModeActive = false;
	
	private int zombieModeLeveltmp = 1;
	/// <summary>
	/// The backing field holds the value minus a constant and the getter adds it back, so a read
	/// returns exactly what was last assigned.
	/// </summary>
	public int zombieModeLevel
	{
		get
		{
			return zombieModeLeveltmp+8943;
		}
		set
		{
			zombieModeLeveltmp = value - 8943;
		}
	}
	public GameMode curMode = GameMode.SniperMode;
	
	public ModeManagerR()
	{
		initMode();
	}
	
	public void setCurMode(GameMode gm)
	{
		this.curMode = gm;
	}
	
	public GameMode getCurMode()
	{
		return curMode;
	}
	
	public int getModePrice(GameMode gm)
	{
		// KnifeMode costs 20000 and SniperMode 18000. CompetitiveMode and every other mode fall
		// through to a price of 0.
		switch (gm) {
		case GameMode.CompetitiveMode: break;
		case GameMode.KnifeMode: return 20000;
		case GameMode.SniperMode: return 18000;
		}
		return 0;
	}
	
	public bool getModeActive(GameMode gm)
	{
		// Only knife and sniper keep an in-memory unlock flag, so all other modes report false
		// here.
		switch (gm) {
		case GameMode.KnifeMode: return knifeModeActive;
		case GameMode.SniperMode: return sniperModeActive;
		}
		return false;
	}
	
	public void setModeActive(GameMode gm)
	{
		switch (gm) {
		case GameMode.KnifeMode: knifeModeActive = true;
			break;
		case GameMode.SniperMode: sniperModeActive = true;
			break;
		}
		// The flag is saved for any mode passed in, but initMode reads it back only for knife and
		// sniper.
		PreviewLabs.PlayerPrefs.SetBool(ModeActive + gm, true);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public void SetZombieModeLevel(int zml)
	{
		this.zombieModeLevel = zml;
		PreviewLabs.PlayerPrefs.SetInt(ZombieModeLevel,zml);
		PreviewLabs.PlayerPrefs.Flush();
		// Thresholds unlock maps cumulatively: setting level 25 activates maps at index 1 and 2
		// but not 3 or 4. The active check skips the write and flush for maps that are already
		// unlocked.
		if(zombieModeLevel >= 10)
		{	
			 MapR map = GameR.mapManager.GetMapByIndex(1);
			if(map.active==false)
			{
				map.setActive(true);
			}
		}
		if(zombieModeLevel >= 20)
		{	
			 MapR map = GameR.mapManager.GetMapByIndex(2);
			if(map.active==false)
			{
				map.setActive(true);
			}
		}
		if(zombieModeLevel >= 30)
		{
			 MapR map = GameR.mapManager.GetMapByIndex(3);
			if(map.active==false)
			{
				map.setActive(true);
			}
		}
		if(zombieModeLevel >= 40)
		{	
			 MapR map = GameR.mapManager.GetMapByIndex(4);
			if(map.active==false)
			{
				map.setActive(true);
			}
		}	
	}
	
	public void setStars(GameMode gameMode,int mapIndex,int level,int stars)
	{
		// Only BreakBomb and HostageRescue stars are stored. Other modes are ignored here, and
		// getStars returns 0 for them.
		switch (gameMode) {
		
		case GameMode.BreakBomb :
		// The key combines the mode prefix, the map's name and the level, so stars are kept
		// separately for each map and level.
		PreviewLabs.PlayerPrefs.SetInt(BombBreakModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name + (level), stars);
		PreviewLabs.PlayerPrefs.Flush();
			break;
		case GameMode.HostageRescue :
		PreviewLabs.PlayerPrefs.SetInt(HostageRescueModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name  + (level), stars);
		PreviewLabs.PlayerPrefs.Flush();
			break;
		}
		
	}
	
	public int getStars(GameMode gameMode,int mapIndex,int level)
	{
		switch (gameMode) {
		
		case GameMode.BreakBomb :
			return PreviewLabs.PlayerPrefs.GetInt(BombBreakModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name +  (level), 0);
		case GameMode.HostageRescue :
			return PreviewLabs.PlayerPrefs.GetInt(HostageRescueModeStars + GameR.mapManager.GetMapByIndex(mapIndex).name +  (level), 0);
		}
		return 0;
	}
	
	public void initMode()
	{
		// Enum values are turned into their names in the key, matching the keys setModeActive
		// writes.
		knifeModeActive = PreviewLabs.PlayerPrefs.GetBool(ModeActive + GameMode.KnifeMode, false);
		sniperModeActive = PreviewLabs.PlayerPrefs.GetBool(ModeActive + GameMode.SniperMode, false);
		// A player with no saved progress starts at zombie level 1.
		zombieModeLevel = PreviewLabs.PlayerPrefs.GetInt(ZombieModeLevel, 1);
	}
	
	public int getBombBreakModeLevel(int mapindex)
	{
		// Each map has its own level under prefix + map name, and a map never played defaults to
		// level 1.
		return PreviewLabs.PlayerPrefs.GetInt(BombBreakModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
	}
	
	public int getSniperModeLevel(int mapindex)
	{
		return PreviewLabs.PlayerPrefs.GetInt(SniperModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
	}
	public void setBombBreakModeLevel(int mapindex,int level)
	{
		PreviewLabs.PlayerPrefs.SetInt(BombBreakModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
	}
	
	public int getHostageRescueModeLevel(int mapindex)
	{
		return PreviewLabs.PlayerPrefs.GetInt(HostageRescueModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, 1);
	}
	public void setHostageRescueModeLevel(int mapindex,int level)
	{
		PreviewLabs.PlayerPrefs.SetInt(HostageRescueModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
	}
	public void setSniperModeLevel(int mapindex,int level)
	{
		PreviewLabs.PlayerPrefs.SetInt(SniperModeLevel + GameR.mapManager.GetMapByIndex(mapindex).name, level);
	}
	
	public void CreateModeRoles()
	{
		// Each mode hands spawning to its own singleton manager; any mode without a case spawns
		// nothing.
		switch (curMode) {
		case GameMode.ZombieMode:
			ZombieQModeManager.zombieQModeManager.CreateQZombies();
			break;
		case GameMode.CompetitiveMode:
			GangsterQModeManager.gangsterQModeManager.CreateQGangsters();
			break;
		case GameMode.KnifeMode:
			// Knife mode first switches the player to the currently selected sub-weapon, then
			// spawns the same gangsters as competitive mode.
			PlayerRManager.player.setCurSelectedGun(GameR.weaponManager.getCurSelectedSubGun());
			GangsterQModeManager.gangsterQModeManager.CreateQGangsters();
			break;
		case GameMode.EliteMode:
			EliteQModeManager.eliteQModeManager.CreateQGAndZ();
			break;
		case GameMode.HostageRescue:
			HostageRescueModeManager.hostageRescueModeManager.CreateQGangsters();
			break;
		case GameMode.BreakBomb:
			BreakBombModeManager.breakBombModeManager.CreateQGangsters();
			break;
		case GameMode.SniperMode:
			GangsterManagerS.gangsterManagerScript.makeGangsters();
			break;

		}
		
	}
	
}
