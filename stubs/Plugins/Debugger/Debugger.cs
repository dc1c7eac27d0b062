// Stand-in for the Lua plug-in's (uLua/tolua) Debugger: log lines through the engine's Debug, formatted when arguments are given.
using UnityEngine;

public static class Debugger
{
	public static void Log(string str, params object[] args)
	{
		Debug.Log(Format(str, args));
	}

	public static void LogError(string str, params object[] args)
	{
		Debug.LogError(Format(str, args));
	}

	static string Format(string str, object[] args)
	{
		if (args == null || args.Length == 0)
			return str;
		return string.Format(str, args);
	}
}
