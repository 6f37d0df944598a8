/*
 * Holds one weapon's stats and its saved progress. Each persistent setter with binit true only
 * seeds PreviewLabs.PlayerPrefs when no key exists yet, so saved values survive a reparse; with
 * binit false it always writes and flushes. initWeapon then loads the bullets, attack power,
 * unlock state, clips and level from those keys.
 */
using UnityEngine;

public class WeaponR : Object {
	
	public float FRATES;
	public float RELOAD;
	
	public int LV;
	
    public string name;
	public string spriteName;
	public bool bSniper;
	
	public float initAttackPower;
	public int bulletsPerClip;
	public int clipPrice;
	public int priceTmp;
	public int rmb;
	
	public float shootingInterval;
	
	/// <summary>
	/// Pref keys are these prefixes plus spriteName, so two weapons sharing a sprite name share
	/// their saved state.
	/// </summary>
	public const string WeaponBullet="W.bullet";
	public const string WeaponAttackPower="W.attackPower";
	public const string WeaponActive="W.active";
	public const string WeaponClips="W.clips";
	public const string WeaponLV="W.LV";
	
	public int bullets;
	
	/// <summary>
	/// The field stores the price minus 6789 and the getter adds it back, e.g. setting 1000 stores
	/// -5789 and reads back 1000.
	/// </summary>
	public int price {
		get{
			return priceTmp+6789;
		}
		set{
			priceTmp=value-6789;
		}
	}


	private float baseAttackPower;
	
	public float attackPower {
		get{
			// Each level adds a fifth of the base power: base 10 at LV 5 gives 10 + 1*10 = 20.
			return baseAttackPower+(LV/5f)*baseAttackPower;
		}
		set{
			baseAttackPower=value;
		}
	}
	
	public bool active;
	public int clips;
	
	public GameObject pref;
	
	public string getName ()
	{
		return name;
	}

	public void setName (string name)
	{
		this.name = name;
	}

	public string getSpriteName ()
	{
		return spriteName;
	}

	public void setSpriteName (string spriteName)
	{
		this.spriteName = spriteName;
	}

	public int getBullets ()
	{
		return bullets;
	}
	public void setBullets (int bullets,bool binit)
	{
		if(binit){
			// With binit true, the field and the pref are set only when no saved key exists;
			// otherwise both stay as they are until initWeapon reads the saved value.
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponBullet+spriteName)){
				this.bullets = bullets;
				PreviewLabs.PlayerPrefs.SetInt(WeaponBullet+spriteName,bullets);
				PreviewLabs.PlayerPrefs.Flush();
			}		
		}else{
			this.bullets = bullets;
			PreviewLabs.PlayerPrefs.SetInt(WeaponBullet+spriteName,bullets);
			PreviewLabs.PlayerPrefs.Flush();
		}
		
	}

	public int getBulletsPerClip ()
	{
		return bulletsPerClip;
	}

	public void setBulletsPerClip (int bulletsPerClip)
	{
		this.bulletsPerClip = bulletsPerClip;
	}

	public float getInitAttackPower ()
	{
		return initAttackPower;
	}

	public void setInitAttackPower (float initAttackPower)
	{
		this.initAttackPower = initAttackPower;
	}
	

	public int getClipPrice ()
	{
		return clipPrice;
	}

	public void setClipPrice (int clipPrice)
	{
		this.clipPrice = clipPrice;
	}

	public int getPrice ()
	{
		return price;
	}

	public void setPrice (int price)
	{
		this.price = price;
	}

	public bool isActive ()
	{
		return active;
	}

	/// <summary>
	/// Unlocking a weapon goes through this method with binit false, which logs the key and the new
	/// value before saving.
	/// </summary>
	public void setActive (bool active,bool binit)
	{
		if(binit){
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponActive+spriteName)){
				this.active = active;
				PreviewLabs.PlayerPrefs.SetBool(WeaponActive+spriteName,active);
				PreviewLabs.PlayerPrefs.Flush();
			}		
		}else{
			Debug.Log(WeaponActive+spriteName+active);
			this.active = active;
			PreviewLabs.PlayerPrefs.SetBool(WeaponActive+spriteName,active);
			PreviewLabs.PlayerPrefs.Flush();
		}
		
	}

	public int getClips ()
	{
		return clips;
	}

	public void setClips (int clips,bool binit)
	{
		if(binit){
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponClips+spriteName)){
				this.clips = clips;
				PreviewLabs.PlayerPrefs.SetInt(WeaponClips+spriteName,clips);
				PreviewLabs.PlayerPrefs.Flush();
			}		
		}else{
			this.clips = clips;
			PreviewLabs.PlayerPrefs.SetInt(WeaponClips+spriteName,clips);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	public float getFRATES ()
	{
		return FRATES;
	}

	public void setFRATES (float fRATES)
	{
		FRATES = fRATES;
	}

	public float getRELOAD ()
	{
		return RELOAD;
	}

	public void setRELOAD (float rELOAD)
	{
		RELOAD = rELOAD;
	}
	
	public int getLV ()
	{
		return LV;
	}

	public void setLV (int lV,bool binit)
	{
		if(binit){
			if(!PreviewLabs.PlayerPrefs.HasKey(WeaponLV+spriteName)){
				LV = lV;
				PreviewLabs.PlayerPrefs.SetInt(WeaponLV+spriteName,lV);
				PreviewLabs.PlayerPrefs.Flush();
			}		
		}else{
			LV = lV;
			PreviewLabs.PlayerPrefs.SetInt(WeaponLV+spriteName,lV);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}
	
	public GameObject getPref(){
		return pref;
	}
	
	public void setPref(GameObject go){
		pref=go;
	}
	
	public void SetShootingInterval (float si) {
		shootingInterval = si;
	}
	public void SetRmb (int rb) {
		rmb = rb;
	}
	
	public int UpgradeToLvNeedCoins () {
		 // The cost is a fifth of the price, truncated: price 1000 gives 200, and price 1004 also
		 // gives 200.
		 return (int)(price * 0.2f);
	}
	
	public void initWeapon(){
		bullets=PreviewLabs.PlayerPrefs.GetInt(WeaponBullet+spriteName,0);
		baseAttackPower=PreviewLabs.PlayerPrefs.GetFloat(WeaponAttackPower+spriteName,0);
		// A missing or non-positive saved power falls back to initAttackPower from the XML.
		if(baseAttackPower<=0)
			baseAttackPower=initAttackPower;
		// Absent keys give the defaults: locked, zero bullets, zero clips and level 0.
		active=PreviewLabs.PlayerPrefs.GetBool(WeaponActive+spriteName,false);
		clips=PreviewLabs.PlayerPrefs.GetInt(WeaponClips+spriteName,0);
		LV=PreviewLabs.PlayerPrefs.GetInt(WeaponLV+spriteName,0);
	}
}
