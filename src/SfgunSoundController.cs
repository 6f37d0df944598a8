using UnityEngine;

/// <summary>
/// Plays this gun's shot, reload and bolt sounds on one AudioSource added in Awake, so a new sound
/// replaces the current one. Each method returns while GameR.bSound is false. ClipSound queues the
/// clip-in sound 1.5 seconds after the clip-out, but only when sound is on.
/// </summary>
public class SfgunSoundController : MonoBehaviour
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
		// Shooting within the next 1.5 s does not cancel this Invoke, so the clip-in still plays
		// and cuts off the shot.
		this.Invoke ("ClipInSound", 1.5f);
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
