/*
 * Describes one selectable map: its name, sprite name, index, price, player-position data and
 * prefab, plus an unlocked flag and per-level star ranks. The flag and ranks are stored in
 * PreviewLabs.PlayerPrefs under keys built from a prefix plus spriteName, so spriteName must be
 * set before initMap, setActive or the rank methods are called.
 */
using UnityEngine;
public class MapR : Object
{
	public const string MapLv = "M.lv";
	
	public const string MapActive = "M.active";
	
	public const string MapRank = "M.rank";
	
	public string name;
	
	public string spriteName;
	
	public int index;
	
	public int price;
	
	public int playerPosCount;
	
	public bool[] posPlayerAtUp = new bool[5];
	
	public bool active;
	
	public GameObject pref;
	
	public string getName()
	{
		return name;
	}
	
	public void setName(string name)
	{
		this.name = name;
	}
	
	public string getSpriteName()
	{
		return spriteName;
	}
	
	public void setSpriteName(string spriteName)
	{
		this.spriteName = spriteName;
	}
	
	public int getIndex()
	{
		return index;
	}
	
	public void setIndex(int index)
	{
		this.index = index;
	}
    
	public int getPrice()
	{
		return price;
	}
	
	public void setPrice(int price)
	{
		this.price = price;
	}
	
	public bool isActive()
	{
		return active;
	}
	
	public void setActive(bool active)
	{
		this.active = active;
		// Writes the flag under "M.active" + spriteName and flushes at once, so an unlock survives
		// a restart and initMap reads it back.
		PreviewLabs.PlayerPrefs.SetBool(MapActive + spriteName, active);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public GameObject getPref()
	{
		return pref;
	}
	
	public void setPref(GameObject go)
	{
		this.pref = go;
	}
	
	public void setMapRank(int level, int stars)
	{
		// Key joins prefix, sprite name and level with no separator, e.g. sprite "desert", level 3
		// gives "M.rankdesert3".
		PreviewLabs.PlayerPrefs.SetInt(MapRank + spriteName + level, stars);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public int getMapRank(int level)
	{
		// A level never ranked reads as 0 stars.
		return PreviewLabs.PlayerPrefs.GetInt(MapRank + spriteName + level, 0);
	}
	
	public void initMap()
	{
		// Loads the persisted unlock flag into memory; a map never unlocked defaults to false.
		active = PreviewLabs.PlayerPrefs.GetBool(MapActive + spriteName, false);
	}
    
}
