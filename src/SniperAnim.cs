/*
 * Drives a first-person weapon model's legacy Animation and tells its parents when firing may
 * resume. Actions that must block firing set bShoot to false. Update then waits until no animation
 * is playing and sends setShoot(true) up the hierarchy, once per blocking action. Grenades follow
 * their own chain: shoot1 runs pull-pin, throw and deploy through timed Invoke calls. The M3
 * reload instead asks its parents for insert and bolt sounds by message.
 */
using UnityEngine;

public class SniperAnim : MonoBehaviour
{
	public GameObject gun;
	private float preShootTime;
	/// <summary>
	/// Starts true, so no setShoot message goes out until some action first blocks firing.
	/// </summary>
	private bool bShoot = true;


	void Awake ()
	{		
		// Stops anything set to play automatically, so the model stays still until a method picks
		// an animation.
		animation.Stop ();
	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
		if (!bShoot && !animation.isPlaying) {
			bShoot = true;
			// SendMessageUpwards calls setShoot on this object and every parent that has it.
			gameObject.SendMessageUpwards ("setShoot", true);
		}
	}
	
	public void idle ()
	{
		animation.CrossFade ("idle");
	}


	public void reload ()
	{
		// A grenade reload only blocks fire until the current animation ends.
		if(PlayerRManager.player.curSelectedGun==(int)GUNS.GRENADE){
			bShoot = false;
			return ;
		}

		// For the M3, two shell-insert sounds play at 0.1 and 0.6 seconds, and m3draw blocks fire
		// again at 1.5 seconds.
		if (PlayerRManager.player.curSelectedGun == (int)GUNS.M3) {
			
			// bShoot stays true during the insert sounds; m3draw sets it false at 1.5 s, so
			// setShoot is sent once the reload animation has ended.
			bShoot = true;
			this.Invoke ("m3Insert", 0.1f);
			this.Invoke ("m3Insert", 0.6f);
			animation.Play ("reload");
			this.Invoke("m3draw",1.5f);
			return;
		}
		bShoot = false;
		animation.Play ("reload");
	}
	
	public void draw ()
	{
		if(PlayerRManager.player.curSelectedGun==(int)GUNS.GRENADE){
			// A grenade has no draw animation here; drawing goes straight to the deploy step,
			// which blocks firing until it ends.
			DeployBomb();
			return;
		}
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon ();

		// The fire interval comes from the shoot1 clip length: a 1.0 s clip gives 0.11 s for
		// v_sfgun, 0.66 s for v_spas12ex2_2 and 0.22 s otherwise. Any name starting with v_m249
		// gets a fixed 0.067 s.
		if (gameObject.name.StartsWith ("v_m249")) {
			w.SetShootingInterval (0.067f);
		} else if (gameObject.name.Equals ("v_sfgun")) {
			w.SetShootingInterval (animation ["shoot1"].clip.length * 0.11f);
		} else if("v_spas12ex2_2".Equals(gameObject.name)){
			w.SetShootingInterval (animation ["shoot1"].clip.length * 0.66f);
		} else {
			w.SetShootingInterval (animation ["shoot1"].clip.length * 0.22f);
		}
		bShoot = false;
		animation.Play ("draw");


	}
	
	public void shoot1 ()
	{

		if(PlayerRManager.player.curSelectedGun==(int)GUNS.GRENADE){
			PullinBomb();
			return;
		}
		bShoot = false;
		// Stopping first makes each shot restart shoot1 from its first frame, even if the last
		// shot is still playing.
		animation.Stop ();
		animation ["shoot1"].speed = 1f;
		animation.Play ("shoot1");

	

	}
	
	public void shoot1Loop ()
	{
	}
	
	public void shootFast ()
	{
		// Returning while the loop plays keeps repeated calls from restarting it; the loop runs at
		// 2.5 times normal speed.
		if (animation.IsPlaying ("shootfast")) {
			return;
		}
		animation ["shootfast"].wrapMode = WrapMode.Loop;
		animation ["shootfast"].speed = 2.5f;
		animation.Play ("shootfast");
	}
	
	public void shootEmpty ()
	{
	}

	private void PullinBomb(){
		animation ["pullpin"].speed=1f;
		animation.Play ("pullpin");
		// Grenade chain: pull-pin at 0 s, throw at 0.6 s, deploy at 1.1 s, and firing is allowed
		// again when deploy ends.
		this.Invoke ("throwBomb",0.6f);

	}

	private void throwBomb(){
		animation ["throw"].speed=1f;
		animation.Play ("throw");
		this.Invoke ("DeployBomb",0.5f);		
	}

	private void DeployBomb(){
		bShoot = false;
		animation.Play ("deploy");
	}
	
	public void BoltpullSound ()
	{

	}
	public void m3draw ()
	{
		// DontRequireReceiver lets this message go out even when no parent has a BoltpullSound
		// method.
		base.SendMessageUpwards ("BoltpullSound", SendMessageOptions.DontRequireReceiver);
		bShoot = false;
	}
	
	public void m3Insert ()
	{

		// This uses the default options, so Unity logs an error if no object up the hierarchy has
		// InsertshellSound.
		base.SendMessageUpwards ("InsertshellSound");
	}

}
