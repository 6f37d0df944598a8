/*
 * Plays an enemy's M4A1 and AK-47 shot and reload sounds on one AudioSource with linear rolloff.
 * Start reads the clips from the shared GameSoundResPlayR cached in GamePlayR, so GamePlayR's
 * Awake must already have run. Each instance chooses one random shot clip per weapon in Start and
 * keeps it for its whole life, so different enemies can sound different. Reload steps are chained
 * with Invoke and skipped while GameR.bSound is false.
 */
using UnityEngine;

public class GangsterSoundControllerNew : MonoBehaviour
{
	private AudioSource gAudio;
	private AudioClip[] m4a1ShootClip;
	private AudioClip m4a1ClipinClip;
	private AudioClip m4a1ClipoutClip;
	private int shootIndex;
	private AudioClip[] ak47ShootClip;
	private int ak47ShootClipIndex;
	private AudioClip ak47ClipinClip;
	private AudioClip ak47ClipoutClip;

	
	/// <summary>
	/// dieVolume, st, index and steptime are not read by any method here.
	/// </summary>
	private float dieVolume = 1f;
	private int st = 1;
	private int index;
	private float steptime;
	void Start ()
	{
		GameSoundResPlayR gameSoundResPlay = GamePlayR.gameSoundResPlay;

		gAudio = gameObject.AddComponent ("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false; 
		gAudio.volume = 1f;
		// Linear rolloff lowers the volume in a straight line with distance, reaching silence at
		// the source's max distance.
		gAudio.rolloffMode = AudioRolloffMode.Linear;

		m4a1ShootClip = gameSoundResPlay.m4shoot;
		m4a1ClipinClip = gameSoundResPlay.m4clipin;
		m4a1ClipoutClip = gameSoundResPlay.m4clipout;
		
		// The integer Random.Range leaves out the upper bound: with 3 clips the index is 0, 1 or
		// 2. Both shot arrays need at least one clip for the shot methods to index them.
		shootIndex = Random.Range (0, m4a1ShootClip.Length);

		ak47ShootClipIndex = Random.Range (0, gameSoundResPlay.ak47Shoot.Length);

		ak47ClipinClip = gameSoundResPlay.ak47Clipin ;
		
		ak47ClipoutClip = gameSoundResPlay.ak37Clipout;

		ak47ShootClip = gameSoundResPlay.ak47Shoot;
	}
		
	void Update ()
	{		
		
	}

	public void M4a1ShootSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = m4a1ShootClip [shootIndex];
		gAudio.Play ();
	}

	public void M4a1ClipSound ()
	{
		// This step has no sound check; the check happens in M4a1ClipOutSound when the delay ends.
		// Clip-out plays at 0.5 s and clip-in at 1.8 s.
		this.Invoke ("M4a1ClipOutSound", 0.5f);

	}

	public void M4a1ClipOutSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = m4a1ClipoutClip;
		gAudio.Play ();
		this.Invoke ("M4a1ClipInSound", 1.3f);
	}

	public void M4a1ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = m4a1ClipinClip;
		gAudio.Play ();
	}

	public void AK47ShootSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = ak47ShootClip [ak47ShootClipIndex];
		gAudio.Play ();
	}

	public void AK47ClipSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = ak47ClipoutClip;
		gAudio.Play ();
		// The AK-47 has no starting delay: clip-out at 0 s, clip-in at 1.6 s.
		this.Invoke ("AK47ClipInSound", 1.6f);

	}
	
	public void AK47ClipInSound ()
	{
		if (!GameR.bSound)
			return;
		gAudio.clip = ak47ClipinClip;
		gAudio.Play ();
	}
}
