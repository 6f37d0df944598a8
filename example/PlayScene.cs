// Scenes "map1".."map4" built in code as the game's scenes would hold them, blank art.
using UnityEngine;

public static class PlayScene
{
	public static void Build ()
	{
	}
}
