using System.IO;
using System.Net;

namespace DRALEBEX
{
	/// <summary>
	/// Reads of numbers that the servers send in network byte order (big-endian).
	/// </summary>
	public static class BinaryReaderExt
	{
		public static short ReadInt16N(this BinaryReader In)
		{
			return IPAddress.NetworkToHostOrder(In.ReadInt16());
		}
	}
}
