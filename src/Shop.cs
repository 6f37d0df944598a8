/*
 * Spends the player's coins on a count of items at a unit price and returns how many were bought,
 * buying as many as the coins allow when the full count costs too much. Buy reports success with a
 * message, while Buy2 refreshes the shared UI instead. Both show a shortfall message when not even
 * one item fits.
 */
using UnityEngine;

public class Shop
{
	void Start ()
	{
	
	}

    void Update()
    {
	
	}

    public static int Buy(int count, int price)
    {
        // A zero or negative price buys nothing and shows no message.
        if (price <= 0)
            return 0;
        int pricex = count * price;
        if (PlayerRManager.player.coins >= pricex)
        {
            PlayerRManager.player.setCoins(PlayerRManager.player.coins - pricex);
            ShowMessage.msg.showMsg(GameStringR.buySuccess.Replace("$", "" + pricex));
            return count;
        }
        else
        {
            // Integer division gives the affordable count: 250 coins at price 100 for 5 items
            // gives n = 2, costing 200.
            int n = PlayerRManager.player.coins / price;

            if (n > 0)
            {
                PlayerRManager.player.setCoins(PlayerRManager.player.coins - n * price);
                ShowMessage.msg.showMsg(GameStringR.buySuccess.Replace("$", "" + (n * price)));
                return n;
            }
            else
            {
                // The message quotes the full requested cost, not the number of coins missing.
                ShowMessage.msg.showMsg(GameStringR.noCoins.Replace("$", "" + (count * price)));
                return 0;
            }
        }
    }

    public static int Buy2(int count, int price)
    {
        if (price <= 0) return 0;

        int pricex = count * price;
        if (PlayerRManager.player.coins >= pricex)
        {
            PlayerRManager.player.setCoins(PlayerRManager.player.coins - pricex);
            if(CommonUI.commonUIScript)
            {
                CommonUI.commonUIScript.UpdateCommon();
            }
            return count;
        }
        else
        {
            int n = PlayerRManager.player.coins / price;

            if (n > 0)
            {
                PlayerRManager.player.setCoins(PlayerRManager.player.coins - n * price);
                if (CommonUI.commonUIScript)
                {
                    CommonUI.commonUIScript.UpdateCommon();
                }
                return n;
            }
            else
            {
                ShowMessage.msg.showMsg(GameStringR.noCoins.Replace("$", "" + (count * price)));
                return 0;
            }
        }
    }

}
