using UnityEngine;

/// <summary>
/// The elite round's counters (no screen selects this mode); it has no quota.
/// </summary>
public class EliteQModeManager
{
	public static EliteQModeManager eliteQModeManager = new EliteQModeManager ();

	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public void CreateQGAndZ ()
	{
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
	}
}
