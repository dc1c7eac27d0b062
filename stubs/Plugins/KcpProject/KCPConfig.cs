// Stand-in for the KCP library's KcpProject.v2.KCPConfig: the conversation id that the next UdpSocket puts on its datagrams.
namespace KcpProject.v2
{
	public static class KCPConfig
	{
		/// <summary>
		/// Conversation id: the battle session the datagrams belong to (the game's session id).
		/// </summary>
		public static uint Cov;

		public static void SetCov(uint cov)
		{
			Cov = cov;
		}
	}
}
