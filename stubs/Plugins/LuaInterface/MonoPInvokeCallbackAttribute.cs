// Stand-in for the MonoPInvokeCallback attribute tolua puts on C# functions that Lua calls: a marker naming the delegate type.
using System;

namespace LuaInterface
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public Type type;

		public MonoPInvokeCallbackAttribute(Type t)
		{
			type = t;
		}
	}
}
