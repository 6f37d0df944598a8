using UnityEngine;

/// <summary>
/// The zombie round's counters (no screen selects this mode and no zombie is in the code).
/// </summary>
public class ZombieQModeManager
{
	public static ZombieQModeManager zombieQModeManager = new ZombieQModeManager ();

	public static int curSelectLevel = 1;
	public static int zombiesCount;
	public static int bossCount;
	public static int mediumBossCount;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public void CreateQZombies ()
	{
		killedCount = 0;
		headshots = 0;
		zombiesCount = NumericalZombieModeManager.getEnemyCountUnBoss (curSelectLevel);
		bossCount = NumericalZombieModeManager.getEnemyCountBoss (curSelectLevel);
		mediumBossCount = NumericalZombieModeManager.getEnemyCountMediumBoss (curSelectLevel);
		playTime = Time.time;
	}
}
