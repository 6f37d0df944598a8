/*
 * Sends login and redeem-code requests to a game server as Unity coroutines and keeps what the
 * replies carry in static fields, so every instance sees one shared result. Each request clears
 * earlier results through Reset, posts a UTF-8 JSON body with WWW and waits for the reply. It then
 * passes the reply text to the matching Ret method, which parses it through getRMD into rmd.
 * Callers read ret, session or good_id once the coroutine ends, and can be told it ended by a
 * message sent to a GameObject they name.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class GameManagerInterface
{
	public const string Server = "http://games-a.example:8080/games3/api?func=";

	public static string session = null;
	public static string good_id = null;
	public static ArrayList usersArray = new ArrayList ();
	public static ArrayList rankUsersArray = new ArrayList ();

	public static int ret = -1;

	public static RMD rmd = null;

	/// <summary>
	/// Reset leaves session alone, so a login stays usable for later requests while good_id and ret
	/// start fresh.
	/// </summary>
	private void Reset ()
	{
		good_id = null;
		usersArray = new ArrayList ();
		rankUsersArray = new ArrayList ();
		ret = -1;
	}

	public IEnumerator loginByDevNo (int gid, string devn, int init,
		 int himg, string name, GameObject go, string method)
	{
		Debug.Log ("devn:" + devn);

		Reset ();

		Hashtable data = new Hashtable ();
		// Numbers are sent as strings, so gid 5 becomes "5" in the JSON body.
		data ["gid"] = string.Empty + gid;
		data ["devn"] = devn;
		data ["jdtm"] = "2014-10-20 10:30:30";
		data ["init"] = string.Empty + init;
		data ["himg"] = string.Empty + himg;
		data ["name"] = name;
		data ["data"] = U3dCallAndroid.a;

		string str_params = JsonMapper.ToJson (data);

		byte[] post_data = System.Text.Encoding.UTF8.GetBytes (str_params);

        WWW www_instance = new WWW("http://games-d.example:8080/games3/api?func=loginByDevNo", post_data);

		yield return www_instance;
		
		if (www_instance.error != null) {
			Debug.Log (www_instance.error);
		} else {
			loginByDevNoRet (www_instance.text);
		}

		// The message goes out on success and on failure alike, so the receiver has to check ret
		// to tell which happened.
		if (go != null && method != null) {
			go.SendMessage (method);
		}
	}

	private void loginByDevNoRet (string postRet)
	{
		try {
			rmd = getRMD (postRet);
			Debug.Log (rmd.rc);
			Debug.Log (rmd.msg);
			Debug.Log (rmd.data);
			ret = rmd.rc;
	
			// If any of these fields fails to parse, the catch sets ret to -1 even though rc was
			// 0, and session may already have been set by then.
			if (rmd.rc == 0) {
				JsonData jd = rmd.data;
				session = jd ["sesn"].ToString ();
				PlayerRManager.player.setPid (jd ["id"].ToString ());
				PlayerRManager.player.setName (jd ["name"].ToString ());
				PlayerRManager.player.setHead (int.Parse (jd ["himg"].ToString ()));
				PlayerRManager.player.data = bool.Parse (jd ["data"].ToString ());
				PlayerRManager.player.setData (PlayerRManager.player.data);

				Debug.Log ("PlayerRManager.player.data:" + PlayerRManager.player.data);

				Debug.Log ("session:" + (session != null ? "received" : "null"));
			}
		} catch (System.Exception e) {
			// A reply that breaks off while being read is no success.
			ret = -1;
		}
	}

	public IEnumerator exchangeGood (string code, long gid, GameObject go, string method)
	{
		bool invalidSession = false;

		if (!invalidSession) {
			Reset ();

			Hashtable data = new Hashtable ();
			data ["code"] = code;
			data ["gid"] = "" + gid;

			string str_params = JsonMapper.ToJson (data);

			byte[] post_data = System.Text.Encoding.UTF8.GetBytes (str_params);

			WWW www_instance = new WWW ("http://exchange.example:8080/games3/api?func=exchangeGood_NS", post_data);

			yield return www_instance;
		
			if (www_instance.error != null) {
				Debug.Log (www_instance.error);
				ShowMessage.msg.showMsg (www_instance.error);
			} else {
				exchangeGoodRet (www_instance.text);
			}

			go.SendMessage (method);
		}
	
	}

	private void exchangeGoodRet (string postRet)
	{
		try {
			rmd = getRMD (postRet);
			Debug.Log (rmd.rc);
			Debug.Log (rmd.msg);
			Debug.Log (rmd.data);
			ret = rmd.rc;
	
			if (rmd.rc == 0) {
				JsonData jd = rmd.data;
				good_id = jd ["good_id"].ToString ();

				Debug.Log ("good_id:" + good_id);
			}
		} catch (System.Exception e) {
		}
	}

	/// <summary>
	/// A fresh RMD replaces the shared one, so keys missing from the reply, or text that is not
	/// JSON, leave its defaults; for example {"rc":3} yields rc 3 with msg and data untouched.
	/// </summary>
	private RMD getRMD (string postRet)
	{
		rmd = new RMD ();
		try {
			JsonData jd = JsonMapper.ToObject (postRet);
			if (null != jd ["rc"]) {
				rmd.setRc (int.Parse (jd ["rc"].ToString ()));
			}
			
			if (null != jd ["msg"]) {
				rmd.setMsg (jd ["msg"].ToString ());	
			}
			
			if (null != jd ["data"]) {
				rmd.setData (jd ["data"]);
			}
		} catch (System.Exception e) {
			
		}
		return rmd;
	}
}
