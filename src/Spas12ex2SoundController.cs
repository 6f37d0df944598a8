using UnityEngine;

/// <summary>
/// Plays a pump shotgun's sounds on one AudioSource added in Awake. Each shot queues a bolt pull
/// 0.5 seconds later, a reload chains clip-out to clip-in, and InsertshellSound plays the clip-in
/// clip once per shell. It has the InsertshellSound and BoltpullSound methods that SniperAnim sends
/// up the hierarchy during an M3 reload. All methods check GameR.bSound first.
/// </summary>
public class Spas12ex2SoundController : MonoBehaviour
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
		// The pump sound replaces the shot on the shared source after half a second.
		this.Invoke ("BoltpullSound", 0.5f);	
	}
	
	public void ClipSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipout;
		audio.Play ();
		this.Invoke ("ClipInSound", 1.5f);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();
		
	}
	
	public void InsertshellSound ()
	{
		if (!GameR.bSound)
			return;
		// Inserting a shell reuses the clip-in clip; no separate shell clip exists.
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
