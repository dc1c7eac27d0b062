// Stand-in of the Unity engine's UI events (UnityEngine.Events): an event with 0 arguments.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public UnityEvent()
		{
		}

		public void AddListener(UnityAction call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveCall(call);
		}

		public void Invoke()
		{
			foreach (Delegate call in PrepareInvoke())
			{
				((UnityAction)call)();
			}
		}
	}
}
