using UnityEngine;

/// <summary>
/// The player's items, one of each kind.
/// </summary>
public class PropManagerR
{
	// Store: a medical kit costs 50.
	private PropR medical = new PropR ("medical", 50, 0, 1, 0);
	// A decoy's power is its cool-down in seconds, the grenades' theirs.
	private PropR decoy = new PropR ("decoy", 100, 60, 1, 0);
	private PropR grenades = new PropR ("grenades", 300, 10, 3, 0);
	// Armor adds 50 blood, gloves make a crosshair of 12; each lasts 5 rounds.
	private PropR armor = new PropR ("armor", 1000, 50, 0, 5);
	private PropR gloves = new PropR ("gloves", 800, 12, 0, 5);

	public GameObject decoyPref;

	public PropR getMedical ()
	{
		return medical;
	}

	public PropR getDecoy ()
	{
		return decoy;
	}

	public PropR getCurSelectedGrenades ()
	{
		return grenades;
	}

	public PropR getCurSelectedArmor ()
	{
		return armor;
	}

	public int getCurSelectedArmorCount ()
	{
		return armor.getCount ();
	}

	public PropR getCurSelectedGloves ()
	{
		return gloves;
	}

	public int getCurSelectedGlovesCount ()
	{
		return gloves.getCount ();
	}

	public void SetDecoyPref (GameObject go)
	{
		decoyPref = go;
	}
}
