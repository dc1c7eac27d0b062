// Stand-in for tolua's LuaInterface.LuaState: one Lua interpreter (MoonSharp) with the value stack that the game's LuaCSFunction wrappers work on through an IntPtr handle.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace LuaInterface
{
	public class LuaState : IDisposable
	{
		static LuaState()
		{
			UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
			Script.GlobalOptions.CustomConverters.SetClrToScriptCustomConversion<LuaStringBuffer>(
				(script, buffer) => DynValue.NewString(buffer.buffer == null ? string.Empty : Encoding.Latin1.GetString(buffer.buffer)));
			Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.String, typeof(LuaStringBuffer),
				v => new LuaStringBuffer(Encoding.Latin1.GetBytes(v.String)));
			Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(LuaFunction),
				v => new LuaFunction(v, FromScript(v.Function.OwnerScript)));
			Script.GlobalOptions.CustomConverters.SetClrToScriptCustomConversion<LuaFunction>((script, f) => f.Value);
			Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.UserData, typeof(Type),
				v => v.UserData.Object == null ? v.UserData.Descriptor.Type : v.UserData.Object as Type);
		}

		static readonly Dictionary<Script, LuaState> sStates = new Dictionary<Script, LuaState>();

		readonly Script mScript;
		GCHandle mHandle;
		readonly List<DynValue> mStack = new List<DynValue>();
		int mBase;
		int mArgCount;

		public LuaState()
		{
			mScript = new Script(CoreModules.Preset_Complete);
			mScript.Options.DebugPrint = s => Console.WriteLine("[Lua] " + s);
			mHandle = GCHandle.Alloc(this);
			sStates[mScript] = this;
		}

		/// <summary>
		/// The handle the game's LuaCSFunction wrappers get as their luaState argument.
		/// </summary>
		public IntPtr L
		{
			get { return GCHandle.ToIntPtr(mHandle); }
		}

		public Script Script
		{
			get { return mScript; }
		}

		public static LuaState FromIntPtr(IntPtr L)
		{
			return (LuaState)GCHandle.FromIntPtr(L).Target;
		}

		static LuaState FromScript(Script script)
		{
			LuaState state;
			sStates.TryGetValue(script, out state);
			return state;
		}

		public object[] DoString(string chunk)
		{
			return ToClrArray(mScript.DoString(chunk));
		}

		public object[] DoFile(string fileName)
		{
			return DoString(System.IO.File.ReadAllText(fileName));
		}

		/// <summary>
		/// A global by name; dots walk into tables ("a.b.c").
		/// </summary>
		public DynValue GetGlobal(string name)
		{
			string[] parts = name.Split('.');
			DynValue value = mScript.Globals.Get(parts[0]);
			for (int i = 1; i < parts.Length && value.Type == DataType.Table; i++)
				value = value.Table.Get(parts[i]);
			return value;
		}

		/// <summary>
		/// Makes a global table of C# functions; each call runs the function in a stack frame holding the Lua arguments,
		/// and the values it pushed (as many as it returns) go back to Lua.
		/// </summary>
		public void RegisterLib(string libName, string name, LuaCSFunction func)
		{
			DynValue lib = mScript.Globals.Get(libName);
			if (lib.Type != DataType.Table)
			{
				lib = DynValue.NewTable(mScript);
				mScript.Globals[libName] = lib;
			}
			lib.Table[name] = DynValue.NewCallback((ctx, args) => CallCSFunction(func, args), name);
		}

		DynValue CallCSFunction(LuaCSFunction func, CallbackArguments args)
		{
			int oldBase = mBase;
			int oldArgs = mArgCount;
			mBase = mStack.Count;
			mArgCount = args.Count;
			for (int i = 0; i < args.Count; i++)
				mStack.Add(args.RawGet(i, true));
			try
			{
				int results = func(L);
				DynValue[] ret = new DynValue[results];
				for (int i = 0; i < results; i++)
					ret[i] = mStack[mStack.Count - results + i];
				return results == 1 ? ret[0] : DynValue.NewTuple(ret);
			}
			finally
			{
				SetTop(mBase);
				mBase = oldBase;
				mArgCount = oldArgs;
			}
		}

		/// <summary>
		/// Number of arguments the running C# function got from Lua.
		/// </summary>
		public int ArgCount
		{
			get { return mArgCount; }
		}

		public int Top
		{
			get { return mStack.Count; }
		}

		public void SetTop(int top)
		{
			if (top < mStack.Count)
				mStack.RemoveRange(top, mStack.Count - top);
		}

		/// <summary>
		/// The value at a Lua stack index: 1 is the running function's first argument, -1 the last pushed value.
		/// </summary>
		public DynValue At(int index)
		{
			int pos = index > 0 ? mBase + index - 1 : mStack.Count + index;
			if (pos < 0 || pos >= mStack.Count)
				return DynValue.Nil;
			return mStack[pos];
		}

		public void Push(object o)
		{
			mStack.Add(ToLua(o));
		}

		public void PushValue(DynValue v)
		{
			mStack.Add(v);
		}

		/// <summary>
		/// Calls fn with the values above oldTop as arguments; they are replaced by its results.
		/// </summary>
		public void Call(DynValue fn, int oldTop)
		{
			DynValue[] args = mStack.GetRange(oldTop, mStack.Count - oldTop).ToArray();
			SetTop(oldTop);
			DynValue ret = mScript.Call(fn, args);
			if (ret.Type == DataType.Tuple)
				mStack.AddRange(ret.Tuple);
			else if (ret.Type != DataType.Void)
				mStack.Add(ret);
		}

		/// <summary>
		/// Takes the values above oldTop off the stack, as C# objects.
		/// </summary>
		public object[] PopValues(int oldTop)
		{
			object[] values = new object[mStack.Count - oldTop];
			for (int i = 0; i < values.Length; i++)
				values[i] = ToClr(mStack[oldTop + i]);
			SetTop(oldTop);
			return values;
		}

		public object[] CallFunction(DynValue fn, object[] args)
		{
			DynValue[] luaArgs = new DynValue[args == null ? 0 : args.Length];
			for (int i = 0; i < luaArgs.Length; i++)
				luaArgs[i] = ToLua(args[i]);
			return ToClrArray(mScript.Call(fn, luaArgs));
		}

		public DynValue ToLua(object o)
		{
			if (o == null)
				return DynValue.Nil;
			if (o is DynValue)
				return (DynValue)o;
			if (o is Enum)
				return DynValue.NewNumber(Convert.ToDouble(o));
			if (o is Type)
				return UserData.CreateStatic((Type)o) ?? UserData.Create(o);
			// A delegate stays a C# object (as tolua pushes it), so it can be handed back where a delegate type is asked.
			if (o is Delegate)
				return UserData.Create(o, UserData.RegisterType(o.GetType()));
			return DynValue.FromObject(mScript, o);
		}

		public object ToClr(DynValue v)
		{
			switch (v.Type)
			{
				case DataType.Nil:
				case DataType.Void:
					return null;
				case DataType.Function:
				case DataType.ClrFunction:
					return new LuaFunction(v, this);
				case DataType.Table:
					return new LuaTable(v.Table);
				default:
					return v.ToObject();
			}
		}

		object[] ToClrArray(DynValue ret)
		{
			if (ret.Type == DataType.Void)
				return new object[0];
			if (ret.Type != DataType.Tuple)
				return new object[] { ToClr(ret) };
			object[] values = new object[ret.Tuple.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = ToClr(ret.Tuple[i]);
			return values;
		}

		public void Dispose()
		{
			sStates.Remove(mScript);
			if (mHandle.IsAllocated)
				mHandle.Free();
			mStack.Clear();
		}
	}
}
