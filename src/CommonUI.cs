using UnityEngine;

/// <summary>
/// The coins label shared by screens; Shop.Buy2 refreshes it when there is one.
/// </summary>
public class CommonUI : MonoBehaviour
{
	public static CommonUI commonUIScript;

	public UILabel coins;

	void Awake ()
	{
		commonUIScript = this;
	}

	public void UpdateCommon ()
	{
		coins.text = "" + PlayerRManager.player.coins;
	}
}
