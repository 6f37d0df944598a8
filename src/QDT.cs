/*
 * Shows in-game popups and progress bars. It covers an enemy health bar that hides two seconds
 * after its last update, timed banners for rounds, warnings and headshots, and a floating label
 * for coins or health that rises and hides. Hold-to-finish sliders for bomb defusing and hostage
 * rescue send a message to the target Transform when full. Awake publishes the instance as qdt and
 * scales move distances to the screen. Update hides the health bar and wave label once the state
 * leaves gameplay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QDT : MonoBehaviour
{
    public static QDT qdt = null;

    public UISlider enemyBlood, enemyBloodS;
    /// <summary>
    /// This is the time of the last showEnemyBlood call with a nonzero value; Update hides the bars
    /// once more than 2 seconds have passed since then.
    /// </summary>
    private float showBloodSTime;
    private bool bShowBlood = false;

    private float showMsgSTime;
    private bool bShowMsg = false;

    public UILabel wave;
    private bool bShowWave = false;

    private float showWaveSTime;

    private Vector3 moveVec3, moveWave, preMsgPos, preMsgSPos, preWavePos;


    public TweenAlpha headShot;
    public TweenPosition rounds;
    public UILabel roundCount;
    public UISlider breakBombSlider, rescueHostageSlider;

    public TweenAlpha warning;

    public GameObject win, lost;
    public TweenScale resultTSWin, resultTSLost;

    public UILabel coinsLabel;

    /// <summary>
    /// Both are scaled from a 480-pixel-high reference in Awake; on a 960-pixel screen, maxY is 600
    /// and moveSpeed is 200 per second.
    /// </summary>
    private float maxY, moveSpeed;

    public void ShowResult(bool bShow, bool bWin)
    {
    }

    /// <summary>
    /// Restarts the rounds tween from its start and hides the banner 5 seconds later via Invoke; a
    /// repeat call before then leaves the earlier hide pending as well.
    /// </summary>
    public void ShowRounds(string str)
    {
        rounds.gameObject.SetActive(true);
        rounds.ResetToBeginning();
        rounds.Play();
        roundCount.text = str;
        Invoke("HideRounds", 5);
    }

    private void HideRounds()
    {
        rounds.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Awake()
    {
        qdt = this;

        moveVec3.x = moveVec3.z = 0;
        // This is 100 pixels at the 480-pixel reference height, scaled to the real screen height;
        // moveWave.x below is 480 at an 800-pixel reference width.
        moveVec3.y = 100 * Screen.height / 480f;

        moveWave.y = moveWave.z = 0;
        moveWave.x = 480 * Screen.width / 800f;

        maxY = Screen.height / 480f * 300;
        moveSpeed = 100 * Screen.height / 480f;
    }

    public void ShowWarning()
    {
        warning.gameObject.SetActive(true);
        warning.ResetToBeginning();
        warning.Play();

        GameSoundResPlayR.gameSoundResPlayR.PlayWarning();
        // The warning banner hides itself after 4 seconds.
        Invoke("HideWarning", 4);
    }

    public void HideWarning()
    {
        warning.gameObject.SetActive(false);
    }

    public void ShowHeadShot()
    {
        headShot.gameObject.SetActive(true);
        headShot.Play(true);
        // The headshot banner hides after 3 seconds.
        Invoke("HideHeadShot", 3);
    }

    private void HideHeadShot()
    {
        headShot.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        
        // Leaving gameplay hides the health bars and the wave label at once, without waiting for
        // their timers.
        if (GameR.gameState != GameState.GAMEPLAY)
        {
            if (bShowBlood)
            {
                enemyBlood.gameObject.SetActiveRecursively(false);
                enemyBloodS.gameObject.SetActiveRecursively(false);
                bShowBlood = false;
            }
            if (bShowWave)
            {
                wave.gameObject.SetActiveRecursively(false);
                bShowWave = false;
            }

            return;
        }
        if (bShowBlood && (Time.time - showBloodSTime > 2))
        {
            enemyBlood.gameObject.SetActiveRecursively(false);
            enemyBloodS.gameObject.SetActiveRecursively(false);
            bShowBlood = false;
        }
    }

    /// <summary>
    /// Reuses the coins label with +HP text, resets it to the origin and restarts the rise, so only
    /// one rise runs at a time.
    /// </summary>
    public void ShowAddBlood()
    {
        coinsLabel.gameObject.SetActive(true);
        coinsLabel.text = "+HP";
        coinsLabel.transform.localPosition = Vector3.zero;

        StopCoroutine("ShowCoinsMove");
        StartCoroutine("ShowCoinsMove");
    }

    public void ShowCoins(int coins)
    {
        coinsLabel.gameObject.SetActive(true);
        coinsLabel.text = "+" + coins + " Coins";
        coinsLabel.transform.localPosition = Vector3.zero;

        StopCoroutine("ShowCoinsMove");
        StartCoroutine("ShowCoinsMove");
    }

    /// <summary>
    /// Moves the label up by moveSpeed per second until it passes maxY, hiding it on the frame it
    /// reaches maxY. At the 480-pixel reference this is 300 pixels at 100 per second, about 3
    /// seconds.
    /// </summary>
    public IEnumerator ShowCoinsMove()
    {
        while (coinsLabel.transform.localPosition.y <= maxY)
        {
            Vector3 vec = Vector3.zero;
            vec.y = moveSpeed * Time.deltaTime;
            coinsLabel.transform.localPosition += vec;

            if (coinsLabel.transform.localPosition.y >= maxY)
            {
                coinsLabel.gameObject.SetActive(false);
            }

            yield return new WaitForEndOfFrame();
        }
    }
    
    /// <summary>
    /// A value of 0 hides both bars and leaves the timer alone. Otherwise the scoped bar is shown
    /// when the player is in sight view and the normal bar when not, and the 2-second hide timer
    /// restarts.
    /// </summary>
    public void showEnemyBlood(float val)
    {
        if (val == 0)
        {
            enemyBlood.gameObject.SetActiveRecursively(false);
            enemyBloodS.gameObject.SetActiveRecursively(false);
            return;
        }
        if (PlayerRManager.player.playerManager.bSight)
        {
            enemyBloodS.gameObject.SetActiveRecursively(true);

            enemyBloodS.sliderValue = val;

            enemyBlood.gameObject.SetActiveRecursively(false);
        }
        else
        {
            enemyBloodS.gameObject.SetActiveRecursively(false);
            enemyBlood.gameObject.SetActiveRecursively(true);

            enemyBlood.sliderValue = val;
        }
        showBloodSTime = Time.time;
        bShowBlood = true;
    }

    /// <summary>
    /// Toggles the wave label between green and red and calls itself every 0.3 seconds while
    /// bShowWave holds. Once showWaveFinish clears the flag, the next call hides the label.
    /// </summary>
    public void changeColor()
    {
        if (wave.color == Color.green)
            wave.color = Color.red;
        else
            wave.color = Color.green;
        if (bShowWave)
            Invoke("changeColor", 0.3f);
        else
            wave.gameObject.SetActiveRecursively(false);
    }

    public void showWaveFinish()
    {
        bShowWave = false;
    }

    public void showWave(string str)
    {
        
    }

    private Transform curBreakBomb;
    /// <summary>
    /// This is static, so defuse sounds are spaced at least 2 seconds apart across every instance.
    /// </summary>
    private static float defuseTime = 0;
    
    /// <summary>
    /// With true, this stores the bomb and starts the fill; with false, it hides the slider and
    /// stops the fill by name.
    /// </summary>
    public void ShowBreakBomb(bool bShow, Transform tran)
    {
        if (bShow)
        {
            curBreakBomb = tran;
            StartCoroutine("ShowBreakBombSlider");
        }
        else
        {
            breakBombSlider.gameObject.SetActive(false);
            StopCoroutine("ShowBreakBombSlider");
        }
    }

    public IEnumerator ShowBreakBombSlider()
    {
        breakBombSlider.gameObject.SetActive(true);
        breakBombSlider.value = 0;
        // Fills at 0.3 per second, so a full defuse takes about 3.3 seconds; reaching 1 sends
        // Breaked to the bomb once and the loop ends there.
        while (breakBombSlider.value < 1)
        {
            // Leaving gameplay ends the fill, and the slider is left as it is; a later
            // ShowBreakBomb(true) starts again from 0.
            if (GameR.gameState != GameState.GAMEPLAY)
            {
                StopCoroutine("ShowBreakBombSlider");
                break;
            }
            breakBombSlider.value += 0.3f * Time.deltaTime;
            if (breakBombSlider.value >= 1)
            {
                breakBombSlider.gameObject.SetActive(false);
                if (curBreakBomb != null)
                {
                    curBreakBomb.SendMessage("Breaked", SendMessageOptions.DontRequireReceiver);
                }
            }

            // Plays the defuse sound at most once every 2 seconds while the fill runs.
            if (Time.time - defuseTime > 2)
            {
                GamePlayR.gameSoundResPlay.PlayDefuse();
                defuseTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private Transform curRescueHostage;
    
    /// <summary>
    /// With true, this stores the hostage and starts the fill; with false, it hides the slider and
    /// stops the fill.
    /// </summary>
    public void ShowRescueHostage(bool bShow, Transform tran)
    {
        if (bShow)
        {
            curRescueHostage = tran;
            StartCoroutine("ShowRescueHostageSlider");
        }
        else
        {
            rescueHostageSlider.gameObject.SetActive(false);
            StopCoroutine("ShowRescueHostageSlider");
        }
    }

    /// <summary>
    /// Fills the same way as the bomb slider, 0.3 per second for about 3.3 seconds, but plays no
    /// sound. When full, it sends Rescued up the hostage's parent chain, where no receiver is
    /// required.
    /// </summary>
    public IEnumerator ShowRescueHostageSlider()
    {
        rescueHostageSlider.gameObject.SetActive(true);
        rescueHostageSlider.value = 0;
        while (rescueHostageSlider.value < 1)
        {
            if (GameR.gameState != GameState.GAMEPLAY)
            {
                StopCoroutine("ShowRescueHostageSlider");
                break;
            }
            rescueHostageSlider.value += 0.3f * Time.deltaTime;
            if (rescueHostageSlider.value >= 1)
            {
                rescueHostageSlider.gameObject.SetActive(false);
                if (curRescueHostage != null)
                {
                    curRescueHostage.SendMessageUpwards("Rescued", SendMessageOptions.DontRequireReceiver);
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
