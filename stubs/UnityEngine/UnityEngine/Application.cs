// Stand-in of the Unity engine: Application (paths from the game folder, platform Android, log events, quit).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		static string sRoot;
		static string sPersistent;

		// The game's folder: GAME_ROOT, else the nearest folder up from the current one that holds Assets/.
		internal static string GameRoot
		{
			get
			{
				if (sRoot != null) return sRoot;
				string env = Environment.GetEnvironmentVariable("GAME_ROOT");
				if (!string.IsNullOrEmpty(env))
				{
					sRoot = Path.GetFullPath(env);
					return sRoot;
				}
				for (string dir = Directory.GetCurrentDirectory(); dir != null; dir = Path.GetDirectoryName(dir))
				{
					if (Directory.Exists(Path.Combine(dir, "Assets")))
					{
						sRoot = dir;
						return sRoot;
					}
				}
				sRoot = Directory.GetCurrentDirectory();
				return sRoot;
			}
		}

		public static string dataPath { get { return Path.Combine(GameRoot, "Assets").Replace('\\', '/'); } }
		public static string streamingAssetsPath { get { return Path.Combine(GameRoot, "Assets", "StreamingAssets").Replace('\\', '/'); } }

		// GAME_PERSISTENT_PATH, else a folder under the user's home (or the temp folder).
		public static string persistentDataPath
		{
			get
			{
				if (sPersistent != null) return sPersistent;
				string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
				if (string.IsNullOrEmpty(p))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
					if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
					p = Path.Combine(home, ".game-client", "persistent");
				}
				Directory.CreateDirectory(p);
				sPersistent = Path.GetFullPath(p).Replace('\\', '/');
				return sPersistent;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				switch (lang)
				{
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "tr": return SystemLanguage.Turkish;
					case "pl": return SystemLanguage.Polish;
					default: return SystemLanguage.English;
				}
			}
		}

		// Loopback counts as a network: the game's server stand-in runs on this machine.
		public static NetworkReachability internetReachability
		{
			get
			{
				try
				{
					foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
					{
						if (ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up) return NetworkReachability.ReachableViaLocalAreaNetwork;
					}
				}
				catch (Exception)
				{
				}
				return NetworkReachability.NotReachable;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineLoop.RequestQuit();
		}

		[ThreadStatic] static bool sInLog;
		static readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<string, string, LogType>> sOtherThreadLogs = new System.Collections.Concurrent.ConcurrentQueue<Tuple<string, string, LogType>>();

		// logMessageReceived hears the main thread's logs at once and other threads' logs at the next frame,
		// as the engine does.
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (sInLog) return;
			sInLog = true;
			try
			{
				if (!EngineLoop.OnMainThread)
				{
					sOtherThreadLogs.Enqueue(Tuple.Create(condition, stackTrace, type));
					return;
				}
				LogCallback cb = logMessageReceived;
				if (cb != null) cb(condition, stackTrace, type);
			}
			finally
			{
				sInLog = false;
			}
		}

		internal static void DeliverOtherThreadLogs()
		{
			Tuple<string, string, LogType> log;
			while (sOtherThreadLogs.TryDequeue(out log))
			{
				LogCallback cb = logMessageReceived;
				if (cb != null) cb(log.Item1, log.Item2, log.Item3);
			}
		}
	}
}
