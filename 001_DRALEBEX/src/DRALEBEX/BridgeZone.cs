using System;
using System.Collections.Generic;
using ProtoBuf;

namespace DRALEBEX
{
	/// <summary>
	/// Dispatches zone (lobby) messages by their command id. Protobuf handlers get the body decoded
	/// by PBReflectorZone; stream handlers run only when the command has no protobuf handlers.
	/// </summary>
	public class BridgeZone : SimpleSingleton<BridgeZone>, IBridge
	{
		/// <summary>
		/// Calls each stream handler with st.
		/// </summary>
		public class Fn1Iterator : XFnList<Action<StreamTool>>.IIterator
		{
			public StreamTool st;

			public void Call(Action<StreamTool> fn)
			{
				fn(st);
			}
		}

		/// <summary>
		/// Calls each protobuf handler with rsp.
		/// </summary>
		public class Fn2Iterator : XFnList<Action<IExtensible>>.IIterator
		{
			public IExtensible rsp;

			public void Call(Action<IExtensible> fn)
			{
				fn(rsp);
			}
		}

		private Fn1Iterator mIter1 = new Fn1Iterator();
		private Fn2Iterator mIter2 = new Fn2Iterator();
		public Dictionary<uint, XFnList<Action<StreamTool>>> mMap = new Dictionary<uint, XFnList<Action<StreamTool>>>();
		public Dictionary<uint, XFnList<Action<IExtensible>>> mMap2 = new Dictionary<uint, XFnList<Action<IExtensible>>>();
		List<Action<uint>> mRspCallbackList;

		public BridgeZone()
		{
			// The lobby handlers live as long as the game, across scene changes.
			SuspendThis(true);
		}

		public void Regist(uint cmd, Action<StreamTool> fn)
		{
			XFnList<Action<StreamTool>> fnList = null;
			if (!this.mMap.TryGetValue(cmd, out fnList))
			{
				fnList = new XFnList<Action<StreamTool>>();
				this.mMap.Add(cmd, fnList);
			}
			fnList.Add(fn);
		}

		public void Regist(uint cmd, Action<IExtensible> fn)
		{
			XFnList<Action<IExtensible>> fnList = null;
			if (!this.mMap2.TryGetValue(cmd, out fnList))
			{
				fnList = new XFnList<Action<IExtensible>>();
				this.mMap2.Add(cmd, fnList);
			}
			fnList.Add(fn);
		}

		public void Remove(uint cmd, Action<StreamTool> fn)
		{
			XFnList<Action<StreamTool>> fnList = null;
			if (this.mMap.TryGetValue(cmd, out fnList))
			{
				fnList.Remove(fn);
			}
		}

		public void Remove(uint cmd, Action<IExtensible> fn)
		{
			XFnList<Action<IExtensible>> fnList = null;
			if (this.mMap2.TryGetValue(cmd, out fnList))
			{
				fnList.Remove(fn);
			}
		}

		/// <summary>
		/// stream holds the body from its Position to its end. Listeners hear every arrival first.
		/// </summary>
		public void Invoke(uint cmd, StreamTool stream)
		{
			InvokeCallback(cmd);
			XFnList<Action<StreamTool>> fnList = null;
			XFnList<Action<IExtensible>> fnList2 = null;
			if (this.mMap2.TryGetValue(cmd, out fnList2) && fnList2.Count > 0)
			{
				IExtensible inst = PBReflectorZone.MakeInstance(cmd, stream.Buffer);
				if (inst != null)
				{
					this.mIter2.rsp = inst;
					fnList2.ForEach(this.mIter2);
				}
			}
			else if (this.mMap.TryGetValue(cmd, out fnList))
			{
				this.mIter1.st = stream;
				fnList.ForEach(this.mIter1);
			}
		}

		/// <summary>
		/// Delivers an already built message to the protobuf handlers only.
		/// </summary>
		public void Test(uint cmd, IExtensible rsp)
		{
			XFnList<Action<IExtensible>> fnList = null;
			if (this.mMap2.TryGetValue(cmd, out fnList))
			{
				this.mIter2.rsp = rsp;
				fnList.ForEach(this.mIter2);
			}
		}

		/// <summary>
		/// fn hears the command id of every arrival.
		/// </summary>
		public void SetCallback(Action<uint> fn)
		{
			if (null == mRspCallbackList)
				mRspCallbackList = new List<Action<uint>>();
			mRspCallbackList.Add(fn);
		}

		private void InvokeCallback(uint rspID)
		{
			if (null != mRspCallbackList)
			{
				for (int i = 0, max = mRspCallbackList.Count; i < max; ++i)
				{
					Action<uint> callback = mRspCallbackList[i];
					if (null != callback)
					{
						callback(rspID);
					}
				}
			}
		}
	}
}
