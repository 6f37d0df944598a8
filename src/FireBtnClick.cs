using UnityEngine;

/// <summary>
/// On the fire button: the flag stays set while the button is held, PlayUI shoots every frame it is.
/// </summary>
public class FireBtnClick : MonoBehaviour
{
	public static bool bPressedFireBtn = false;

	public void OnPress (bool isPressed)
	{
		bPressedFireBtn = isPressed;
	}
}
