// Stand-in of the Unity engine: MonoBehaviour (script component: messages, coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mEnableCalled;

		// Awake once, then OnEnable/OnDisable as the object goes active or inactive.
		internal override void OnHierarchyActive(bool active)
		{
			if (active)
			{
				if (!mAwoken)
				{
					mAwoken = true;
					EngineLoop.CallMessage(this, "Awake");
					if (!IsLive) return;
				}
				if (mEnabled) DoEnable();
			}
			else
			{
				DoDisable();
				EngineLoop.StopCoroutines(this, null);
			}
		}

		internal override void OnEnabledChanged(bool value)
		{
			if (!mAwoken)
			{
				if (value) OnHierarchyActive(true);
				return;
			}
			if (value) DoEnable(); else DoDisable();
		}

		internal void DoEnable()
		{
			if (mEnableCalled) return;
			mEnableCalled = true;
			EngineLoop.CallMessage(this, "OnEnable");
		}

		internal void DoDisable()
		{
			if (!mEnableCalled) return;
			mEnableCalled = false;
			EngineLoop.CallMessage(this, "OnDisable");
		}

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = EngineLoop.InvokeForEnumerator(this, methodName);
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			if (routine != null) EngineLoop.StopCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			EngineLoop.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this, null);
		}

		// ---- Invoke ----
		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineLoop.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.CancelInvoke(this, methodName);
		}
	}
}
