/// <summary>
/// Two states: no crossfire, or crossfire.
/// </summary>
public enum CrossFireState
{
	None,
	CrossFire
}
