// Stand-in for tolua's LuaInterface.LuaDLL (the native Lua API): luaL_error raises a Lua error in the running script.
using System;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public static class LuaDLL
	{
		/// <summary>
		/// Never returns: throws the error into the Lua code that called the C# function.
		/// </summary>
		public static int luaL_error(IntPtr luaState, string message)
		{
			throw new ScriptRuntimeException(message);
		}
	}
}
