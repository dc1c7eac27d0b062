using System.IO;
using System.Net;

namespace DRALEBEX
{
	/// <summary>
	/// Writes of numbers in network byte order (big-endian), the order BinaryReaderExt reads.
	/// </summary>
	public static class BinaryWritterExt
	{
		public static void WriteN(this BinaryWriter Out, long v)
		{
			Out.Write(IPAddress.HostToNetworkOrder(v));
		}
	}
}
