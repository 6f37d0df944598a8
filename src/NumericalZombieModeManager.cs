using UnityEngine;

/// <summary>
/// Zombie mode numbers, and the coins a kill pays.
/// </summary>
public class NumericalZombieModeManager
{
	/// <summary>
	/// Coins for defense level `level`: 500 per level.
	/// </summary>
	public static int needCoinsUpgrade (int level)
	{
		return 500 * level;
	}

	/// <summary>
	/// Coins for a kill: 10 for a one-hit kill, 2 less for each further hit, at least 2.
	/// </summary>
	public static int rewardCoins (int hitsTaken)
	{
		return Mathf.Max (2, 12 - 2 * hitsTaken);
	}

	/// <summary>
	/// Extra blood: 10 per player level, counted up to the zombie level played.
	/// </summary>
	public static int getPlayerDefense (int level, int curLevel)
	{
		return Mathf.Min (level, curLevel) * 10;
	}

	public static int getEnemyCountBoss (int level)
	{
		return level / 10;
	}

	public static int getEnemyCountMediumBoss (int level)
	{
		return level / 5;
	}

	public static int getEnemyCountUnBoss (int level)
	{
		return 10 + 2 * level;
	}
}
