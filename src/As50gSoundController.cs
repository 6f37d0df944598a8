/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject. Each
 * method puts its clip on that source and plays it, so a new sound cuts off the one still playing.
 * All methods do nothing while GameR.bSound is false, and ClipSound queues ClipInSound 1.9 seconds
 * after the clip-out sound.
 */
using UnityEngine;

public class As50gSoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake ()
	{
		// Every sound in this class shares this one source, so starting a sound stops whatever it
		// was playing.
		audio = gameObject.AddComponent ("AudioSource") as AudioSource;   
		audio.loop = false;
		audio.playOnAwake = false; 
		audio.clip = Shoot;
		audio.volume = 1f;
	}

	void Update ()
	{
	}

	public void ShootSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = Shoot;
		audio.Play ();
	}

	public void ClipSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipout;
		audio.Play ();
		// The check above runs before this Invoke, so with sound off the clip-in step is never
		// queued.
		this.Invoke ("ClipInSound", 1.9f);

	}

	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();

	}

	public void BoltpullSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = boltpull;
		audio.Play ();
	}


}
