// Stand-in for the game's server (what GameManagerInterface posts to): a small HTTP server on 127.0.0.1.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer : System.IDisposable
{
	HttpListener listener = new HttpListener ();
	Dictionary<string, string> goods = new Dictionary<string, string> ();
	Thread thread;

	public string Url { get; private set; }

	// codes: "CODE=good_id" pairs, each code good for one exchange
	public GameServer (int port = 0, params string[] codes)
	{
		foreach (string c in codes) {
			int i = c.IndexOf ('=');
			goods [c.Substring (0, i)] = c.Substring (i + 1);
		}
		if (port == 0) {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add (Url + "/");
		listener.Start ();
		thread = new Thread (Serve) { IsBackground = true };
		thread.Start ();
	}

	public void Dispose ()
	{
		listener.Close ();
	}

	void Serve ()
	{
		while (true) {
			HttpListenerContext ctx;
			try {
				ctx = listener.GetContext ();
			} catch (System.Exception) {
				return;
			}
			string body = new StreamReader (ctx.Request.InputStream, Encoding.UTF8).ReadToEnd ();
			byte[] answer = Encoding.UTF8.GetBytes (Answer (ctx.Request.QueryString ["func"], body).ToJson ());
			ctx.Response.ContentType = "application/json";
			ctx.Response.ContentLength64 = answer.Length;
			ctx.Response.OutputStream.Write (answer, 0, answer.Length);
			ctx.Response.Close ();
		}
	}

	JsonData Answer (string func, string body)
	{
		JsonData req;
		try {
			req = JsonMapper.ToObject (body);
		} catch (System.Exception) {
			return Fail ("bad request body");
		}
		if (!req.IsObject)
			return Fail ("bad request body");

		if (func == "loginByDevNo") {
			string devn = Field (req, "devn");
			if (string.IsNullOrEmpty (devn))
				return Fail ("no device number");
			JsonData data = new JsonData ();
			data ["sesn"] = System.Guid.NewGuid ().ToString ("N");
			data ["id"] = DevnId (devn);
			data ["name"] = Field (req, "name");
			data ["himg"] = Field (req, "himg");
			data ["data"] = false;
			return Ok (data);
		}
		if (func == "exchangeGood_NS") {
			string code = Field (req, "code");
			lock (goods) {
				if (code == null || !goods.ContainsKey (code))
					return Fail ("invalid or used code");
				JsonData data = new JsonData ();
				data ["good_id"] = goods [code];
				goods.Remove (code);
				return Ok (data);
			}
		}
		return Fail ("unknown func: " + func);
	}

	static string Field (JsonData req, string key)
	{
		return req.ContainsKey (key) && req [key] != null ? req [key].ToString () : null;
	}

	// a stable number from the device number (FNV-1a)
	static string DevnId (string devn)
	{
		uint h = 2166136261;
		foreach (byte b in Encoding.UTF8.GetBytes (devn))
			h = (h ^ b) * 16777619;
		return h.ToString ();
	}

	static JsonData Ok (JsonData data)
	{
		JsonData r = new JsonData ();
		r ["rc"] = 0;
		r ["msg"] = "ok";
		r ["data"] = data;
		return r;
	}

	static JsonData Fail (string msg)
	{
		JsonData r = new JsonData ();
		r ["rc"] = 1;
		r ["msg"] = msg;
		return r;
	}
}
