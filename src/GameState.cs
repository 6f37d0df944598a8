/// <summary>
/// The one game state: which screen has the input (BtnClick routes clicks by it).
/// </summary>
public enum GameState
{
	NATURE,
	MENU,
	LOADING,
	LEVEL,
	LEVELINFO,
	PROGRESS,
	MAP,
	WEAPON,
	SHOP,
	DEFENSE,
	SET,
	RATE,
	EXIT,
	GAMEPLAY,
	PAUSE,
	PAUSE_TIP,
	QGAMEOVER,
	WPTJ
}
