/// <summary>
/// Texts shown to the player; callers replace "$" with the number.
/// </summary>
public class GameStringR
{
	public static string needKill = "Kill $ enemies!";
	public static string buySuccess = "Bought for $ coins.";
	public static string noCoins = "Not enough coins: $ needed.";
	public static string cantBuyBullet = "Unlock this weapon to buy its clips.";
	public static string coins = " Coins";
}
