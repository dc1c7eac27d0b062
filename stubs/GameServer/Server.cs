// Stand-in for the game's server: owns the listeners and the shared state. Every handler runs under Gate, so the state needs no other lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		public readonly object Gate = new object();
		public readonly Settings Settings;
		public readonly Accounts Accounts = new Accounts();
		public readonly List<ZoneSession> Sessions = new List<ZoneSession>();
		public readonly List<Match> Matches = new List<Match>();
		// The last lines said to everyone (world chat), newest last, for players who come online later.
		public readonly List<proto.PbChatMsg> ChatLog = new List<proto.PbChatMsg>();
		public const int CHAT_LOG_SIZE = 50;
		// The store orders (their signatures) whose recharge was granted, each once.
		public readonly HashSet<string> PaidOrders = new HashSet<string>();
		public int HttpPort { get; private set; }
		public int ZonePort { get; private set; }
		public int MatchPort { get; private set; }
		// 0 when the replay port was taken (another server on this machine holds it).
		public int ReplayPort { get; private set; }
		public BattleUdp Udp { get; private set; }
		public string AppVersion = "1.0.0";
		public string ResVersion = "1.0.0";

		HttpListener mHttp;
		TcpListener mZone;
		TcpListener mMatch;
		TcpListener mReplay;
		volatile bool mStopped;
		uint mNextGameId = 1;

		public Server(Settings settings)
		{
			Settings = settings;
		}

		public void Start()
		{
			ReadVersion();
			mZone = new TcpListener(IPAddress.Loopback, Settings.ZonePort);
			mZone.Start();
			ZonePort = ((IPEndPoint)mZone.LocalEndpoint).Port;
			mMatch = new TcpListener(IPAddress.Loopback, Settings.MatchPort);
			mMatch.Start();
			MatchPort = ((IPEndPoint)mMatch.LocalEndpoint).Port;
			Udp = new BattleUdp(this, MatchPort + 1);
			try
			{
				mReplay = new TcpListener(IPAddress.Loopback, Settings.ReplayPort);
				mReplay.Start();
				ReplayPort = ((IPEndPoint)mReplay.LocalEndpoint).Port;
			}
			catch (SocketException e)
			{
				Log("replay: port " + Settings.ReplayPort + ": " + e.Message);
				mReplay = null;
			}
			HttpPort = Settings.HttpPort != 0 ? Settings.HttpPort : FreePort();
			mHttp = new HttpListener();
			mHttp.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
			mHttp.Start();
			new Thread(ServeHttp) { IsBackground = true, Name = "http" }.Start();
			new Thread(() => Accept(mZone, RunZone, "zone session")) { IsBackground = true, Name = "zone" }.Start();
			new Thread(() => Accept(mMatch, c => MatchConnection.Run(this, c), "match session")) { IsBackground = true, Name = "match" }.Start();
			if (mReplay != null)
				new Thread(() => Accept(mReplay, c => ReplayConnection.Run(this, c), "replay session")) { IsBackground = true, Name = "replay" }.Start();
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// AppVersion and ResVersion of the shipped Assets/StreamingAssets/Version.txt, found from the
		/// working folder or the program's folder upwards.
		/// </summary>
		void ReadVersion()
		{
			string path = Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory);
			if (path == null)
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int colon = line.IndexOf(':');
				if (colon < 0)
					continue;
				string key = line.Substring(0, colon).Trim();
				string value = line.Substring(colon + 1).Trim();
				if (key == "AppVersion")
					AppVersion = value;
				else if (key == "ResVersion")
					ResVersion = value;
			}
		}

		static string Find(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "Assets", "StreamingAssets", "Version.txt");
				if (File.Exists(p))
					return p;
			}
			return null;
		}

		/// <summary>
		/// The server list (any *ServerConfig.xml): this server, open, at the shipped versions, with
		/// its zone as the login address, and the login notice when one is set (the client reads
		/// NoticeContentURL + language + ".txt" and shows a NoticeID once).
		/// </summary>
		public string ServerList()
		{
			string notice = Settings.Notice.Length == 0 ? string.Empty
				: " IsNeedToShowNotice=\"true\" NoticeContentURL=\"http://127.0.0.1:" + HttpPort + "/Notice_\" NoticeID=\""
				+ Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Settings.Notice))) + "\"";
			return "<ServerConfig>\n"
				+ "  <Version key=\"official_" + AppVersion + "\" serverState=\"true\" serverLoginURL=\"127.0.0.1:" + ZonePort
				+ "\" AppVersion=\"" + AppVersion + "\" ResVersion=\"" + ResVersion
				+ "\" checkCodeVersion=\"false\" IsOpenPermissionRequest=\"false\" AccountSceneIsInLogin=\"true\"" + notice + ">\n"
				+ "    <Region id=\"1\" url=\"127.0.0.1:" + ZonePort + "\"/>\n"
				+ "  </Version>\n"
				+ "</ServerConfig>\n";
		}

		void ServeHttp()
		{
			while (!mStopped)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = mHttp.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					string path = ctx.Request.Url.AbsolutePath;
					byte[] body;
					if (path.EndsWith("ServerConfig.xml", StringComparison.Ordinal))
					{
						body = Encoding.UTF8.GetBytes(ServerList());
						ctx.Response.ContentType = "text/xml";
					}
					else if (Settings.Notice.Length > 0 && path.StartsWith("/Notice_", StringComparison.Ordinal) && path.EndsWith(".txt", StringComparison.Ordinal))
					{
						body = Encoding.UTF8.GetBytes(Settings.Notice);
						ctx.Response.ContentType = "text/plain; charset=utf-8";
					}
					else
					{
						ctx.Response.StatusCode = 404;
						body = Encoding.UTF8.GetBytes("not found");
					}
					ctx.Response.ContentLength64 = body.Length;
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
				catch (Exception e)
				{
					Log("http: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Takes the listener's connections until the server stops, each run on a thread of its own.
		/// </summary>
		void Accept(TcpListener listener, Action<TcpClient> run, string name)
		{
			while (!mStopped)
			{
				TcpClient c;
				try
				{
					c = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				c.NoDelay = true;
				new Thread(() => run(c)) { IsBackground = true, Name = name }.Start();
			}
		}

		void RunZone(TcpClient c)
		{
			ZoneSession s = new ZoneSession(this, c);
			lock (Gate)
			{
				Sessions.Add(s);
			}
			s.Run();
		}

		public uint NextGameId()
		{
			return mNextGameId++;
		}

		public static void Log(string text)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
		}

		public void Dispose()
		{
			mStopped = true;
			try { mHttp.Close(); } catch (Exception) { }
			try { mZone.Stop(); } catch (Exception) { }
			try { mMatch.Stop(); } catch (Exception) { }
			if (mReplay != null)
				mReplay.Stop();
			lock (Gate)
			{
				foreach (Match m in Matches)
					m.Stop();
				foreach (ZoneSession s in Sessions.ToArray())
					s.Close();
			}
			if (Udp != null)
				Udp.Dispose();
		}
	}
}
