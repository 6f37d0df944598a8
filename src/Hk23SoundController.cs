/*
 * Plays this weapon's sounds on a single AudioSource added in Awake, so each clip replaces the one
 * before. A reload is three timed steps: ClipSound plays the clip-out, then two clip-in sounds
 * follow, each 1.1 seconds after the last. Every step checks GameR.bSound first, so turning sound
 * off stops the chain at the next step.
 */
using UnityEngine;

public class Hk23SoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipin2;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	void Awake ()
	{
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
		// Trace: clip-out at 0 s, first clip-in at 1.1 s, second at 2.2 s.
		this.Invoke ("ClipInSound", 1.1f);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();
		this.Invoke ("ClipInSound2", 1.1f);
	}

	public void ClipInSound2 ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin2;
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
