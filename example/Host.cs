// The engine's part: registers the scenes built in code, runs frames and reads typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	// The screens' root objects; `show` lists the active ones.
	public static List<GameObject> panels = new List<GameObject> ();
	/// <summary>
	/// Keeps RegisterScenes to a single run: Start calls it, and any later call returns at once
	/// without registering the scenes a second time.
	/// </summary>
	static bool registered = false;
	/// <summary>
	/// Index of the first Debug.Logs entry that Execute has not yet scanned; Start moves it past
	/// the startup logs, so lines logged while loading scene 0 are never echoed.
	/// </summary>
	static int logSeen = 0;

	public static void RegisterScenes ()
	{
		if (registered) {
			return;
		}
		registered = true;
		Application.RegisterScene ("UI2", MenuScene.Build);
		// Registers "map1" through "map4", all four with the same builder, PlayScene.Build.
		for (int i = 1; i <= 4; i++) {
			Application.RegisterScene ("map" + i, PlayScene.Build);
		}
	}

	// Starts the game as the engine would: scene 0, then its first frame.
	public static void Start ()
	{
		RegisterScenes ();
		Engine.LoadScene ("UI2");
		Engine.Frame ();
		logSeen = Debug.Logs.Count;
	}

	static float F (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Returns the first object in Engine.Objects that matches the name, is active in the hierarchy
	/// and has a T; null when none does, which Execute prints as "no button" or "no slider".
	/// </summary>
	static T Find<T> (string name) where T : Component
	{
		foreach (GameObject go in Engine.Objects) {
			if (go.name == name && go.activeInHierarchy && go.GetComponent<T> () != null) {
				return go.GetComponent<T> ();
			}
		}
		return null;
	}

	// Runs one command; false once the game has quit or `quit` was typed.
	public static bool Execute (string line, TextWriter output)
	{
		// Splitting on spaces and tabs with empty entries dropped makes "click   Play" two words;
		// a blank line returns true without running a frame.
		string[] w = line.Trim ().Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		// A missing argument (IndexOutOfRangeException), a bad number (FormatException) or an
		// unknown key name (ArgumentException from Enum.Parse) prints "bad command"; any other
		// exception leaves Execute.
		try {
			switch (w [0]) {
			case "wait":
				Engine.Run (F (w [1]));
				break;
			case "click":
			case "press":
				UIButton b = Find<UIButton> (w [1]);
				if (b == null) {
					output.WriteLine ("no button " + w [1]);
				} else if (w [0] == "click") {
					b.Click ();
					Engine.Frame ();
				} else {
					// Holds the button down for w[2] seconds of engine time, releases it, then
					// runs one more frame so the release is handled.
					b.Press (true);
					Engine.Run (F (w [2]));
					b.Press (false);
					Engine.Frame ();
				}
				break;
			case "key":
				// The key name is matched case-insensitively, and only a key-up is sent, with no
				// key-down before it.
				Input.KeyUp ((KeyCode)Enum.Parse (typeof(KeyCode), w [1], true));
				Engine.Frame ();
				break;
			case "slide":
				UISlider s = Find<UISlider> (w [1]);
				if (s == null) {
					output.WriteLine ("no slider " + w [1]);
				} else {
					s.value = F (w [2]);
					Engine.Frame ();
				}
				break;
			case "drag":
				Drag (new Vector2 (F (w [1]), F (w [2])), new Vector2 (F (w [3]), F (w [4])), F (w [5]));
				break;
			case "show":
				Show (output);
				break;
			case "quit":
				return false;
			default:
				output.WriteLine ("commands: wait S, click NAME, press NAME S, key NAME, drag X1 Y1 X2 Y2 S, slide NAME V, show, quit");
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			output.WriteLine ("bad command: " + line);
		}
		// What the game asked of the device.
		for (; logSeen < Debug.Logs.Count; logSeen++) {
			if (Debug.Logs [logSeen].StartsWith ("U3dCallAndroid.")) {
				// Drops the 15-character prefix tested on the line above.
				output.WriteLine ("device: " + Debug.Logs [logSeen].Substring (15));
			}
		}
		if (Application.quitRequested) {
			output.WriteLine ("the game quit");
			return false;
		}
		return true;
	}

	// A finger put down at from, moved to to over the given seconds, then lifted.
	static void Drag (Vector2 from, Vector2 to, float seconds)
	{
		// The move takes seconds × 30 frames, at least 1: 0.5 s gives 15 Moved frames and 0.01 s
		// gives 1, plus one Began frame and one Ended frame.
		int frames = Math.Max (1, (int)(seconds * 30));
		Touch t = new Touch ();
		t.fingerId = 0;
		t.position = from;
		t.phase = TouchPhase.Began;
		Input.SetTouches (t);
		Engine.Frame ();
		for (int i = 1; i <= frames; i++) {
			Vector2 p = Vector2.Lerp (from, to, (float)i / frames);
			// The delta is measured from the previous position, so all the deltas add up to to −
			// from.
			t.deltaPosition = p - t.position;
			t.position = p;
			t.phase = TouchPhase.Moved;
			Input.SetTouches (t);
			Engine.Frame ();
		}
		t.deltaPosition = Vector2.zero;
		t.phase = TouchPhase.Ended;
		Input.SetTouches (t);
		Engine.Frame ();
		// Clearing the touches after the Ended frame means later frames see no finger at all.
		Input.SetTouches ();
	}

	static void Show (TextWriter output)
	{
		output.WriteLine ("state: " + GameR.gameState + "  scene: " + Application.loadedLevelName);
		// The `p &&` test drops panels that have been destroyed, as well as inactive ones.
		output.WriteLine ("panels: " + string.Join (", ", panels.Where (p => p && p.activeInHierarchy).Select (p => p.name)));
		foreach (GameObject go in Engine.Objects) {
			UILabel l = go.GetComponent<UILabel> ();
			// A label is listed only when it is active, visible (alpha above 0) and has text; CRLF
			// becomes a space so each label stays on one line.
			if (l != null && go.activeInHierarchy && l.alpha > 0 && !string.IsNullOrEmpty (l.text)) {
				output.WriteLine ("  " + go.name + ": " + l.text.Replace ("\r\n", " "));
			}
			UISlider slider = go.GetComponent<UISlider> ();
			if (slider != null && go.activeInHierarchy) {
				output.WriteLine (string.Format (CultureInfo.InvariantCulture, "  {0}: {1:0.00}", go.name, slider.value));
			}
		}
		Camera cam = Gun.gun ? Gun.gun.NormalCamera : null;
		if (cam) {
			foreach (GameObject g in GameObject.FindGameObjectsWithTag ("Gangsters")) {
				Transform head = g.transform.FindChild ("Head");
				// The head child is used when there is one; z is the distance in front of the
				// camera, so a negative z is reported as behind.
				Vector3 p = cam.WorldToScreenPoint (head ? head.position : g.transform.position);
				output.WriteLine (string.Format (CultureInfo.InvariantCulture, "  gangster {0} at screen ({1:0}, {2:0}), {3:0.0} m{4}",
					g.name, p.x, p.y, p.z, p.z < 0 ? " (behind)" : ""));
			}
		}
	}
}
