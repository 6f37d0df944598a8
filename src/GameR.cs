/*
 * Holds the game's shared state in statics: the current GameState, the sound switch, camera view
 * limits, input settings and one instance of each manager. Awake creates a manager only while its
 * static is still null, so a later Awake keeps the existing managers. Sensitivity and smoothing
 * are loaded from PlayerPrefs once, together with the first GameManagerR. When U3dCallAndroid.c()
 * is false, Awake sets up nothing and the managers stay null. The setters write changes back to
 * PlayerPrefs and flush at once.
 */
using UnityEngine;
using System.Collections;

public class GameR : MonoBehaviour
{
	public const string sensitivityStr = "sensitivity";

	public const string smoothSpeedStr = "smoothSpeed";

	public static GameState gameState = GameState.MENU;

	public static string b2 = "U3";

	public static bool bSound = true;

	public static float sensitivityValue = 0.3f;
	public static float smoothSpeed = 0.5f;

	public static float fov = 30;
	public static float fovmin = 5;
	public static float fovmax = 50;

	public static Purchase purchase;

	public static MapManagerR mapManager = null;
	public static WeaponManagerR weaponManager = null;
	public static PropManagerR propManager = null;
	public static ModeManagerR modeManager = null;
	public static GameManagerR gameManager = null;

	public static GameSoundResR gameSoundRes = null;

	public static Hashtable gameStateHashtable = new Hashtable ();
	//保存在其他状态多次点击返回的状态
	public static bool bBackGameState = false;

	public static GameManagerInterface gameManagerInterface = new GameManagerInterface ();

	public static void SetGameState (GameState gs)
	{
		gameState = gs;
	}

	void Awake ()
	{
		if (!U3dCallAndroid.c ()) {
			return;
		}

		if (mapManager == null) {
			mapManager = new MapManagerR ();
		}

		if (weaponManager == null) {
			weaponManager = new WeaponManagerR ();
		}

		if (propManager == null) {
			propManager = new PropManagerR ();
		}

		if (modeManager == null) {
			modeManager = new ModeManagerR ();
		}

		if (gameManager == null) {
			gameManager = new GameManagerR ();
			// The defaults are set again first so that they act as fallbacks when no saved value
			// exists.
			sensitivityValue = 0.3f;
			smoothSpeed = 0.5f;

			sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat (GameR.sensitivityStr, GameR.sensitivityValue);
			smoothSpeed = PreviewLabs.PlayerPrefs.GetFloat (GameR.smoothSpeedStr, GameR.smoothSpeed);
		}

		if (PlayerRManager.player == null) {
			PlayerRManager.player = new PlayerR ();
		}

		// Unlike the managers, this lookup runs on every Awake and needs an object tagged Games
		// that carries a GameSoundResR.
		gameSoundRes = GameObject.FindGameObjectWithTag ("Games")
			.GetComponent<GameSoundResR> ();
	}

	// Update is called once per frame
	void Update ()
	{	

	}

	public static void SetSensitivityValue (float sv)
	{
		sensitivityValue = sv;
		PreviewLabs.PlayerPrefs.SetFloat (GameR.sensitivityStr, sv);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public static void SetSmoothSpeed (float ss)
	{
		smoothSpeed = ss;
		PreviewLabs.PlayerPrefs.SetFloat (GameR.smoothSpeedStr, ss);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public const string packageName = "com.shooter.hd.crime.actiongame";
	
	public static AsyncOperation async;

	
	public void AddCoins (string coins)
	{	
		// A non-numeric string throws here before any coins change; the store view is refreshed
		// only while scene 0 is loaded.
		int coin =int.Parse (coins);
		PlayerRManager.player.setCoins (PlayerRManager.player.coins + coin);
		ShowMessage.msg.showMsg("Got " + coin + " Coins.");
		if (Application.loadedLevel == 0) {
			Store.storeScript.UpdateStore();
		}
	}
}
