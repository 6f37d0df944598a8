using UnityEngine;

/// <summary>
/// The five maps. curMapIndex counts from 1 (scene "map" + curMapIndex); GetMapByIndex from 0.
/// </summary>
public class MapManagerR
{
	private MapR[] maps = new MapR[5];

	public int curMapIndex = 1;

	public MapManagerR ()
	{
		string[] names = new string[]{"Harbor", "Downtown", "Factory", "Suburbs", "Old Town"};
		for (int i = 0; i < maps.Length; i++) {
			MapR map = new MapR ();
			map.setName (names [i]);
			map.setSpriteName ("map" + (i + 1));
			map.setIndex (i + 1);
			map.setPrice (i * 5000);
			// Children "PlayerPos0".."PlayerPos2" of the map's "Map"+index position object.
			map.playerPosCount = 3;
			map.initMap ();
			maps [i] = map;
		}
		// The first map is always open; the others open with the zombie mode levels.
		if (!maps [0].active) {
			maps [0].setActive (true);
		}
	}

	public int GetCurMapIndex ()
	{
		return curMapIndex;
	}

	public void SetCurMapIndex (int index)
	{
		curMapIndex = index;
	}

	public MapR GetMapByIndex (int index)
	{
		return maps [index];
	}

	public void setMapsPref (GameObject[] prefs)
	{
		for (int i = 0; i < prefs.Length; i++) {
			maps [i].setPref (prefs [i]);
		}
	}

	/// <summary>
	/// Places the current map's prefab; GameManagerR.ClearMap removes it by its "MAP" tag.
	/// </summary>
	public void CreateMap ()
	{
		GameObject pref = maps [curMapIndex - 1].getPref ();
		if (pref) {
			GameObject map = (GameObject)Object.Instantiate (pref);
			map.tag = "MAP";
		}
	}
}
