using UnityEngine;

/// <summary>
/// On the zoom slider: while it is held, touches neither place the joystick nor turn the view.
/// </summary>
public class CameraSliderClick : MonoBehaviour
{
	public static bool bClickCameraSlider = false;

	public void OnPress (bool isPressed)
	{
		bClickCameraSlider = isPressed;
	}
}
