/*
 * Plays this weapon's shot, reload and bolt sounds through one AudioSource added in Awake, so each
 * new sound replaces the last. Every method returns early while GameR.bSound is false. ClipSound
 * queues ClipInSound 1.1 seconds later, and only when sound is on.
 */
using UnityEngine;

public class Balrog1SoundController : MonoBehaviour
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
		// The clip-in sound follows the clip-out by 1.1 s, and it stays silent if sound is turned
		// off before then.
		this.Invoke ("ClipInSound", 1.1f);
		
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
