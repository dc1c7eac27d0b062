using UnityEngine;
using LuaInterface;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
	/// <summary>
	/// Shared state between C# and Lua for a single in-flight message; each new message overwrites
	/// the previous one.
	/// </summary>
	public class LuaPbCache
	{
		public const string LUA_NET_MSG_CMD = "LUA_NET_MSG_CMD";

		/// <summary>
		/// 当前接收命令
		/// </summary>
		public static int mCurRspCMD = 0;

		/// <summary>
		/// 当前请求命令
		/// </summary>
		public static int mCurReqCMD = 0;

		/// <summary>
		/// 正在发送的数据流
		/// </summary>
		public static LuaStringBuffer mMsgSend;

		/// <summary>
		/// 正在接收的数据流
		/// </summary>
		public static LuaStringBuffer mMsgReceived = new LuaStringBuffer(null);

		/// <summary>
		/// 读写流使用的临时字节缓存 8K
		/// </summary>
		public static byte[] m_bytesForSwap = new byte[1024 * 8];

	}
}
