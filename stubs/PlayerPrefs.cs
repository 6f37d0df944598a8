// Stand-in for the PreviewLabs.PlayerPrefs save script: values in memory, Flush writes them to PlayerPrefs.txt under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string UnB64(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

		// Reads the file on first use and again whenever persistentDataPath has changed.
		static Dictionary<string, object> Values
		{
			get
			{
				string dir = UnityEngine.Application.persistentDataPath;
				if (loadedFrom == dir) return values;
				loadedFrom = dir;
				values.Clear();
				if (!File.Exists(FilePath)) return values;
				// line: base64(key) type base64(value), type i/f/b/s
				foreach (var line in File.ReadAllLines(FilePath))
				{
					var p = line.Split(' ');
					if (p.Length != 3) continue;
					string v = UnB64(p[2]);
					object o;
					switch (p[1])
					{
					case "i": o = int.Parse(v, CultureInfo.InvariantCulture); break;
					case "f": o = float.Parse(v, CultureInfo.InvariantCulture); break;
					case "b": o = bool.Parse(v); break;
					default: o = v; break;
					}
					values[UnB64(p[0])] = o;
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object o;
			return Values.TryGetValue(key, out o) && o is T ? (T)o : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static bool GetBool(string key) { return Get(key, false); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetBool(string key, bool value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Flush()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : kv.Value is bool ? "b" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(B64(kv.Key) + " " + type + " " + B64(v));
			}
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
