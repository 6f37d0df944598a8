using UnityEngine;

/// <summary>
/// The competitive and knife rounds' counters (no screen selects these modes).
/// </summary>
public class GangsterQModeManager
{
	public static GangsterQModeManager gangsterQModeManager = new GangsterQModeManager ();

	public static int gangstersCount;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public void CreateQGangsters ()
	{
		killedCount = 0;
		headshots = 0;
		gangstersCount = 20;
		playTime = Time.time;
	}
}
