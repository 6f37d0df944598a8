using UnityEngine;

/// <summary>
/// Plays a shotgun's sounds on one AudioSource added in Awake, so each clip replaces the previous
/// one. A reload plays the clip-out, then two clip-in sounds chained by Invoke. Every step returns
/// early while GameR.bSound is false, which also ends the chain.
/// </summary>
public class QbarrelSoundController : MonoBehaviour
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
		// Trace: clip-out at 0 s, first clip-in at 0.8 s, second clip-in at 2.3 s.
		this.Invoke ("ClipInSound", 0.8f);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();
		this.Invoke ("ClipInSound2", 1.5f);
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
