//it`s for Replay V3
using System;
using System.Collections.Generic;
using TBL;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
/// <summary>
/// Fetches a recorded match from the replay server and feeds it to the frame driver. Game info
/// comes first, then frames arrive in chunks of up to CACHE_SIZE, each queued as its own stream and
/// pushed one per tick.
/// </summary>
public class KReplayLogic: IUpdateItemLogic, IDisposable
{
    //owner
    private ulong mGameID;
    private uint mPlayerID;

    //data

    private Queue<StreamTool> mMsgDataQueue = new Queue<StreamTool>(CACHE_SIZE);
    /// <summary>
    /// Set while a frame request (1002) is outstanding and cleared once its 1003 reply is decoded,
    /// so at most one request is in flight.
    /// </summary>
    private bool mRequesting = false;
    private int mRecvFrames;
    private int mTotalFrames;
    private int mPlayedFrame;
    private Stack<StreamTool> mPool = new Stack<StreamTool>(256);

    //const
    private const int CACHE_SIZE = 60;
    private const int MARGIN_SIZE = 30;
    private int mReqStart;
    private int mReqEnd;

    private proto.RecordGetGameInfoRsp mRspGameInfo;
    private List<ulong> mCheckSum;
    private proto.RecordGetFrameReq mReqGetFrame = new proto.RecordGetFrameReq();
    private proto.RecordGetGameInfoReq mReqGetGameInfo = new proto.RecordGetGameInfoReq();
    private proto.RecordGetFrameRsp mRspFrame;
    private int nnn;
    private Func<float, bool> mOnFrameUpdate;
    private bool mFinished;

    //bat
    private byte[] mSwap = new byte[4];

    private UdpServerPackHead mPack = new UdpServerPackHead();
    private UdpServerHead mFrameHead = new UdpServerHead();
    private UdpActionHead mActionHead = new UdpActionHead();



    public KReplayLogic()
    {
        KernalCache.Instance.DriverTimer.Add(this);
    }

    public static KReplayLogic Current
    {
        get { return KernalCache.Instance.ReplayScene; }
    }

    public void Dispose()
    {
    }

    public bool OnUpdate()
    {
        return false;
    }
    /// <summary>
    /// Builds an instance, which the constructor adds to the driver timer, and hands it to
    /// KernalCache.SetScene.
    /// </summary>
    public static KReplayLogic Create()
    {
        KReplayLogic rl = new KReplayLogic();
        KernalCache.Instance.SetScene(rl);
        return rl;
    }

    public void Start(string gameID, string playerID)
    {
        try
        {
            // A failed parse is caught and ignored, leaving the IDs at their earlier values (0 on
            // a new instance); if gameID fails, playerID is not parsed either.
            mGameID = ulong.Parse(gameID);
            mPlayerID = uint.Parse(playerID);
        }
        catch (Exception)
        {
        }

        // The connect handler is registered before LoginServer; on connect it sends the game-info
        // request (1000), whose reply reaches OnGameInfoRsp (1001), while frame chunks reach OnRsp
        // (1003).
        E_NetMsg.sPipe.Regist("CONNECTED_REPLAY", OnConnectServer);
        NetworkManagerReplay.Instance.LoginServer();
        VMConfig.ReplayNetBridge.Regist(1001, OnGameInfoRsp);
        VMConfig.ReplayNetBridge.Regist(1003, OnRsp);
    }

    void RequestNextPart()
    {
        if (mRequesting) return;
        mRequesting = true;
        // Asks for the frames after the last received one, clamped near the end: with 100 total
        // frames and 60 received, begin is 61 and 61 + 60 > 100, so frame_cnt = 100 − 61 = 39.
        mReqGetFrame.begin_frame_id = (uint) (mRecvFrames + 1);

        int realCnt = CACHE_SIZE;

        if (mReqGetFrame.begin_frame_id + realCnt > mTotalFrames)
        {
            mReqGetFrame.frame_cnt = (uint) mTotalFrames - mReqGetFrame.begin_frame_id;
        }
        else
        {
            mReqGetFrame.frame_cnt = (uint) realCnt;
        }

        mReqStart = (int) mReqGetFrame.begin_frame_id;
        mReqEnd = mReqStart + (int) mReqGetFrame.frame_cnt;

        NetworkManagerReplay.Instance.SendCmd(1002, mReqGetFrame);
    }

    public void BattleSceneReady()
    {
        // Requests the first chunk before adding the tick handler, which is built once and reused;
        // until the reply arrives FrameStep finds the queue empty.
        RequestNextPart();
        if (mOnFrameUpdate == null) mOnFrameUpdate = OnFrameUpdate;
        BattleTimer.Instance.FrameTimer.AddUpdateHandler(mOnFrameUpdate);
    }

    // recvGetFrames
    private void OnRsp(StreamTool st)
    {
        Decode(st);
        mRequesting = false;
    }
    // rspGetFrames
    private void Decode(StreamTool st)
    {
        // The reply is read from its start: a 4-byte pack head with the frame count, then per
        // frame a 4-byte frame head (ID and payload length) and its payload.
        st.In.BaseStream.Position = 0;
        int curFrame = mReqStart;

        st.In.Read(mSwap, 0, 4);
        mPack.Decode(mSwap);

        int frameCount = mPack.FramesCount;
        int totalSize = mPack.TotalSize; 

        for (int i = 0; i < frameCount; ++i)
        {
            st.In.Read(mSwap, 0, 4);
            mFrameHead.Decode(mSwap);
 
            ushort frameID = mFrameHead.frame_id;
            ushort dataSize = mFrameHead.length;

            // A frame ID ahead of the expected one means frames were skipped, and each skipped
            // frame gets an empty entry, stopping at mTotalFrames. For example, expecting 61 and
            // reading 63 queues empties for 61 and 62, then 63 itself.
            if (frameID > curFrame)
            {
                while (frameID > curFrame)
                {
                    MakeEmpty(curFrame);
                    curFrame++;
                        
                    if (curFrame >= mTotalFrames)
                        break;
                }        
            }
            
            if (frameID == curFrame)
            {
                MakeCurrent(st, dataSize, frameID);
                curFrame++;
            }
        }
        mRecvFrames = curFrame - 1; //last time mRecvFrames +1 == mReqStart, 
                                        //when intend to fetch next time should use mRecvFrames + 1
    }

    private void MakeEmpty(int curFrame)
    {
        StreamTool ftSum = GetStream();
        ftSum.Clear();
        ftSum.Position = 0;

        mFrameHead.SetFrameID((ushort)curFrame);
        mFrameHead.SetLength(0);
        mFrameHead.Encode(ftSum);

        ftSum.Position = 0;
        mMsgDataQueue.Enqueue(ftSum);
    }


    private void MakeCurrent(StreamTool st, int dataSize, int frameID)
    {
        StreamTool ftSum = GetStream();
        ftSum.Clear();
        ftSum.Position = 0;

        // Steps back over the frame head just read so the queued stream holds head plus payload,
        // dataSize + 4 bytes.
        st.Position -= 4;
        st.CopyTo(ftSum, dataSize + 4, mSwap);

        mMsgDataQueue.Enqueue(ftSum);

    }

    StreamTool GetStream()
    {
        StreamTool st = (mPool.Count > 0) ? mPool.Pop() : new StreamTool(256);
        st.Position = 0;
        return st;
    }

    private void OnConnectServer(ref PipeMsg msg)
    {
        NetworkManagerReplay nm = NetworkManagerReplay.Instance;
        mReqGetGameInfo.game_universal_id = mGameID;
        nm.SendCmd(1000, mReqGetGameInfo);  //GetGameInfo
    }

    private void OnGameInfoRsp(IExtensible rsp)
    {
        mRspGameInfo = rsp as proto.RecordGetGameInfoRsp;
        if (mRspGameInfo != null)
        {
            mCheckSum = mRspGameInfo.game_info.checksum_list;
            mTotalFrames = (int)mRspGameInfo.game_info.frame_count;

            AsyncEventPipe v2g = KernalCache.Instance.EventPipeToView;
            // Sends command 5 with no argument on the view event pipe and dispatches it at once; a
            // reply of another type is ignored.
            v2g.AddCmd(5, null);

            v2g.DispatchAllCmd();
        }
    }

    private bool OnFrameUpdate(float a)
    {
        if (!mFinished)
        {
            //if less than margin_size, ask the next group
            if (!mRequesting && mRecvFrames - mPlayedFrame < MARGIN_SIZE)
            {
                // Refills when fewer than MARGIN_SIZE received frames remain unplayed, e.g. 60
                // received and 31 played leaves 29 < 30.
                RequestNextPart();
            }

            //if has all the msgs
            if (mPlayedFrame >= mTotalFrames)
            {
                // Once the last frame is played, sends game end (1006) under the player SID,
                // flushes it, and makes later ticks do nothing.
                proto.GameEnd ge = new proto.GameEnd();
                ReplayCmdHead.Current.sid = (short)GameConfig.PVE_PLAYER_SID;
                NetworkManagerReplay.Instance.SendCmd(1006, ge);
                NetworkManagerReplay.Instance.ManualFlush();
                mFinished = true;
            }
            else
            {
                if (FrameStep()) mPlayedFrame++;
            }
        }
        return false;
    }

    private bool FrameStep()
    {
        KFrameDriver fd = KFrameDriver.Current;

        if (fd != null)
        {
            if (0 < mMsgDataQueue.Count)
            {
                var st= mMsgDataQueue.Dequeue();
                st.Position = 0;
                fd.PushCmd(1, st, true);
                // The stream goes back to the pool right after PushCmd, and the next GetStream can
                // clear and refill it.
                PutToPool(st);
                nnn++;
                return true;
            }  
        }
        return false;
    }

    private void PutToPool(StreamTool st)
    {
        st.Position = 0;
        mPool.Push(st);
    }
}
}
