/// <summary>
/// Hostages: 1 plus 1 per 5 levels (level 7 gives 2); gangsters: 5 plus the level.
/// </summary>
public class NumericalHostageRescueModeManager
{
	public static int getNeedRescueHostageCount (int level)
	{
		return 1 + level / 5;
	}

	public static int getGangstersCount (int level)
	{
		return 5 + level;
	}
}
