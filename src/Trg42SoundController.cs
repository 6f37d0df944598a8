using UnityEngine;

/// <summary>
/// Plays a bolt-action rifle's sounds on two AudioSources added in Awake. gunAudio2 keeps the shot
/// clip set in Awake, and gunAudio plays the reload and bolt sounds. Both a shot and a reload end
/// in JujiBoltpullSound, queued by Invoke. Every method returns early while GameR.bSound is false,
/// so a skipped step queues nothing after it.
/// </summary>
public class Trg42SoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake ()
	{
		gunAudio = gameObject.AddComponent ("AudioSource") as AudioSource;   
		gunAudio.loop = false;
		gunAudio.playOnAwake = false; 
		gunAudio.clip = Shoot;
		gunAudio.volume = 1f;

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
		// gunAudio2's clip is set only in Awake and never changed, so it still holds Shoot here.
		gunAudio2.Play ();
		// The bolt sound goes on the other source 0.6 s after the shot, so the shot is not cut
		// off.
		this.Invoke ("JujiBoltpullSound", 0.6f);
	}
	
	public void ClipSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = clipout;
		gunAudio.Play ();
		// Trace: clip-out at 0 s, clip-in at 1.4 s, bolt pull at 2.2 s.
		this.Invoke ("ClipInSound", 1.4f);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = clipin;
		gunAudio.Play ();
		this.Invoke ("JujiBoltpullSound", 0.8f);
	}
	
	public void JujiBoltpullSound ()
	{
		if (!GameR.bSound)
			return;
		gunAudio.clip = boltpull;
		gunAudio.Play ();
	}
	
	public void BoltpullSound ()
	{
		
	}
}
