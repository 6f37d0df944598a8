using UnityEngine;

/// <summary>
/// The bomb round's counters (no screen selects this mode and no bomb is in the code).
/// </summary>
public class BreakBombModeManager
{
	public static BreakBombModeManager breakBombModeManager = new BreakBombModeManager ();

	public static int curSelectLevel = 1;
	public static int gangstersCount;
	public static int killedCount;
	public static int headshots;
	public static int needBreakBombCount;
	public static int hasBreakedBombCount;
	public static float timeLimit;
	public static float playTime;

	public void CreateQGangsters ()
	{
		killedCount = 0;
		headshots = 0;
		hasBreakedBombCount = 0;
		gangstersCount = NumericalBreakBombModeManager.getGangstersCount (curSelectLevel);
		needBreakBombCount = NumericalBreakBombModeManager.getNeedBreakBombCount (curSelectLevel);
		// A minute a bomb.
		timeLimit = 60 * needBreakBombCount;
		playTime = Time.time;
		PlayUI.playUIScript.StartShowTime ();
	}
}
