/*
 * Mutable holder of one server's name, address and port; the KCP fields and UseReliableUdp keep
 * default values until assigned.
 */
namespace DRALEBEX
{
	/// <summary>
	/// 服务器信息
	/// </summary>
	public class ServerInfo
	{
		public string ServerIp;
		public int ServerPort;
		public string ServerName;
		public int KcpMtu;
		public int KcpRto;
		public bool UseReliableUdp;

		public ServerInfo (string name, string ip, int port)
		{
			ServerName = name;
			ServerIp = ip;
			ServerPort = port;
		}
	}
}
