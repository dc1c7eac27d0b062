// Stand-in for the game's server: one replay connection (TCP). The client names a match by its universal id (1000) and hears its
// record (1001), then asks for its frames a batch at a time (1002) and gets them (1003); at the end it sends GameEnd (1006).
using System;
using System.Net.Sockets;
using proto;

namespace GameServer
{
	public static class ReplayConnection
	{
		public static void Run(Server server, TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			Match match = null;
			ushort cmd;
			byte[] body;
			while (Wire.ReadReplay(stream, out cmd, out body))
			{
				lock (server.Gate)
				{
					try
					{
						switch (cmd)
						{
							case 1000:
								{
									RecordGetGameInfoReq req = Wire.Decode<RecordGetGameInfoReq>(body);
									match = server.Matches.Find(m => m.UniversalId == req.game_universal_id);
									RecordGetGameInfoRsp rsp = new RecordGetGameInfoRsp();
									if (match != null)
									{
										rsp.game_info = match.RecordInfo();
										Server.Log("replay: match " + match.GameId + ", " + rsp.game_info.frame_count + " frames");
									}
									else
									{
										rsp.ret = ZoneSession.ERR_NO_SUCH;
										Server.Log("replay: no match " + req.game_universal_id);
									}
									Wire.Send(stream, Wire.MatchFrame(0, 1001, 0, Wire.Encode(rsp)));
								}
								break;
							case 1002:
								{
									RecordGetFrameReq req = Wire.Decode<RecordGetFrameReq>(body);
									// From begin_frame_id to begin_frame_id + frame_cnt: the client counts its last batch as the
									// frames after the first (the total less the first), so the record's last frame comes with it.
									int first = (int)req.begin_frame_id;
									int last = first + (int)Math.Min(req.frame_cnt, 1000u);
									byte[] frames = match != null ? match.Record(first, last) : new byte[4];
									Wire.Send(stream, Wire.MatchFrame(0, 1003, 0, frames));
								}
								break;
							case E_NetMatchCmd.GAME_END:
								Server.Log("replay: played to the end");
								break;
							default:
								Server.Log("replay: no answer for command " + cmd);
								break;
						}
					}
					catch (Exception e)
					{
						Server.Log("replay " + cmd + ": " + e.Message);
					}
				}
			}
			client.Close();
		}
	}
}
