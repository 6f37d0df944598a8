/*
 * Drives the in-game HUD. Awake publishes the instance as playUIScript, derives GameR.fov from the
 * FOV slider and sets the state to GAMEPLAY. Each frame, Update handles Escape, blinks the sprites
 * of empty supplies, runs the decoy cooldown overlay and fires while the fire button flag is set.
 * ShowPlay turns the HUD on, reads cooldown lengths from the current props and calls
 * updatePlayData, which fills in the labels for the active game mode. ShowTime, started through
 * StartShowTime, counts down once per second in timed modes and ends the round at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayUI : MonoBehaviour {

    public GunHanddle gunHanddle;
    public FPSController FPSmotor;

    public GameObject playUI;
    public GameObject sniperShot;

    public UISlider cameraFovS;
    public GameObject slight;
    private float preCameraFovSV;

    public UILabel gunClip;
    public UILabel medicalCount;
    public UILabel coinsCount;
    public UILabel eggCount;
    public UILabel gCount;
    public UILabel killCount;

    public UISprite medicalSS;
    public UISprite clipSS;
    public UISprite gSS;
    public UISprite eggSS;

    /// <summary>
    /// These hold the last toggle time for each blink helper, one per sprite so the three blink
    /// independently; each stays 0 until its sprite first blinks.
    /// </summary>
    private float timeS, timeS2, timeS3;


    private float switchWTime = 0;


    public GameObject egg;
    
    /// <summary>
    /// Starting at -100 means Time.time minus this is at least 100, above the default 60-second
    /// cooldown, so the overlay starts hidden.
    /// </summary>
    private float eggStartCoolTime = -100;
    private float eggCoolTime = 60;
    /// <summary>
    /// This is the fill drop per second, about 1/60 to match the 60-second default; ShowPlay
    /// recomputes it as 1 / eggCoolTime.
    /// </summary>
    private float eggCoolRate = 0.017f;
   
        /// <summary>
        /// This is static and public so other classes can reach it; like eggStartCoolTime it starts
        /// far enough in the past that the 10-second grenade cooldown reads as already over.
        /// </summary>
        public static float gStartCoolTime = -100;

    public static float gCoolTime = 10f;
    /// <summary>
    /// ShowPlay recomputes this as 1 / gCoolTime.
    /// </summary>
    private float gCoolRate = 0.1f;
    
    public UISlider bloodSlider;
    public UISprite eggCool, gCool;
    public GameObject eggBtn, snperIcon;

    [HideInInspector]
    public bool bHide = false;

    public UISprite genageSprite, tjWpSprite;
    
    public UILabel curLevel;

    private int curTjWeapon = -1;
    private float tjWpScaleX, tjWpScaleY;

    public GameObject ydPanel;
    public UILabel leftTime, task, taskname;

    /// <summary>
    /// Set in Awake; TJWpUI calls ShowPlay through this reference.
    /// </summary>
    public static PlayUI playUIScript;

    [HideInInspector]
    public bool bReload = false,  bJump = false, bCrouch = false, bZoom = false, bSight = false;

    public GameObject weaponObj;
    public TweenAlpha bloodTweenAlpha;
    
    public GameObject armObj, ar, arm;

	// Use this for initialization
	void Awake () {
        Ads.HasPlayedGame = true;
        Ads.ads.hideAdmob();
        playUIScript = this;
        // The slider value in 0..1 maps linearly onto the fovmin..fovmax range, so a value of 0.5
        // with a range of 20 to 60 gives 40.
        preCameraFovSV = cameraFovS.sliderValue;
        GameR.fov = cameraFovS.sliderValue * (GameR.fovmax - GameR.fovmin) + GameR.fovmin;
        // The FOV slider and the scope overlay stay hidden until zooming.
        cameraFovS.gameObject.SetActive(false);
        slight.SetActive(false);
        Debug.Log(tjWpSprite);
        ydPanel.SetActive(false);

        GameR.SetGameState(GameState.GAMEPLAY);
    }
	
	// Update is called once per frame
	void Update () {
        // Outside gameplay, Escape only matters in PAUSE, where it acts as the pause panel's Exit
        // button.
        if (GameR.gameState != GameState.GAMEPLAY)
        {
            if (GameR.gameState == GameState.PAUSE)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    // The shared button name is set before calling the pause handler, the same way
                    // a click sets it before a response method reads it, as PlayBtnResponse does.
                    BtnClick.btnname = "Exit";
                    PauseUI.pauseUIScript.PauseBtnResponse();
                }
            }

            // Clearing the flag on every non-gameplay frame keeps a button held through a pause or
            // menu from firing on return.
            FireBtnClick.bPressedFireBtn = false;
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape) && GameR.gameState == GameState.GAMEPLAY)
        {
            PauseUI.pauseUIScript.ShowQPause();
        }

        // Each supply uses its own blink helper and timer, so medical, decoy and ammo warnings
        // blink on separate schedules.
        SSColor3(medicalSS, GameR.propManager.getMedical().getCount());
        
        SSColor2(eggSS, GameR.propManager.getDecoy().getCount());

        // Only one of the grenade and clip sprites is checked per frame, chosen by the selected
        // gun.
        if (PlayerRManager.player.curSelectedGun == (int)GUNS.GRENADE)
        {
            SSColor(gSS, GameR.propManager.getCurSelectedGrenades().getCount());
        }
        else
        {
            SSColor(clipSS, GameR.weaponManager.GetCurSelectWeapon().getClips());
        }

        // The overlay is shown while the cooldown runs, with fill = 1 - elapsed * rate; with a
        // 60-second cooldown and 15 seconds elapsed, the fill is 1 - 15/60 = 0.75.
        if ((Time.time - eggStartCoolTime) <= eggCoolTime)
        {
            if (!eggCool.gameObject.active)
            {
                eggCool.gameObject.SetActiveRecursively(true);
            }
            eggCool.fillAmount = 1 - (Time.time - eggStartCoolTime) * eggCoolRate;
        }
        else
        {
            if (eggCool.gameObject.active)
            {
                eggCool.gameObject.SetActiveRecursively(false);
            }
        }

        // Shoot is called on every frame while the flag stays set.
        if (FireBtnClick.bPressedFireBtn)
        {
            gunHanddle.Shoot();
        }
	}

    /// <summary>
    /// Swaps the crosshair objects by zoom state, but only while the normal camera exists and is
    /// enabled. Unzoomed with a crosshair image, the scope overlay and ar are hidden and arm shows
    /// only during gameplay. Zoomed with a zoom crosshair, the scope overlay and ar show and arm is
    /// hidden. With neither image set, nothing changes.
    /// </summary>
    void OnGUI()
    {
        if (Gun.gun.NormalCamera && Gun.gun.NormalCamera.camera.enabled)
        {
            if (!Gun.gun.Zooming)
            {
                if (Gun.gun.CrosshairImg)
                {
                    slight.SetActive(false);
                    ar.SetActive(false);
                    if (GameR.gameState != GameState.GAMEPLAY)
                    {
                        arm.SetActive(false);
                    }
                    else
                    {
                        arm.SetActive(true);
                    }
                }
            }
            else if (Gun.gun.CrosshairZoom)
            {
                slight.SetActive(true);
                ar.SetActive(true);
                arm.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Blinks a sprite while its count is zero or below, toggling white and red at most every 0.5
    /// seconds using timeS3. With timeS3 at 2.4 and Time.time at 3.0, 0.6 &gt; 0.5, so the color
    /// flips and timeS3 becomes 3.0. Any non-white color turns white on a toggle. A positive count
    /// forces white once the timer is nonzero.
    /// </summary>
    public void SSColor3(UISprite ss, int count)
    {
        if (count <= 0)
        {
            if (Time.time - timeS3 > 0.5f)
            {
                timeS3 = Time.time;
                if (ss.color == Color.white)
                    ss.color = Color.red;
                else
                    ss.color = Color.white;
            }
        }
        else
        {
            if (timeS3 != 0)
                ss.color = Color.white;
        }
    }

    /// <summary>
    /// Same blinking as SSColor3, but timed with timeS2; used for the decoy sprite.
    /// </summary>
    public void SSColor2(UISprite ss, int count)
    {
        if (count <= 0)
        {
            if (Time.time - timeS2 > 0.5f)
            {
                timeS2 = Time.time;
                if (ss.color == Color.white)
                    ss.color = Color.red;
                else
                    ss.color = Color.white;
            }
        }
        else
        {
            if (timeS2 != 0)
                ss.color = Color.white;
        }
    }

    /// <summary>
    /// Same blinking, timed with timeS; used for the clip or grenade sprite.
    /// </summary>
    public void SSColor(UISprite ss, int count)
    {
        if (count <= 0)
        {
            if (Time.time - timeS > 0.5f)
            {
                timeS = Time.time;
                if (ss.color == Color.white)
                    ss.color = Color.red;
                else
                    ss.color = Color.white;
            }
        }
        else
        {
            if (timeS != 0)
                ss.color = Color.white;
        }
    }

    /// <summary>
    /// Rewrites the HUD from the current weapon, props, player and mode managers. ShowPlay calls
    /// it, and so does the sniper branch of ShowTime each second.
    /// </summary>
    public void updatePlayData()
    {
        WeaponR curr = GameR.weaponManager.GetCurSelectWeapon();
        
        if (curr.bSniper)
        {
            sniperShot.SetActive(true);
        }
        else
        {
            sniperShot.SetActive(false);
        }

        if (GameR.weaponManager.getCurSelectedGun() == (int)GUNS.GRENADE)
        {
            gunClip.text = string.Empty + curr.bullets + "/" + curr.clips;
        }
        else
        {
            gunClip.text = string.Empty + curr.bullets + "/" + curr.clips;
        }

        medicalCount.text = "X" + GameR.propManager.getMedical().getCount();
        coinsCount.text = string.Empty + PlayerRManager.player.coins;
        eggCount.text = "X" + GameR.propManager.getDecoy().getCount();

        // Blood is treated as a percentage, so 75 sets the bar to 0.75.
        bloodSlider.sliderValue = PlayerRManager.player.blood * 0.01f;
        
        WeaponR grenade = GameR.weaponManager.GetWeapon((int)GUNS.GRENADE);
        
        // The grenade total counts full clips plus the loaded ones: 2 clips of 3 plus 1 loaded
        // shows X7.
        gCount.text = "X" + (grenade.clips * grenade.bulletsPerClip + grenade.bullets);
       
        // Each mode sets the kill text and which info panels show. Panels a case does not touch
        // keep their previous visibility, and a mode without a case leaves every label as it was.
        switch (GameR.modeManager.curMode)
        { 
            case GameMode.CompetitiveMode:
            case GameMode.KnifeMode:
            {
                killCount.text = string.Empty + GangsterQModeManager.killedCount + "/" + GangsterQModeManager.gangstersCount;

                curLevel.transform.parent.gameObject.SetActive(false);
                taskname.transform.parent.gameObject.SetActive(false);
                leftTime.transform.parent.gameObject.SetActive(false);
            } break;
            case GameMode.ZombieMode:
            {
                // The zombie target total includes both boss kinds as well as regular zombies.
                int count = ZombieQModeManager.zombiesCount + ZombieQModeManager.bossCount + ZombieQModeManager.mediumBossCount;
                killCount.text = string.Empty + ZombieQModeManager.killedCount + "/" + count;

                curLevel.transform.parent.gameObject.SetActive(true);
                curLevel.text = string.Empty + ZombieQModeManager.curSelectLevel;
            } break;
            case GameMode.EliteMode:
            {
                // Elite mode shows a running kill count with no target.
                killCount.text = string.Empty + EliteQModeManager.killedCount;
                curLevel.transform.parent.gameObject.SetActive(false);
            } break;
            case GameMode.BreakBomb:
            {
                killCount.text = string.Empty + BreakBombModeManager.killedCount + "/" + BreakBombModeManager.gangstersCount;

                curLevel.transform.parent.gameObject.SetActive(true);
                curLevel.text = "L" + BreakBombModeManager.curSelectLevel;
                task.text = string.Empty + BreakBombModeManager.hasBreakedBombCount + "/" + BreakBombModeManager.needBreakBombCount;
                taskname.transform.parent.gameObject.SetActive(true);
                leftTime.transform.parent.gameObject.SetActive(true);
            }break;
            case GameMode.SniperMode:
            {
                killCount.text = string.Empty + GangsterManagerS.gCountKilled_DefaultMode + "/" + GangsterManagerS.gCountOneLevel_DefaultMode;

                curLevel.transform.parent.gameObject.SetActive(true);
                curLevel.text = "L" + GangsterManagerS.curSelectLevel;

                leftTime.transform.parent.gameObject.SetActive(true);
            }break;
            case GameMode.HostageRescue:
            {
                killCount.text = string.Empty + HostageRescueModeManager.killedCount + "/" + HostageRescueModeManager.gangstersCount;

                curLevel.transform.parent.gameObject.SetActive(true);
                curLevel.text = "L" + HostageRescueModeManager.curSelectLevel;
                task.text = string.Empty + HostageRescueModeManager.hasRescueHostageCount + "/" + HostageRescueModeManager.needRescueHostageCount;
                // The task title is written only here; the BreakBomb case leaves the title text as
                // it finds it.
                taskname.text = "Hostages:";
                taskname.transform.parent.gameObject.SetActive(true);

                leftTime.transform.parent.gameObject.SetActive(true);
            }break;
        }
        // The sniper icon follows whatever isJujiCurSelectGun reports for the selected gun.
        if (GameR.weaponManager.isJujiCurSelectGun())
        {
            snperIcon.SetActiveRecursively(true);
        }
        else
        {
            snperIcon.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Dispatches on the shared BtnClick.btnname, which names the clicked button; an unknown name
    /// does nothing. The three zoom buttons also clear BtnClick.enableClick and play the switch
    /// sound.
    /// </summary>
    public void PlayBtnResponse()
    {
        string BtnName = BtnClick.btnname;
       
        Debug.Log(BtnName);

        if ("ReloadBtn".Equals(BtnName))
        {
            gunHanddle.Reload();
        }
        else if ("Pause".Equals(BtnName))
        {
            PauseUI.pauseUIScript.ShowQPause();
        }
        else if ("SwitchBtn".Equals(BtnName))
        {
            gunHanddle.SwitchGun();
        }
        else if ("Zoom".Equals(BtnName))
        {
            gunHanddle.Zoom();
            BtnClick.enableClick = false;
            GameSoundResPlayR.gameSoundResPlayR.SwitchShotSound();
        }
        else if ("AddZoom".Equals(BtnName))
        {
            gunHanddle.ZoomAdjust(1);
            BtnClick.enableClick = false;
            GameSoundResPlayR.gameSoundResPlayR.SwitchShotSound();
        }
        else if ("ReduceZoom".Equals(BtnName))
        {
            gunHanddle.ZoomAdjust(-1);
            BtnClick.enableClick = false;
            GameSoundResPlayR.gameSoundResPlayR.SwitchShotSound();
        }

    }

    /// <summary>
    /// After 0.4 seconds, this leaves sight view: it hides the FOV slider and scope overlay, clears
    /// bSight and shows the arm object again.
    /// </summary>
    public IEnumerator ShowWpDeleay2()
    {
        yield return new WaitForSeconds(0.4f);
        cameraFovS.gameObject.SetActive(false);
        bSight = false;
        slight.SetActive(false);
        armObj.SetActive(true);
    }

    /// <summary>
    /// Only acts while bSight is set, so calling it outside sight view does nothing.
    /// </summary>
    public void ShowWp()
    {
        if (!bSight)
        {
            return;
        }
        StartCoroutine(ShowWpDeleay2());
       
    }
    
    void ShowWpDeleay()
    {
    }

    public void HideWp()
    {
    }
    
    /// <summary>
    /// Switches to the weapon stored in curTjWeapon, then calls ShowTjWeapon.
    /// </summary>
    public void UnlockWeaponCallback()
    {
        GameR.weaponManager.SwitchWeapon(curTjWeapon);
        ShowTjWeapon();
        
    }
    
    public void ShowTjWeapon()
    {
    }
    
    /// <summary>
    /// With true, this enters gameplay, shows the HUD and sizes both cooldowns from the current
    /// props' power, then refreshes the HUD. With false, it only hides the HUD and leaves the game
    /// state alone.
    /// </summary>
    public void ShowPlay(bool bShow)
    {
        if (bShow)
        {
            GameR.SetGameState(GameState.GAMEPLAY);
            playUI.SetActive(true);
            cameraFovS.gameObject.SetActive(false);
            eggCoolTime = GameR.propManager.getDecoy().getPower();
            gCoolTime = GameR.propManager.getCurSelectedGrenades().getPower();
            // The rate is the reciprocal of the duration, so the fill empties in exactly that
            // time; a power of 30 gives about 0.033 per second. A power of 0 gives float infinity,
            // not an exception.
            eggCoolRate = 1.0f / eggCoolTime;
            gCoolRate = 1.0f / gCoolTime;
            // The decoy cooldown widget is shown only in zombie mode.
            if (GameR.modeManager.curMode == GameMode.ZombieMode)
            {
                eggCool.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                eggCool.transform.parent.gameObject.SetActive(false);
            }
            ShowTjWeapon();       
            updatePlayData();
        }
        else
        {
            playUI.SetActive(false);
        }
        
    }

    public void HideYDPanel()
    {
        ydPanel.SetActive(false);
    }

    public void DoCameraFovS()
    {
    }

    /// <summary>
    /// Stopping by name first means only one countdown runs, and each call restarts it; the
    /// name-based StopCoroutine only matches coroutines started by name, as here.
    /// </summary>
    public void StartShowTime()
    {
        StopCoroutine("ShowTime");
        StartCoroutine("ShowTime");
    }

    /// <summary>
    /// ilt starts at 1 to enter the loop. Each second it becomes the time limit minus the seconds
    /// since the mode's play time. At zero or below the round is lost, and the loop exits once ilt
    /// goes negative. In modes without a case, ilt stays 1 and the loop ticks until the state
    /// leaves gameplay.
    /// </summary>
    IEnumerator ShowTime()
    {
        int ilt = 1;

        while (ilt >= 0)
        {
            // Leaving gameplay, including a pause, ends the countdown, so StartShowTime must be
            // called again to resume it.
            if (GameR.gameState != GameState.GAMEPLAY)
            {
                StopCoroutine("ShowTime");
                break;
            }
            switch (GameR.modeManager.curMode)
            { 
                case GameMode.SniperMode:
                {
                    updatePlayData();
                    ilt = (int)(GangsterManagerS.timeLimit - (Time.time - GangsterManagerS.playTime));
                    // Formats as mm:ss, so 125 seconds shows 02:05.
                    leftTime.text = string.Empty + (ilt / 60).ToString("00") + ":" + (ilt % 60).ToString("00");
                    if (ilt <= 0)
                    {
                        GameR.gameManager.bGameOver = true;
                        GameR.gameManager.bWin = false;
                        OverUI.overUIScript.ShowGameOver(1);
                    }
                } break;
                case GameMode.BreakBomb:
                {
                    ilt = (int)(BreakBombModeManager.timeLimit - (Time.time - BreakBombModeManager.playTime));
                    // BreakBomb and HostageRescue show the remaining seconds as a plain number.
                    leftTime.text = string.Empty + ilt;
                    if (ilt <= 0)
                    {
                        GameR.gameManager.bGameOver = true;
                        GameR.gameManager.bWin = false;
                        OverUI.overUIScript.ShowGameOver(1);
                    }
                } break;
                case GameMode.HostageRescue:
                {
                    ilt = (int)(HostageRescueModeManager.timeLimit - (Time.time - HostageRescueModeManager.playTime));
                    leftTime.text = string.Empty + ilt;
                    if (ilt <= 0)
                    {
                        GameR.gameManager.bGameOver = true;
                        GameR.gameManager.bWin = false;
                        OverUI.overUIScript.ShowGameOver(1);
                    }
                } break;
            }

            yield return new WaitForSeconds(1);
        }
    }
}
