/*
 * Keeps a last-in-first-out stack of reusable StreamTool objects: Get pops the most recently
 * returned tool, or builds a new one with 1024 when the stack is empty. Put clears a tool and
 * pushes it back. Dispose runs once and disposes every tool still in the stack.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace DRALEBEX
{
	public sealed class StreamPool:System.IDisposable
	{
        private bool mDisposed = false; // 是否已被释放的状态
        // 池中对象
        private List<StreamTool> mImpl = new List<StreamTool>();

		public StreamPool()
		{
		}

		~StreamPool()
		{
			this.Dispose();
		}

		#region IDisposable Members

		public void Dispose()
		{
            if(mDisposed)
            {
                return;
            }

            mDisposed = true;

			for(int i = 0, e = mImpl.Count; i < e; i ++)
			{
				mImpl[i].Dispose();
			}
			mImpl.Clear();
		}

		#endregion

		public StreamTool Get()
		{
			StreamTool st = null;

			int n = mImpl.Count - 1;
			if(n >= 0)
			{
				st = mImpl[n];
				mImpl.RemoveAt(n);
			}
			else
			{
				st = new StreamTool(1024);
			}

			return st;
		}

		public void Put(StreamTool st)
		{
			st.Clear();
			mImpl.Add(st);
		}
	}
}
