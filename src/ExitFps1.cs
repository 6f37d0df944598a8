/*
 * Drives an exit dialog: ShowExit remembers the current game state, switches to EXIT and shows the
 * panel, and OnClick then quits, opens the rating call, or hides the panel and restores the
 * remembered state.
 */
using UnityEngine;

public class ExitFps1 : MonoBehaviour
{

    public static ExitFps1 exitScript;
    public GameObject exitFps1;
	private GameState preState;

    // Use this for initialization
    void Start()
    {
        exitScript = this;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void OnClick()
    {
        // Buttons are told apart by their GameObject name, and an unmatched name still plays the
        // click sound.
        string name = UIButton.current.gameObject.name;
		Debug.Log(name);
        switch (name)
        {
            case "Exit":
                Application.Quit();
                break;
            case "Rate":
                U3dCallAndroid.rateGame ();
                break;
            case "Close":
                exitFps1.SetActive(false);
                GameR.SetGameState(preState);
                break;
        }
        GameSoundResR.gameSoundRes.ButtonClick();
    }

    public void ShowExit()
    {
		preState = GameR.gameState;
		GameR.gameState = GameState.EXIT;
        exitFps1.SetActive(true);
    }

}
