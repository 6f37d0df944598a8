using UnityEngine;

/// <summary>
/// Plays a belt-fed gun's sounds through one shared AudioSource added in Awake. A reload runs four
/// timed steps chained through Invoke: the clip-out, then three clip-in sounds. Each step plays
/// only while GameR.bSound is true, and a step skipped by that check also queues none of the steps
/// after it.
/// </summary>
public class Mg3SoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipin2;
	public AudioClip clipin3;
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
		// Trace: clip-out at 0 s, clipin at 1 s, clipin2 at 2.2 s, clipin3 at 3.7 s.
		this.Invoke ("ClipInSound", 1);
		
	}
	
	public void ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin;
		audio.Play ();
		this.Invoke ("ClipInSound2", 1.2f);
	}
	public void ClipInSound2 ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin2;
		audio.Play ();
		// This is the longest gap in the chain. A shot played during it is cut off when clipin3
		// takes over the source.
		this.Invoke ("ClipInSound3", 1.5f);
	}
	public void ClipInSound3 ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipin3;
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
