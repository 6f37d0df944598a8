using UnityEngine;

public class GameSoundManager : MonoBehaviour {
	
	private AudioSource gameAudio;

	// Use this for initialization
	void Start () {
        gameAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        gameAudio.loop = true;
        gameAudio.playOnAwake = false;
        gameAudio.volume = 1;
        gameAudio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	// Update is called once per frame
	void Update () {
        // NATURE always stops playback; any other state leaves it to the sound setting.
        if (GameR.gameState != GameState.NATURE)
        {
            if (GameR.bSound)
            {

            }
            else
            {
                // Checking isPlaying first avoids calling Stop every frame.
                if (gameAudio.isPlaying)
                    gameAudio.Stop();
            }
        }
        else
        {
            if (gameAudio.isPlaying)
                gameAudio.Stop();
        }
	}
}
