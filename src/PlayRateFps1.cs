/*
 * Rating prompt: ShowPlayRate saves the current game state, switches to RATE and shows the panel.
 * Close restores that state and hides the panel, and Rate opens the rating call.
 */
using UnityEngine;

public class PlayRateFps1 : MonoBehaviour {

    public static PlayRateFps1 playRateScript;
    public GameObject playRateFps1;
	private GameState preState;
	// Use this for initialization
	void Start () {
        playRateScript = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowPlayRate()
    {
		preState = GameR.gameState;
		GameR.gameState = GameState.RATE;
        playRateFps1.SetActive(true);
		
    }
	
	
    public void PlayRateBtnResponse()
    {
        // The pressed button's name comes from BtnClick.btnname, not from UIButton.current.
        switch (BtnClick.btnname)
        {
            case "Close":
                GameR.SetGameState(preState);
                playRateFps1.SetActive(false);
                break;
            case "Rate":
                U3dCallAndroid.rateGame ();
                break;
        }
    }
}
