/*
 * Adds a non-looping AudioSource at Start that does not play on awake. Each frame, outside
 * PAUSE_TIP any playing clip is stopped whatever bSound is, and during PAUSE_TIP it is stopped
 * only when sound is off.
 */
using UnityEngine;

public class GameSoundManagerPlay : MonoBehaviour {
	private AudioSource gameAudio;
	private int sRandow = -1;
	
	void Start () {
		gameAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gameAudio.loop = false;
		gameAudio.playOnAwake = false;
		gameAudio.volume = 1;
		gameAudio.minDistance = 0f;
		gameAudio.maxDistance = 0f;
		gameAudio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	void Update () {
	   if(GameR.gameState != GameState.PAUSE_TIP){  
				if(!GameR.bSound){
					if(gameAudio.isPlaying){
						gameAudio.Stop();
					}
				}else{
					if(gameAudio.isPlaying){
						gameAudio.Stop();
					}
				}
                 
			}else{
				if(!GameR.bSound && gameAudio.isPlaying){ 
					   gameAudio.Stop();
			   }
            }
    }	
}
