using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sniper round: the level's kill quota and time limit, and the gangsters, brought in waves.
/// </summary>
public class GangsterManagerS : MonoBehaviour
{
	public static int curSelectLevel = -1;
	public static int gCountOneLevel_DefaultMode = 0;
	public static int gCountKilled_DefaultMode = 0;
	public static int headshots = 0;
	public static float timeLimit = 0;
	public static float playTime = 0;

	public static GangsterManagerS gangsterManagerScript;

	public GameObject gangster;

	void Awake ()
	{
		gangsterManagerScript = this;
	}

	public void makeGangsters ()
	{
		gCountKilled_DefaultMode = 0;
		headshots = 0;
		GangsterS.ResetGangster ();
		GangsterS.crossFireState = CrossFireState.None;

		// Level 1 asks for 4 kills in 120 s; each level adds a kill and 15 s.
		gCountOneLevel_DefaultMode = 3 + curSelectLevel;
		timeLimit = 60 + gCountOneLevel_DefaultMode * 15;

		playTime = Time.time;
		PlayUI.playUIScript.StartShowTime ();

		makeGangstersWaveDefaultMode ();
	}

	public void makeGangstersWaveDefaultMode ()
	{
		// 2 gangsters a wave, one more every 5 levels, up to 5; never more than the quota still needs.
		int count = Mathf.Min (2 + curSelectLevel / 5, 5);
		count = Mathf.Min (count, gCountOneLevel_DefaultMode - gCountKilled_DefaultMode);

		Transform mapPos = GameObject.FindGameObjectWithTag ("GangsterPosition").transform
			.FindChild ("Map" + GameR.mapManager.GetCurMapIndex ());
		List<Transform> points = new List<Transform> ();
		foreach (Transform t in mapPos) {
			if (t.name.StartsWith ("GangsterPos")) {
				points.Add (t);
			}
		}

		int first = Random.Range (0, points.Count);
		for (int i = 0; i < count; i++) {
			Transform pos = points [(first + i) % points.Count];
			GameObject go = (GameObject)Instantiate (gangster, pos.position, pos.rotation);
			go.tag = "Gangsters";
		}
	}
}
