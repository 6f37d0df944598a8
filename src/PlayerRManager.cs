using UnityEngine;

/// <summary>
/// On the Player: holds the player's data and takes the gangsters' shots.
/// </summary>
public class PlayerRManager : MonoBehaviour
{
	public static PlayerR player;

	/// <summary>
	/// True while the player looks through the scope.
	/// </summary>
	public bool bSight = false;

	public static PlayerR GetPlayer ()
	{
		return player;
	}

	void Awake ()
	{
		player.playerManager = this;
	}

	public void ApplyDamage (float damage)
	{
		if (GameR.gameState != GameState.GAMEPLAY || GameR.gameManager.bGameOver) {
			return;
		}
		player.setBlood (Mathf.Max (player.blood - damage, 0));
		PlayUI.playUIScript.updatePlayData ();
		PlayUI.playUIScript.bloodTweenAlpha.ResetToBeginning ();
		PlayUI.playUIScript.bloodTweenAlpha.PlayForward ();

		if (player.blood <= 0) {
			GameR.gameManager.bGameOver = true;
			GameR.gameManager.bWin = false;
			OverUI.overUIScript.ShowGameOver (0);
		}
	}
}
