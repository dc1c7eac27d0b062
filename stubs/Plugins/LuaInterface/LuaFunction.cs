// Stand-in for tolua's LuaInterface.LuaFunction: a Lua function held by C#, called directly or through the LuaState stack (BeginPCall, Push, PCall, PopValues, EndPCall).
using System;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public class LuaFunction
	{
		readonly DynValue mFunction;
		readonly LuaState mState;

		public LuaFunction(DynValue function, LuaState state)
		{
			mFunction = function;
			mState = state;
		}

		public DynValue Value
		{
			get { return mFunction; }
		}

		/// <summary>
		/// Calls the function with the arguments and returns its results (numbers as double, tables as LuaTable).
		/// </summary>
		public object[] Call(params object[] args)
		{
			return mState.CallFunction(mFunction, args);
		}

		public IntPtr GetLuaState()
		{
			return mState.L;
		}

		/// <summary>
		/// Marks the stack top; the arguments for PCall are pushed above it.
		/// </summary>
		public int BeginPCall()
		{
			return mState.Top;
		}

		/// <summary>
		/// Calls the function with the nargs values pushed since BeginPCall; its results take their place.
		/// </summary>
		public void PCall(int oldTop, int nargs)
		{
			mState.Call(mFunction, mState.Top - nargs);
		}

		public object[] PopValues(int oldTop)
		{
			return mState.PopValues(oldTop);
		}

		public void EndPCall(int oldTop)
		{
			mState.SetTop(oldTop);
		}
	}
}
