// Stand-in for the game's server: starts the server list (HTTP), the zone (TCP), the match (TCP), the battle frames (UDP, match port + 1) and the replays (TCP), all on 127.0.0.1.
// Settings: --http N, --zone N, --match N, --replay N, --match-size N (seats of a match, robots filling those the players leave), --frame-ms N, --seconds N (stop after N seconds; 0 runs until stopped),
// or the environment variables GAMESERVER_HTTP_PORT, GAMESERVER_ZONE_PORT, GAMESERVER_MATCH_PORT, GAMESERVER_REPLAY_PORT, GAMESERVER_MATCH_SIZE, GAMESERVER_FRAME_MS, GAMESERVER_SECONDS.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Settings s = Settings.Read(args);
			using (Server server = new Server(s))
			{
				server.Start();
				Console.WriteLine("game server: list http://127.0.0.1:{0}/LiveServerConfig.xml, zone {1}, match {2}, battle udp {3}, replay {4}",
					server.HttpPort, server.ZonePort, server.MatchPort, server.MatchPort + 1, server.ReplayPort);
				Console.Out.Flush();
				if (s.Seconds > 0)
				{
					Thread.Sleep(s.Seconds * 1000);
				}
				else
				{
					// Runs until standard input ends or reads "quit", or the process is stopped.
					string line;
					while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
					{
					}
					if (line == null)
					{
						Thread.Sleep(Timeout.Infinite);
					}
				}
			}
			return 0;
		}
	}
}
