/// <summary>
/// The player's data. Saved values load in the constructor; each setter saves and flushes.
/// blood, shootCount and shoothited belong to the round being played and are not saved.
/// </summary>
public class PlayerR
{
	/// <summary>
	/// The constructor loads and the setters save under these keys; renaming one makes existing
	/// saves fall back to the constructor's defaults.
	/// </summary>
	public const string PlayerCoins = "P.coins";
	public const string PlayerDefLevel = "P.deflevel";
	public const string PlayerCurSelectedGun = "P.curSelectedGun";
	public const string PlayerCurSelectedMainGun = "P.curSelectedMainGun";
	public const string PlayerCurSelectedSubGun = "P.curSelectedSubGun";
	public const string PlayerKillCount = "P.killCount";
	public const string PlayerRateCount = "P.rateCount";
	public const string PlayerPid = "P.pid";
	public const string PlayerName = "P.name";
	public const string PlayerHead = "P.head";
	public const string PlayerData = "P.data";

	public int coins;
	public float blood = 100;
	/// <summary>
	/// Neither loaded nor saved in this class, so it stays 1 unless other code assigns it.
	/// </summary>
	public int level = 1;
	public int deflevel;
	/// <summary>
	/// The constructor overwrites these initial values, with the same defaults when nothing is
	/// saved.
	/// </summary>
	public int curSelectedGun = 1;
	public int curSelectedMainGun = 1;
	public int curSelectedSubGun = 7;
	public int killCount;
	public int shoothited;
	public int shootCount;
	public int rateCount;
	public string pid;
	public string name;
	public int head;
	public bool data;

	/// <summary>
	/// Set by PlayerRManager.Awake, so it is null until that object wakes.
	/// </summary>
	public PlayerRManager playerManager;

	public PlayerR ()
	{
		// A player with no saved data starts with 1000 coins, main gun 1 and side gun 7.
		coins = PreviewLabs.PlayerPrefs.GetInt (PlayerCoins, 1000);
		deflevel = PreviewLabs.PlayerPrefs.GetInt (PlayerDefLevel, 0);
		curSelectedGun = PreviewLabs.PlayerPrefs.GetInt (PlayerCurSelectedGun, 1);
		curSelectedMainGun = PreviewLabs.PlayerPrefs.GetInt (PlayerCurSelectedMainGun, 1);
		curSelectedSubGun = PreviewLabs.PlayerPrefs.GetInt (PlayerCurSelectedSubGun, 7);
		killCount = PreviewLabs.PlayerPrefs.GetInt (PlayerKillCount, 0);
		rateCount = PreviewLabs.PlayerPrefs.GetInt (PlayerRateCount, 0);
		pid = PreviewLabs.PlayerPrefs.GetString (PlayerPid, "");
		name = PreviewLabs.PlayerPrefs.GetString (PlayerName, "");
		head = PreviewLabs.PlayerPrefs.GetInt (PlayerHead, 0);
		data = PreviewLabs.PlayerPrefs.GetBool (PlayerData, false);
	}

	private void SaveInt (string key, int value)
	{
		// PreviewLabs.PlayerPrefs holds values in memory until Flush writes them out, so every
		// setter flushes at once rather than relying on a later save.
		PreviewLabs.PlayerPrefs.SetInt (key, value);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	/// <summary>
	/// Takes the new total, not an amount to add.
	/// </summary>
	public void setCoins (int coins)
	{
		this.coins = coins;
		SaveInt (PlayerCoins, coins);
	}

	public void setBlood (float blood)
	{
		this.blood = blood;
	}

	public void setDefLevel (int deflevel)
	{
		this.deflevel = deflevel;
		SaveInt (PlayerDefLevel, deflevel);
	}

	public void setCurSelectedGun (int gun)
	{
		curSelectedGun = gun;
		SaveInt (PlayerCurSelectedGun, gun);
	}

	public void setCurSelectedMainGun (int gun)
	{
		curSelectedMainGun = gun;
		SaveInt (PlayerCurSelectedMainGun, gun);
	}

	public void setCurSelectedSubGun (int gun)
	{
		curSelectedSubGun = gun;
		SaveInt (PlayerCurSelectedSubGun, gun);
	}

	/// <summary>
	/// Adds to the stored total rather than replacing it: 120 kills plus a round's 6 saves 126.
	/// </summary>
	public void addKillCount (int kills)
	{
		killCount += kills;
		SaveInt (PlayerKillCount, killCount);
	}

	public void AddRateCount ()
	{
		rateCount++;
		SaveInt (PlayerRateCount, rateCount);
	}

	/// <summary>
	/// Strings and the bool bypass SaveInt, which writes ints only, and flush themselves.
	/// </summary>
	public void setPid (string pid)
	{
		this.pid = pid;
		PreviewLabs.PlayerPrefs.SetString (PlayerPid, pid);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public void setName (string name)
	{
		this.name = name;
		PreviewLabs.PlayerPrefs.SetString (PlayerName, name);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public void setHead (int head)
	{
		this.head = head;
		SaveInt (PlayerHead, head);
	}

	public void setData (bool data)
	{
		this.data = data;
		PreviewLabs.PlayerPrefs.SetBool (PlayerData, data);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	// Competitive, sniper, knife and elite mode tallies: rounds, wins, kills and headshots.
	public void setCTJ (bool win, int kills, int headshots)
	{
		// The prefix yields keys such as "P.CTJ.rounds" and "P.CTJ.wins"; each mode's prefix must
		// differ or the tallies would mix.
		AddTJ ("P.CTJ.", win, kills, headshots);
	}

	public void setSTJ (bool win, int kills, int headshots)
	{
		AddTJ ("P.STJ.", win, kills, headshots);
	}

	public void setKTJ (bool win, int kills, int headshots)
	{
		AddTJ ("P.KTJ.", win, kills, headshots);
	}

	public void setETJ (bool win, int kills, int headshots)
	{
		AddTJ ("P.ETJ.", win, kills, headshots);
	}

	private void AddTJ (string mode, bool win, int kills, int headshots)
	{
		// A missing key counts from 0. Example: with saved rounds 4, wins 2 and kills 30, a won
		// round with 7 kills and 2 headshots saves rounds 5, wins 3 and kills 37, and adds 2
		// headshots.
		PreviewLabs.PlayerPrefs.SetInt (mode + "rounds", PreviewLabs.PlayerPrefs.GetInt (mode + "rounds", 0) + 1);
		if (win) {
			PreviewLabs.PlayerPrefs.SetInt (mode + "wins", PreviewLabs.PlayerPrefs.GetInt (mode + "wins", 0) + 1);
		}
		PreviewLabs.PlayerPrefs.SetInt (mode + "kills", PreviewLabs.PlayerPrefs.GetInt (mode + "kills", 0) + kills);
		PreviewLabs.PlayerPrefs.SetInt (mode + "headshots", PreviewLabs.PlayerPrefs.GetInt (mode + "headshots", 0) + headshots);
		// One flush covers all four writes above.
		PreviewLabs.PlayerPrefs.Flush ();
	}
}
