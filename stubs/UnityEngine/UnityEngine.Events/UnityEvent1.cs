// Stand-in of the Unity engine's UI events (UnityEngine.Events): an event with 1 argument.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public UnityEvent()
		{
		}

		public void AddListener(UnityAction<T0> call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveCall(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in PrepareInvoke())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
