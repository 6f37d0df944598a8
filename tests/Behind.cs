// Tests begin behind the device check: this creates what GameR.Awake creates after it.
using System.IO;
using UnityEngine;

public static class Behind
{
	// A fresh engine, an empty save folder, the game's statics as at a first start, and the
	// managers that GameR.Awake would make once the device check passed.
	public static void Managers ()
	{
		Engine.Reset ();
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "sniper-test-" + Path.GetRandomFileName ());
		GameR.gameState = GameState.MENU;
		GameR.bSound = true;
		global::Menu.bStarted = false;
		LevelS.curSelectLevel = -1;
		GangsterManagerS.curSelectLevel = -1;
		GameR.mapManager = new MapManagerR ();
		GameR.weaponManager = new WeaponManagerR ();
		GameR.propManager = new PropManagerR ();
		GameR.modeManager = new ModeManagerR ();
		GameR.gameManager = new GameManagerR ();
		GameR.sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat (GameR.sensitivityStr, 0.3f);
		GameR.smoothSpeed = PreviewLabs.PlayerPrefs.GetFloat (GameR.smoothSpeedStr, 0.5f);
		PlayerRManager.player = new PlayerR ();
	}

	// The host started on scene 0 behind the check; returns what it printed for the commands.
	public static string Menu (params string[] commands)
	{
		Managers ();
		Host.Start ();
		GameR.gameSoundRes = GameObject.FindGameObjectWithTag ("Games").GetComponent<GameSoundResR> ();
		return Run (commands);
	}

	public static string Run (params string[] commands)
	{
		StringWriter output = new StringWriter ();
		foreach (string c in commands) {
			Host.Execute (c, output);
		}
		return output.ToString ();
	}
}
