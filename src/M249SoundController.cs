using UnityEngine;

/// <summary>
/// Plays a machine gun's sounds on one AudioSource and tracks barrel spin with static flags that
/// every instance of this class shares. ShootSound marks the barrel as spinning. SpinUpDown then
/// plays the spin-down clip once and queues SpinDownOver 1.669 seconds later to reset the flags.
/// The usual GameR.bSound check decides whether sounds play, but in ShootSound it also guards the
/// flag updates.
/// </summary>
public class M249SoundController : MonoBehaviour
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	public AudioClip spinup;
	public AudioClip spindown;




	/// <summary>
	/// Static, so every instance reads and writes the same spin state, which survives while this
	/// class stays loaded.
	/// </summary>
	public static bool hasSpinUp=false;
	public static bool bSpinDown=false;
	public static bool hasSpinDown = false;
	public static bool bSpinUp = true;
	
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
	
	public void SpinUpDown ()
	{
		// hasSpinDown stops a second spin-down until ShootSound clears it. The flags and the reset
		// timer are set before the sound check, so they change even with sound off.
		if (!hasSpinDown) {

			this.Invoke ("SpinDownOver", 1.669f);
			hasSpinDown = true;
			bSpinUp=true;

			if (!GameR.bSound)
				return;
			// Spin-down plays only when the source's current clip has one of these two names, so
			// it plays only if that earlier clip was a spinning sound.
			if (("m134-2").Equals (audio.clip.name) ||("m134_spinup_0").Equals (audio.clip.name)) {

				audio.clip = spindown;
				audio.Play ();
			
			}
		}
	}

	
	private void SpinDownOver ()
	{
		bSpinDown = false;
		bSpinUp = true;
		hasSpinUp = false;
	}


	/// <summary>
	/// Clears both spin-up flags. Of the two timers, SpinUpOver and SpinDownOver, only SpinDownOver
	/// is queued here.
	/// </summary>
	private void SpinUpOver ()
	{
		bSpinUp = false;
		hasSpinUp = false;
	}
	
	public void ShootSound ()
	{
		// This return also skips the flag updates below, so with sound off the shot does not
		// re-arm the spin-down.
		if (!GameR.bSound)
			return;
		bSpinDown=true;
		hasSpinDown=false;
		audio.clip = Shoot;
		audio.Play ();
	}
	
	public void ClipSound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = clipout;
		audio.Play ();
		this.Invoke ("ClipInSound", 1.6f);
		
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
