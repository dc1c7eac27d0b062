// Stand-in of the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static readonly object sLock = new object();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One line a key: type letter, key and value, key and strings in Base64.
		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return sValues;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Encoding.UTF8.GetString(Convert.FromBase64String(p[1]));
					switch (p[0])
					{
						case "i": sValues[key] = int.Parse(p[2], CultureInfo.InvariantCulture); break;
						case "f": sValues[key] = float.Parse(p[2], CultureInfo.InvariantCulture); break;
						case "s": sValues[key] = Encoding.UTF8.GetString(Convert.FromBase64String(p[2])); break;
					}
				}
				return sValues;
			}
		}

		static void Set(string key, object value)
		{
			lock (sLock)
			{
				Values[key] = value;
				// Each change is written to the file at once, where Unity writes on Save or on
				// quit.
				Write();
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string k = Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Key));
				if (kv.Value is int) sb.Append("i\t").Append(k).Append('\t').Append(((int)kv.Value).ToString(CultureInfo.InvariantCulture));
				else if (kv.Value is float) sb.Append("f\t").Append(k).Append('\t').Append(((float)kv.Value).ToString("R", CultureInfo.InvariantCulture));
				else sb.Append("s\t").Append(k).Append('\t').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)kv.Value)));
				sb.Append('\n');
			}
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, sb.ToString());
			File.Move(tmp, FilePath, true);
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (sLock)
			{
				object v;
				return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static bool HasKey(string key)
		{
			lock (sLock) return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (sLock)
			{
				if (Values.Remove(key)) Write();
			}
		}

		public static void Save()
		{
			lock (sLock) Write();
		}
	}
}
