/*
 * Shows a recommended-weapon popup. ShowRecommandWp saves the current state, switches to WPTJ and
 * fills in the weapon's name, sprite size and coin price. TJWpBtnResponse closes the popup on OK.
 * On Unlock, it buys weapons with no pay item name for coins, then activates and equips the
 * weapon. Closing hides the popup and calls PlayUI.ShowPlay(true), which sets the state back to
 * GAMEPLAY.
 */
using UnityEngine;

public class TJWpUI : MonoBehaviour {

    public GameObject tJWpUI;
    public UILabel gunName;
    public UISprite gunSprite;
    public UILabel price;

    private int curTjWeapon = -1;
    private float wpScaleX, wpScaleY;

    private GameState preState;

    public static TJWpUI tJWpUIScript;

	// Use this for initialization
	void Start () {
        tJWpUIScript = this;
        tJWpUI.SetActive(false);
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TJWpBtnResponse()
    {
        string BtnName = BtnClick.btnname;
        
        if ("OK".Equals(BtnName))
        {
            CloseRecommandUI();
        }
        else if ("Unlock".Equals(BtnName))
        {
            string properitemname = GameR.weaponManager.getPayItemName((GUNS)curTjWeapon);
            if (properitemname == null)
            {
                WeaponR wp = GameR.weaponManager.GetWeapon(curTjWeapon);
                // A positive result from Shop.Buy counts as a purchase; otherwise the popup stays
                // open and nothing changes.
                if (Shop.Buy(1, wp.price) > 0)
                {
                    wp.setActive(true, false);
                    GameR.weaponManager.SwitchWeapon(curTjWeapon);
                    CloseRecommandUI();
                }
            }
        }

    }

    public void ShowRecommandWp(int twp)
    {
        tJWpUI.SetActive(true);
        
        preState = GameR.gameState;
        GameR.SetGameState(GameState.WPTJ);
        
        curTjWeapon = twp;
        WeaponR wp = GameR.weaponManager.GetWeapon(curTjWeapon);
        gunName.text = wp.name;
        gunSprite.spriteName = wp.spriteName;
        gunName.transform.parent.gameObject.SetActive(true);


        // The displayed size is the scale factor times the atlas sprite's size, so 0.5 on a 200x80
        // sprite gives 100x40.
        gunSprite.width = (int)(wpScaleX * gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
        gunSprite.height = (int)(wpScaleY * gunSprite.atlas.GetSprite(gunSprite.spriteName).height);

        // The coin price is shown only for weapons without a pay item name, the same ones the
        // Unlock branch can buy with coins.
        if (GameR.weaponManager.getPayItemName((GUNS)curTjWeapon) == null)
        {
            price.text = wp.price + GameStringR.coins;
        }
        
        
    }
    
    public void UnlockWeaponCallback2()
    {
        GameR.weaponManager.SwitchWeapon(curTjWeapon);
        CloseRecommandUI();
    }

    void CloseRecommandUI()
    {
        tJWpUI.SetActive(false);
        
        PlayUI.playUIScript.ShowPlay(true);
    }
}
