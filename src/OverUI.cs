/*
 * Runs the end-of-round screen. ShowGameOver sets the result banner, raises the saved unlocked
 * level on a win, wears down the selected armor and gloves, and one second later calls ShowQOver.
 * ShowQOver switches to QGAMEOVER and fills the stats labels from the static counters of the
 * active mode's manager. It also adds the reward coins, schedules the star reveals and, on a win,
 * advances that mode's curSelectLevel. From this screen, Escape or the menu button starts an async
 * load of LScene with activation held back, and OnGUI drives the progress slider until
 * CompleteSlider releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OverUI : MonoBehaviour
{

    /// <summary>
    /// Scene that loadScene opens when the player leaves the result screen for the menu.
    /// </summary>
    public static string LScene = "UI2";
    /// <summary>
    /// Root of the result panel: hidden in Start, shown by ShowQOver, and hidden again before a
    /// restart or next-level reload.
    /// </summary>
    public GameObject qOver;
    public UILabel kills;
    public UILabel headShots;
    public UILabel time;
    public UILabel reward;

    public GameObject levelObj;
    public UILabel level;

    public GameObject nextLevelBtn;

    /// <summary>
    /// Cleared in ShowQOver and set by EnableBtn.
    /// </summary>
    bool btnEnable;

    public UILabel result;
    public UILabel mode;

    /// <summary>
    /// Assigned in Start so other scripts can reach the active result screen through the class.
    /// </summary>
    public static OverUI overUIScript;
    GameObject go1 = null;
    GameObject go2 = null;
    GameObject go3 = null;
    public GameObject[] starsParent;

    /// <summary>
    /// The three star objects, indexed 0 to 2; ClearAllStars and star1 to star3 index them
    /// directly, so the array needs at least three entries.
    /// </summary>
    public GameObject[] stars;
    public GameObject starBg;

    public UISlider slider;
    /// <summary>
    /// Hiding the panel at scene start means it appears only when ShowQOver turns it on.
    /// </summary>
    void Start()
    {
        qOver.SetActive(false);
        overUIScript = this;
    }

    void ClearAllStars()
    {
        stars[0].SetActive(false);
        stars[1].SetActive(false);
        stars[2].SetActive(false);
       
    }

    /// <summary>
    /// star1 to star3 are called by name through Invoke in ShowQOver, so the stars appear one
    /// second apart; renaming them breaks those string-based calls.
    /// </summary>
    public void star1()
    {
        stars[0].SetActive(true);
    }

    public void star2()
    {
        stars[1].SetActive(true);
    }

    public void star3()
    {
        stars[2].SetActive(true);
    }

    /// <summary>
    /// With allowSceneActivation false, Unity stops the load at 0.9 progress and does not switch
    /// scenes until CompleteSlider allows it. The handle goes into GameR.async so OnGUI can poll
    /// it.
    /// </summary>
    IEnumerator loadScene()
    {
        GameR.async = Application.LoadLevelAsync(LScene);
        GameR.async.allowSceneActivation = false;
        yield return GameR.async;
    }

    /// <summary>
    /// Escape on the result screen does the same as MenuBtn. The QGAMEOVER check stops a second
    /// press from starting another load, because ShowProgressUI has already switched to PROGRESS.
    /// </summary>
    void LateUpdate()
    {
        if (GameR.gameState == GameState.QGAMEOVER
            &&Input.GetKeyUp(KeyCode.Escape)
            )
        {
            Ads.ads.displayAdmob();
            ClearAllStars();
            GameR.gameManager.AddYDCount();
            StartCoroutine(loadScene());
            ShowProgressUI();
           
        }
    }

    /// <summary>
    /// Dispatches on BtnClick.btnname, the name of the pressed button, and ignores every press once
    /// a scene load is under way.
    /// </summary>
    public void ResponseQOverBtn()
	{
		if(GameR.gameState==GameState.PROGRESS)
		{
			return;
		}
		switch(BtnClick.btnname)
		{
		case "RestartBtn":
		{
			// Health is restored before the reload so the replayed round does not start with the
			// previous health.
			PlayerRManager.player.blood = 100;
			qOver.SetActive(false);
			// On a win ShowQOver has already advanced curSelectLevel, so a restart steps it back
			// to replay the same level. For example, winning L5 leaves it at 6, and the restart
			// returns it to 5.
			if(GameR.gameManager.bWin)
			{
				switch(GameR.modeManager.curMode)
				{
				case GameMode.SniperMode:
					GangsterManagerS.curSelectLevel --;
					break;
				case GameMode.ZombieMode:
					ZombieQModeManager.curSelectLevel --;
					break;
				case GameMode.BreakBomb:
					BreakBombModeManager.curSelectLevel --;
					break;
				case GameMode.HostageRescue:
					HostageRescueModeManager.curSelectLevel --;
					break;
				case GameMode.CompetitiveMode:
					break;
				default:break;
				}
			}
			// Reloading the current scene starts the round again with whatever level the static
			// counter now holds.
			Application.LoadLevel(Application.loadedLevel);
			break;
		}
		case "MenuBtn":
		{
			Ads.ads.displayAdmob();
			ClearAllStars();
			GameR.gameManager.AddYDCount();
			StartCoroutine(loadScene());
			ShowProgressUI();
			break;
		}
            // Reloads without stepping the level back, so the level advanced in ShowQOver is the
            // one played.
            case "NextLevelBtn":
                {
                    PlayerRManager.player.blood = 100;
                    qOver.SetActive(false);
                    Application.LoadLevel(Application.loadedLevel);
                    break;
                }
            case "RateBtn":
                {
                    U3dCallAndroid.rateGame();
                    break;
                }
            case "ShareBtn":
                {
                    U3dCallAndroid.ShareOther();
                    break;
                }
            case "RankBtn":
                {
                    // Passes the sniper level saved for map index curMapIndex - 1, together with
                    // the map index itself.
                    U3dCallAndroid.ShowLeaderboardsRequested(GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex - 1), GameR.mapManager.curMapIndex);
                    break;
                }
            case "MoreBtn":
                {
                    break;
                }
            default: break;
        }

    }

    /// <summary>
    /// Invoked by ShowGameOver one second after it runs; by then the banner and the unlock update
    /// are done.
    /// </summary>
    void ShowQOver()
    {
        // Entering QGAMEOVER lets LateUpdate react to Escape on this screen.
        GameR.SetGameState(GameState.QGAMEOVER);
        QDT.qdt.ShowResult(false, false);
        btnEnable = false;
        ClearAllStars();
        GameR.gameManager.ClearEffect();
		qOver.SetActive(true);
		slider.gameObject.SetActive(false);
        if (GameR.gameManager.bWin)
        {
            GamePlayR.gameSoundResPlay.PlayWin();
            starBg.SetActive(true);
        }
        else
        {
            GamePlayR.gameSoundResPlay.PlayLost();
            starBg.SetActive(false);
        }
		// The kill total comes from the GangsterManagerS counter whatever the current mode.
		PlayerRManager.player.addKillCount(GangsterManagerS.gCountKilled_DefaultMode);
        switch (GameR.modeManager.curMode)
        {
            case GameMode.SniperMode:
                {
                    kills.text = string.Empty + GangsterManagerS.gCountKilled_DefaultMode;
                    headShots.text = string.Empty + GangsterManagerS.headshots;
                    // Elapsed seconds are truncated by the int cast, so 73.9 seconds shows as 73.
                    time.text = string.Empty + (int)(Time.time - GangsterManagerS.playTime);
                    reward.text = string.Empty + GameManagerR.rewardCoins;

                    levelObj.SetActive(true);
                    PlayerR player = PlayerRManager.player;
                    player.setCoins(player.coins + GameManagerR.rewardCoins);
                    // The label is set before the increment below, so it shows the level just
                    // played.
                    level.text = "L" + GangsterManagerS.curSelectLevel;
                    if (GameR.gameManager.bWin)
                    {
                        GangsterManagerS.curSelectLevel++;
                    }
                    break;
                }

            // Competitive and Knife share the GangsterQModeManager counters; the branches below
            // pick the tally setter that matches the mode.
            case GameMode.CompetitiveMode:
            case GameMode.KnifeMode:
                {
                    kills.text = string.Empty + GangsterQModeManager.killedCount;
                    headShots.text = string.Empty + GangsterQModeManager.headshots;
                    time.text = string.Empty + (int)(Time.time - GangsterQModeManager.playTime);
                    int coins = GameManagerR.rewardCoins;
                    if (GameR.modeManager.curMode == GameMode.CompetitiveMode)
                    {
                        reward.text = string.Empty + coins;
                        PlayerRManager.player.setCTJ(GameR.gameManager.bWin, GangsterQModeManager.killedCount,
                            GangsterQModeManager.headshots);
                    }
                    else if (GameR.modeManager.curMode == GameMode.SniperMode)
                    {
                        reward.text = string.Empty + coins;
                        PlayerRManager.player.setSTJ(GameR.gameManager.bWin, GangsterQModeManager.killedCount,
                            GangsterQModeManager.headshots);
                    }
                    else if (GameR.modeManager.curMode == GameMode.KnifeMode)
                    {
                        reward.text = string.Empty + coins;
                        PlayerRManager.player.setKTJ(GameR.gameManager.bWin, GangsterQModeManager.killedCount,
                            GangsterQModeManager.headshots);
                    }

                    levelObj.SetActive(false);
                    PlayerRManager.player.setCoins(PlayerRManager.player.coins + coins);
                    if (GameR.gameManager.bWin)
                    {
                        PlayerR player = PlayerRManager.player;
                        // Accuracy is hits divided by shots. For example, 8 of 10 gives 0.8 and
                        // three stars, and 6 of 10 gives two. 5 of 10 gives only one star, because
                        // 0.5 is not above 0.5. Stars appear one per second, and ShowCBtn runs one
                        // second after the last one.
                        float score = (float)player.shoothited / player.shootCount;
                        if (score > 0.7)
                        {

                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("star3", 3f);
                            Invoke("ShowCBtn", 4f);
                        }
                        else if (score <= 0.7 && score > 0.5)
                        {
                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("ShowCBtn", 3f);
                        }
                        else
                        {
                            Invoke("star1", 1f);
                            Invoke("ShowCBtn", 2f);
                        }
                    }
                    else
                    {
                        // A loss reveals no stars and schedules ShowCBtn after one second.
                        Invoke("ShowCBtn", 1f);
                    }
                    break;
                }
            case GameMode.ZombieMode:
                {
                    kills.text = string.Empty + ZombieQModeManager.killedCount;
                    headShots.text = string.Empty + ZombieQModeManager.headshots;
                    time.text = string.Empty + (int)(Time.time - ZombieQModeManager.playTime);
                    reward.text = string.Empty + GameManagerR.rewardCoins;

                    levelObj.SetActive(true);
                    PlayerR player = PlayerRManager.player;
                    player.setCoins(player.coins + GameManagerR.rewardCoins);
                    level.text = "L:" + ZombieQModeManager.curSelectLevel;
                    if (GameR.gameManager.bWin)
                    {        
                        // Uses the same thresholds as the other modes; tempStar keeps the count so
                        // it can be compared with the saved record.
                        float score = (float)player.shoothited / player.shootCount;
                        Debug.Log(player.shoothited);
                        Debug.Log(player.shootCount);
                        int tempStar = 0;
                        Debug.Log("score:" + score);
                        if (score > 0.7)
                        {
							tempStar=3;
                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("star3", 3f);
                            Invoke("ShowCBtn", 4f);
                        }
                        else if (score <= 0.7 && score > 0.5)
                        {
							tempStar=2;
                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("ShowCBtn", 3f);
                        }
                        else
                        {
							tempStar=1;
                            Invoke("star1", 1f);
                            Invoke("ShowCBtn", 2f);
                        }

						// The saved star count only goes up. If the record is 2 and this round
						// earns 1, the record stays 2.
						int star = GameR.modeManager.getStars(GameR.modeManager.curMode,
							GameR.mapManager.curMapIndex-1, ZombieQModeManager.curSelectLevel);
						if(tempStar>star)
						{
							GameR.modeManager.setStars(GameR.modeManager.curMode,
                                GameR.mapManager.curMapIndex - 1, ZombieQModeManager.curSelectLevel, tempStar);
						}
						// The level advances only after the star record is written, so the record
						// goes to the level just played.
						ZombieQModeManager.curSelectLevel++;

                    }
                    else
                    {
                        Invoke("ShowCBtn", 1f);
                    }
                
                    break;
                }
            // Elite rounds show no level and earn no stars; the result goes to the elite tally
            // through setETJ.
            case GameMode.EliteMode:
                {
                    kills.text = string.Empty + EliteQModeManager.killedCount;
                    headShots.text = string.Empty + EliteQModeManager.headshots;
                    time.text = string.Empty + (int)(Time.time - EliteQModeManager.playTime);
                    reward.text = string.Empty + GameManagerR.rewardCoins;

                    levelObj.SetActive(false);
                    PlayerRManager.player.setCoins(PlayerRManager.player.coins + GameManagerR.rewardCoins);
                    PlayerRManager.player.setETJ(GameR.gameManager.bWin, EliteQModeManager.killedCount, EliteQModeManager.headshots);
                  
                        Invoke("ShowCBtn", 1f);
                    
                    break;
                }
            case GameMode.BreakBomb:
                {
                    kills.text = string.Empty + BreakBombModeManager.killedCount;
                    headShots.text = string.Empty + BreakBombModeManager.headshots;
                    time.text = string.Empty + (int)(Time.time - BreakBombModeManager.playTime);
                    reward.text = string.Empty + GameManagerR.rewardCoins;

                    levelObj.SetActive(true);
                    PlayerR player = PlayerRManager.player;
                    player.setCoins(player.coins + GameManagerR.rewardCoins);
                    level.text = "L" + BreakBombModeManager.curSelectLevel;
                    if (GameR.gameManager.bWin)
                    {
                        float score = (float)player.shoothited / player.shootCount;
                        Debug.Log(player.shoothited);
                        Debug.Log(player.shootCount);
                        int tempStar = 0;
                        Debug.Log("score:" + score);
                        // With no shots at all the round still counts as 3 stars, so a win without
                        // shooting is not marked down.
                        if (score > 0.7||player.shootCount==0)
                        {
                            tempStar = 3;

                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("star3", 3f);
                            Invoke("ShowCBtn", 4f);
                        }
                        else if (score <= 0.7 && score > 0.5)
                        {
                            tempStar = 2;
                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("ShowCBtn", 3f);
                        }
                        else
                        {
                            tempStar = 1;
                            Invoke("star1", 1f);
                            Invoke("ShowCBtn", 2f);
                        }

                        int star = GameR.modeManager.getStars(GameR.modeManager.curMode,
                            GameR.mapManager.curMapIndex - 1, BreakBombModeManager.curSelectLevel);
                        if (tempStar > star)
                        {
                            GameR.modeManager.setStars(GameR.modeManager.curMode,
                                GameR.mapManager.curMapIndex - 1, BreakBombModeManager.curSelectLevel, tempStar);
                        }
                        BreakBombModeManager.curSelectLevel++;

                    }
                    else
                    {
                        Invoke("ShowCBtn", 1f);
                    }
                    break;
                }
            case GameMode.HostageRescue:
                {
                    kills.text = string.Empty + HostageRescueModeManager.killedCount;
                    headShots.text = string.Empty + HostageRescueModeManager.headshots;
                    time.text = string.Empty + (int)(Time.time - HostageRescueModeManager.playTime);
                    reward.text = string.Empty + GameManagerR.rewardCoins;

                    levelObj.SetActive(true);
                    PlayerR player = PlayerRManager.player;
                    player.setCoins(player.coins + GameManagerR.rewardCoins);
                    level.text = "L" + HostageRescueModeManager.curSelectLevel;
                    if (GameR.gameManager.bWin)
                    {
                        float score = (float)player.shoothited / player.shootCount;
                        Debug.Log(player.shoothited);
                        Debug.Log(player.shootCount);
                        int tempStar = 0;
                        Debug.Log("score:" + score);
                        if (score > 0.7 || player.shootCount == 0)
                        {
                            tempStar = 3;

                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("star3", 3f);
                            Invoke("ShowCBtn", 4f);
                        }
                        else if (score <= 0.7 && score > 0.5)
                        {
                            tempStar = 2;
                            Invoke("star1", 1f);
                            Invoke("star2", 2f);
                            Invoke("ShowCBtn", 3f);
                        }
                        else
                        {
                            tempStar = 1;
                            Invoke("star1", 1f);
                            Invoke("ShowCBtn", 2f);
                        }

                        int star = GameR.modeManager.getStars(GameR.modeManager.curMode,
                            GameR.mapManager.curMapIndex - 1, HostageRescueModeManager.curSelectLevel);
                        if (tempStar > star)
                        {
                            GameR.modeManager.setStars(GameR.modeManager.curMode,
                                GameR.mapManager.curMapIndex - 1, HostageRescueModeManager.curSelectLevel, tempStar);
                        }
                        HostageRescueModeManager.curSelectLevel++;

                    }
                    else
                    {
                        Invoke("ShowCBtn", 1f);
                    }
                   
                    break;
                }
        }
        // Hides the play HUD, then may show the rating prompt; ads follow after 0.2 seconds.
        PlayUI.playUIScript.ShowPlay(false);
        ShowRateDelay();
        Invoke("ShowAdsDelay", 0.2f);


    }

    void EnableBtn()
    {
        btnEnable = true;
    }

    /// <summary>
    /// The rating prompt shows while rateCount is below 3, and each showing increments that count.
    /// </summary>
    void ShowRateDelay()
    {
        if(PlayerRManager.player.rateCount<3)
        {
            PlayRateFps1.playRateScript.ShowPlayRate();
            PlayerRManager.player.AddRateCount();
        }
    }

    /// <summary>
    /// reason 1 shows TIME UP on a loss, and any other value shows YOU FAIL; on a win it is not
    /// read. This runs before ShowQOver, so curSelectLevel still holds the level just played.
    /// </summary>
    public void ShowGameOver(int reason)
    {
        if (GameR.gameManager.bWin)
        {
             result.text = "YOU WIN!";
              result.color = Color.green;

              int unlockedLevel;
              switch (GameR.modeManager.curMode)
              {
                  case GameMode.SniperMode:
                      unlockedLevel = GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex - 1);
                      // The unlock moves up by one only when the highest unlocked level was
                      // played. With 5 unlocked, winning level 5 saves 6, but winning level 3
                      // changes nothing.
                      if (GangsterManagerS.curSelectLevel >= unlockedLevel)
                      {
                          GameR.modeManager.setSniperModeLevel(GameR.mapManager.curMapIndex - 1, unlockedLevel + 1);
                      }
                      levelObj.SetActive(true);
                      level.text = "L" + GangsterManagerS.curSelectLevel;
                      nextLevelBtn.SetActive(true);
              break;
                  case GameMode.BreakBomb:
                      unlockedLevel = GameR.modeManager.getBombBreakModeLevel(GameR.mapManager.curMapIndex - 1);
                      if (BreakBombModeManager.curSelectLevel >= unlockedLevel)
                      {
                          GameR.modeManager.setBombBreakModeLevel(GameR.mapManager.curMapIndex - 1, unlockedLevel + 1);
                      }
                      levelObj.SetActive(true);
                      level.text = "L" + BreakBombModeManager.curSelectLevel;
                      nextLevelBtn.SetActive(true);
                      break;
                  case GameMode.HostageRescue:
                      unlockedLevel = GameR.modeManager.getHostageRescueModeLevel(GameR.mapManager.curMapIndex - 1);
                      if (HostageRescueModeManager.curSelectLevel >= unlockedLevel)
                      {
                          GameR.modeManager.setHostageRescueModeLevel(GameR.mapManager.curMapIndex - 1, unlockedLevel + 1);
                      }
                      levelObj.SetActive(true);
                      level.text = "L" + HostageRescueModeManager.curSelectLevel;
                      nextLevelBtn.SetActive(true);
                      break;
                  case GameMode.CompetitiveMode:
                      levelObj.SetActive(false);
                      nextLevelBtn.SetActive(false);
                      break;
                  case GameMode.ZombieMode:
                      // Zombie progress is one value with no map index. It becomes curSelectLevel
                      // + 1, and levelObj and nextLevelBtn keep their current state.
                      if (ZombieQModeManager.curSelectLevel >= GameR.modeManager.zombieModeLevel)
                      {
                          GameR.modeManager.SetZombieModeLevel(ZombieQModeManager.curSelectLevel + 1);
                      }
                      break;
                  default:
                      levelObj.SetActive(false);
                      nextLevelBtn.SetActive(false);
                      break;
          }
            
        }
        else
        {
            if (reason == 1)
            {
                result.text = "TIME UP";
                result.color = Color.red;
            }
            else
            {
                result.text = "YOU FAIL";
                result.color = Color.gray;
            }
            nextLevelBtn.SetActive(false);
        }


        // Each game over takes one point of damage from the selected armor if any is owned. When
        // damage reaches zero or below, one item is used up. For example, damage 1 with count 2
        // becomes damage 0 with count 1.
        PropR armor = GameR.propManager.getCurSelectedArmor();
        if (armor.getCount() > 0)
        {
            armor.setDamage(armor.getDamage() - 1, false);
            if (armor.getDamage() <= 0)
            {
                armor.setCount(armor.getCount() - 1, false);
            }
            Debug.Log("armor.getDamage():"+armor.getDamage());
        }

        // Gloves wear the same way as the armor above.
        PropR gloves = GameR.propManager.getCurSelectedGloves();
        if (gloves.getCount() > 0)
        {
            gloves.setDamage(gloves.getDamage() - 1, false);
            if (gloves.getDamage() <= 0)
            {
                gloves.setCount(gloves.getCount() - 1, false);
            }
            Debug.Log("gloves.getDamage():" + gloves.getDamage());
        }

        // The one-second delay shows the banner before the stats panel appears.
        Invoke("ShowQOver", 1f);
    }

    /// <summary>
    /// Called by name through Invoke from ShowQOver.
    /// </summary>
    public void ShowAdsDelay()
    {
        Ads.ads.showAllAds();
    }

    void ShowCBtn()
    {
    }

    /// <summary>
    /// While a load is in progress, the slider follows the async progress. At 0.9 the held load has
    /// finished, so the slider is filled and activation is released shortly after. OnGUI can run
    /// several times per frame, so CompleteSlider may be scheduled more than once; each call only
    /// sets the same flag.
    /// </summary>
    void OnGUI()
    {
        if (GameR.gameState == GameState.PROGRESS)
        {
            slider.value = GameR.async.progress;
            if (GameR.async.progress >= 0.9f||GameR.async.isDone)
            {
                Invoke("CompleteSlider", 0.1f);
                slider.value = 1.0f;
            }
        }
    }

    /// <summary>
    /// Lets the held scene activate, which ends the load started in loadScene.
    /// </summary>
    public void CompleteSlider()
    {
        GameR.async.allowSceneActivation = true;
    }

    /// <summary>
    /// Entering PROGRESS blocks button handling and Escape, and turns on the slider polling in
    /// OnGUI.
    /// </summary>
    public void ShowProgressUI()
    {
        GameR.SetGameState(GameState.PROGRESS);
        slider.gameObject.SetActive(true);
    }
}
