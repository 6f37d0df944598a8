/*
 * Handles a UI button click. It records which button was clicked in static fields, passes the
 * click to the screen script that matches the current game state, and then plays a click sound
 * chosen by scene and button name. Each handler runs before the sound step, so it can read btnName
 * and can clear enableClick to silence the sound for this click.
 */
using UnityEngine;

public class BtnClick : MonoBehaviour
{
	public static string btnName = string.Empty;
	public static string btnname = string.Empty;
	public static bool bClickedBtn = false;
    public static bool enableClick = true;
    void Start()
    {
    }

	
	void Update()
	{
	}
	public void OnClick()
	{
        bClickedBtn = true;
        // Reset on every click, so the sound is skipped only when a handler called below sets it
        // to false during this same click.
        enableClick = true;
		// UIButton.current names the button being clicked; without one, the name of the object
		// carrying this script is used.
		if(UIButton.current)
		{
            btnName = UIButton.current.gameObject.name;
		}
		else
		{
            btnName = name;
		}
        btnname = btnName;
		
		switch(GameR.gameState)
		{
		case GameState.GAMEPLAY:
			PlayUI.playUIScript.PlayBtnResponse();
			break;
        case GameState.PAUSE:
            PauseUI.pauseUIScript.PauseBtnResponse();
			break;
		case GameState.QGAMEOVER:			    
            OverUI.overUIScript.ResponseQOverBtn();
			break;
        case GameState.MENU:
            Menu.menuScript.MenuBtnResponse();
			break;
        // Each store tab first runs the shared store handler and then its own tab handler.
        case GameState.MAP:
            Store.storeScript.StoreBtnResponse();
            Store.storeScript.MapBtnResponse();
			break;
        case GameState.WEAPON:
            Store.storeScript.StoreBtnResponse();
            Store.storeScript.WeaponBtnResponse();
			break;
        case GameState.SHOP:
            Store.storeScript.StoreBtnResponse();
            Store.storeScript.ShopBtnResponse();
			break;
        case GameState.DEFENSE:
            Store.storeScript.StoreBtnResponse();
            Store.storeScript.DefenseBtnResponse();
			break;
        case GameState.SET:
            Store.storeScript.StoreBtnResponse();
            Store.storeScript.SetBtnResponse();
			break;
		case GameState.LEVEL:
            LevelS.levelScript.LevelBtnResponse();
			break;
		case GameState.RATE:
            PlayRateFps1.playRateScript.PlayRateBtnResponse();
			break;
		case GameState.WPTJ:
            TJWpUI.tJWpUIScript.TJWpBtnResponse();
			break;
		case GameState.EXIT:
            ExitFps1.exitScript.OnClick();
			break;
		// States not listed send the click nowhere, but the sound step below still runs.
		default:
			break;
		}
		// Play ButtonCLick Sound
        if (enableClick)
        {
            // Scene index 0 uses the GameSoundResR sounds; any other scene uses the
            // GameSoundResPlayR click.
            if (Application.loadedLevel == 0)
            {
                if (btnName.StartsWith("XSprite"))
                {
                    GameSoundResR.gameSoundRes.PlayButtonClick();
                }
                else if (btnName.StartsWith("Fight"))
                {
                    GameSoundResR.gameSoundRes.PlayButtonClick();
                }
                else if (btnName.Equals("BackButton"))
                {
                    GameSoundResR.gameSoundRes.PlayBack();
                }
                else
                {
                    // These four buttons play no sound from here.
                    if (btnname.Equals("MainButton2"))
                    {
                        return;
                    }
                    else if (btnname.Equals("SubButton2"))
                    {
                        return;
                    }
                    else if (btnname.Equals("BuyButton"))
                    {
                        return;
                    }
                    else if (btnname.Equals("UpdateSub"))
                    {
                        return;
                    }
                    GameSoundResR.gameSoundRes.ButtonClick();
                }
            }
            else
            {
                GameSoundResPlayR.gameSoundResPlayR.ButtonClick();
            }
        }
	}
}
