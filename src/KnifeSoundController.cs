/*
 * Plays a melee weapon's sounds on one AudioSource added in Awake. A hit picks a random clip from
 * the shoot array each time, and a miss uses shootEmpty. Every method returns silently while
 * GameR.bSound is false.
 */
using UnityEngine;

public class KnifeSoundController : MonoBehaviour
{
	private AudioSource audio;
	public AudioClip[] shoot;
	public AudioClip shootEmpty;
	public AudioClip boltpull;
	
	void Awake ()
	{
		audio = gameObject.AddComponent ("AudioSource") as AudioSource;   
		audio.loop = false;
		audio.playOnAwake = false; 
		audio.clip = shootEmpty;
		audio.volume = 1f;
	}
	
	public void ShootSound ()
	{
		if (!GameR.bSound)
			return;
		// The upper bound is left out, so a 4-clip array gives indexes 0 to 3. The array must not
		// be empty.
		audio.clip = shoot[Random.Range(0,shoot.Length)];
		audio.Play ();
	}

	public void ShootEmptySound ()
	{
		if (!GameR.bSound)
			return;
		audio.clip = shootEmpty;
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
