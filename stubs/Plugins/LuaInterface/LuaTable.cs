// Stand-in for tolua's LuaInterface.LuaTable: a Lua table held by C#, read and written by key.
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public class LuaTable
	{
		readonly Table mTable;

		public LuaTable(Table table)
		{
			mTable = table;
		}

		public object this[string key]
		{
			get { return mTable.Get(key).ToObject(); }
			set { mTable[key] = value; }
		}
	}
}
