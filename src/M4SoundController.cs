using UnityEngine;

/// <summary>
/// Plays a rifle's sounds on one AudioSource added in Awake. A reload chains three steps through
/// Invoke: clip-out, clip-in 0.25 s later, then a bolt pull 0.6 s after that. Each step first
/// checks GameR.bSound.
/// </summary>
public class M4SoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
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
		// Trace: clip-out at 0 s, clip-in at 0.25 s, bolt pull at 0.85 s.
		this.Invoke ("ClipInSound", 0.25f);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();
		this.Invoke ("BoltpullSound", 0.6f);
		
	}
	
	public void BoltpullSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = boltpull;
		audio.Play ();
	}
}
