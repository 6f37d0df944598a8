using UnityEngine;

/// <summary>
/// The rescue round's counters (no screen selects this mode and no hostage is in the code).
/// </summary>
public class HostageRescueModeManager
{
	public static HostageRescueModeManager hostageRescueModeManager = new HostageRescueModeManager ();

	public static int curSelectLevel = 1;
	public static int gangstersCount;
	public static int killedCount;
	public static int headshots;
	public static int needRescueHostageCount;
	public static int hasRescueHostageCount;
	public static float timeLimit;
	public static float playTime;

	public void CreateQGangsters ()
	{
		killedCount = 0;
		headshots = 0;
		hasRescueHostageCount = 0;
		gangstersCount = NumericalHostageRescueModeManager.getGangstersCount (curSelectLevel);
		needRescueHostageCount = NumericalHostageRescueModeManager.getNeedRescueHostageCount (curSelectLevel);
		// A minute a hostage.
		timeLimit = 60 * needRescueHostageCount;
		playTime = Time.time;
		PlayUI.playUIScript.StartShowTime ();
	}
}
