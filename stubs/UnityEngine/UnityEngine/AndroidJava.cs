// Stand-in of the Unity engine: AndroidJavaClass and AndroidJavaObject. There is no Java runtime here: calls go to
// classes that stand-ins register (AndroidJavaClass.Register); a class nobody registered answers as a device SDK
// with nothing signed in: calls do nothing and queries give the type's empty value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Answers a call: (method, args) -> result (null for void calls).
		static readonly Dictionary<string, Func<string, object[], object>> sClasses = new Dictionary<string, Func<string, object[], object>>();

		readonly string mClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
		}

		public static void Register(string className, Func<string, object[], object> handler)
		{
			lock (sClasses) sClasses[className] = handler;
		}

		internal object Dispatch(string methodName, object[] args)
		{
			Func<string, object[], object> handler;
			lock (sClasses)
			{
				if (!sClasses.TryGetValue(mClassName, out handler)) return null;
			}
			return handler(methodName, args ?? new object[0]);
		}

		static T As<T>(object value)
		{
			if (value is T) return (T)value;
			if (value == null) return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
			return (T)Convert.ChangeType(value, typeof(T));
		}

		public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Dispatch(methodName, args)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
