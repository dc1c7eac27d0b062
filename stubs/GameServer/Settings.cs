// Stand-in for the game's server: its settings, from the command line first, then the environment, then the defaults.
using System;

namespace GameServer
{
	public class Settings
	{
		public int HttpPort = 12000;
		// The client connects to the login address that the server list names, on this port unless the address names one.
		public int ZonePort = 9001;
		public int MatchPort = 9100;
		// The replay server: the client's NetworkManagerReplay connects to the login server's address on this port.
		public int ReplayPort = 19004;
		public int MatchSize = 6;
		public int FrameMs = 66;
		public int Seconds;
		// The login notice that the server list offers (its text, whatever the language); none when empty.
		public string Notice = string.Empty;

		public static Settings Read(string[] args)
		{
			Settings s = new Settings();
			s.HttpPort = Get(args, "--http", "GAMESERVER_HTTP_PORT", s.HttpPort);
			s.ZonePort = Get(args, "--zone", "GAMESERVER_ZONE_PORT", s.ZonePort);
			s.MatchPort = Get(args, "--match", "GAMESERVER_MATCH_PORT", s.MatchPort);
			s.ReplayPort = Get(args, "--replay", "GAMESERVER_REPLAY_PORT", s.ReplayPort);
			s.MatchSize = Get(args, "--match-size", "GAMESERVER_MATCH_SIZE", s.MatchSize);
			s.FrameMs = Get(args, "--frame-ms", "GAMESERVER_FRAME_MS", s.FrameMs);
			s.Seconds = Get(args, "--seconds", "GAMESERVER_SECONDS", s.Seconds);
			s.Notice = Get(args, "--notice", "GAMESERVER_NOTICE", s.Notice);
			return s;
		}

		static int Get(string[] args, string name, string env, int value)
		{
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == name)
					return int.Parse(args[i + 1]);
			}
			string e = Environment.GetEnvironmentVariable(env);
			return string.IsNullOrEmpty(e) ? value : int.Parse(e);
		}

		static string Get(string[] args, string name, string env, string value)
		{
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == name)
					return args[i + 1];
			}
			string e = Environment.GetEnvironmentVariable(env);
			return string.IsNullOrEmpty(e) ? value : e;
		}
	}
}
