/*
 * Plays a soldier's death, shooting and reload sounds through one AudioSource that Start adds at
 * run time, so each new sound replaces whatever clip was playing. Every public method returns at
 * once while GameR.bSound is false. The reload methods chain themselves with Invoke by method
 * name, so renaming one of them stops the chain with no compile error.
 */
using UnityEngine;

public class GangsterSoundControllerS : MonoBehaviour {

    private AudioSource audio;	
    private int index;
    private float steptime;
	private int st=1;
	private int ak47Index=-1;
	private int m4Index=-1;

	// Use this for initialization
	void Start () {
		audio = this.gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.volume = 1;
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    public void PlayerdDie() {
		if(!GameR.bSound) {
			return;
		}
		int index=UnityEngine.Random.Range (0,GamePlayR.gameSoundResPlay.die.Length);
		audio.clip=GamePlayR.gameSoundResPlay.die[index];
		audio.Play();
	}

	
	public void AK47ShootSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    	// Restarts only when nothing is playing or the current clip is more than 0.11 s in, which
    	// limits rapid fire to about nine restarts a second instead of one per call.
    	if(!audio.isPlaying||audio.time>0.11f) {
    		// The clip is picked at random on the first shot and then reused for every later shot,
    		// so one instance keeps one gun voice.
    		if(ak47Index==-1) {
				ak47Index=UnityEngine.Random.Range(0,GamePlayR.gameSoundResPlay.ak47Shoot.Length);
			}	
			audio.clip=GamePlayR.gameSoundResPlay.ak47Shoot[ak47Index];
			audio.Play();
    	}
    }
	
	public void AK47ClipSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    	audio.clip=GamePlayR.gameSoundResPlay.ak37Clipout;
		audio.Play();
		Invoke("AK47ClipInSound",1.7f);
    }
    
    public void AK47ClipInSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    	audio.clip=GamePlayR.gameSoundResPlay.ak47Clipin;
		audio.Play();
    }

     public void AK47BoltpullSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    }

    public void GunShootSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    	if(!audio.isPlaying||audio.time>0.11f) {
    		if(m4Index==-1) {
				m4Index=UnityEngine.Random.Range(0,GamePlayR.gameSoundResPlay.m4shoot.Length);
			}	
			audio.clip=GamePlayR.gameSoundResPlay.m4shoot[m4Index];
			audio.Play();
    	}
    }

     public void GunClipSound() {
    	if(!GameR.bSound) {
    		return;
    	}
		// Reload sequence: clip out after 0.3 s, clip in 0.2 s later, then GunBoltpullSound 0.8 s
		// after that.
		Invoke("GunClipOutSound",0.3f);
    }

     public void GunClipOutSound() {
    	if(!GameR.bSound) {
    		return;
    	}
		audio.clip=GamePlayR.gameSoundResPlay.m4clipout;
		audio.Play();
		Invoke("GunClipInSound",0.2f);
    }


     public void GunClipInSound() {
    	if(!GameR.bSound) {
    		return;
    	}
		audio.clip=GamePlayR.gameSoundResPlay.m4clipin;
		audio.Play();
		Invoke("GunBoltpullSound",0.8f);
    }
    
    public void GunBoltpullSound() {
    	if(!GameR.bSound) {
    		return;
    	}
    }

 
}
