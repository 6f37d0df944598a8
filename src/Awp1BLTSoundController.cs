/*
 * Plays a bolt-action rifle's sounds on two AudioSources that Awake adds. Shots play on gunAudio2,
 * and reload and bolt sounds play on gunAudio, so a bolt sound never cuts off the shot. Both
 * firing and reloading end in the same timed bolt-back then bolt-forward pair, chained with
 * Invoke. Every step checks GameR.bSound first, and a step that returns early queues no later
 * step.
 */
using UnityEngine;

public class Awp1BLTSoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpullback;
	public AudioClip boltpullforward;

	void Awake ()
	{
		gunAudio = gameObject.AddComponent ("AudioSource") as AudioSource;   
		gunAudio.loop = false;
		gunAudio.playOnAwake = false; 
		gunAudio.clip = Shoot;
		gunAudio.volume = 1f;


		// Second source kept for the shot, so the bolt sounds queued on gunAudio can overlap its
		// tail.
		gunAudio2 = gameObject.AddComponent ("AudioSource") as AudioSource;   
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false; 
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1f;

		
		gunAudio2.clip = Shoot;
		

	}

	void Update ()
	{
	}

	public void ShootSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio2.clip = Shoot;
		gunAudio2.Play ();
		// After a shot the bolt goes back at 0.6 s and forward at 1.1 s, through
		// JujiBoltpull2Sound's 0.5 s delay.
		this.Invoke ("JujiBoltpullSound", 0.6f);
	}

	public void ClipSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = clipout;
		gunAudio.Play ();
		// Trace: clip-out at 0 s, clip-in at 1.0 s, bolt back at 1.5 s, bolt forward at 2.0 s.
		this.Invoke ("ClipInSound", 1f);

	}

	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = clipin;
		gunAudio.Play ();
		this.Invoke ("JujiBoltpullSound", 0.5f);
	}


	public void JujiBoltpullSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = boltpullback;
		gunAudio.Play ();
		this.Invoke ("JujiBoltpull2Sound", 0.5f);
	}

	public void JujiBoltpull2Sound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = boltpullforward;
		gunAudio.Play ();
	}


	public void BoltpullSound ()
	{

	}
}
