// Scenes "map1".."map4" built in code as the game's scenes would hold them, blank art.
using System;
using System.Reflection;
using UnityEngine;

public static class PlayScene
{
	// Puts a screen's root on the host's list when it wakes: on the game LoadGame makes, not the prefab.
	class HostPanel : MonoBehaviour
	{
		/// <summary>
		/// Runs on each copy that wakes, so every instance of the game adds its own panels.
		/// </summary>
		void Awake ()
		{
			Host.panels.Add (gameObject);
		}
	}

	// The gangster's art: its die animations lay it on its back, so the dead don't stand in the way.
	class GangsterAnim : MonoBehaviour
	{
		void playAnimByName (string anim)
		{
			// Any animation named "die_…" tips the body back 90° about its local x axis; other
			// names change nothing.
			if (anim.StartsWith ("die_")) {
				transform.rotation = transform.rotation * Quaternion.Euler (-90, 0, 0);
			}
		}
	}

	// Each weapon's sound controller, in Weapons.xml order; the view models treat weapon 1 as an M3
	// (shell inserts), the knife's is the one with an empty click.
	static readonly Type[] sounds = {
		typeof(AK47SoundController1), typeof(Spas12ex2SoundController), typeof(M249SoundController), typeof(Awp1BLTSoundController),
		typeof(Trg42SoundController), typeof(As50gSoundController), typeof(As50gSoundController), typeof(Balrog1SoundController),
		typeof(KnifeSoundController), typeof(AnacondaSoundController), typeof(Balrog1SoundController), typeof(An94SoundController),
		typeof(M4SoundController), typeof(Hk23SoundController), typeof(M60gSoundController), typeof(Mg3SoundController),
		typeof(SfgunSoundController), typeof(Spas12ex2SoundController), typeof(QbarrelSoundController), typeof(KnifeSoundController)
	};

	// LoadGame's game with the prefabs it refers to: made by the first build, kept until Engine.Reset.
	static GameObject game;
	/// <summary>
	/// Created in MakeGame before any Btn or Buttons call there, since Btn reads it.
	/// </summary>
	static BtnClick btnClick;

	public static void Build ()
	{
		Host.panels.Clear ();
		// The game is made only on the first map build; later builds reuse it and just add a new
		// LoadGame pointing at it, while Host.panels, cleared above, fills again through
		// HostPanel.Awake.
		if (!game) {
			game = MakeGame ();
		}
		Widgets.Add<LoadGame> (null, "LoadGame").game = game.transform;
	}

	static GameObject Prefab (GameObject go)
	{
		// Returns its argument, so calls such as Prefab(Weapon(i)) and Prefab(root) can nest.
		Engine.MakePrefab (go);
		return go;
	}

	static GameObject Tagged (Transform parent, string tag)
	{
		// The object's name and tag are the same string.
		GameObject go = Widgets.Child (parent, tag);
		go.tag = tag;
		return go;
	}

	static GameObject Panel (Transform parent, string name)
	{
		GameObject p = Widgets.Child (parent, name);
		// Adds HostPanel rather than adding to Host.panels now, so only the copies that wake are
		// listed, not the object built here.
		p.AddComponent<HostPanel> ();
		return p;
	}

	static UIButton Btn (Transform parent, string name)
	{
		return Widgets.Button (parent, name, btnClick.OnClick);
	}

	// Blank clips for every AudioClip field of c (one clip in an array).
	static void Clips (Component c)
	{
		// Only public instance fields of exactly AudioClip or AudioClip[] are set; each clip is
		// named after its field, lasts 0.5 s, and replaces any value already there.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(AudioClip)) {
				f.SetValue (c, new AudioClip (f.Name, 0.5f));
			} else if (f.FieldType == typeof(AudioClip[])) {
				f.SetValue (c, new AudioClip[] { new AudioClip (f.Name, 0.5f) });
			}
		}
	}

	// A weapon: its sound controller on the root, the view model with its clips below.
	static GameObject Weapon (int i)
	{
		GameObject w = new GameObject ("Weapon" + i);
		// i must be below sounds.Length; the controller type at index i goes on the weapon's root.
		Clips (w.AddComponent (sounds [i]));
		M249SoundController m249 = w.GetComponent<M249SoundController> ();
		if (m249) {
			// The spin-down follows only this shot clip.
			m249.Shoot = new AudioClip ("m134-2", 0.3f);
		}
		// The view is named from the controller type: "AK47SoundController1" loses
		// "SoundController" and is lowercased to "v_ak471"; entries that share a type get the same
		// view name.
		GameObject view = Widgets.Child (w.transform, "v_" + sounds [i].Name.Replace ("SoundController", "").ToLower ());
		Animation a = view.AddComponent<Animation> ();
		foreach (string clip in new string[] { "shoot1", "draw", "reload", "idle", "shootfast", "pullpin", "throw", "deploy" }) {
			// "reload" lasts 1 s and every other clip 0.5 s.
			a.AddClip (new AnimationClip { length = clip == "reload" ? 1f : 0.5f }, clip);
		}
		// Indices in WeaponManagerR.wpSniperIndex get SniperAnim on the view; all others get
		// WeaponAnimR.
		if (Array.IndexOf (WeaponManagerR.wpSniperIndex, i) >= 0) {
			view.AddComponent<SniperAnim> ();
		} else {
			view.AddComponent<WeaponAnimR> ();
		}
		return Prefab (w);
	}

	// A gangster 1.8 m tall: a body sphere and a head sphere; its muzzles inside the body.
	static GameObject Gangster ()
	{
		GameObject g = new GameObject ("Gangster");
		g.tag = "Gangsters";
		GangsterS s = g.AddComponent<GangsterS> ();
		g.AddComponent<GangsterSoundControllerS> ();
		g.AddComponent<GangsterAnim> ();
		g.AddComponent<NavMeshAgent> ();
		// The body collider is centred 1 m up; the head is a separate child named "Head" (centre
		// 1.7 m, radius 0.25 m), which Host.Show also looks up.
		g.AddComponent<Collider> ().center = new Vector3 (0, 1, 0);
		Collider head = Widgets.Add<Collider> (g.transform, "Head");
		head.transform.localPosition = new Vector3 (0, 1.7f, 0);
		head.radius = 0.25f;
		s.fireEffect = Widgets.Add<ParticleSystem> (g.transform, "fireEffect").gameObject;
		s.bfObj = Widgets.Add<Renderer> (g.transform, "bfObj").gameObject;
		s.ak47ShootPos = Widgets.Child (g.transform, "ak47ShootPos").transform;
		s.shotGunShootPos = Widgets.Child (g.transform, "shotGunShootPos").transform;
		// Both muzzles share one point on the body's right front.
		s.ak47ShootPos.localPosition = s.shotGunShootPos.localPosition = new Vector3 (0.2f, 1.2f, 0.3f);
		// Every gangster field still null gets a blank child of g.
		Widgets.Fill (s);
		return Prefab (g);
	}

	static GameObject MakeGame ()
	{
		GameObject root = new GameObject ("Game");
		root.tag = "GamePlay";
		root.AddComponent<GamePlayR> ();
		Transform r = root.transform;

		// The player: its body, the point the gangsters aim at, the camera with the gun.
		GameObject player = Tagged (r, "Player");
		player.AddComponent<PlayerRManager> ();
		player.AddComponent<CharacterController> ();
		FPSController fps = player.AddComponent<FPSController> ();
		Tagged (player.transform, "TowardTo");
		// The camera, tagged MainCamera, sits 0.3 m above the player's origin and carries the gun.
		GameObject cam = Tagged (player.transform, "MainCamera");
		cam.transform.localPosition = new Vector3 (0, 0.3f, 0);
		cam.AddComponent<Camera> ();
		cam.AddComponent<Gun> ();
		GunHanddle gunHanddle = cam.AddComponent<GunHanddle> ();
		// With cam set here, FPSController.Start does not search the children for a camera.
		fps.cam = cam.transform;

		// On each map the player stands 2 m up; the gangsters come 30 m ahead, facing the player.
		Transform playerPos = Tagged (r, "PlayerPosition").transform;
		Transform gangsterPos = Tagged (r, "GangsterPosition").transform;
		for (int m = 1; m <= 4; m++) {
			Transform pm = Widgets.Child (playerPos, "Map" + m).transform;
			Transform gm = Widgets.Child (gangsterPos, "Map" + m).transform;
			for (int i = 0; i < 3; i++) {
				// Player points at x = 4i − 4, that is −4, 0 and 4, all 2 m up.
				Widgets.Child (pm, "PlayerPos" + i).transform.position = new Vector3 (4 * i - 4, 2, 0);
			}
			for (int i = 0; i < 5; i++) {
				Transform t = Widgets.Child (gm, "GangsterPos" + i).transform;
				// Gangster points at x = 6i − 12 (−12, −6, 0, 6, 12) and z = 30, turned 180° about
				// y to face −z; all four maps get the same points.
				t.position = new Vector3 (6 * i - 12, 0, 30);
				t.rotation = Quaternion.Euler (0, 180, 0);
			}
		}
		// One gangster prefab serves all the spawn points.
		Widgets.Add<GangsterManagerS> (r, "GangsterManager").gangster = Gangster ();

		// The screens.
		Transform ui = Widgets.Child (r, "UI Root").transform;
		// Must come before the Btn and Buttons calls below, which hand over its OnClick.
		btnClick = Widgets.Add<BtnClick> (ui, "BtnClick");

		PlayUI play = Widgets.Add<PlayUI> (ui, "PlayUI");
		play.gunHanddle = gunHanddle;
		play.FPSmotor = fps;
		play.playUI = Panel (ui, "PlayPanel");
		Transform hud = play.playUI.transform;
		Widgets.Buttons (hud, btnClick.OnClick, "ReloadBtn", "Pause", "SwitchBtn");
		FireBtnClick fire = Widgets.Add<FireBtnClick> (hud, "Fire");
		// The fire button reports press and release, not clicks, so the held flag follows the
		// finger.
		fire.gameObject.AddComponent<UIButton> ().onPress.Add (fire.OnPress);
		play.cameraFovS = Widgets.Add<UISlider> (hud, "cameraFovS");
		play.cameraFovS.value = 0.5f;
		// Holding the zoom slider sets CameraSliderClick's flag through the button's onPress.
		CameraSliderClick fovPress = play.cameraFovS.gameObject.AddComponent<CameraSliderClick> ();
		play.cameraFovS.gameObject.AddComponent<UIButton> ().onPress.Add (fovPress.OnPress);
		Widgets.Buttons (play.cameraFovS.transform, btnClick.OnClick, "AddZoom", "ReduceZoom");
		play.snperIcon = Widgets.Child (hud, "snperIcon");
		Btn (play.snperIcon.transform, "Zoom");
		play.curLevel = Widgets.Add<UILabel> (Widgets.Child (hud, "levelGroup").transform, "curLevel");
		play.leftTime = Widgets.Add<UILabel> (Widgets.Child (hud, "timeGroup").transform, "leftTime");
		Widgets.Fill (play, Widgets.Child (hud, "taskGroup").transform, "task", "taskname");
		play.eggCool = Widgets.Add<UISprite> (Widgets.Child (hud, "eggGroup").transform, "eggCool");
		play.bloodTweenAlpha = Widgets.Add<TweenAlpha> (hud, "bloodTweenAlpha");
		play.bloodTweenAlpha.gameObject.AddComponent<UISprite> ();
		play.bloodTweenAlpha.to = 0;
		// The blood overlay starts disabled and fades to 0 once it runs.
		play.bloodTweenAlpha.enabled = false;
		play.armObj = Widgets.Child (hud, "armObj");
		play.arm = Widgets.Child (play.armObj.transform, "arm");
		Widgets.Fill (play, hud);

		PauseUI pause = Widgets.Add<PauseUI> (ui, "PauseUI");
		pause.qPause = Panel (pause.transform, "PausePanel");
		Transform pp = pause.qPause.transform;
		Widgets.Buttons (pp, btnClick.OnClick, "Resume", "Exit", "Rate");
		pause.sensitivity = Widgets.Add<UISlider> (pp, "sensitivity");
		pause.sensitivity.onChange.Add (pause.SensitivityChange);
		pause.smoothSpeedSlider = Widgets.Add<UISlider> (pp, "smoothSpeedSlider");
		pause.smoothSpeedSlider.onChange.Add (pause.SmoothSpeedChange);
		Widgets.Fill (pause, pp);

		OverUI over = Widgets.Add<OverUI> (ui, "OverUI");
		over.qOver = Panel (over.transform, "OverPanel");
		Transform op = over.qOver.transform;
		Widgets.Buttons (op, btnClick.OnClick, "RestartBtn", "MenuBtn", "RateBtn", "ShareBtn", "RankBtn");
		over.nextLevelBtn = Btn (op, "NextLevelBtn").gameObject;
		over.levelObj = Widgets.Child (op, "levelObj");
		over.level = Widgets.Add<UILabel> (over.levelObj.transform, "level");
		// A single starsParent holding star1 to star3.
		over.starsParent = new GameObject[] { Widgets.Child (op, "starsParent") };
		over.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			over.stars [i] = Widgets.Child (over.starsParent [0].transform, "star" + (i + 1));
		}
		Widgets.Fill (over, op);

		// The notices start hidden; the headshot and warning notices carry their words.
		QDT qdt = Widgets.Add<QDT> (ui, "QDT");
		qdt.rounds = Widgets.Add<TweenPosition> (qdt.transform, "rounds");
		qdt.roundCount = Widgets.Add<UILabel> (qdt.rounds.transform, "roundCount");
		// Fill creates headShot, warning and the other notices, so the labels and the hiding below
		// must come after it.
		Widgets.Fill (qdt);
		qdt.headShot.gameObject.AddComponent<UILabel> ().text = "HEADSHOT!";
		qdt.warning.gameObject.AddComponent<UILabel> ().text = "WARNING!";
		foreach (Component c in new Component[] { qdt.enemyBlood, qdt.enemyBloodS, qdt.headShot, qdt.rounds, qdt.warning, qdt.coinsLabel, qdt.breakBombSlider, qdt.rescueHostageSlider }) {
			c.gameObject.SetActive (false);
		}

		TJWpUI tj = Widgets.Add<TJWpUI> (ui, "TJWpUI");
		tj.tJWpUI = Panel (tj.transform, "TJWpPanel");
		Transform tp = tj.tJWpUI.transform;
		Widgets.Buttons (tp, btnClick.OnClick, "OK", "Unlock");
		tj.gunName = Widgets.Add<UILabel> (Widgets.Child (tp, "gunNameGroup").transform, "gunName");
		Widgets.Fill (tj, tp);
		// The atlas gets one 128×64 entry per weapon index, named from GameR.weaponManager, which
		// must be ready when MakeGame runs.
		tj.gunSprite.atlas = tj.gunSprite.gameObject.AddComponent<UIAtlas> ();
		for (int i = 0; i < sounds.Length; i++) {
			tj.gunSprite.atlas.spriteList.Add (new UISpriteData { name = GameR.weaponManager.GetWeapon (i).spriteName, width = 128, height = 64 });
		}

		ShowMessage msg = Widgets.Add<ShowMessage> (ui, "ShowMessage");
		msg.msgPanel = Panel (msg.transform, "MessagePanel");
		Widgets.Fill (msg, msg.msgPanel.transform);
		TweenAlpha fade = msg.guiText.gameObject.AddComponent<TweenAlpha> ();
		fade.from = 0;
		msg.ta = new TweenAlpha[] { fade };
		msg.msgPanel.SetActive (false);

		PlayRateFps1 rate = Widgets.Add<PlayRateFps1> (ui, "PlayRateFps1");
		rate.playRateFps1 = Panel (rate.transform, "RatePanel");
		Widgets.Buttons (rate.playRateFps1.transform, btnClick.OnClick, "Close", "Rate");
		rate.playRateFps1.SetActive (false);

		// What the managers get from GamePlayR: the prefabs and the sounds.
		GameObject games = Tagged (r, "Games");
		GameResR res = games.AddComponent<GameResR> ();
		// Index-aligned with sounds: weapons[i] is built from sounds[i].
		res.weapons = new GameObject[sounds.Length];
		for (int i = 0; i < sounds.Length; i++) {
			res.weapons [i] = Weapon (i);
		}
		// maps[i] is "Town" + (i + 1).
		res.maps = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			res.maps [i] = Prefab (new GameObject ("Town" + (i + 1)));
		}
		GameObject line = new GameObject ("lineEf");
		line.tag = "EF";
		res.lineEf = Prefab (line).transform;
		res.decoy = Prefab (new GameObject ("decoy"));
		res.skybox1 = new Material ();
		Clips (games.AddComponent<GameSoundResPlayR> ());
		MoveR move = games.AddComponent<MoveR> ();
		move.joyStickBg = Widgets.Add<GUITexture> (games.transform, "joyStickBg");
		// The joystick base is 120 px square and its knob 60 px.
		move.joyStickBg.pixelInset = new Rect (0, 0, 120, 120);
		move.joyStick = Widgets.Add<GUITexture> (games.transform, "joyStick");
		move.joyStick.pixelInset = new Rect (0, 0, 60, 60);
		move.leftJoystick = games.AddComponent<Joystick> ();
		games.AddComponent<EffectsManagerR> ();
		// ArmR's four arm objects are created under the HUD's "arm".
		Widgets.Fill (games.AddComponent<ArmR> (), play.arm.transform);
		games.AddComponent<GameSoundManagerPlay> ();

		// The root goes last, after all its parts are in place.
		return Prefab (root);
	}
}
