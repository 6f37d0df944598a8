/*
 * Plays the rifle's shot, magazine and bolt sounds through one AudioSource that Awake adds to this
 * GameObject, loading the matching clip just before each Play. Every public method returns without
 * sound while GameR.bSound is false.
 */
using UnityEngine;

public class AK47SoundController1 : MonoBehaviour {

    // audio
    public AudioClip Shoot;//定义音乐文件片段

    private AudioSource ak47Audio;//组件的引用

    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
   
   
	// Use this for initialization
	void Awake () {
        // This one source serves all four clips, so starting any sound cuts off whichever clip is
        // still playing.
        ak47Audio = (AudioSource)gameObject.AddComponent("AudioSource");
        ak47Audio.loop = false;
        ak47Audio.playOnAwake = false;
        ak47Audio.clip = Shoot;
        ak47Audio.volume = 1;//声音大小
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShootSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        ak47Audio.clip = Shoot;
        ak47Audio.Play();
    }

    public void ClipSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        ak47Audio.clip = clipout;
        ak47Audio.Play();

        // Invoke calls ClipInSound by name 1.6 seconds after the clip-out sound, and that call
        // checks the sound setting again when it fires.
        Invoke("ClipInSound", 1.6f);
    }

    public void ClipInSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        ak47Audio.clip = clipin;
        ak47Audio.Play();
    }

    public void BoltpullSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        ak47Audio.clip = boltpull;
        ak47Audio.Play();
    }
  

}
