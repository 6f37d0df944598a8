/*
 * Sets up a round of play: it resets reward coins, removes tagged objects left from an earlier
 * round, builds the map and mode roles and equips the selected gun. It then sets player health
 * from armor and mode, sets arm reach from gloves, shows the play UI and moves the player to a
 * spawn point. It also keeps a counter saved in PlayerPrefs and holds game-over and win flags that
 * other code sets through the setters.
 */
using UnityEngine;

public class GameManagerR
{

	public const string YDSTR = "YDSTR";

	public bool bGameOver=false;
	public bool bWin=false;
	public static int rewardCoins;

	public GameObject gui;

	public int ydcount = 0;

	public GameManagerR ()
	{
		// The count starts from the saved value, or 0 when nothing is stored under YDSTR.
		ydcount = PreviewLabs.PlayerPrefs.GetInt (YDSTR, 0);
	}

	public static string a = "QG";

	public void AddYDCount ()
	{
		ydcount ++;

		// Going from 7 the count becomes 8 here and returns unsaved, so the stored value never
		// passes 7 while the field keeps rising.
		if (ydcount >= 8) {
			return;
		}

		PreviewLabs.PlayerPrefs.SetInt (YDSTR, ydcount);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public void StartGame ()
	{
		rewardCoins = 0;

		// Clearing runs before the map and roles are built, so the tag searches only find objects
		// from the previous round.
		ClearAll ();

		ClearEffect ();

		ClearMap ();

		GameR.mapManager.CreateMap ();

		GameR.modeManager.CreateModeRoles ();

		GameR.weaponManager.EquipeCurSelectedGun ();

		Debug.Log ("GameR.weaponManager.getCurSelectedGun:" + GameR.weaponManager.getCurSelectedGun ());

		PlayerR player = PlayerRManager.GetPlayer ();

		// Health is 100 plus the armor's power, so power 50 gives 150; zombie mode later adds its
		// defense on top of that.
		if (GameR.propManager.getCurSelectedArmorCount () > 0) {
			player.setBlood (100 + GameR.propManager.getCurSelectedArmor ().getPower ());
		} else {
			player.setBlood (100f);
		}

		int count = GameR.propManager.getCurSelectedGlovesCount ();

		if (count > 0) {
			PropR propTmp = GameR.propManager.getCurSelectedGloves ();

			// Glove power is multiplied by AdjustGui.xScale, so power 30 at 1.5 gives 45; without
			// gloves the base of 20 is scaled the same way.
			ArmR.lSize = propTmp.power * AdjustGui.xScale;
		} else {
			ArmR.lSize = 20f * AdjustGui.xScale;
		}

		if (GameR.modeManager.curMode == GameMode.ZombieMode) {
			player.setBlood (player.blood + NumericalZombieModeManager.getPlayerDefense (player.level,
				ZombieQModeManager.curSelectLevel));
			int enemyCount = NumericalZombieModeManager.getEnemyCountBoss (ZombieQModeManager.curSelectLevel) + NumericalZombieModeManager.getEnemyCountUnBoss (ZombieQModeManager.curSelectLevel) + NumericalZombieModeManager.getEnemyCountMediumBoss (ZombieQModeManager.curSelectLevel);

			// The "$" in the message is replaced by the sum of the three enemy counts, so 2 + 10 +
			// 3 shows "15".
			ShowMessage.msg.showMsg (GameStringR.needKill.Replace ("$", string.Empty + (enemyCount)));
		}

		Debug.Log ("player blood:" + player.blood);

		bGameOver = false;

		PlayUI.playUIScript.ShowPlay (true);

		Debug.Log ("player.curSelectedGun" + player.curSelectedGun);

		Debug.Log ("player.curSelectedMainGun" + player.curSelectedMainGun);

		Debug.Log ("player.curSelectedSubGun" + player.curSelectedSubGun);

		RenderSettings.skybox = GamePlayR.gameRes.skybox1;

		// Placement comes last because SetPlayerPosition looks up child objects of the map that
		// CreateMap has just built.
		SetPlayerPosition ();
	}

	public void ClearEffect ()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag ("EF");

		foreach (GameObject go in objects) {
			GameObject.Destroy (go.gameObject);
		}
	}

	public void ClearMap ()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag ("MAP");

		foreach (GameObject go in objects) {
			GameObject.Destroy (go.gameObject);
		}
	}

	public void ClearAll ()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag ("GangstersDeath");

		foreach (GameObject go in objects) {
			GameObject.Destroy (go.gameObject);
		}

		objects = GameObject.FindGameObjectsWithTag ("Gangsters");

		foreach (GameObject go in objects) {
			GameObject.Destroy (go.gameObject);
		}

		objects = GameObject.FindGameObjectsWithTag ("Medical");

		foreach (GameObject go in objects) {
			GameObject.Destroy (go.gameObject);
		}
	}

	public void SetPlayerPosition ()
	{
		// Spawn points repeat across levels: level 5 on a map with 3 positions picks child
		// PlayerPos with index (5 - 1) % 3 = 1, so "PlayerPos1".
		GameObject playerPos = GameObject.FindGameObjectWithTag ("PlayerPosition")
			.transform.FindChild ("Map" + GameR.mapManager.GetCurMapIndex ())
			.transform.FindChild ("PlayerPos" +
				(GangsterManagerS.curSelectLevel - 1) % GameR.mapManager.GetMapByIndex (GameR.mapManager.GetCurMapIndex () - 1).playerPosCount).gameObject;

		Transform player = GameObject.FindGameObjectWithTag ("Player").transform;

		Debug.Log ("playerPos.transform.rotation" + playerPos.transform.rotation);

		player.transform.eulerAngles = playerPos.transform.eulerAngles;

		player.position = playerPos.transform.position;
	}

	public void SetbGameOver (bool bOver)
	{
		bGameOver = bOver;
	}

	public void SetbWin (bool bWin)
	{
		this.bWin = bWin;
	}
}
