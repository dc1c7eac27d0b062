/*
 * Delegates and types for a managed Lua binding, each passing the native Lua state as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    /// <summary>
    /// Cdecl marshaling lets native Lua call this delegate through a function pointer; by the Lua C
    /// function convention it returns how many results it pushed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    public delegate int LuaFunctionCallback(IntPtr luaState);

    /// <summary>
    /// Values match the Lua C API thread status codes; zero, which has no member here, means
    /// success.
    /// </summary>
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }
}
