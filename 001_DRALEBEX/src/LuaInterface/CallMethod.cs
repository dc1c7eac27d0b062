/*
 * Declares Lua interop types: a method-argument record, a delegate that loads a file's bytes by
 * name, a chunk-reader state and the Lua type tags.
 */
using System;

#region 一些类型的定义

namespace LuaInterface
{
    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public System.Type paramsArrayType;
    }


    public delegate byte[] ReadLuaFile(string name);


    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }

    /// <summary>
    /// Explicit values match the Lua C API type codes, so the order of members here does not
    /// matter.
    /// </summary>
    public enum LuaTypes : int
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TBOOLEAN = 1,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
        LUA_TLIGHTUSERDATA = 2
    }
}
#endregion
