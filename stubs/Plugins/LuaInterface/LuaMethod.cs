// Stand-in for tolua's LuaMethod: a name and the C# function Lua calls by that name in a registered library.
using LuaInterface;

public class LuaMethod
{
	public string name;
	public LuaCSFunction func;

	public LuaMethod(string str, LuaCSFunction f)
	{
		name = str;
		func = f;
	}
}
