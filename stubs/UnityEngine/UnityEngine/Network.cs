// Stand-in of the Unity engine: the legacy Network API, only Network.player (this machine as a network player).
namespace UnityEngine
{
	public static class Network
	{
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer(); }
		}
	}
}
