/*
 * Plays first-person weapon animations and tracks whether shooting is blocked: actions clear
 * bShoot, and Update reports setShoot(true) upward once no animation is playing. Molotov actions
 * chain pull-pin, throw and deploy through timed Invoke calls.
 */
using UnityEngine;

public class WeaponAnimR : MonoBehaviour {
	 float preShootTime=0;
	bool bShoot=true;
	
	void Awake ()
	{
		animation.Stop();
	}
	
	void Start ()
	{ 
	} 
	void Update ()
	{
		if(!bShoot && !animation.isPlaying){
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	
	public void idle ()
	{
		animation.CrossFade("idle");
	}
	
	public void reload (){
		// Molotov has no reload clip, so clearing bShoot re-enables shooting on the next frame
		// with nothing playing. M3 keeps bShoot true until m3draw clears it at 1.5 s, so shooting
		// comes back only after that.
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.Molotov){
			bShoot = false;
		}else if(PlayerRManager.player.curSelectedGun == (int)GUNS.M3){
			bShoot = true;
			Invoke("m3Insert",0.1f);
			Invoke("m3Insert",0.6f);
			animation.Play("reload");
			Invoke("m3draw",1.5f);
		}else{
			bShoot = false;
			animation.Play("reload");
		}
	}
	
	public void draw (){
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.Molotov){
			DeployBomb();
		}else{
			WeaponR wR = GameR.weaponManager.GetCurSelectWeapon();
			// The interval is 22% of the shoot1 clip length, e.g. a 1 s clip gives 0.22 s.
			wR.SetShootingInterval(animation["shoot1"].clip.length*0.22f);
			bShoot = false;
			animation.Play("draw");
		}
	}
	
	public void shoot1 (){
		if(PlayerRManager.player.curSelectedGun == (int)GUNS.Molotov){
			PullinBomb();
		}else{
			bShoot = false;
			// Stopping first makes shoot1 restart from its beginning even if it is already
			// playing.
			animation.Stop();
			animation["shoot1"].speed = 1;
			animation.Play("shoot1");
		}
	}
	
	public void shoot1Loop (){
	}
	
	public void shootFast (){
		// Returns while the clip is playing so repeated calls do not restart the loop; bShoot is
		// not touched here.
		if(animation.IsPlaying("shootfast")) return;
		animation["shootfast"].wrapMode = WrapMode.PingPong;
		animation["shootfast"].speed = 2.5f;
		animation.Play("shootfast");
	}
	

	
	public void shootEmpty (){
	}
	
	
	
	private void PullinBomb(){
		animation["pullpin"].speed = 1;
		animation.Play("pullpin");
		
		Invoke("throwBomb",0.6f);
	}
	
	private void throwBomb(){
		animation["throw"].speed = 1;
		animation.Play("throw");
		
		Invoke("DeployBomb",0.5f);
	}
	
	private void DeployBomb(){
		bShoot = false;
		animation.Play("deploy");
	}
	
	public void BoltpullSound(){
	}
	
	public void m3draw (){
		SendMessageUpwards("BoltpullSound",SendMessageOptions.DontRequireReceiver);
		bShoot = false;
	}
	
	public void m3Insert (){
		SendMessageUpwards("InsertshellSound");
	}
}
