// Stand-in for the game's server: one match connection (TCP). The server speaks first (a heartbeat, 1000), as the client takes the
// first data as the sign that the link is up; the sid in each message's head names the player.
using System;
using System.Net.Sockets;
using proto;

namespace GameServer
{
	public static class MatchConnection
	{
		public static void Run(Server server, TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			Wire.Send(stream, Wire.MatchFrame(0, E_NetMatchCmd.GAME_HEART_BEAT, 0, Wire.Encode(new GameHeartBeat())));
			Role role = null;
			Match match = null;
			ushort sid;
			ushort cmd;
			byte[] body;
			while (Wire.ReadMatch(stream, out sid, out cmd, out body))
			{
				lock (server.Gate)
				{
					try
					{
						if (role == null)
						{
							Account a = server.Accounts.BySid(sid);
							match = a != null ? a.Match : null;
							role = match != null ? match.RoleBySid(sid) : null;
							if (role == null)
							{
								Server.Log("match: no match for sid " + sid);
								// Asked after its match, the client hears there is none.
								if (cmd == E_NetMatchCmd.GAME_GET_INIT_INFO)
								{
									GameGetInitInfoRsp none = new GameGetInitInfoRsp();
									none.ret = new Ret();
									none.game_status = (uint)EGameStatus.E_GAME_STATUS_NOT_EXIST;
									Wire.Send(stream, Wire.MatchFrame(sid, 11103, 0, Wire.Encode(none)));
								}
								continue;
							}
							Server.Log("match " + match.GameId + ": " + role.Name + " (sid " + sid + ") connected");
							role.Connection = stream;
							role.Left = false;
							match.Joined(role);
						}
						match.Handle(role, cmd, body);
					}
					catch (Exception e)
					{
						Server.Log("match " + cmd + ": " + e.Message);
					}
				}
			}
			lock (server.Gate)
			{
				if (role != null && role.Connection == stream)
					role.Connection = null;
			}
			client.Close();
		}
	}
}
