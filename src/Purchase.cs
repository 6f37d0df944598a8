/*
 * Credits coins granted by ads; a non-numeric amount throws inside the try and leaves the coins
 * unchanged.
 */
using UnityEngine;

public class Purchase : MonoBehaviour {
	
	
	public void PayItemByAds (string coins)
	{
		try{
			PlayerRManager.player.setCoins (PlayerRManager.player.coins + int.Parse(coins));
		}catch(System.Exception){
		}
	}
	
	public void PayItem (string payitem)
	{
	}
}
