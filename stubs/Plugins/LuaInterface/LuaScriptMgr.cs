// Stand-in for tolua's LuaScriptMgr: owns the game's Lua state (MoonSharp), binds the game's C# side to it and runs its scripts.
using System;
using LuaInterface;
using MoonSharp.Interpreter;

public class LuaScriptMgr
{
	LuaState mLua;

	public LuaScriptMgr()
	{
		mLua = new LuaState();
	}

	public LuaState lua
	{
		get { return mLua; }
	}

	/// <summary>
	/// Binds the game's C# side: the DelegateFactory library and the classes the game marks as called by Lua.
	/// </summary>
	public void Start()
	{
		IntPtr L = mLua.L;
		DelegateFactory.Register(L);
		DelegateFactoryWrap.Register(L);
		Type[] calledByLua = new Type[]
		{
			typeof(DRALEBEX.LuaEntrance),
			typeof(DRALEBEX.LuaResLoader),
			typeof(DRALEBEX.LuaExtTools),
			typeof(DRALEBEX.LuaPbCache),
			typeof(DRALEBEX.LuaMsgPipe),
		};
		for (int i = 0; i < calledByLua.Length; i++)
			mLua.Script.Globals[calledByLua[i].Name] = UserData.CreateStatic(calledByLua[i]);
		// The other classes the scripts name, as tolua's LuaBinder binds them; a class passes as the Type where one is asked.
		Type[] bound = new Type[]
		{
			typeof(UnityEngine.UI.Text),
			typeof(UnityEngine.UI.Button),
			typeof(DRALEBEX.UIPanelManager),
		};
		for (int i = 0; i < bound.Length; i++)
			mLua.Script.Globals[bound[i].Name] = UserData.CreateStatic(bound[i]);
	}

	public void Destroy()
	{
		if (mLua == null)
			return;
		DelegateFactory.Clear();
		mLua.Dispose();
		mLua = null;
	}

	/// <summary>
	/// Runs a chunk and returns what it returns.
	/// </summary>
	public object[] DoString(string str)
	{
		return mLua.DoString(str);
	}

	/// <summary>
	/// The global function of that name (dots walk into tables), or null.
	/// </summary>
	public LuaFunction GetLuaFunction(string name)
	{
		DynValue fn = mLua.GetGlobal(name);
		if (fn.Type != DataType.Function && fn.Type != DataType.ClrFunction)
			return null;
		return new LuaFunction(fn, mLua);
	}

	public static void RegisterLib(IntPtr L, string libName, LuaMethod[] regs)
	{
		LuaState state = LuaState.FromIntPtr(L);
		for (int i = 0; i < regs.Length; i++)
			state.RegisterLib(libName, regs[i].name, regs[i].func);
	}

	/// <summary>
	/// The argument at stackPos as a function; anything else raises a Lua error.
	/// </summary>
	public static LuaFunction GetLuaFunction(IntPtr L, int stackPos)
	{
		LuaState state = LuaState.FromIntPtr(L);
		DynValue v = state.At(stackPos);
		if (v.Type != DataType.Function && v.Type != DataType.ClrFunction)
			LuaDLL.luaL_error(L, string.Format("bad argument #{0} (function expected, got {1})", stackPos, v.Type.ToLuaTypeString()));
		return new LuaFunction(v, state);
	}

	public static void Push(IntPtr L, object o)
	{
		LuaState.FromIntPtr(L).Push(o);
	}

	public static void PushObject(IntPtr L, object o)
	{
		LuaState.FromIntPtr(L).Push(o);
	}

	public static void PushVarObject(IntPtr L, object o)
	{
		LuaState.FromIntPtr(L).Push(o);
	}

	/// <summary>
	/// Raises a Lua error unless the running C# function got exactly count arguments.
	/// </summary>
	public static void CheckArgsCount(IntPtr L, int count)
	{
		int n = LuaState.FromIntPtr(L).ArgCount;
		if (n != count)
			LuaDLL.luaL_error(L, string.Format("no overload takes {0} arguments (expected {1})", n, count));
	}
}
