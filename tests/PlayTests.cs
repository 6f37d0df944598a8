// A sniper round chosen in the level picker and played through the host; and the
// round's rules (GangsterS's damage and kills, the waves, OverUI's unlock and wear).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Stands for a bomb and a hostage: counts what QDT's full bars send.
public class PlayTarget : MonoBehaviour
{
	public int breaked, rescued;

	/// <summary>
	/// QDT reaches these methods by message name, so their names must match what it sends.
	/// </summary>
	void Breaked ()
	{
		breaked++;
	}

	void Rescued ()
	{
		rescued++;
	}
}

public class PlayTests
{
	// Behind the device check, on the main menu; setup changes saved state, then the level is
	// picked in the level picker (Level1 unless other picks are given) and the round starts.
	static void Play (Action setup = null, params string[] picks)
	{
		// "wait 6" gets past loading to the main menu before the setup changes the save.
		Behind.Menu ("wait 6");
		if (setup != null) {
			setup ();
		}
		// The seed is set after the setup and before the pick, so spawns and gangster choices
		// repeat from run to run.
		UnityEngine.Random.seed = 7;
		Behind.Run ("click PlayBtn3");
		Behind.Run (picks.Length > 0 ? picks : new[] { "click Level1" });
		// One second lets the chosen map load and the round start.
		Behind.Run ("wait 1");
	}

	static GameObject[] Living ()
	{
		// Killed gangsters are retagged "GangstersDeath", so only the living are returned.
		return GameObject.FindGameObjectsWithTag ("Gangsters");
	}

	// Turns the view as a user would, a finger dragged on the right half, until the point is at
	// the screen's centre: the finger moves toward it by its angle over the sensitivity.
	static void Aim (Vector3 target)
	{
		// A second pass corrects what the first drag left over.
		for (int i = 0; i < 2; i++) {
			Camera cam = Gun.gun.NormalCamera;
			Vector3 p = cam.WorldToScreenPoint (target);
			// f is the focal length in pixels for a 480-pixel-high screen centred at (400, 240).
			// At fov 60, f = 240 / tan 30° ≈ 415.7, so a point 100 px right is atan(100 / 415.7) ≈
			// 13.5° away. At sensitivity 0.3 that is a 45 px drag.
			double f = 240 / Math.Tan (cam.fieldOfView * Math.PI / 360);
			double dx = Math.Atan ((p.x - 400) / f) * 180 / Math.PI / GameR.sensitivityValue;
			double dy = Math.Atan ((p.y - 240) / f) * 180 / Math.PI / GameR.sensitivityValue;
			// The invariant culture keeps a decimal point in the command whatever the system
			// locale. The drag starts at 600 on the right half, where a drag turns the view.
			Behind.Run (string.Format (CultureInfo.InvariantCulture, "drag 600 240 {0:0.000} {1:0.000} 0.2", 600 + dx, 240 + dy), "wait 1");
		}
	}

	static void ShootHead (GameObject g)
	{
		Aim (g.transform.FindChild ("Head").position);
		// Fire is held for 0.1 s, and the 0.6 s wait lets the shot and the gangster's death play
		// out.
		Behind.Run ("press Fire 0.1", "wait 0.6");
	}

	static void Hit (GameObject g, bool head)
	{
		// ApplyDamage is sent as a message with the head flag, bypassing aiming.
		g.SendMessage ("ApplyDamage", head);
	}

	static WeaponR Weapon (int i)
	{
		return GameR.weaponManager.GetWeapon (i);
	}

	static T Held<T> () where T : Component
	{
		// The held gun is a child of Gun, so its parts are found under it.
		return Gun.gun.GetComponentInChildren<T> ();
	}

	// Reads the save file afresh, as the next start would.
	static void Reread ()
	{
		string path = Application.persistentDataPath;
		Application.persistentDataPath = path + "-";
		// HasKey is called only for the read it makes under the other path; its result is unused.
		PreviewLabs.PlayerPrefs.HasKey ("");
		Application.persistentDataPath = path;
	}

	[Fact]
	public void RoundStartSpawnsTheLevelsGangstersAndEquipsThePlayer ()
	{
		// One armor and one pair of gloves are owned at the start, and the checks below expect
		// blood 150 and the arm raised to 12.
		Play (() => {
			GameR.propManager.getCurSelectedArmor ().setCount (1, false);
			GameR.propManager.getCurSelectedGloves ().setCount (1, false);
		});
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
		Assert.Single (GameObject.FindGameObjectsWithTag ("GamePlay"));
		Assert.Contains ("panels: PlayPanel", Behind.Run ("show"));
		// Level 1 has a quota of 4, but only 2 are alive at once. Its time limit is 120 s.
		Assert.Equal (2, Living ().Length);
		Assert.Equal (4, GangsterManagerS.gCountOneLevel_DefaultMode);
		Assert.Equal (120, GangsterManagerS.timeLimit);
		Assert.NotNull (Held<SniperAnim> ());
		Assert.Equal ("Weapon1(Clone)", Held<Spas12ex2SoundController> ().name);
		Assert.Equal (150, PlayerRManager.player.blood);
		Assert.Equal (12, GamePlayR.arm.up.localPosition.y);
		Vector3 at = GameObject.FindGameObjectWithTag ("Player").transform.position;
		Assert.Equal (new[] { -4f, 2f, 0f }, new[] { at.x, at.y, at.z });
	}

	[Fact]
	public void HudShowsTheRoundAndTheCountdownEndsItAsTimeUp ()
	{
		Play (() => GameR.propManager.getMedical ().setCount (0, false));
		string o = Behind.Run ("show");
		// The time limit of 120 s shows as 02:00, and the quota of 4 as killCount 0/4.
		foreach (string s in new[] { "gunClip: 0/10", "medicalCount: X0", "coinsCount: 1000", "gCount: X3", "killCount: 0/4", "curLevel: L1", "leftTime: 02:00" }) {
			Assert.Contains (s, o);
		}
		// No medical kit left: its icon blinks red and white.
		UISprite medical = PlayUI.playUIScript.medicalSS;
		bool red = false, white = false;
		// Twelve samples 0.1 s apart catch both blink colours.
		for (int i = 0; i < 12; i++) {
			Behind.Run ("wait 0.1");
			red |= medical.color == Color.red;
			white |= medical.color == Color.white;
		}
		Assert.True (red && white);
		Assert.Contains ("leftTime: 01:5", Behind.Run ("show"));

		// About 1.2 s of the round have already passed. With the limit lowered to 3, three more
		// seconds end the round as a loss.
		GangsterManagerS.timeLimit = 3;
		o = Behind.Run ("wait 3", "show");
		Assert.Contains ("panels: OverPanel", o);
		Assert.Contains ("result: TIME UP", o);
		Assert.False (GameR.gameManager.bWin);

		// A bomb round shows its countdown and its bombs.
		Play (() => GameR.modeManager.curMode = GameMode.BreakBomb);
		o = Behind.Run ("show");
		Assert.Contains ("leftTime: ", o);
		Assert.Contains ("task: 0/", o);
	}

	[Fact]
	public void FireReloadZoomAndSwitchGoThroughTheViewModelAndItsSounds ()
	{
		// Weapon 2 is unlocked and set as the sub gun for the switch below. The main gun is
		// Weapon(1).
		Play (() => {
			Weapon (2).setActive (true, false);
			PlayerRManager.player.setCurSelectedSubGun (2);
		});
		WeaponR rifle = Weapon (1);
		// Fire on an empty clip reloads: the view model's reload, the M3's shell inserts.
		Behind.Run ("press Fire 0.1");
		// The first Fire on an empty clip only reloads: 5 bullets loaded, and clips drop from 10
		// to 9.
		Assert.Equal (5, rifle.bullets);
		Assert.Equal (9, rifle.clips);
		Assert.True (Held<Animation> ().IsPlaying ("reload"));
		Behind.Run ("wait 0.5");
		Assert.Equal ("clipin", Held<AudioSource> ().clip.name);
		Behind.Run ("wait 1.5", "press Fire 0.2");
		// The shot after the reload uses one bullet and counts one shot.
		Assert.Equal (4, rifle.bullets);
		Assert.Equal (1, PlayerRManager.player.shootCount);
		Assert.True (Held<Animation> ().IsPlaying ("shoot1"));

		Camera cam = Gun.gun.NormalCamera;
		Behind.Run ("click Zoom");
		Assert.True (Gun.gun.Zooming && PlayerRManager.player.playerManager.bSight);
		// Zoom starts at 27.5. AddZoom narrows it by 5 to 22.5, two ReduceZooms widen it to 32.5,
		// and slider 0 gives 5.
		Assert.Equal (27.5f, cam.fieldOfView, 3);
		Behind.Run ("click AddZoom");
		Assert.Equal (22.5f, cam.fieldOfView, 3);
		Behind.Run ("click ReduceZoom", "click ReduceZoom");
		Assert.Equal (32.5f, cam.fieldOfView, 3);
		Behind.Run ("slide cameraFovS 0");
		Assert.Equal (5f, cam.fieldOfView, 3);
		Behind.Run ("click Zoom", "wait 0.5");
		Assert.False (Gun.gun.Zooming);
		// Zooming out puts the field of view back to 60 and hides the zoom slider.
		Assert.Equal (60f, cam.fieldOfView);
		Assert.False (PlayUI.playUIScript.cameraFovS.gameObject.activeSelf);

		// The sub gun, an M249: held fire shoots on, letting go spins it down.
		Behind.Run ("click SwitchBtn", "wait 1");
		Assert.Equal (2, PlayerRManager.player.curSelectedGun);
		Assert.NotNull (Held<M249SoundController> ());
		Assert.False (PlayUI.playUIScript.snperIcon.activeSelf);
		Behind.Run ("click ReloadBtn", "wait 1.5", "press Fire 0.5");
		// The range allows for how many frames fall inside the half-second hold.
		Assert.InRange (Weapon (2).bullets, 90, 97);
		Assert.Equal ("spindown", Held<AudioSource> ().clip.name);
		Assert.True (Held<AudioSource> ().isPlaying);
	}

	[Fact]
	public void KillingTheQuotaAimedByDragWinsPaysAndUnlocksTheNextLevel ()
	{
		Play ();
		Behind.Run ("click ReloadBtn", "wait 2");
		// Up to 8 shots are allowed for the 4 kills, since gangsters come two at a time and a shot
		// may miss.
		for (int i = 0; i < 8 && Living ().Length > 0; i++) {
			ShootHead (Living () [0]);
		}
		Assert.Equal (4, GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal (4, GangsterManagerS.headshots);
		Assert.Equal (4, PlayerRManager.player.shoothited);
		// Four head kills give a reward of 40, 10 each.
		Assert.Equal (40, GameManagerR.rewardCoins);
		string o = Behind.Run ("wait 2", "show");
		Assert.Contains ("panels: OverPanel, RatePanel", o);
		Assert.Contains ("result: YOU WIN!", o);
		Assert.Contains ("reward: 40", o);
		Assert.Contains ("kills: 4", o);
		// Each kill paid at once (1040 by the end of play); the stats panel adds the round's reward.
		int coins = PlayerRManager.player.coins;
		// 1000 starting coins plus 40 paid during play, then the 40 reward: 1080.
		Assert.Equal (1040 + 40, coins);
		Reread ();
		Assert.Equal (2, GameR.modeManager.getSniperModeLevel (0));
		// A new PlayerR reads the reread save and must find the same coins.
		Assert.Equal (coins, new PlayerR ().coins);

		o = Behind.Run ("click Close", "click NextLevelBtn", "wait 1", "show");
		Assert.Contains ("curLevel: L2", o);
		// Level 2 raises the quota to 5.
		Assert.Contains ("killCount: 0/5", o);
	}

	[Fact]
	public void ShotByTheGangstersThePlayerLosesTheRound ()
	{
		Play ();
		// A player nearly dead: one hit ends it.
		PlayerRManager.player.blood = 2;
		Behind.Run ("click ReloadBtn", "wait 2");
		GameObject g = Living () [0];
		Aim (g.transform.TransformPoint (g.GetComponent<Collider> ().center));
		Behind.Run ("press Fire 0.1");
		// A body hit halves the gangster's blood and sets it fighting.
		Assert.Equal (0.5f, QDT.qdt.enemyBlood.sliderValue);
		// At most 60 s of game time are waited for the gangsters to kill the player.
		for (int i = 0; i < 60 && !GameR.gameManager.bGameOver; i++) {
			Behind.Run ("wait 1");
		}
		Assert.Equal (0, PlayerRManager.player.blood);
		Assert.Equal (0, PlayUI.playUIScript.bloodSlider.sliderValue);
		// At least one gangster's source holds a gun sound, so the player was shot, not timed out.
		Assert.Contains (Living ().Select (x => x.GetComponent<AudioSource> ().clip), c => c != null && (c.name == "m4shoot" || c.name == "ak47Shoot"));
		Assert.Contains ("result: YOU FAIL", Behind.Run ("wait 1.1", "show"));
	}

	[Fact]
	public void TheLeftStickMovesThePlayerAndARightDragTurnsTheView ()
	{
		Play ();
		Transform player = GameObject.FindGameObjectWithTag ("Player").transform;
		// A 60 px drag on the left half for 1 s moves the player from x −4 to between −3 and −2,
		// with no change in height.
		Behind.Run ("drag 100 100 160 100 1");
		Assert.InRange (player.position.x, -3, -2);
		Assert.Equal (2, player.position.y);
		Behind.Run ("drag 600 240 700 220 0.5", "wait 1");
		// At sensitivity 0.3, a 100 px drag gives 30° of turn and 20 px gives 6° of gun pitch.
		Assert.Equal (30, player.eulerAngles.y, 0);
		Assert.Equal (6, Gun.gun.transform.localEulerAngles.x, 0);
	}

	[Fact]
	public void PauseStopsTimeResumeSavesTheSettingsExitReturnsToThePicker ()
	{
		Play ();
		string o = Behind.Run ("key Escape", "show");
		Assert.Contains ("panels: PlayPanel, PausePanel", o);
		Assert.Equal (GameState.PAUSE, GameR.gameState);
		string left = PlayUI.playUIScript.leftTime.text;
		// Two paused seconds leave the clock unchanged. In the pause panel, slider 0.4 gives
		// sensitivity 1 and slider 0.2 gives smooth speed 0.6.
		Behind.Run ("wait 2", "slide sensitivity 0.4", "slide smoothSpeedSlider 0.2");
		Assert.Equal (left, PlayUI.playUIScript.leftTime.text);
		Assert.Equal (1f, GameR.sensitivityValue, 4);
		Behind.Run ("click Resume");
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
		// The reread shows that Resume wrote both values to the save.
		Reread ();
		Assert.Equal (1f, PreviewLabs.PlayerPrefs.GetFloat (GameR.sensitivityStr), 4);
		Assert.Equal (0.6f, PreviewLabs.PlayerPrefs.GetFloat (GameR.smoothSpeedStr), 4);

		// Rate from the pause panel calls showRateGame. Exit returns to the picker in UI2.
		o = Behind.Run ("click Pause", "click Rate", "click Exit", "wait 1", "show");
		Assert.Contains ("device: showRateGame()", o);
		Assert.Contains ("state: LEVEL  scene: UI2", o);
		Assert.Contains ("LevelPanel", o);
	}

	[Fact]
	public void RestartReplaysTheRateAsksOnTheFirstRoundsOnlyMenuReturns ()
	{
		Play (() => {
			// Two rate counts are added before the round. The first round's end still shows the
			// rate panel, and the count then reads 3 after the second round.
			PlayerRManager.player.AddRateCount ();
			PlayerRManager.player.AddRateCount ();
		});
		GangsterManagerS.timeLimit = 1;
		Assert.Contains ("panels: OverPanel, RatePanel", Behind.Run ("wait 2.5", "show"));
		Behind.Run ("click Close", "click RestartBtn", "wait 1");
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
		Assert.Equal (1, GangsterManagerS.curSelectLevel);
		GangsterManagerS.timeLimit = 1;
		string o = Behind.Run ("wait 2.5", "show", "click RateBtn", "click ShareBtn", "click RankBtn", "click MenuBtn", "wait 1", "show");
		// "\r" is removed so the "\n" check works whatever the line ending. The second end shows
		// no rate panel.
		Assert.Contains ("panels: OverPanel\n", o.Replace ("\r", ""));
		Assert.Contains ("device: rateGame()", o);
		Assert.Contains ("device: ShareOther()", o);
		// The leaderboard gets level 1 of map 1.
		Assert.Contains ("device: ShowLeaderboardsRequested(1,1)", o);
		Assert.Contains ("state: LEVEL  scene: UI2", o);
		Assert.Equal (3, PlayerRManager.player.rateCount);

		// A zombie level won and restarted is replayed, not the next one.
		Play (() => {
			GameR.modeManager.curMode = GameMode.ZombieMode;
			ZombieQModeManager.curSelectLevel = 1;
		});
		// The round is ended by hand as a win, then restarted.
		GameR.gameManager.SetbGameOver (true);
		GameR.gameManager.SetbWin (true);
		OverUI.overUIScript.ShowGameOver (0);
		Behind.Run ("wait 1.5", "click Close", "click RestartBtn", "wait 1");
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
		// The zombie level stays 1 after the restart.
		Assert.Equal (1, ZombieQModeManager.curSelectLevel);
	}

	[Fact]
	public void NoticesShowAndTheFullBarsTellTheirTargets ()
	{
		Play ();
		QDT q = QDT.qdt;
		PlayTarget target = new GameObject ("Target").AddComponent<PlayTarget> ();
		q.ShowRounds ("2/5");
		q.ShowWarning ();
		q.ShowCoins (7);
		// Outside the scope the plain enemy bar shows. With bSight set, the scope bar shows
		// instead and holds the value.
		q.showEnemyBlood (0.4f);
		string o = Behind.Run ("show");
		foreach (string s in new[] { "roundCount: 2/5", "warning: WARNING!", "coinsLabel: +7 Coins" }) {
			Assert.Contains (s, o);
		}
		Assert.True (q.enemyBlood.gameObject.activeSelf && !q.enemyBloodS.gameObject.activeSelf);
		PlayerRManager.player.playerManager.bSight = true;
		q.showEnemyBlood (0.3f);
		Assert.True (q.enemyBloodS.gameObject.activeSelf && !q.enemyBlood.gameObject.activeSelf);
		Assert.Equal (0.3f, q.enemyBloodS.sliderValue);

		q.ShowBreakBomb (true, target.transform);
		q.ShowRescueHostage (true, target.transform);
		// After 3 s neither target has been told yet, and the scope bar has already hidden.
		Behind.Run ("wait 3");
		Assert.Equal (0, target.breaked + target.rescued);
		Assert.False (q.enemyBloodS.gameObject.activeSelf);
		o = Behind.Run ("wait 2.5", "show");
		// By 5.5 s each bar has filled and told its target once. The round and warning notices are
		// gone.
		Assert.Equal (1, target.breaked);
		Assert.Equal (1, target.rescued);
		Assert.DoesNotContain ("roundCount", o);
		Assert.DoesNotContain ("WARNING", o);
	}

	[Fact]
	public void TheRecommendedWeaponIsBoughtWithCoinsOrClosed ()
	{
		Play ();
		// Weapon 3 costs 2500, more than the 1000 coins held, so Unlock only shows a message and
		// the state stays WPTJ.
		TJWpUI.tJWpUIScript.ShowRecommandWp (3);
		string o = Behind.Run ("show");
		Assert.Contains ("panels: PlayPanel, TJWpPanel", o);
		Assert.Contains ("gunName: Bolt Sniper", o);
		Assert.Contains ("price: 2500 Coins", o);
		Assert.Contains ("guiText: Not enough coins: 2500 needed.", Behind.Run ("click Unlock", "show"));
		Assert.False (Weapon (3).active);
		Assert.Equal (GameState.WPTJ, GameR.gameState);

		PlayerRManager.player.setCoins (3000);
		Behind.Run ("click Unlock");
		// With 3000 coins the unlock takes 2500, leaves 500, selects the gun and resumes play.
		Assert.True (Weapon (3).active);
		Assert.Equal (500, PlayerRManager.player.coins);
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
		Assert.Same (Weapon (3), GameR.weaponManager.GetCurSelectWeapon ());

		TJWpUI.tJWpUIScript.ShowRecommandWp (4);
		// OK closes the offer without buying.
		Assert.DoesNotContain ("TJWpPanel", Behind.Run ("click OK", "show"));
		Assert.Equal (GameState.GAMEPLAY, GameR.gameState);
	}

	[Fact]
	public void WithSoundOffThePlaySoundsStop ()
	{
		Play ();
		// The music source is the AudioSource on Games with a max distance of 0.
		AudioSource music = GameObject.FindGameObjectWithTag ("Games").GetComponents<AudioSource> ().First (a => a.maxDistance == 0);
		music.clip = new AudioClip ("music", 60);
		music.Play ();
		GameR.bSound = false;
		Behind.Run ("wait 0.1", "click ReloadBtn", "wait 0.5");
		Assert.False (music.isPlaying);
		// With sound off the reload still happens, but neither the music nor the gun plays.
		Assert.Equal (5, Weapon (1).bullets);
		Assert.False (Held<AudioSource> ().isPlaying);
	}

	[Fact]
	public void EmptyGunFiredAndReloadedOnlyClicks ()
	{
		// Weapon 19 is unlocked with no clips and set as the sub gun.
		Play (() => {
			Weapon (19).setActive (true, false);
			Weapon (19).setClips (0, false);
			PlayerRManager.player.setCurSelectedSubGun (19);
		});
		Behind.Run ("click SwitchBtn", "wait 1", "press Fire 0.3");
		AudioSource knife = Held<AudioSource> ();
		Assert.Equal ("shootEmpty", knife.clip.name);
		Assert.True (knife.isPlaying);
		Behind.Run ("click ReloadBtn");
		// Reloading with no clips plays no animation and leaves the gun empty.
		Assert.False (Held<Animation> ().isPlaying);
		Assert.Contains ("gunClip: 0/0", Behind.Run ("show"));
		// The empty click did not count as a shot.
		Assert.Equal (0, PlayerRManager.player.shootCount);
		Assert.Equal (0, Weapon (19).bullets + Weapon (19).clips);
	}

	[Fact]
	public void GangsterHitsTakeBloodHeadTwiceKillsPayAndTheDeadIgnoreHits ()
	{
		Play ();
		GameObject a = Living () [0], b = Living () [1];
		// Up to level 2 the defense is 1: the hunting rifle's 50 takes half, a head hit all.
		Hit (a, false);
		Assert.Equal (0.5f, QDT.qdt.enemyBlood.sliderValue);
		Hit (a, false);
		Assert.Equal ("GangstersDeath", a.tag);
		// A body kill pays 8 coins at once: 1000 + 8.
		Assert.Equal (1008, PlayerRManager.player.coins);
		Hit (b, true);
		Assert.Equal (2, GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal (1, GangsterManagerS.headshots);
		// The head kill adds 10 more, so the reward is 8 + 10 = 18 and the coins become 1018.
		Assert.Equal (18, GameManagerR.rewardCoins);
		// Hits on the dead change neither kills nor coins.
		Hit (b, true);
		Hit (a, false);
		Assert.Equal (2, GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal (18, GameManagerR.rewardCoins);
		Assert.Equal (1018, PlayerRManager.player.coins);
	}

	// One gangster fights at a time: a shot that sets one fighting takes the slot, and its death
	// while searching for a player lost behind cover gives it back.
	[Fact]
	public void AShotTakesTheFightingSlotADeathWhileSearchingFreesIt ()
	{
		Play ();
		GangsterS a = Living () [0].GetComponent<GangsterS> (), b = Living () [1].GetComponent<GangsterS> ();
		// The seed is set just before each hit so its random choices repeat.
		UnityEngine.Random.seed = 2;
		Hit (a.gameObject, false);
		Assert.Equal (GangsterS.GangsterStateS.Fighting, a.gState);
		Behind.Run ("wait 0.1");
		Assert.NotEqual (GangsterS.GangsterStateS.Fighting, b.gState);

		// Cover before the player: a's next shot finds it and a searches.
		Vector3 player = GameObject.FindGameObjectWithTag ("TowardTo").transform.position;
		// A collider is placed 2 units from the player on the line to gangster a, between the two.
		new GameObject ("Wall").AddComponent<Collider> ().transform.position = player + (a.transform.position - player).normalized * 2;
		Behind.Run ("wait 11");
		Assert.Equal (GangsterS.GangsterStateS.FindingPlayer, a.gState);
		// After a is killed while searching, b takes the free fighting slot.
		UnityEngine.Random.seed = 1;
		Hit (a.gameObject, false);
		Behind.Run ("wait 0.1");
		Assert.Equal (GangsterS.GangsterStateS.Fighting, b.gState);
	}

	[Fact]
	public void GangsterDefenseScalesTheDamageFromLevel3 ()
	{
		// On page 1, Level1 is level 10.
		Play (() => GameR.modeManager.setSniperModeLevel (0, 10), "click Next", "click Level1");
		Assert.Equal (10, GangsterManagerS.curSelectLevel);
		GameObject g = Living () [0];
		// The private defense field is read through reflection. At level 10 it differs from 1 and
		// lies between 0.5 and 1.1.
		float defense = (float)typeof(GangsterS).GetField ("defense", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (g.GetComponent<GangsterS> ());
		Assert.InRange (defense, 0.5f, 1.1f);
		Assert.NotEqual (1f, defense);
		Hit (g, false);
		// A body hit takes 0.5 × defense of the bar, so 1 − 0.5 × defense is left.
		Assert.Equal (1 - 0.5f * defense, QDT.qdt.enemyBlood.sliderValue, 4);
	}

	[Fact]
	public void WavesComeUntilTheQuotaIsKilledTheLastOneCut ()
	{
		// Level 5 has a quota of 8.
		Play (() => GameR.modeManager.setSniperModeLevel (0, 5), "click Level5");
		Assert.Equal (8, GangsterManagerS.gCountOneLevel_DefaultMode);
		int[] waves = new int[4];
		for (int w = 0; w < 4 && !GameR.gameManager.bGameOver; w++) {
			waves [w] = Living ().Length;
			foreach (GameObject g in Living ()) {
				// Head hits are repeated until the gangster's tag changes to dead.
				while (g.tag == "Gangsters") {
					Hit (g, true);
				}
			}
		}
		// The waves are 3 + 3 + 2 = 8. The third is cut to the 2 left of the quota, and none come
		// after.
		Assert.Equal (new[] { 3, 3, 2, 0 }, waves);
		Assert.True (GameR.gameManager.bWin);
		Assert.Equal ("YOU WIN!", OverUI.overUIScript.result.text);
	}

	[Fact]
	public void RoundEndUnlocksOnlyAfterTheHighestLevelAndWearsArmorAndGloves ()
	{
		// Map 0 is unlocked to level 3 while Play chose level 1.
		Play (() => GameR.modeManager.setSniperModeLevel (0, 3));
		PropR armor = GameR.propManager.getCurSelectedArmor (), gloves = GameR.propManager.getCurSelectedGloves ();
		armor.setCount (2, false);
		armor.setDamage (2, false);
		gloves.setCount (1, false);
		gloves.setDamage (1, false);
		GameR.gameManager.bWin = true;
		OverUI.overUIScript.ShowGameOver (0);
		// Winning level 1 unlocks nothing, since 3 is the highest. Armor damage drops from 2 to 1,
		// and the gloves' damage drops from 1 to 0, which uses up their one piece.
		Assert.Equal (3, GameR.modeManager.getSniperModeLevel (0));
		Assert.Equal (new[] { 1, 2, 0, 0 }, new[] { armor.damage, armor.count, gloves.damage, gloves.count });

		GangsterManagerS.curSelectLevel = 3;
		OverUI.overUIScript.ShowGameOver (0);
		// Winning level 3, the highest, unlocks level 4 and shows the next-level button. Armor
		// damage reaches 0, which uses one armor: the count goes from 2 to 1.
		Assert.Equal (4, GameR.modeManager.getSniperModeLevel (0));
		Assert.True (OverUI.overUIScript.nextLevelBtn.activeSelf);
		Assert.Equal (new[] { 0, 1, 0, 0 }, new[] { armor.damage, armor.count, gloves.damage, gloves.count });

		GameR.gameManager.bWin = false;
		// A loss unlocks nothing and hides the next-level button.
		OverUI.overUIScript.ShowGameOver (1);
		Assert.Equal (4, GameR.modeManager.getSniperModeLevel (0));
		Assert.False (OverUI.overUIScript.nextLevelBtn.activeSelf);
	}
}
