/// <summary>
/// Weapon indices in the order of Weapons.xml (only the ones the code names).
/// </summary>
public enum GUNS
{
	M3 = 1,
	GRENADE = 8,
	Molotov = 8
}
