/*
 * Sets the player's blood to 100 and caches the sound, resource, move, effects and arm components
 * from the object tagged "Games" in static fields. Start then gives the weapon, map and decoy
 * prefabs from GameResR to the matching GameR managers and starts the game. Because the statics
 * are filled in Awake, other scripts can read them in their own Start, as
 * GangsterSoundControllerNew does with gameSoundResPlay.
 */
using UnityEngine;

/// <summary>
/// main gameplay;
/// </summary>
public class GamePlayR : MonoBehaviour
{

	/// <summary>
	/// static
	/// </summary>
	public static GameResR gameRes;
	public static MoveR      move;
	public static EffectsManagerR    effectsManager;
	public static ArmR  arm;
	public static GameSoundResPlayR gameSoundResPlay=null;
	private bool bStartGame;
	private bool bGame=false;

	

	void Awake ()
	{
		PlayerRManager.player.blood = 100;
		
		// Each lookup searches for the "Games" tag again; all five components must sit on that one
		// object.
		gameSoundResPlay=GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResPlayR>();
		gameRes = GameObject.FindGameObjectWithTag ("Games").GetComponent<GameResR>();
		move = GameObject.FindGameObjectWithTag("Games").GetComponent<MoveR>();

		effectsManager = GameObject.FindGameObjectWithTag("Games").GetComponent<EffectsManagerR>();
		arm = GameObject.FindGameObjectWithTag("Games").GetComponent<ArmR>();

	}

	// Use this for initialization
	void Start ()
	{	
		// Setup and StartGame happen only when GameR.weaponManager already exists; otherwise this
		// Start neither hands over prefabs nor starts the game.
		if (GameR.weaponManager != null&&!bGame) {


			GameR.weaponManager.SetWeaponsPref (gameRes.weapons);

			GameR.mapManager.setMapsPref(gameRes.maps);
			GameR.propManager.SetDecoyPref(gameRes.decoy);


			bGame=true;
			bStartGame = true;
		}

		// bStartGame is set only by the block above, so StartGame runs at most once, right after
		// the managers get their prefabs.
		if (bStartGame) {
			bStartGame = false;
			GameR.gameManager.StartGame ();
		}
		
	}



	// Update is called once per frame
	void Update ()
	{
		
	}
}
