// Stand-in of the Unity engine: NetworkPlayer, this machine's address on the network.
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
	public struct NetworkPlayer
	{
		// The first IPv4 address of an interface that is up and not loopback; 127.0.0.1 when there is none.
		public string ipAddress
		{
			get
			{
				foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
						continue;
					foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
					{
						if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
							return ua.Address.ToString();
					}
				}
				return IPAddress.Loopback.ToString();
			}
		}
	}
}
