/// <summary>
/// Seven round types, numbered from zero with SniperMode first.
/// </summary>
public enum GameMode
{
	SniperMode,
	ZombieMode,
	CompetitiveMode,
	KnifeMode,
	EliteMode,
	HostageRescue,
	BreakBomb
}
