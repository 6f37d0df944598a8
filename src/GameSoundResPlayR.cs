/*
 * Holds the play scene's clips and plays the HUD ones through a single AudioSource that it adds to
 * itself in Awake. Awake publishes the instance statically, so it must run before any Play call
 * through that reference. Each Play swaps in its clip and restarts the source, cutting off the
 * previous sound, and nothing plays while GameR.bSound is off.
 */
using UnityEngine;

/// <summary>
/// The play scene's sounds, on "Games": the gangsters' gun and death clips that their sound
/// controllers read, and the HUD's sounds.
/// </summary>
public class GameSoundResPlayR : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; it refers to the last instance to wake.
	/// </summary>
	public static GameSoundResPlayR gameSoundResPlayR;

	public AudioClip[] m4shoot;
	public AudioClip m4clipin;
	public AudioClip m4clipout;
	public AudioClip[] ak47Shoot;
	public AudioClip ak47Clipin;
	public AudioClip ak37Clipout;
	public AudioClip[] die;

	public AudioClip buttonClick;
	public AudioClip switchShot;
	public AudioClip warning;
	public AudioClip hit;
	public AudioClip nice;
	public AudioClip moneyTake;
	public AudioClip gDie;
	public AudioClip win;
	public AudioClip lost;
	public AudioClip defuse;

	/// <summary>
	/// One source for all HUD sounds, created in Awake with playOnAwake off so it stays silent
	/// until Play.
	/// </summary>
	private AudioSource gameAudio;

	void Awake ()
	{
		gameSoundResPlayR = this;
		gameAudio = gameObject.AddComponent ("AudioSource") as AudioSource;
		gameAudio.playOnAwake = false;
	}

	private void Play (AudioClip clip)
	{
		if (GameR.bSound) {
			// Setting the clip stops whatever was playing before, so only one HUD sound is heard
			// at a time.
			gameAudio.clip = clip;
			gameAudio.Play ();
		}
	}

	public void ButtonClick ()
	{
		Play (buttonClick);
	}

	public void SwitchShotSound ()
	{
		Play (switchShot);
	}

	public void PlayWarning ()
	{
		Play (warning);
	}

	public void PlayHit ()
	{
		Play (hit);
	}

	public void PlayNiceSound ()
	{
		Play (nice);
	}

	public void PlayMoneyTake ()
	{
		Play (moneyTake);
	}

	public void PlayGDie ()
	{
		Play (gDie);
	}

	public void PlayWin ()
	{
		Play (win);
	}

	public void PlayLost ()
	{
		Play (lost);
	}

	public void PlayDefuse ()
	{
		Play (defuse);
	}
}
