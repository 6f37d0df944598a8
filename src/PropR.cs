/// <summary>
/// One kind of item (medical kit, decoy, grenades, armor, gloves). Count and damage are saved
/// under keys suffixed with the item's name, so names must be unique.
/// </summary>
public class PropR
{
	public const string PropCount = "Prop.count";
	public const string PropDamage = "Prop.damage";

	public string name;
	public int count;
	public int price;
	/// <summary>
	/// What the item gives: a decoy's cool-down, grenades' cool-down, armor's extra blood,
	/// gloves' crosshair size.
	/// </summary>
	public float power;
	/// <summary>
	/// Rounds an armor or gloves lasts before one item is used up.
	/// </summary>
	public int damage;

	public PropR (string name, int price, float power, int count, int damage)
	{
		this.name = name;
		this.price = price;
		this.power = power;
		// The given count and damage hold until a saved value exists.
		this.count = PreviewLabs.PlayerPrefs.GetInt (PropCount + name, count);
		this.damage = PreviewLabs.PlayerPrefs.GetInt (PropDamage + name, damage);
	}

	public int getCount ()
	{
		return count;
	}

	public void setCount (int count, bool binit)
	{
		// With binit, only a missing key is written, as WeaponR does.
		if (binit && PreviewLabs.PlayerPrefs.HasKey (PropCount + name)) {
			return;
		}
		this.count = count;
		PreviewLabs.PlayerPrefs.SetInt (PropCount + name, count);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public float getPower ()
	{
		return power;
	}

	public int getDamage ()
	{
		return damage;
	}

	public void setDamage (int damage, bool binit)
	{
		if (binit && PreviewLabs.PlayerPrefs.HasKey (PropDamage + name)) {
			return;
		}
		this.damage = damage;
		PreviewLabs.PlayerPrefs.SetInt (PropDamage + name, damage);
		PreviewLabs.PlayerPrefs.Flush ();
	}
}
