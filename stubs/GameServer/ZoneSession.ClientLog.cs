// Stand-in for the game's server: the client's critical log (after a match, its battle's performance line), kept in the
// server's log under the role's uid.
using proto;

namespace GameServer
{
	public partial class ZoneSession
	{
		/// <summary>
		/// A report: its line goes to the server's log; nothing is answered.
		/// </summary>
		void ClientLog(ClientCriticalLog req)
		{
			Server.Log("zone: client log of " + (Account != null ? Account.Uid : 0) + ": " + req.msg);
		}
	}
}
