// Stand-in of the Unity engine's UI events (UnityEngine.Events): an event with 3 arguments.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public UnityEvent()
		{
		}

		public void AddListener(UnityAction<T0, T1, T2> call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction<T0, T1, T2> call)
		{
			RemoveCall(call);
		}

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			foreach (Delegate call in PrepareInvoke())
			{
				((UnityAction<T0, T1, T2>)call)(arg0, arg1, arg2);
			}
		}
	}
}
