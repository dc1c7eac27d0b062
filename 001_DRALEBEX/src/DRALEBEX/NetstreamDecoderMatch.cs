/*
 * Decodes match messages from a QueueBuffer filled elsewhere and hands each body to BridgeMatch by
 * command. SetUp must run first: it creates the buffer and the reusable stream and registers
 * InvokeUpdate as a net handler with GameLogic. On each tick a 10-byte head is read once enough
 * bytes are buffered, then the body is awaited, across later ticks if needed. The pending size and
 * command are kept in fields between ticks, and any exception in Update disposes the decoder.
 */
using System;
using UnityEngine;

namespace DRALEBEX{
	//解码器，必须保证Match必须进入实例化
	public class NetstreamDecoderMatch:IDisposable{

		public QueueBuffer Buffer {get {return mBuffer;}}


		const int HEAD_SIZE = 10;

		BridgeMatch mBridge;
		QueueBuffer mBuffer;	
		StreamTool mCachedStream;

		bool mDisposed = false;
		//解包的信息
		ushort mCurMsgSize;
		ushort mCurCmd;
        MatchCmdHead mRecvHead = new MatchCmdHead();

		public void Dispose()
		{
			try
			{
				if(!mDisposed)
				{
					GameLogic.Instance.RemoveNetHandler(InvokeUpdate);
					mDisposed = true;
					if(mBuffer != null)
					{
						mBuffer.Dispose();
						mBuffer = null;
					}
					mBridge = null;
					if(mCachedStream != null)
					{
						mCachedStream.Dispose();
						mCachedStream = null;
					}
				}
			}
			catch(System.Exception ){}
		}


		public NetstreamDecoderMatch SetUp()
		{
			mBridge = BridgeMatch.Instance;
			mBuffer = new  QueueBuffer();
			mCachedStream = new  StreamTool(8192);
			GameLogic.Instance.AddNetHandler(InvokeUpdate);
			return this;
		}

		public bool InvokeUpdate(float t)
		{
			Update();
			return false;
		}

        public MatchCmdHead GetHead()
        {
            return mRecvHead;
        }

		public void Update()
		{
			try{
				if(mBridge != null)
				{
					while (true) //只有服务器方面知道,每次发送包的数量是否是合适多的, B n, F O
					{
						// Zero size and zero command together mean no head is pending, so a new
						// head is read; otherwise the earlier head's body is still awaited.
						if( mCurMsgSize == 0 && mCurCmd == 0)
						{
							if(mBuffer != null && mBuffer.IsLonger(HEAD_SIZE))
							{
								mBuffer.ReadHeadMatch(mRecvHead, out mCurMsgSize, out mCurCmd);
								if(!ProcessBody())
									break;
							}
							else
								break;
						}
						else
						{
							if(!ProcessBody())
								break;
						}
					}
				}
			}catch (System.Exception )
			{
				Dispose();
			}
		}

		//return : 是否是容许的消息
		bool ProcessBody()
		{
			const uint invalidate = 0;
			// A zero command means no head is pending, so there is no body to read and the loop
			// stops.
			if(mCurCmd == invalidate || mCurCmd == 0)
				return false;


			if(mBuffer.IsLonger(mCurMsgSize))
			{
				try{
					mCachedStream.Clear();
					mBuffer.WriteToStreamTool(mCachedStream, mCurMsgSize);
					mBridge.Invoke(mCurCmd, mCachedStream);

					mCurMsgSize = 0;
					mCurCmd = 0;
				}
				catch(Exception)
				{
					mCurMsgSize = 0;
					mCurCmd = 0;
					return false;
				}

				return true;
			}
			else
				return false;
		}


	}
}
