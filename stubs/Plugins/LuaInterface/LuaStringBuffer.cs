// Stand-in for tolua's LuaInterface.LuaStringBuffer: raw bytes that cross to Lua as a Lua string (one character a byte) and back.
namespace LuaInterface
{
	public class LuaStringBuffer
	{
		public byte[] buffer;

		public LuaStringBuffer(byte[] buf)
		{
			buffer = buf;
		}
	}
}
