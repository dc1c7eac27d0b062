// Stand-in for the game's server: one seat of a match, a player or a robot, and where it is in the match's steps.
using System.Net.Sockets;

namespace GameServer
{
	public class Role
	{
		public Account Account;
		public ulong Uid;
		public string Name;
		public ushort Sid;
		public uint Team;
		public uint HeroId;
		public uint CardId;
		public bool Prepared;
		public bool Confirmed;
		public bool Loaded;
		public bool Left;
		public NetworkStream Connection;

		public bool IsRobot
		{
			get { return Account == null; }
		}
	}
}
