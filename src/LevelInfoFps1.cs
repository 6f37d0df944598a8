/*
 * Shows a level briefing panel with the current mode's targets, then loads the chosen map scene
 * asynchronously behind a progress slider. Play starts the load and enters PROGRESS. OnGUI then
 * mirrors the load progress and, once it reaches 0.9, lets the scene activate shortly after.
 */
using UnityEngine;
using System.Collections;

public class LevelInfoFps1 : MonoBehaviour
{
    public static LevelInfoFps1 levelInfoFps1;
    public GameObject levelInfo;
	public static string LScene="map";
    public UILabel task;
    public UILabel task2;
    public UISlider slider;
    // Use this for initialization
    void Start()
    {
        levelInfoFps1 = this;
        levelInfo.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
    }

    public void ShowLevelInfo(bool bShow)
    {
        if (bShow)
        {
            slider.gameObject.SetActive(false);
            GameR.SetGameState(GameState.LEVELINFO);
            levelInfo.SetActive(true);
            // Only the two listed modes fill the labels; any other mode leaves their previous text
            // in place.
            switch (GameR.modeManager.curMode)
            {
                case GameMode.BreakBomb:
                    task.text = "Defuse Bombs:" + NumericalBreakBombModeManager.getNeedBreakBombCount(BreakBombModeManager.curSelectLevel);
                    task2.text = "Kill Gangsters:" + NumericalBreakBombModeManager.getGangstersCount(BreakBombModeManager.curSelectLevel);
                    break;
                case GameMode.HostageRescue:
                    task.text = "Rescue Hostages:" + NumericalHostageRescueModeManager.getNeedRescueHostageCount(HostageRescueModeManager.curSelectLevel);
                    task2.text = "Kill Gangsters:" + NumericalHostageRescueModeManager.getGangstersCount(HostageRescueModeManager.curSelectLevel);
                    break;
            }
        }
        else
        {
            levelInfo.SetActive(false);
        }
    }
    IEnumerator loadScene()
    {
          // The scene name is "map" plus the current map index, e.g. index 3 loads "map3".
          LScene="map"+GameR.mapManager.curMapIndex;
            Debug.Log(LScene);
			  GameR.async = Application.LoadLevelAsync (LScene);
			  // With activation disallowed, the load holds at progress 0.9 until CompleteSlider
			  // allows it.
			  GameR.async.allowSceneActivation=false;
			  yield return GameR.async;
			  
    }
    public void OnClick()
    {
        // Clicks are ignored while loading, so the load cannot be started twice.
        if (GameR.gameState == GameState.PROGRESS)
        {
            return;
        }
        string name = UIButton.current.gameObject.name;
        Debug.Log(name);
        switch (name)
        {
            case "PlayBtn":
                GameR.SetSensitivityValue(GameR.sensitivityValue);
                GameR.SetSmoothSpeed(GameR.smoothSpeed);
                // StartCoroutine runs loadScene up to its first yield right away, so GameR.async
                // is already set when ShowProgressUI enters PROGRESS and OnGUI starts reading it.
                StartCoroutine(loadScene()); 
                ShowProgressUI();
                break;
            case "CloseBtn":
                ShowLevelInfo(false);
                LevelS.levelScript.ShowLevelS(true);
                break;
        }
        GameSoundResR.gameSoundRes.ButtonClick();
    }
  
    void OnGUI()
    {
        if (GameR.gameState == GameState.PROGRESS)
        {
			slider.value=GameR.async.progress;
			// Once the load reaches 0.9, the slider is pinned at 1 and activation is scheduled 0.1
			// s later; OnGUI keeps scheduling it while the state stays PROGRESS.
			if(GameR.async.progress>=0.9f||GameR.async.isDone){
				Invoke("CompleteSlider",0.1f);
				slider.value=1;
			}
        }
    }

    public void CompleteSlider(){
		GameR.async.allowSceneActivation=true;
	}
    public void ShowProgressUI()
    {
        GameR.SetGameState(GameState.PROGRESS);
        slider.gameObject.SetActive(true);
    }
}
