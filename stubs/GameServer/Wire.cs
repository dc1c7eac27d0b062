// Stand-in for the game's server: the message framing it shares with the client, and the protobuf encoding (the client's own serializer).
// Zone: sid int16, cmd int32, check_sum int16 (0x7c7a), length int32, uid int64 (the role the message is for), big-endian (20 bytes, as NetworkManager writes), then the body.
// Match: sid, cmd, frame_id, check_sum (0x7c7a), length, each 16 bits big-endian (10 bytes, MatchCmdHead), then the body.
// Replay: the client sends sid, cmd, frame_id, length, each 16 bits big-endian (8 bytes, ReplayCmdHead), and reads the match head.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;

namespace GameServer
{
	public static class Wire
	{
		public const int ZONE_HEAD = 20;
		public const int MATCH_HEAD = 10;
		public const int REPLAY_HEAD = 8;
		public const short CHECK_SUM = 0x7c7a;

		static readonly client.serializer sSerializer = new client.serializer();

		public static byte[] Encode(IExtensible msg)
		{
			MemoryStream ms = new MemoryStream();
			lock (sSerializer)
			{
				sSerializer.Serialize(ms, msg);
			}
			return ms.ToArray();
		}

		public static T Decode<T>(byte[] body) where T : IExtensible
		{
			lock (sSerializer)
			{
				return (T)sSerializer.Deserialize(new MemoryStream(body), null, typeof(T));
			}
		}

		public static byte[] ZoneFrame(uint cmd, ulong uid, byte[] body)
		{
			MemoryStream ms = new MemoryStream(ZONE_HEAD + body.Length);
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(IPAddress.HostToNetworkOrder((short)0));
			w.Write(IPAddress.HostToNetworkOrder((int)cmd));
			w.Write(IPAddress.HostToNetworkOrder(CHECK_SUM));
			w.Write(IPAddress.HostToNetworkOrder(body.Length));
			w.Write(IPAddress.HostToNetworkOrder((long)uid));
			w.Write(body);
			return ms.ToArray();
		}

		public static byte[] MatchFrame(ushort sid, ushort cmd, ushort frameId, byte[] body)
		{
			MemoryStream ms = new MemoryStream(MATCH_HEAD + body.Length);
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(IPAddress.HostToNetworkOrder((short)sid));
			w.Write(IPAddress.HostToNetworkOrder((short)cmd));
			w.Write(IPAddress.HostToNetworkOrder((short)frameId));
			w.Write(IPAddress.HostToNetworkOrder(CHECK_SUM));
			w.Write(IPAddress.HostToNetworkOrder((short)body.Length));
			w.Write(body);
			return ms.ToArray();
		}

		/// <summary>
		/// Reads one zone message; false at the end of the stream.
		/// </summary>
		public static bool ReadZone(Stream s, out uint cmd, out byte[] body)
		{
			byte[] head = new byte[ZONE_HEAD];
			body = null;
			cmd = 0;
			if (!ReadFull(s, head))
				return false;
			cmd = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 2));
			int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 8));
			body = new byte[length];
			return ReadFull(s, body);
		}

		/// <summary>
		/// Reads one match message; false at the end of the stream.
		/// </summary>
		public static bool ReadMatch(Stream s, out ushort sid, out ushort cmd, out byte[] body)
		{
			byte[] head = new byte[MATCH_HEAD];
			body = null;
			sid = 0;
			cmd = 0;
			if (!ReadFull(s, head))
				return false;
			sid = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(head, 0));
			cmd = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(head, 2));
			int length = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(head, 8));
			body = new byte[length];
			return ReadFull(s, body);
		}

		/// <summary>
		/// Reads one message the client sends on the replay connection; false at the end of the stream.
		/// </summary>
		public static bool ReadReplay(Stream s, out ushort cmd, out byte[] body)
		{
			byte[] head = new byte[REPLAY_HEAD];
			body = null;
			cmd = 0;
			if (!ReadFull(s, head))
				return false;
			cmd = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(head, 2));
			int length = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(head, 6));
			body = new byte[length];
			return ReadFull(s, body);
		}

		static bool ReadFull(Stream s, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n;
				try
				{
					n = s.Read(buffer, read, buffer.Length - read);
				}
				catch (IOException)
				{
					return false;
				}
				catch (ObjectDisposedException)
				{
					return false;
				}
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}

		public static void Send(NetworkStream s, byte[] frame)
		{
			lock (s)
			{
				try
				{
					s.Write(frame, 0, frame.Length);
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}
	}
}
