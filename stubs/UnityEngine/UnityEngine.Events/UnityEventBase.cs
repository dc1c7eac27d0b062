// Stand-in of the Unity engine's UI events (UnityEngine.Events): the listener list every UnityEvent keeps.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEventBase
	{
		private readonly List<Delegate> m_Calls = new List<Delegate>();

		protected void AddCall(Delegate call)
		{
			if (call != null)
			{
				m_Calls.Add(call);
			}
		}

		protected void RemoveCall(Delegate call)
		{
			// Removes every registration of the same target and method, as the engine does.
			m_Calls.RemoveAll(c => c.Equals(call));
		}

		// A copy, so that listeners added or removed while the event runs take effect next time.
		protected Delegate[] PrepareInvoke()
		{
			return m_Calls.ToArray();
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		internal int ListenerCount
		{
			get { return m_Calls.Count; }
		}

		public override string ToString()
		{
			return base.ToString() + " " + GetType().FullName;
		}
	}
}
