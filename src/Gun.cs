using UnityEngine;

/// <summary>
/// On the player's camera: the camera the HUD watches, whether the scope is up, and which
/// crosshair (hip or scope) is shown.
/// </summary>
public class Gun : MonoBehaviour
{
	public static Gun gun;

	public Camera NormalCamera;
	public bool Zooming = false;
	public bool CrosshairImg = true;
	public bool CrosshairZoom = true;

	void Awake ()
	{
		gun = this;
		if (!NormalCamera) {
			NormalCamera = camera;
		}
	}
}
