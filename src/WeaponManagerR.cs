/*
 * Builds the weapon list from the Weapons XML resource, loads each weapon's saved state, and
 * answers weapon-category and equip questions. Weapons are addressed by list position, and the
 * category arrays hold those positions. Equipping writes the main, sub and current gun into
 * PlayerRManager.player, and the getters read them back from there.
 */
using System.Xml;
using UnityEngine;
using System.Collections;

public class WeaponManagerR {
	private bool bInit = false;
	private ArrayList weapons = new ArrayList();
	
	public static int[] wpAll = new int[]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	public static int[] wpSniperIndex = new int[]{1,3,4,5,6};
	public static int[] wpHandgunIndex = new int[]{9,10};
	public static int[] wpShotgunIndex = new int[]{17,18};
	public static int[] wpKnifeIndex = new int[]{55,45};
	public static int[] wpRifleIndex = new int[]{0,1,6,7,8,13,14,15};
	public static int[] wpHeavyMachineGunIndex = new int[]{2,3,4,5,16};
	public static int[] mainGunIndex=new int[]{1,3,4,5,6};
	public static int[] subGunIndex=new int[]{0,2,7};

    public WeaponManagerR()
	{
		// Order matters: parsing seeds the default prefs, initWeapon then reads the saved values,
		// and only after that are weapons 1 and 7 unlocked and saved.
		ParseWeaponsXml();
        for(int i=0;i<weapons.Count;i++){
            ((WeaponR)weapons[i]).initWeapon();
			Debug.Log(""+((WeaponR)weapons[i]).shootingInterval);
        }
		Debug.Log("Weapon Count:"+weapons.Count);
		// setActive with binit false always writes, so these two weapons end up active on every
		// start.
		GetWeapon(1).setActive(true,false);
		GetWeapon(7).setActive(true,false);
		InitWpRMB();
	}
    public void InitWpRMB(){
    }
	public string getPayItemName(GUNS gun){
		return null;
	}
	public WeaponR GetWeapon(int wpIndex){
		return ((WeaponR)weapons[wpIndex]);
	}
	 
	public WeaponR GetCurSelectWeapon(){
		return ((WeaponR)weapons[PlayerRManager.player.curSelectedGun]); 
	}
	
	public void SetGunActive(GUNS gun){
		((WeaponR)weapons[(int)gun]).setActive(true,false);
	}
	 public int getCurSelectedGun () {
		return PlayerRManager.player.curSelectedGun;
	}
	public int getCurSelectedMainGun () {
		return PlayerRManager.player.curSelectedMainGun;
	}
	public int getCurSelectedSubGun () {
		return PlayerRManager.player.curSelectedSubGun;
	}
	
	/// <summary>
	/// Scans wpSniperIndex linearly and gives the same result as isSniper.
	/// </summary>
	public bool isJuji(int gunIndex){
		bool buji=false;
		for (int i = 0; i < wpSniperIndex.Length; i++) {
			if(gunIndex==wpSniperIndex[i]){
				buji=true;
			}
		}
		return buji;
	}
	public bool isKnife(int gunIndex){
		bool bm=false;
		for (int i = 0; i < wpKnifeIndex.Length; i++) {
			if(gunIndex==wpKnifeIndex[i]){
				bm=true;
			}
		}
		return bm;
	}
	
	public bool isJujiCurSelectGun () {
		bool buji=false;
		for (int i = 0; i < wpSniperIndex.Length; i++) {
			if(PlayerRManager.player.curSelectedGun==wpSniperIndex[i]){
				buji=true;
			}
		}
		return buji;
	}
	
	public void EquipSniperWp () {
		
		// If the sub slot already holds a sniper, nothing changes. Otherwise the first active
		// sniper in wpSniperIndex order becomes the sub gun, and if none is active the sub gun
		// stays as it is.
		if(isJuji(PlayerRManager.player.curSelectedSubGun)){
			return;
		}
		for(int i=0;i<wpSniperIndex.Length;i++){
			WeaponR wpr=(WeaponR)weapons[wpSniperIndex[i]];
			
			if(wpr.active){
				PlayerRManager.player.setCurSelectedSubGun(wpSniperIndex[i]);
				break;
			}
		}
	}
	public void EquipKnifeWp () {
		
		if(isKnife(PlayerRManager.player.curSelectedSubGun)){
			return;
		}
		for(int i=0;i<wpKnifeIndex.Length;i++){
			WeaponR wpr=(WeaponR)weapons[wpKnifeIndex[i]];
			
			if(wpr.active){
				PlayerRManager.player.setCurSelectedSubGun(wpKnifeIndex[i]);
				break;
			}
		}
	}
	
	public bool CheckCurGunEquiped (int gunIndex) {
		// Goes through GameR.weaponManager rather than through this instance.
		if(GameR.weaponManager.getCurSelectedMainGun()==gunIndex || GameR.weaponManager.getCurSelectedSubGun() == gunIndex){
			return true;
		}
		return false;
	}
	
	public void EquipeGun(int indexGun){
		// Guns listed in mainGunIndex go to the main slot and any other index goes to the sub
		// slot; either way the gun becomes the current gun.
		if(CheckBMainGun(indexGun))
			PlayerRManager.player.setCurSelectedMainGun(indexGun);
		else{
			PlayerRManager.player.setCurSelectedSubGun(indexGun);
		}
		PlayerRManager.player.setCurSelectedGun(indexGun);
	}
	
	public void EquipeCurSelectedGun(){
		// Falls back to the main gun when the current gun is in neither slot, e.g. current 9, main
		// 1 and sub 7 give current 1.
		if(PlayerRManager.player.curSelectedGun!=PlayerRManager.player.curSelectedSubGun
			&&PlayerRManager.player.curSelectedGun!=PlayerRManager.player.curSelectedMainGun){
			PlayerRManager.player.setCurSelectedGun(PlayerRManager.player.curSelectedMainGun);
		}
	}
	
	public bool isMainGunCurSelectGun () {
		bool bmain=false;
		foreach(int i in mainGunIndex){
			if(PlayerRManager.player.curSelectedGun==i){
				bmain=true;
			}
		}
		return bmain;
	}
	
	
	
	public bool isSniper(int wpIndex) {
		 bool bm=false;
		for (int i = 0; i < wpSniperIndex.Length; i++) {
			if(wpIndex==wpSniperIndex[i]){
				bm=true;
			}
		}
		return bm;
	}
	public bool CheckBMainGun(int gunindex){
		bool bin=false;
		foreach(int i in mainGunIndex){
			if(i==gunindex){
				bin=true;
			}
		}
		return bin;
	}
	
	 public void SwitchWeapon (int index) {
		EquipeGun(index);
	}
	private void ParseWeaponsXml(){
		// Weapons are added in document order, so a weapon's list position follows the order of
		// the weapon elements, not their id.
		TextAsset xml=(TextAsset)Resources.Load("Weapons", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xml.text);
		XmlNode weaponsNode=xmlDoc.SelectSingleNode("weapons");
		XmlNodeList weaponsNodesList=weaponsNode.ChildNodes;
		
		foreach(XmlNode weaponNode in weaponsNodesList){
			WeaponR weapon=new WeaponR();
			XmlElement weaponElement=(XmlElement)weaponNode;
			XmlNodeList weaponNodesList=weaponElement.ChildNodes;
			foreach(XmlNode xn in weaponNodesList){
				if("name".Equals(xn.Name)){
					weapon.setName(xn.InnerText);
				}else if("spriteName".Equals(xn.Name)){
					weapon.setSpriteName(xn.InnerText);
				}else if("initAttackPower".Equals(xn.Name)){
					weapon.setInitAttackPower(float.Parse(xn.InnerText));
				}else if("bulletsPerClip".Equals(xn.Name)){
					weapon.setBulletsPerClip(int.Parse(xn.InnerText));
				}else if("clipPrice".Equals(xn.Name)){
					weapon.setClipPrice(int.Parse(xn.InnerText));	
				}else if("price".Equals(xn.Name)){
					weapon.setPrice(int.Parse(xn.InnerText));	
				}else if("clips".Equals(xn.Name)){
					// setClips and setActive seed prefs under keys built from spriteName, so
					// spriteName must come before clips and active within a weapon element.
					weapon.setClips(int.Parse(xn.InnerText),true);	
				}else if("active".Equals(xn.Name)){
					weapon.setActive(false,true);
					Debug.Log(xn.InnerText);	
				}else if("FRATES".Equals(xn.Name)){
					weapon.setFRATES(float.Parse(xn.InnerText));	
				}else if("RELOAD".Equals(xn.Name)){
					weapon.setRELOAD(float.Parse(xn.InnerText));	
				}
			}
			
			// The id attribute is one-based and only decides bSniper, e.g. id 2 gives index 1,
			// which is a sniper.
			int i=int.Parse(weaponElement.GetAttribute("id"))-1;
			weapon.bSniper=isSniper(i);
			weapons.Add(weapon);
		}
	}
	
	public void SetWeaponsPref(GameObject[] wpo){
		// Prefabs are assigned by position, so wpo[i] goes to weapon i; wpo must not be longer
		// than the weapon list.
		for(int i=0;i<wpo.Length;i++){
			WeaponR wp=GetWeapon(i);
			wp.setPref(wpo[i]);
		}
	}
}
