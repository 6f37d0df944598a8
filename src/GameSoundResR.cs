/*
 * Plays the menu's sound effects through one AudioSource added in Awake. Callers reach it through
 * the static gameSoundRes, and each public method hands one clip to Play, which is silent while
 * GameR.bSound is false.
 */
using UnityEngine;

/// <summary>
/// The menu scene's sounds, on "Games".
/// </summary>
public class GameSoundResR : MonoBehaviour
{
	public static GameSoundResR gameSoundRes;

	public AudioClip buttonClick;
	public AudioClip playButtonClick;
	public AudioClip back;
	public AudioClip equip;
	public AudioClip buyBullet;

	private AudioSource gameAudio;

	void Awake ()
	{
		gameSoundRes = this;
		gameAudio = gameObject.AddComponent ("AudioSource") as AudioSource;
		gameAudio.playOnAwake = false;
	}

	private void Play (AudioClip clip)
	{
		if (GameR.bSound) {
			// A new effect cuts off the one before, since they share one AudioSource.
			gameAudio.clip = clip;
			gameAudio.Play ();
		}
	}

	public void ButtonClick ()
	{
		Play (buttonClick);
	}

	public void PlayButtonClick ()
	{
		Play (playButtonClick);
	}

	public void PlayBack ()
	{
		Play (back);
	}

	public void PlayEquip ()
	{
		Play (equip);
	}

	public void PlayBuyBullet ()
	{
		Play (buyBullet);
	}
}
