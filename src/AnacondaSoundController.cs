/*
 * Gives this weapon its shot, magazine and bolt sounds from one AudioSource added in Awake,
 * swapping the clip before every Play. Each public method returns early while GameR.bSound is
 * false.
 */
using UnityEngine;

public class AnacondaSoundController : MonoBehaviour {

    // audio
    public AudioClip Shoot;//定义音乐文件片段

    private AudioSource audio;//组件的引用

    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;

    
    // Use this for initialization
    void Awake()
    {
        // All clips share this source, so any call stops the clip that was playing.
        audio = (AudioSource)gameObject.AddComponent("AudioSource");
        audio.loop = false;
        audio.playOnAwake = false;
        audio.clip = Shoot;
        audio.volume = 1;//声音大小
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShootSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        audio.clip = Shoot;
        audio.Play();
    }

    public void ClipSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        audio.clip = clipout;
        audio.Play();
        // Schedules ClipInSound by name 0.9 seconds after clip-out; that call rechecks the sound
        // flag when it fires.
        Invoke("ClipInSound", 0.9f);
    }

    public void ClipInSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        audio.clip = clipin;
        audio.Play();
    }

    public void BoltpullSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        audio.clip = boltpull;
        audio.Play();
    }
}
