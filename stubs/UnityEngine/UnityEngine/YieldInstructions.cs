// Stand-in of the Unity engine: what a coroutine can wait on (Coroutine, WaitForSeconds, WaitForEndOfFrame, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoot;
		internal readonly string mMethodName;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal float mWaitUntil;
		internal int mYieldFrame;
		internal bool mYieldedAtEnd;
		internal bool mDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			mOwner = owner;
			mRoot = routine;
			mMethodName = methodName;
			mStack.Push(routine);
		}

		internal void Stop() { mDone = true; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string mSceneName;
		internal float mProgress;
		internal bool mDone;

		internal virtual bool Done { get { return mDone; } }

		public bool isDone { get { return Done; } }
		public float progress { get { return Done ? 1f : mProgress; } }
		public bool allowSceneActivation { get; set; } = true;

		internal void Finish()
		{
			mProgress = 1f;
			mDone = true;
		}
	}
}
