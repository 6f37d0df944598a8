using UnityEngine;

/// <summary>
/// On the player's camera: holds the current weapon's view model and fires, reloads, switches and
/// zooms it. The view model (WeaponAnimR or SniperAnim) answers "setShoot" when its draw or
/// reload has finished.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public const float NORMAL_FOV = 60f;
	public const float ZOOM_STEP = 5f;

	/// <summary>
	/// Parent of the view model; this object when unset.
	/// </summary>
	public Transform weaponHolder;

	private GameObject weaponObj;
	private int equipedGun = -1;
	private bool bShoot = false;
	private float lastShootTime = -100;
	private bool bFiring = false;

	void Update ()
	{
		if (GameR.weaponManager == null) {
			return;
		}
		// Equips at the start of play and whenever the current gun has been changed.
		if (equipedGun != PlayerRManager.player.curSelectedGun) {
			Equip ();
		}
		// Letting go of fire winds a spinning barrel down (M249).
		if (bFiring && !FireBtnClick.bPressedFireBtn) {
			bFiring = false;
			SendToWeapon ("SpinUpDown");
		}
		// While the scope is up its slider sets the field of view.
		if (Gun.gun.Zooming) {
			PlayUI ui = PlayUI.playUIScript;
			GameR.fov = ui.cameraFovS.sliderValue * (GameR.fovmax - GameR.fovmin) + GameR.fovmin;
			Gun.gun.NormalCamera.fieldOfView = GameR.fov;
		}
	}

	void Equip ()
	{
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon ();
		if (w.pref == null) {
			return;
		}
		if (weaponObj) {
			weaponObj.SetActive (false);
			Destroy (weaponObj);
		}
		equipedGun = PlayerRManager.player.curSelectedGun;
		weaponObj = (GameObject)Instantiate (w.pref);
		weaponObj.transform.parent = weaponHolder ? weaponHolder : transform;
		weaponObj.transform.localPosition = Vector3.zero;
		weaponObj.transform.localRotation = Quaternion.identity;
		bShoot = false;
		SendToWeapon ("draw");
	}

	void SendToWeapon (string msg)
	{
		if (weaponObj) {
			weaponObj.BroadcastMessage (msg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void setShoot (bool b)
	{
		bShoot = b;
	}

	public void Shoot ()
	{
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon ();
		if (!bShoot || Time.time - lastShootTime < w.shootingInterval) {
			return;
		}
		if (w.bullets <= 0) {
			if (w.clips > 0) {
				Reload ();
			} else {
				lastShootTime = Time.time;
				SendToWeapon ("ShootEmptySound");
			}
			return;
		}
		lastShootTime = Time.time;
		bFiring = true;
		w.setBullets (w.bullets - 1, false);
		PlayerRManager.player.shootCount++;
		// A sniper rifle waits for its shot animation (the bolt) before the next shot.
		if (w.bSniper) {
			bShoot = false;
		}
		SendToWeapon ("shoot1");
		SendToWeapon ("ShootSound");

		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			Transform t = hit.collider.transform;
			while (t != null && t.tag != "Gangsters") {
				t = t.parent;
			}
			if (t != null) {
				PlayerRManager.player.shoothited++;
				hit.collider.SendMessageUpwards ("ApplyDamage", hit.collider.gameObject.name == "Head", SendMessageOptions.DontRequireReceiver);
			}
		}
		PlayUI.playUIScript.updatePlayData ();
	}

	public void Reload ()
	{
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon ();
		if (w.clips <= 0 || w.bullets >= w.bulletsPerClip) {
			return;
		}
		w.setClips (w.clips - 1, false);
		w.setBullets (w.bulletsPerClip, false);
		bShoot = false;
		SendToWeapon ("reload");
		SendToWeapon ("ClipSound");
		PlayUI.playUIScript.updatePlayData ();
	}

	public void SwitchGun ()
	{
		if (Gun.gun.Zooming) {
			Zoom ();
		}
		PlayerR player = PlayerRManager.player;
		if (player.curSelectedGun == player.curSelectedMainGun) {
			player.setCurSelectedGun (player.curSelectedSubGun);
		} else {
			player.setCurSelectedGun (player.curSelectedMainGun);
		}
		Equip ();
		PlayUI.playUIScript.updatePlayData ();
	}

	public void Zoom ()
	{
		PlayUI ui = PlayUI.playUIScript;
		if (Gun.gun.Zooming) {
			Gun.gun.Zooming = false;
			PlayerRManager.player.playerManager.bSight = false;
			Gun.gun.NormalCamera.fieldOfView = NORMAL_FOV;
			// PlayUI hides the slider and the sight and shows the arms again.
			ui.ShowWp ();
		} else if (GameR.weaponManager.isJujiCurSelectGun ()) {
			Gun.gun.Zooming = true;
			PlayerRManager.player.playerManager.bSight = true;
			ui.bSight = true;
			ui.cameraFovS.gameObject.SetActive (true);
			ui.cameraFovS.sliderValue = (GameR.fov - GameR.fovmin) / (GameR.fovmax - GameR.fovmin);
			ui.slight.SetActive (true);
			ui.armObj.SetActive (false);
			Gun.gun.NormalCamera.fieldOfView = GameR.fov;
		}
		ui.updatePlayData ();
	}

	/// <summary>
	/// dir 1 zooms in (a narrower field of view), -1 out.
	/// </summary>
	public void ZoomAdjust (int dir)
	{
		GameR.fov = Mathf.Clamp (GameR.fov - dir * ZOOM_STEP, GameR.fovmin, GameR.fovmax);
		PlayUI.playUIScript.cameraFovS.sliderValue = (GameR.fov - GameR.fovmin) / (GameR.fovmax - GameR.fovmin);
		if (Gun.gun.Zooming) {
			Gun.gun.NormalCamera.fieldOfView = GameR.fov;
		}
		PlayUI.playUIScript.updatePlayData ();
	}
}
