/*
 * Plays back a recorded match from the replay server. Start logs in, and on connect the game info
 * is requested (1000); its reply (1001) stores the frame total and checksums and builds the battle
 * scene. When BATTLE_SCENE_READY fires, frames are requested in chunks of up to CACHE_SIZE (1002),
 * and each reply (1003) is split into one pooled stream per frame, with empty frames for skipped
 * IDs. Each frame-timer tick pushes at most one queued frame into KFrameDriver, asks for more when
 * the buffer runs low, and sends game end (1006) after the last frame. Dispose unregisters
 * handlers and releases the streams.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TBL;
using UnityEngine;
using X_GameMode = TBL.X_GameMode;

namespace DRALEBEX
{
public class ReplayLogic: IDisposable
{
    private Func<float, bool> mOnLateUpdate;
    private const int CACHE_SIZE = 60;
    private const int MARGIN_SIZE = 30;
    private Func<float, bool> mOnFrameUpdate;
    private bool mFinished;

    //owner
    private ulong mGameID;
    private uint mPlayerID;

    //data
    private proto.RecordGetGameInfoRsp mRspGameInfo;
    private List<ulong> mCheckSum;
    private proto.RecordGetFrameRsp mRspFrame;
    private StreamTool mIntCache;
    private int mTotalFrames;
    private Queue<StreamTool> mMsgDataQueue = new Queue<StreamTool>(CACHE_SIZE);
    private int mRecvFrames; //已经收到的帧数
    private int mPlayedFrame;//已经处理的帧数
    /// <summary>
    /// True from sending a frame request until its 1003 reply is decoded, so at most one request is
    /// in flight.
    /// </summary>
    private bool mRequesting = false;
    private int mReqStart;
    private int mReqEnd;

    private Stack<StreamTool> mPool = new Stack<StreamTool>(256);

    private int nnn;

    //msg
    private proto.RecordGetFrameReq mReqGetFrame = new proto.RecordGetFrameReq();
    private proto.RecordGetGameInfoReq mReqGetGameInfo = new proto.RecordGetGameInfoReq();

    //bat
    private byte[] mSwapBuff = new byte[1024];
    private byte[] mSwap = new byte[4];

    private UdpServerPackHead mPack = new UdpServerPackHead();
    private UdpServerHead mFrameHead = new UdpServerHead();
    private UdpActionHead mActionHead = new UdpActionHead();
    private bool mDisposed;
    private DisposeItemContainer mSL = new DisposeItemContainer();


    public ReplayLogic()
    {
        // Caches the tick delegates so the same instances are added in BattleSceneReady and
        // removed in Dispose.
        MakeStreamTools();
    }

    ~ReplayLogic()
    {
        Dispose();
    }

    private void LoadScene()
    {
        proto.GameRecordGameInfo gi = mRspGameInfo.game_info;
        CreateScene(gi);
        InitEvent();
    }

    private void InitEvent()
    {
        E_GameEvent.sNotifier.Regist("BATTLE_SCENE_READY", BattleSceneReady);
    }

    private void BattleSceneReady(ref EventArguments e)
    {
        // Requests the first chunk before the tick handlers are added; until it arrives FrameStep
        // finds the queue empty and mPlayedFrame stays at 0.
        RequestNextPart();
        BattleTimer.Instance.FrameTimer.AddUpdateHandler(mOnFrameUpdate);
        BattleTimer.Instance.LateTimer.AddUpdateHandler(mOnLateUpdate);
        E_GameEvent.sNotifier.DispatchCmd("SERVER_NOTIFY_BEGIN", null);
        PanelEvents.notifier.DispatchCmd("PANEL_GAME_BATTLE_OPEN", null);
        PanelEvents.notifier.DispatchCmd("PANEL_OPEN_MINIMAP", null);
        PanelEvents.notifier.DispatchCmd("PANEL_OPEN_BATTLE_SCENE_TOP", null);
    }

    private bool OnLateUpdate(float a)
    {
        KFrameDriver fd = KFrameDriver.Current;

        if (fd != null)
        {
            if (null != mCheckSum)
            {
                
            }

        }

        return false;
    }

    private void CreateScene(proto.GameRecordGameInfo gameInfo)
    {
        if (gameInfo == null) return;
        var time = BattleTimer.Instance;
        DataManager.Instance.GlobalData.IsRePlayGame = true;
        // The recorded frames are played as a match's are: pushed into the frame driver, which runs them in network mode.
        VMConfig.NetworkMode = true;
        VMConfig.RandomSeed = (int) gameInfo.secret_num;
        DataManager.Instance.GlobalData.CurGameID = 0;
        DataManager.Instance.GlobalData.GameMode = gameInfo.game_mode;
        List<proto.PbFullGameRole> entityList = new List<proto.PbFullGameRole>();
        List<proto.GameRecordRole> rList = gameInfo.role_list;
        int roleCount = rList.Count;
        // Each role adds its full role to the list passed to SetData with the replay's player ID,
        // and its card ID is recorded under the role's battle sid.
        for (int i = 0; i < roleCount; i++)
        {
            proto.GameRecordRole info = rList[i];
            entityList.Add(info.full_role);
            DataManager.Instance.mFightListInfo.SetCardData(info.battle_game_role.sid,
                info.battle_game_role.card_id);
        }
        DataManager.Instance.mFightListInfo.SetData(entityList, mPlayerID);
        //数据加载完毕
        GameConfig.ForceBeginInTestMode = false;
        //init role
        List<proto.PbBattleGameRole> roleFightList = new List<proto.PbBattleGameRole>();
        List<proto.GameRecordRole> rList2 = gameInfo.role_list;
        int roleCount2 = rList2.Count;
        for (int i = 0; i < roleCount2; i++)
        {
            proto.GameRecordRole info = rList2[i];
            roleFightList.Add(info.battle_game_role);
        }
        DataManager.Instance.mFightListInfo.RecvLoadNotification(roleFightList);
        X_GameMode.Data.Values d;
        // If the mode is missing from the X_GameMode table, the friendly army count and battle
        // scene name are left unchanged.
        if (X_GameMode.Data.map.TryGetValue((int) gameInfo.game_mode, out d))
        {
            DataManager.Instance.GlobalData.FriendlyArmyCount = d.palyer_num;
            GlobalFunction.Instance.SetBattleSceneName(d.mode);
        }
        // Read after SetData and RecvLoadNotification have run; OnFrameUpdate later writes this
        // SID into the command head of the game-end message.
        GameConfig.PVE_PLAYER_SID = DataManager.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;
        GlobalFunction.Instance.SetGameCurState(proto.EUserAction.E_USER_ACTION_BATTLE);
        DataManager.Instance.GlobalData.CurSceneName = 2;
        GlobalFunction.Instance.LoadScene(DataManager.Instance.GlobalData.MapName, true);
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

        //link server
        NetworkManagerReplay nm = NetworkManagerReplay.Instance;
        BridgeReplay nmBridge = BridgeReplay.Instance;

        // The connect handler is registered before LoginServer; OnConnectServer then sends the
        // game-info request, and the bridge routes replies 1001 and 1003.
        E_NetMsg.sPipe.Regist("CONNECTED_REPLAY", OnConnectServer);
        nm.LoginServer();
        nmBridge.Regist(1001, OnGameInfoRsp);
        nmBridge.Regist(1003, OnRsp);
    }

    private void OnConnectServer(ref PipeMsg msg)
    {
        NetworkManagerReplay nm = NetworkManagerReplay.Instance;
        mReqGetGameInfo.game_universal_id = mGameID;
        nm.SendCmd(1000, mReqGetGameInfo); //GetGameInfo
    }

    private void OnGameInfoRsp(ProtoBuf.IExtensible rsp)
    {
        // A reply of another type is ignored; mTotalFrames has to be set here before any frame
        // request, because RequestNextPart clamps against it.
        mRspGameInfo = rsp as proto.RecordGetGameInfoRsp;
        if (mRspGameInfo != null)
        {
            mCheckSum = mRspGameInfo.game_info.checksum_list;
            mTotalFrames = (int) mRspGameInfo.game_info.frame_count;
          
            InitMatch();

            E_GameEvent.sNotifier.DispatchCmd("REPLAY_BEGIN", null);
        }
    }

    private void InitMatch()
    {
        LoadScene();
    }

    #region poor

    StreamTool GetStream()
    {
        // Pops a pooled stream or makes a new StreamTool(256); callers Clear it before writing.
        StreamTool st = (mPool.Count > 0) ? mPool.Pop() : new StreamTool(256);
        st.Position = 0;
        return st;
    }

    private void PutToPool(StreamTool st)
    {
        st.Position = 0;
        mPool.Push(st);
    }

    #endregion

    //网络请求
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

    //loop request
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
                // Once the last frame is played, sends game end under the player SID, flushes it,
                // raises REPLAY_FINISHED, and makes later ticks do nothing.
                proto.GameEnd ge = new proto.GameEnd();
                ReplayCmdHead.Current.sid = (short)GameConfig.PVE_PLAYER_SID;
                NetworkManagerReplay.Instance.SendCmd(1006, ge);
                NetworkManagerReplay.Instance.ManualFlush();
                mFinished = true;
                E_GameEvent.sNotifier.DispatchCmd("REPLAY_FINISHED", null);
            }
            else
            {
                if (FrameStep()) mPlayedFrame++;
            }
        }
        return false;
    }

    private void MakeStreamTools()
    {
        mIntCache = new StreamTool(4).AutoRelease(mSL);

        mOnFrameUpdate = OnFrameUpdate;
        mOnLateUpdate = OnLateUpdate;
    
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

    private void MakeCurrent(StreamTool st, int dataSize, int frameID)
    {
        StreamTool ftSum = GetStream();
        ftSum.Clear();
        ftSum.Position = 0;

        // Steps back over the frame head just read so the queued stream holds head plus payload,
        // dataSize + 4 bytes; FrameStep resets its position to 0 before pushing.
        st.Position -= 4;
        st.CopyTo(ftSum, dataSize + 4, mSwap);

        mMsgDataQueue.Enqueue(ftSum);
    }

    private void MakeEmpty(int curFrame)
    {
        StreamTool ftSum = GetStream();
        ftSum.Clear();
        ftSum.Position = 0;

        // An empty frame is only a frame head with this ID and length 0, so skipped IDs still get
        // one queued entry each.
        mFrameHead.SetFrameID((ushort)curFrame);
        mFrameHead.SetLength(0);
        mFrameHead.Encode(ftSum);

        ftSum.Position = 0;
        mMsgDataQueue.Enqueue(ftSum);
    }

    private bool FrameStep()
    {
        KFrameDriver fd = KFrameDriver.Current;

        if (fd != null)
        {
            if (0 < mMsgDataQueue.Count)
            {
                StreamTool st = mMsgDataQueue.Dequeue();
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

    // recvGetFrames
    private void OnRsp(StreamTool st)
    {
        Decode(st);
        // Cleared only after Decode has queued the frames and updated mRecvFrames, so the next
        // margin check sees the new count.
        mRequesting = false;
    }

    public void Dispose()
    {
        // The flag turns any second call, such as the finalizer's after an explicit Dispose, into
        // a no-op.
        if (!mDisposed)
        {
            mDisposed = true;
            // Disposes NetworkManagerReplay first, then the buffered and pooled streams, then
            // drops the handlers registered in Start and on scene ready.
            if (NetworkManagerReplay.HasInstance())
            {
                NetworkManagerReplay.Instance.Dispose();
            }

            if (mSL != null)
            {
                mSL.Dispose();
                mSL = null;
            }

            foreach (StreamTool item in mMsgDataQueue)
            {
                item.Dispose();
            }

            mMsgDataQueue.Clear();

            foreach (StreamTool item in mPool)
            {
                item.Dispose();
            }

            mPool.Clear();
            E_NetMsg.sPipe.Remove("CONNECTED_REPLAY", OnConnectServer);
            E_GameEvent.sNotifier.Remove("BATTLE_SCENE_READY", BattleSceneReady);
            if (BattleTimer.HasInstance())
            {
                BattleTimer.Instance.FrameTimer.RemoveUpdateHandler(mOnFrameUpdate);
                BattleTimer.Instance.LateTimer.RemoveUpdateHandler(mOnLateUpdate);
            }
            BridgeReplay.Instance.Remove(1001, OnGameInfoRsp);
            BridgeReplay.Instance.Remove(1003, OnRsp);
        }
    }
}
}
