/*
 * Runs the pause panel. ShowQPause opens it, shows ads, freezes time, enters PAUSE and loads the
 * sensitivity and smoothing values into two sliders. Slider edits write back to GameR as they
 * happen. Resume unfreezes time and saves them, while Exit starts the same held async load of
 * LScene that the result screen uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseUI : MonoBehaviour
{
    public static string LScene = "UI2";
    public GameObject qPause;

    GameState preState;

    public UISlider sensitivity;
    public UISlider smoothSpeedSlider;
    

    public UILabel sensitivityValue;
    public UILabel smoothSpeedLabel;
    public TweenScale ts;

    public static PauseUI pauseUIScript;
    public UISlider slider;
    void Start()
    {
        pauseUIScript = this;
        qPause.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowAdsDeleay()
    {
        Ads.ads.showAllAds();
        Time.timeScale = 0;
        // The state before pausing is stored in preState.
        preState = GameR.gameState;
        GameR.SetGameState(GameState.PAUSE);
    }
	public void ShowQPause()
	{
        ts.ResetToBeginning();
        ts.PlayForward();
        ShowAdsDeleay();
        // The slider position is value*0.5-0.1, the inverse of SensitivityChange. For example, a
        // sensitivity of 1.0 sits at 0.4.
        sensitivity.value = GameR.sensitivityValue*0.5f-0.1f;
        sensitivityValue.text = string.Empty+GameR.sensitivityValue;

        smoothSpeedSlider.value = GameR.smoothSpeed*0.5f - 0.1f;
        smoothSpeedLabel.text = string.Empty+GameR.smoothSpeed;
		qPause.SetActiveRecursively(true);
        slider.gameObject.SetActive(false);
	}

    public void SensitivityChange()
    {
        // Maps a slider value of 0 to 1 onto 0.2 to 2.2; for example, 0.4 gives (0.4+0.1)*2 = 1.0.
        GameR.sensitivityValue = (sensitivity.value+0.1f) * 2;
        sensitivityValue.text = string.Empty+GameR.sensitivityValue.ToString("0.00");

    }

    public void SmoothSpeedChange()
    {
        GameR.smoothSpeed = (smoothSpeedSlider.value+0.1f) * 2;
        smoothSpeedLabel.text = string.Empty+GameR.smoothSpeed.ToString("0.00");
    }

	public void PauseBtnResponse()
	{
        // Presses are ignored once Exit has started a scene load.
        if (GameR.gameState == GameState.PROGRESS)
        {
            return;
        }
		switch(BtnClick.btnname)
		{
		case "Resume":
		{
            Time.timeScale = 1;
			qPause.SetActiveRecursively(false);
            // Saves the values that the sliders changed.
            GameR.SetSensitivityValue(GameR.sensitivityValue);
            GameR.SetSmoothSpeed(GameR.smoothSpeed);
            
				PlayUI.playUIScript.ShowPlay(true);
				PlayUI.playUIScript.StartShowTime();
			
			break;
		}
		case "Exit":
		{

                StartCoroutine(loadScene());
                ShowProgressUI();
                // Time has to run again because CompleteSlider is reached through Invoke, which
                // uses scaled time and would not fire at timeScale 0.
                Time.timeScale = 1;
                GameR.gameManager.AddYDCount();
			break;
		}
            case "Rate":
                {
                    U3dCallAndroid.showRateGame();
                    break;
                }
		}
	}

    IEnumerator loadScene()
    {
        GameR.async = Application.LoadLevelAsync(LScene);
        GameR.async.allowSceneActivation = false;
        yield return GameR.async;
    }

    void OnGUI()
    {
        if (GameR.gameState == GameState.PROGRESS)
        {
            slider.value = GameR.async.progress;
            if (GameR.async.progress >= 0.9f || GameR.async.isDone)
            {
                Invoke("CompleteSlider", 0.1f);
                slider.value = 1.0f;
            }
        }
    }

    public void CompleteSlider()
    {
        GameR.async.allowSceneActivation = true;
    }

    public void ShowProgressUI()
    {
        GameR.SetGameState(GameState.PROGRESS);
        slider.gameObject.SetActive(true);
    }
}
