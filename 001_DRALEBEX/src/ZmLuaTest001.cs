/*
 * On Start, runs one Lua file from the data folder in a new LuaState.
 */
using UnityEngine;
using LuaInterface;

public class ZmLuaTest001 : MonoBehaviour
{
	void Start()
	{
		LuaState mLuaState = new LuaState();
		string file = Application.dataPath + "/uLua/Lua/Module/Test/TestLuaView.lua";
		mLuaState.DoFile(file);
	}
	void Update()
	{
	}
}
