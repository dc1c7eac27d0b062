/*
 * Drives the frame loop of a match: frame data from the match network is decoded into a
 * FrameBuffer, run frame by frame, and mirrored into a per-game FrameCache that a restart replays.
 * Create installs one driver in KernalCache, wires the view events and the sync-frame handler, and
 * resets the FrameInfo counters; Dispose undoes this and clears the singleton. Each host tick goes
 * through OnUpdateDriver. In network mode it runs buffered frames, at most 101 per call, requests
 * missing ranges every 0.1 s and flags stalls; offline it advances one frame per GameConfig.FTime.
 * Every frame ends in DriveLogic, which steps the simulation and syncs the display layer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using DRALEBEX.Core;

namespace DRALEBEX
{
    /// <summary>
    /// 帧驱动器
	/// </summary>
	public class KFrameDriver : ICoreComponent, IDisposable
	{
        /// <summary>
        /// Handle filled by CoreExtImpl.Create in the constructor and passed on to the other
        /// CoreExtImpl calls and to TokenGen.
        /// </summary>
        ICoreComponent mCore;

        /// <summary>
        /// Seed produced by TokenGen.GetSeed, stored by CheckKeyChain during Create.
        /// </summary>
        int mToken;

        /// <summary>
        /// Shared frame threshold: ExecutesLogicFrames stops after more than this many frames per
        /// call, CheckFrameExecutionProgress uses it for its lag tests, DriveLogic creates Verify
        /// past this frame, and VulnerabilityDetection sends once this many ranges are queued.
        /// </summary>
        public const int FRAMES_EACH_TIME = 100;

        bool mRequesting;
      

        //Use "Kframedriver.Current" to replace this
        private KFrameDriver()
        {
            // The constructor is private, so instances come only from Create, which stores the
            // single driver in KernalCache. Field initializers have already run by this point, so
            // mFrameBuffer exists when the checker below is built.
            CoreExtImpl.Create(mCore, this, ref mCore);
            CoreExtImpl.SetValue2(mCore, mByteSetHValue);
            
            // The checker keeps a reference to this FrameBuffer instance and scans its map;
            // assigning a new buffer to mFrameBuffer later does not rebind it.
            mBufferChecker = new VulnerabilityDetection(mFrameBuffer);
        }

        /// <summary>
        /// Returns the driver registered in KernalCache, which is null before Create and after
        /// Dispose.
        /// </summary>
        public static KFrameDriver Current
        {
            get
            {
                KernalCache kernal = KernalCache.Instance;
                return kernal.FrameDriver;
            }
        }

        /// <summary>
        /// Reads and writes the connection flag held by KernalCache; RequestLostFrames does nothing
        /// while it is false.
        /// </summary>
        bool NetworkOkNow
        {
            get
            {
                KernalCache kernal = KernalCache.Instance;
                return kernal.NetworkOK;
            }

            set
            {
                KernalCache kernal = KernalCache.Instance;
                kernal.SetNetworkOK(value);
            }
        }

        /// <summary>
        /// Scene mode copied from VMConfig in SetUp.
        /// </summary>
        int mGameMode;

        /// <summary>
        /// 服务器和客户端已经断开
        /// </summary>
        void OnServerDisconnnected(int type, System.IO.BinaryReader reader)
        {
            // Clearing the flag first makes RequestLostFrames a no-op until the next
            // SERVER_CONNECTED event, so no lost-frame requests go out while the UDP manager is
            // down.
            this.NetworkOkNow = false;
            KernalCache kernal = KernalCache.Instance;
            kernal.ShutDownUdpManager();
        }

        /// <summary>
        /// 服务器和客户端已经连接上
        /// </summary>
        void OnServerConnected(int type, System.IO.BinaryReader reader)
        {
            // The flag must be set before the request below, because RequestLostFrames returns
            // early while NetworkOkNow is false.
            this.NetworkOkNow = true;
            KernalCache kernal = KernalCache.Instance;


            //Set up udp manager here
            kernal.SetUpUdpManager();


            // Passing true makes VulnerabilityDetection.Update also request the span LastRecvFrame
            // to LastRecvFrame + 200, besides any gaps it finds. Clearing
            // mHidedFrameExecutionProgress lets CheckFrameExecutionProgress report catch-up again
            // after the reconnect.
            RequestLostFrames(true);
            mHidedFrameExecutionProgress = false;
        }

        void OnStopFastCal(int type, System.IO.BinaryReader reader)
        {
            // STOP_FAST_CAL tears the whole driver down; a later Create builds a new one because
            // Dispose clears the KernalCache slot.
            Dispose();
        }

        #region New

        /// <summary>
        /// Reuses the registered driver if there is one, otherwise builds and registers one. Either
        /// way SetUp and CheckKeyChain run again, and the counters restart at frame 0, last
        /// received frame 0 and server frame 1.
        /// </summary>
        public static KFrameDriver Create()
        {
            KernalCache kernal = KernalCache.Instance;

            if (kernal.FrameDriver == null)
            {
                KFrameDriver driver = new KFrameDriver();
                kernal.SetFrameDriver(driver);
            }
            // SetUp runs on every Create call, including for a reused driver.
            kernal.FrameDriver.SetUp();

            kernal.FrameDriver.CheckKeyChain();
            // The counters are reset after SetUp, so whatever FrameInfo held from the previous
            // session is overwritten.
            FrameInfo.SetFrame(0);
            FrameInfo.SetLastRecvFrame(0);
            FrameInfo.SetServerFrame(1);


            return kernal.FrameDriver;
        }

        /// <summary>
        /// Received frames keyed by frame id; PushCmd fills it and NextFrame hands frames to
        /// execution in order.
        /// </summary>
        public FrameBuffer mFrameBuffer = new FrameBuffer();
        const ushort ON_RECV_FRAMES_DATA_FROM_TCP = (ushort)E_NetMatchCmd.GAME_NOTIFY_SYNC_FRAME;

        proto.GameGetFrame mGetFrameDataReq = new proto.GameGetFrame();

        /// <summary>
        /// Reused header decoder for TCP pushes, so no header object is allocated per message.
        /// </summary>
        UdpServerPackHead mHeadTcp = new UdpServerPackHead();

        /// <summary>
        /// Four bytes, the size of the pack head read at the start of each TCP message.
        /// </summary>
        byte[] mServerHeadData = new byte[4];

        bool mSeedAlready = true;

        /// <summary>
        /// Handler for GAME_NOTIFY_SYNC_FRAME. It rewinds the stream and decodes the leading 4-byte
        /// head to learn how many frames follow. The stream is left just after that head, which is
        /// where PushCmd expects the first frame head.
        /// </summary>
        void OnRecvTcpFramesInfo(StreamTool st)
        {
            st.Position = 0;
            st.In.Read(mServerHeadData, 0, mServerHeadData.Length);
            UdpServerPackHead head = mHeadTcp;
            head.Decode(mServerHeadData);
            PushCmd(head.FramesCount, st, false);
        }

        /// <summary>
        /// 状态是否正常
        /// </summary>
        public bool NormalState
        {
            // False while recovery or catch-up is in progress; set true by FinishComputation, or
            // by recovery when there is little or nothing to replay.
            get;
            private set;
        }

        /// <summary>
        /// Offline time accumulator; OnUpdateDriver subtracts one GameConfig.FTime per logic step
        /// and keeps the remainder.
        /// </summary>
        double mTestTime;

        /// <summary>
        /// Seconds without any PushCmd call after which OnUpdateDriver disposes the KernalCache
        /// timer in network mode.
        /// </summary>
        const int TIME_OUT_SECS = 300;

        /// <summary>
        /// Coroutine form of catch-up: each step runs one ExecutesLogicFrames batch of up to 101
        /// frames and yields. It continues while the buffer's last frame is ahead of the current
        /// frame, so a long backlog is spread over several host frames.
        /// </summary>
        public IEnumerator StartComputation()
        {
            while (mFrameBuffer.LastFrame - FrameInfo.CurFrame >= 1)
            {
                ExecutesLogicFrames();
                yield return null;
            }
        }

        /// <summary>
        /// True once catch-up completion has been reported, so FinishComputation fires once per
        /// catch-up; it is reset when lag exceeds FRAMES_EACH_TIME and on reconnect.
        /// </summary>
        bool mHidedFrameExecutionProgress;

        /// <summary>
        /// Server frame seen when the client first came within one frame of it; 0 means this has
        /// not happened yet.
        /// </summary>
        int mTempServerFrame;

        private void FinishComputation()
        {
            // Clears the coroutine state and reports ON_FAST_LOGIC_COMPLETE to the view,
            // dispatching the pipe immediately.
            mCor = null;
            this.NormalState = true;
            OnRunCorountine = false;

            AsyncEventPipe view = KernalCache.Instance.EventPipeToView;
            view.AddCmd((int)EventPipeMask_KernalToUI.ON_FAST_LOGIC_COMPLETE, null);
            view.DispatchAllCmd();
        }

        #endregion New

        /// <summary>
        /// Drops all buffered frames by replacing the buffer object.
        /// </summary>
        public void ResetFrameBuffer()
        {
            mFrameBuffer = new FrameBuffer();
        }

        /// <summary>
        /// Lets the cache replay in ExecuteRecoveryLogc run once; SetUp sets it again.
        /// </summary>
        bool mNeedRecovery = true;




        /// <summary>
        /// 检查关键字
        /// </summary>
        void CheckKeyChain()
        {
            // The using block disposes TokenGen right after the seed is read, so its
            // CoreExtImpl.CallSafely call runs once with the same byte arrays.
            using (TokenGen gen = new TokenGen(mByteSet, mKeyChain, mCore))
            {
                mToken = gen.GetSeed();
            }
        }

        /// <summary>
        /// Starts at TIME_OUT, so the first network-mode update already completes an operation
        /// window.
        /// </summary>
        double mOperationElapsedTime = TIME_OUT;

        /// <summary>
        /// Time since the last lost-frame scan, compared against CHECK_INTERVAL.
        /// </summary>
        double mCheckElapsedTime;

        int mOldFrame = -1;

        /// <summary>
        /// Prepares a driver for a session. It resets the recovery and state flags, subscribes to
        /// view events, and opens the frame cache for the current game id when a match network
        /// exists. It then records the scene mode and subscribes to frame pushes.
        /// </summary>
        void SetUp()
        {
            if (!mSeedAlready)
            {
                return;
            }
            mSeedAlready = true;
            mNeedRecovery = true;
            this.NormalState = false;
            KernalCache kernal = KernalCache.Instance;
            var evtPipe = kernal.EventPipeToView;
            if (evtPipe != null)
            {
                evtPipe.Regist((int)EventPipeMask_KernalToUI.SERVER_DISCONNECT, OnServerDisconnnected);
                evtPipe.Regist((int)EventPipeMask_KernalToUI.SERVER_CONNECTED, OnServerConnected);
                evtPipe.Regist((int)EventPipeMask_KernalToUI.STOP_FAST_CAL, OnStopFastCal);
            }

            if (VMConfig.MatchNetwork != null)
            {
                try
                {
                    // The cache is opened once per driver and kept across later SetUp calls. If
                    // FrameCache.Create throws, the exception is dropped and mFrameCache stays
                    // null, so both recovery and the per-frame cache writes are skipped.
                    if (mFrameCache == null)
                    {
                        ulong gid = VMConfig.mUniGameID;
                        mFrameCache = FrameCache.Create(gid);
                    }
                }
                catch (System.Exception)
                {
                }
            }

            mGameMode = VMConfig.CurSceneModeType;

            AddGameNotifyHandler();
        }


        FrameCache mFrameCache;
        /// <summary>
        /// Replays the frames stored in the frame cache through ExecuteEachFrame to rebuild the
        /// simulation after a restart. It then realigns the buffer and asks the server for whatever
        /// is still missing. Runs at most once per SetUp because of mNeedRecovery.
        /// </summary>
        void ExecuteRecoveryLogc()
        {
            if (!mNeedRecovery)
            {
                return;
            }
            mNeedRecovery = false;
            if (mFrameCache != null)
            {
                FrameCache.Reader reader = mFrameCache.GetReader();
                int LastFrameSeq = 0;
                // The server frame is set to the cached total first, so progress checks see the
                // replay target.
                FrameInfo.SetServerFrame(reader.mTotalFrames);
                while (reader.mTotalFrames > reader.mFramesRead)
                {
                    // Frames are read in sequence: with mFramesRead at 4, frame 5 is read next.
                    // The loop relies on ReadFrame advancing mFramesRead until it reaches
                    // mTotalFrames.
                    int nextFrameSeq = reader.mFramesRead + 1;
                    FrameBuffer.RecordList L = FrameBuffer.RecordList.Get();
                    reader.ReadFrame(L, nextFrameSeq);
                    LastFrameSeq = L.frameId;
                    ExecuteEachFrame(L);
                }
                // Head and tail both move to the last replayed frame, so the buffer continues from
                // there instead of from the start; with an empty cache LastFrameSeq stays 0.
                mFrameBuffer.SetTail(LastFrameSeq);
                mFrameBuffer.SetHead(LastFrameSeq);
                if (mFrameBuffer.LastFrame > FrameInfo.ServerFrame)
                {
                    FrameInfo.SetServerFrame(mFrameBuffer.LastFrame);
                }
                // With more than 2 frames there is history to catch up on, so the state stays
                // abnormal and a lost-frame request goes out; with 0 to 2 frames the driver counts
                // as normal at once.
                if (mFrameBuffer.LastFrame > 2)
                {
                    NormalState = false;
                    RequestLostFrames(false);
                }
                else
                {
                    NormalState = true;
                }
            }
            else
            {
                // No frame cache to recover from (a replay keeps none): its frames show as they run.
                NormalState = true;
            }
        }

        /// <summary>
        /// Removing before registering means repeated SetUp calls on a reused driver do not stack
        /// OnRecvTcpFramesInfo subscriptions.
        /// </summary>
        void AddGameNotifyHandler()
        {
            BridgeMatch net = VMConfig.MatchNetBridge;
            net.RemoveKernal((ushort)E_NetMatchCmd.GAME_NOTIFY_SYNC_FRAME, OnRecvTcpFramesInfo);
            net.RegistKernal((ushort)E_NetMatchCmd.GAME_NOTIFY_SYNC_FRAME, OnRecvTcpFramesInfo);
        }

        /// <summary>
        /// Recreates the buffer and rewinds the frame counter only when no buffer exists.
        /// </summary>
        void OnSceneReady(ref EventArguments e)
        {
            if (mFrameBuffer == null)
            {
                ResetFrameBuffer();
                FrameInfo.SetFrame(0);
            }
        }

        /// <summary>
        /// Tears down the registered driver. It unsubscribes view events, stops the coroutine, and
        /// resets the game sid and the FrameInfo counters. It then releases the stream, frame cache
        /// and checker, and unsubscribes from frame pushes. Returns at once when KernalCache holds
        /// no driver, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            KernalCache kernal = KernalCache.Instance;
            if (kernal.FrameDriver == null)
            {
                return;
            }
            if (mVerify != null)
            {
                mVerify = mVerify.TryDispose();
                mVerify = null;
            }
            AsyncEventPipe evtPipe = kernal.EventPipeToView;
            if (evtPipe != null)
            {

                evtPipe.Remove((int)EventPipeMask_KernalToUI.SERVER_DISCONNECT, OnServerDisconnnected);
                evtPipe.Remove((int)EventPipeMask_KernalToUI.SERVER_CONNECTED, OnServerConnected);
                evtPipe.Remove((int)EventPipeMask_KernalToUI.STOP_FAST_CAL, OnStopFastCal);
            }

            if (mCor != null)
            {
                mCor.Dispose();
                mCor = null;
            }

            // Resetting the session id and clearing the KernalCache slot makes Current null and
            // lets Create build a fresh driver.
            GameConfig.SetGameSid(0);

            if (kernal.FrameDriver != null)
            {
                kernal.SetFrameDriver(null);
            }

            if (mFrameBuffer != null)
            {
            }

            // All counters go to 0, including the server frame, which Create starts at 1.
            FrameInfo.SetFrame(0);
            FrameInfo.SetLastRecvFrame(0);
            FrameInfo.SetServerFrame(0);

            RemoveRecGameNotify();
            if (mMsgDataStream != null)
            {
                mMsgDataStream.Dispose();
                mMsgDataStream = null;
            }

            if (mFrameCache != null)
            {
                mFrameCache.Dispose();
                mFrameCache = null;
            }

            if (mBufferChecker != null)
            {
                mBufferChecker.Dispose();
                mBufferChecker = null;
            }

            BridgeMatch net = VMConfig.MatchNetBridge;
            if (net != null)
            {
                net.RemoveKernal((ushort)E_NetMatchCmd.GAME_NOTIFY_SYNC_FRAME, OnRecvTcpFramesInfo);
            }
        }

        public void RemoveRecGameNotify()
        {
        }


        public bool OperationOccurred
        {
            // Cleared at the end of each TIME_OUT window in network mode.
            get;
            set;
        }

        double mElapsedTime;

        const double MAX_WAITING_TIME = 0.3;

        bool mInitedCDTool;

        /// <summary>
        /// 本地运算
        /// </summary>
        public void LoacalFastCal()
        {
            // Only the one-time cache replay happens here.
            if (mNeedRecovery)
            {
                ExecuteRecoveryLogc();
            }
        }

        /// <summary>
        /// Per-tick entry, with t as elapsed seconds. Offline, it runs at most one logic step per
        /// call and carries leftover time. Online, it runs buffered frames, schedules lost-frame
        /// scans, detects stalls and checks catch-up progress. Always returns false.
        /// </summary>
        public bool OnUpdateDriver(double t)
        {
            if (!VMConfig.NetworkMode)
            {

                // A gap over 3 seconds counts as zero, so a long pause does not leave a large time
                // debt. Because only one step runs per call, leftover time is spent over the
                // following calls.
                if (t > 3)
                {
                    t = 0;
                }
                mTestTime += t;
                if (mTestTime > GameConfig.FTime)
                {
                    mTestTime -= GameConfig.FTime;
                    this.TryDriveLogic();

                }
            }
            else
            {
                NetworkManagerUDP net = KernalCache.Instance.NetworkManagerUDP;
                int oldFrame = FrameInfo.CurFrame;
                // Every 0.62 seconds OperationOccurred is cleared, starting a new observation
                // window.
                mOperationElapsedTime += t;
                if (mOperationElapsedTime >= TIME_OUT)
                {
                    mOperationElapsedTime = 0;
                    if (!this.OperationOccurred && NetworkOkNow)
                    {
                    }
                    this.OperationOccurred = false;
                }

                mCheckElapsedTime += t;
                // Every 0.1 seconds the checker scans between the last received frame and the
                // server frame and requests any gaps it finds.
                if (mCheckElapsedTime >= CHECK_INTERVAL)
                {
                    mCheckElapsedTime = 0;
                    if (mBufferChecker != null)
                    {
                        mBufferChecker.Update(false);
                    }
                }

                ExecutesLogicFrames();

                int curFrame = FrameInfo.CurFrame;
                // If no frame ran during this update, stall time accumulates; after 0.1 s without
                // progress the kernel is flagged as delayed, and the flag clears as soon as a
                // frame runs.
                if (curFrame == oldFrame)
                {
                    //如果和上一帧相同
                    mStoppedTime += t;
                    if (mStoppedTime >= mMaxStoppedTime)
                    {
                        //重复帧超过阀值
                        mStoppedTime = 0;
                        VMConfig.SetKernalLogicDelayed(true);
                    }
                }
                else
                {
                    mStoppedTime = 0;
                    VMConfig.SetKernalLogicDelayed(false);
                }
            }

            CheckFrameExecutionProgress();


            if (VMConfig.NetworkMode)
            {
                // Measured in wall-clock time from the last PushCmd: after 300 seconds without
                // frame data the kernel timer is disposed. HasInstance guards against a cache that
                // is already gone.
                if ((DateTime.Now - mLastPushTime).TotalSeconds > TIME_OUT_SECS)
                {
                    if (KernalCache.HasInstance())
                    {
                        KernalCache.Instance.KTimer.Dispose();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 展示进度条相关
        /// </summary>
        void CheckFrameExecutionProgress()
        {
            // Detects the end of a long catch-up. Example: server frame 500 with current frame 499
            // stores 500 in mTempServerFrame. On a later call with server frame 501 the stored
            // value differs, so FinishComputation fires once. Sessions whose server frame stays at
            // 100 or below never report.
            if (FrameInfo.ServerFrame > FRAMES_EACH_TIME && FrameInfo.ServerFrame - FrameInfo.CurFrame <= 1)
            {
                //开始计算
                if (mTempServerFrame == 0)
                {
                    mTempServerFrame = FrameInfo.ServerFrame;
                }
                else
                {
                    if (!mHidedFrameExecutionProgress && mTempServerFrame != FrameInfo.ServerFrame)
                    {
                        //执行完毕
                        FinishComputation();
                        mTempServerFrame = FrameInfo.ServerFrame;
                        mHidedFrameExecutionProgress = true;
                    }
                }
            }

            // 重置
            if (FrameInfo.ServerFrame - FrameInfo.CurFrame > FRAMES_EACH_TIME)
            {
                // Falling more than 100 frames behind re-arms the report for the next catch-up.
                mTempServerFrame = 0;
                mHidedFrameExecutionProgress = false;
            }
        }

        bool OnRunCorountine;

        /// <summary>
        /// Coroutine handle; FinishComputation drops it and Dispose disposes it.
        /// </summary>
        KernalCorountine mCor;


        /// <summary>
        /// 执行所有逻辑帧
        /// </summary>
        private bool ExecutesLogicFrames()
        {
            // Runs buffered frames in order. It returns false when NextFrame gives null or a frame
            // fails. After the 101st frame it stores an entity checksum in MD5 and returns true.
            // After each frame it pulls pending view input and flushes the UDP manager.
            KernalCache cache = KernalCache.Instance;
            KernalDriver displayLayer = null;
            NetworkManagerUDP net = null;
            if (cache != null)
            {
                displayLayer = cache.KDriver;
                net = cache.NetworkManagerUDP;
            }
            int n = mFrameBuffer.LastFrame - FrameInfo.CurFrame;

            int MD5_Frame = 0;

            // FrameSpan is reset here, and ExecuteEachFrame raises it to the slowest frame of this
            // call, in milliseconds.
            VMConfig.FrameSpan = 0;
            while (true)
            {
                var L = mFrameBuffer.NextFrame();
                if (L == null)
                {
                    return false;
                }
                if (!ExecuteEachFrame(L))
                {
                    return false;
                }
                if (displayLayer != null)
                {
                    displayLayer.TryReadDataFromView();
                }
                if (net != null)
                {
                    net.ManualFlush();
                }

                n--;
                MD5_Frame++;
                // The counter is already incremented, so this test is first true on the 101st
                // frame; that value, 101, becomes the k passed to CalculateMD5.
                if (MD5_Frame > FRAMES_EACH_TIME)
                {
                    MD5 = this.CalculateMD5(MD5_Frame);
                    break;
                }
            }
            return true;
        }

        long MD5;

        /// <summary>
        /// The result is a sum, not a digest: the position hash of every non-null entity, plus k
        /// once per entity. Example: two entities with position hashes 10 and 20 and k = 101 give
        /// 10 + 101 + 20 + 101 = 232. Null groups and null entries are skipped, and the long sum
        /// wraps on overflow in the default unchecked context.
        /// </summary>
        public long CalculateMD5(int k)
        {
            long s = 0;
            KEntityManager em = KernalCache.Instance.EntitiesManager;
            if (em != null)
            {
                var ea = em.AllEntity;
                for (int i = 0; i < ea.Count; i++)
                {
                    var l = ea[i];
                    if (l == null)
                    {
                        continue;
                    }

                    var list = ea[i].GetList();

                    for (int idx = 0; idx < list.Count; idx++)
                    {
                        var kv = list[idx];
                        if (kv == null)
                        {
                            continue;
                        }

                        KernalEntity e1 = kv.value;
                        s += e1.Transform.position.CalculateMD5();
                        s += k;
                    }
                }
            }
            return s;
        }


        /// <summary>
        /// Runs one received frame. It sets the current frame id, advances cooldowns and skill
        /// queues, executes each record, copies the frame to the cache, releases it and steps the
        /// simulation. Elapsed wall time goes into DelayStatistics and raises FrameSpan when this
        /// frame is slower. Returns false only for a null list.
        /// </summary>
        private bool ExecuteEachFrame(FrameBuffer.RecordList L)
        {
            if (L == null)
            {
                return false;
            }

            System.DateTime t1 = System.DateTime.Now;
            FrameInfo.SetFrame(L.frameId);
            KernalCache.Instance.CDTool.Update();
            var l = KernalCache.Instance.SkillCmdQueueList;
            for (int idx = 0, count = l.Count; idx < count; idx++)
            {
                l[idx].Update();
            }

            for (int idx = 0, count = L.mList.Count; idx < count; idx++)
            {
                var r = L.mList[idx];
                r.Execute(false);
             }

            // The cache write happens before Release, and the list is not touched after Release.
            if (mFrameCache != null)
            {
                mFrameCache.Write(L);
            }

            L.Release();
            // DriveLogic runs after the frame's commands, so the systems step with this frame's
            // input applied.
            DriveLogic();

            System.DateTime t2 = System.DateTime.Now;
            int milliseconds = (int)(t2 - t1).TotalMilliseconds;
            VMConfig.DelayStatistics.AddDelay(milliseconds);
            if (VMConfig.FrameSpan < milliseconds)
            {
                VMConfig.FrameSpan = milliseconds;
            }

            return true;
        }



        /// <summary>
        /// 单机模式的逻辑驱动
        /// </summary>
        public void TryDriveLogic()
        {
            // Offline counterpart of ExecuteEachFrame: there are no received records, so it only
            // advances cooldowns and skill queues, increments the frame and sets the server frame
            // equal to it. Keeping both equal leaves CheckFrameExecutionProgress at zero lag. It
            // is skipped while stopped, replaying or paused.
            if (VMConfig.NetworkMode)
            {
                return;
            }
            if (this.Stopped)
            {
                return;
            }

            if (!mReplaying && !Paused)
            {

                //驱动帧数据

                KernalCache cache = KernalCache.Instance;
                cache.CDTool.Update();
                var l = cache.SkillCmdQueueList;
                for (int idx = 0, count = l.Count; idx < count; idx++)
                {
                    l[idx].Update();
                }


                FrameInfo.SetFrame(FrameInfo.CurFrame + 1);
                FrameInfo.SetServerFrame(FrameInfo.CurFrame);

                DriveLogic();
            }
        }

        public bool Paused
        {
            get;
            private set;
        }
        public void SetPaused(bool pause)
        {
            // Only offline stepping checks Paused; received network frames keep running.
            this.Paused = pause;
        }

        private void DriveLogic()
        {
            // Steps each per-frame system that KernalCache holds, skipping any that is null:
            // delayed releases, physics, the driver timer and dynamic path items, then
            // verification, then the display sync.
            KernalCache kernal = KernalCache.Instance;
            if (kernal == null)
            {
                return;
            }
            var drt = kernal.DelayReleaseTool;
            if (drt != null)
            {
                drt.Update();
            }
            var phys = kernal.Phys;
            if (phys != null)
            {
                phys.Calculate();
            }
            IUpdateItemLogic timer = kernal.DriverTimer;
            if (timer != null)
            {
                timer.OnUpdate();
            }
            var pathFinder = kernal.PathFinder;
            if (pathFinder != null)
            {
                pathFinder.CalculateDynamicItems();
            }

            FrameInfo.SetDirty(true);
            // Verify is created the first time the frame counter passes 100, and is ticked on
            // every frame after that until Dispose.
            if (FrameInfo.CurFrame > FRAMES_EACH_TIME && mVerify == null)
            {
                mVerify = new Verify();
            }
            if (mVerify != null)
            {
                mVerify.Tick();
            }
            //对DisplayLayer驱动
            KernalDriver driver = kernal.KDriver;
            if (driver != null)
            {
                driver.SyncStatusToDisplayLayer(this);
            }
        }

        public bool Stopped
        {
            get;
            private set;
        }
        public void SetStop(bool b)
        {
            // Stopped makes PushCmd discard incoming data, makes RequestLostFrames return early
            // and halts offline stepping.
            this.Stopped = b;
        }

        /// <summary>
        /// 81920-byte scratch stream that holds one action body at a time in PushCmd while it is
        /// decoded.
        /// </summary>
        StreamTool mMsgDataStream = new StreamTool(81920);

        /// <summary>
        /// Same size as the stream; used for 4-byte heads, as copy scratch, and for the frame
        /// checksum when the frame fits.
        /// </summary>
        byte[] mSwap = new byte[81920];
        /// <summary>
        /// Seconds the current frame has gone unchanged, compared with mMaxStoppedTime.
        /// </summary>
        double mStoppedTime;
        const double mMaxStoppedTime = 0.1;

        DateTime mLastRecvTime = DateTime.Now;


        UdpServerPackHead mUdpServerPackHead = new UdpServerPackHead();
        UdpActionHead mUdpActionHead = new UdpActionHead();

        /// <summary>
        /// Wall-clock time of the last PushCmd call, read by the 300-second timeout in
        /// OnUpdateDriver.
        /// </summary>
        DateTime mLastPushTime = DateTime.Now;

        /// <summary>
        /// Time of the previous PushCmd; the gap to the next call is published as VMConfig.NetDelay
        /// in milliseconds.
        /// </summary>
        DateTime mDtPushCmd = DateTime.Now;

        /// <summary>
        /// Length in seconds of each OperationOccurred window.
        /// </summary>
        const double TIME_OUT = 0.62;


        const double CHECK_INTERVAL = 0.1;
        VulnerabilityDetection mBufferChecker;

        Verify mVerify;

        /// <summary>
        /// Span in frames of the blanket requests VulnerabilityDetection sends at session start and
        /// on reconnect.
        /// </summary>
        const int THRESHOLD = 200;

        /// <summary>
        /// Finds gaps in the received frame ids and asks the server to resend them with
        /// GET_LOST_FRAME commands. It owns a 512-byte encode stream, which is released in Dispose;
        /// the finalizer also calls Dispose.
        /// </summary>
        public class VulnerabilityDetection : IDisposable
        {
            FrameBuffer mBuffer;
            public VulnerabilityDetection(FrameBuffer buffer)
            {
                mBuffer = buffer;
            }

            ~VulnerabilityDetection()
            {
                this.Dispose();
            }

            bool mDisposed;
            public void Dispose()
            {
                // Repeated calls do nothing, which lets the finalizer call Dispose after an
                // explicit Dispose.
                if (mDisposed)
                {
                    return;
                }
                mDisposed = true;
                if (mStream != null)
                {
                    mStream.Dispose();
                    mStream = null;
                }
            }

            readonly CmdRequestLostFrames cmd = new CmdRequestLostFrames();
            StreamTool mStream = new StreamTool(512);
            readonly List<UInt16> mLostFrameID = new List<UInt16>(128);

            /// <summary>
            /// 调用内层的接口进程两大数据打包操作，
            /// 同时通过 网络管理器 向服务器发送数据
            /// </summary>
            public void Update(bool isReconnectRequest = false)
            {
                // Scans frame ids from LastRecvFrame to ServerFrame, inclusive, for runs missing
                // from the buffer map and queues each run as a range. Example: start 10, server
                // 20, frames 10–12 and 16–20 present; frame 13 opens a run, frame 16 closes it,
                // and range 13–15 is sent. Frame ids are narrowed to UInt16 in the command.
                NetworkManagerUDP net = KernalCache.Instance.NetworkManagerUDP;
                bool flaged = false;
                int start = FrameInfo.LastRecvFrame;
                int curFrame = FrameInfo.ServerFrame;

                cmd.Clear();
                mLostFrameID.Clear();

                FrameBuffer.FrameMap map = mBuffer.mMap;

                bool isInMap = true;
                UInt16 lastUnexistFrame = 0;
                UInt16 lastFrame = 0;
                for (int i = start; i <= curFrame; i++)
                {
                    bool isExists = map.ContainsKey(i);
                    if (isExists != isInMap)
                    {
                        if (lastUnexistFrame == 0)
                        {
                            lastUnexistFrame = (UInt16)i;
                        }
                        else
                        {
                            lastFrame = (UInt16)(i - 1);
                            cmd.Add(lastUnexistFrame, lastFrame);
                            // Once 100 ranges are queued they are sent at once; Send empties the
                            // command, so later ranges start a new batch.
                            if (cmd.Count >= FRAMES_EACH_TIME)
                            {
                                flaged = true;
                                this.Send(net);
                            }
                            lastUnexistFrame = 0;
                        }
                    }

                    isInMap = isExists;
                }

                // A false isInMap here means the scan ended inside a gap: frames 18–20 missing
                // with server frame 20 gives range 18–20.
                if (!isInMap)
                {
                    cmd.Add(lastUnexistFrame, (UInt16)curFrame);
                }
                if (cmd.Count > 0)
                {
                    flaged = true;
                    this.Send(net);
                }

                // At session start, with nothing found missing and nothing sent, frames 1–200 are
                // requested as a block.
                if (start == 0 && !flaged)
                {
                    cmd.Add(1, THRESHOLD);
                    Send(net);
                }

                // On reconnect a further request covers the 200 frames after LastRecvFrame, even
                // when gaps were already sent.
                if (isReconnectRequest)
                {
                    cmd.Add((UInt16)start, (UInt16)(start + THRESHOLD));
                    Send(net);
                }
            }

            /// <summary>
            /// Encodes the queued ranges into the reused stream, notes the first requested frame
            /// for delay statistics, sends the request and empties the command. Nothing is sent
            /// when there is no UDP manager.
            /// </summary>
            private void Send(NetworkManagerUDP net)
            {
                if (net == null)
                {
                    return;
                }
                mStream.Clear();
                cmd.Encode(mStream.Out);
                VMConfig.DelayStatistics.Send(cmd.RealStartFrame);
                net.SendCmd((int)E_NetMatchCmd.GET_LOST_FRAME, mStream);
                cmd.Clear();
            }
        }

        /// <summary>
        /// 帧指令
        /// </summary>
        public class CmdItem
        {
            /// <summary>
            /// tag names the field last assigned by a setter; each setter stores its command and
            /// tag and returns this, so calls can be chained.
            /// </summary>
            public int tag;
            public CmdMove move;
            public CmdStop stop;
            public CmdSkillCtrl ctrl;
            public CmdChangeCard card;
            public CmdLevelUp levelUp;
            public CmdReload reload;
            public CmdChangeLockType changeLockType;
            public CmdRotate rotate;
            public CmdItem()
            {

            }

            public CmdItem Reload(CmdReload _reload)
            {
                reload = _reload;
                tag = CmdItem.RELOAD;
                return this;
            }

            public CmdItem Move(CmdMove _move)
            {
                this.move = _move;
                this.tag = CmdItem.MOVE;
                return this;
            }


            public CmdItem Stop(CmdStop _stop)
            {
                this.stop = _stop;
                this.tag = CmdItem.STOP;
                return this;
            }

            public CmdItem Ctrl(CmdSkillCtrl _ctrl)
            {
                this.ctrl = _ctrl;
                this.tag = CmdItem.CTRL;
                return this;
            }

            public CmdItem Card(CmdChangeCard _card)
            {
                this.card = _card;
                this.tag = CmdItem.CARD;
                return this;
            }

            public CmdItem Rotate(CmdRotate _rotate)
            {
                this.rotate = _rotate;
                this.tag = CmdItem.ROTATE;
                return this;
            }
            /// <summary>
            /// Tag values; 1, 2, 5 and 10 are also the type codes InvokeCmd decodes for move, stop,
            /// skill control and reload.
            /// </summary>
            const int NONE = 0;
            const int MOVE = 1;
            const int STOP = 2;
            const int CTRL = 5;
            const int CARD = 6;
            const int LEVEL_UP = 7;
            const int RELOAD = 10;
            const int ROTATE = 11;
            const int Change_LockType = 8;
        }



        /// <summary>
        /// Decodes n frames from st into the frame buffer; st must be positioned at the first frame
        /// head. Each frame is a 4-byte head carrying a frame id and a payload length, followed by
        /// actions made of a 2-byte header and a body. Decoding runs under lock(this), and any
        /// exception is caught, so the call returns normally.
        /// </summary>
        public void PushCmd(int n, StreamTool st, bool recvFromUDP = true)
        {
            DateTime now = System.DateTime.Now;
            int dt = (int)(now - mDtPushCmd).TotalMilliseconds;
            mDtPushCmd = now;

            // NetDelay is the gap in milliseconds since the previous push.
            VMConfig.NetDelay = dt;

            mLastPushTime = DateTime.Now;
            lock (this)
            {
                // The loop body runs once: both paths end in break. The break on Stopped clears
                // the stream and skips all decoding.
                do
                {
                    try
                    {
                        if (this.Stopped)
                        {
                            st.Clear();
                            break;
                        }
                        if (KernalCache.Instance.NetworkManagerUDP != null)
                        {
                            NetworkManagerUDP net = KernalCache.Instance.NetworkManagerUDP;
                            net.StopSendingEmptyFrameToServerBeforeReady();
                        }

                        System.DateTime now1 = System.DateTime.Now;
                        TimeSpan offset = now1 - mLastRecvTime;
                        mLastRecvTime = now1;

                        Logger.startLog = true;
                        UdpServerPackHead head = mUdpServerPackHead;
                        UdpActionHead h = mUdpActionHead;
                        for (int nc = 0; nc < n; nc++)
                        {
                            st.In.Read(mSwap, 0, 4);

                            head.Decode(mSwap);
                            if (Math.Abs(head.frame_id - mFrameBuffer.LastFrame) > 10000)
                            {
                                //异常数据包
                            }

                            // Frames already buffered, or older than the buffer's last frame, are
                            // skipped by jumping head.length bytes, so resent duplicates are not
                            // applied twice.
                            if (!mFrameBuffer.ContainsFrame(head.frame_id) && (head.frame_id >= mFrameBuffer.LastFrame))
                            {
                                bool alloc = mFrameBuffer.MakeFrame(head.frame_id);
                                if (alloc)
                                {
                                    // s marks the payload start for the checksum, and o counts the
                                    // payload bytes still unread.
                                    int s = st.Position;
                                    ushort o = head.length;

                                    while (o > 0)
                                    {
                                        // Fewer than 2 bytes left cannot hold an action header, so
                                        // decoding of this frame stops.
                                        if (st.BytesAvaliable < 2)
                                        {
                                            break;
                                        }

                                        // Each action consumes its 2 header bytes plus body length
                                        // z. The command type is the high nibble of the body's
                                        // first byte, so a first byte of 0x15 gives type 1. The
                                        // stream is rewound before InvokeCmd so the decoder reads
                                        // the whole body.
                                        short z = h.Decode(st);

                                        mMsgDataStream.Position = 0;
                                        st.CopyTo(mMsgDataStream, z, mSwap);
                                        mMsgDataStream.Position = 0;
                                        short t = (short)(mMsgDataStream.In.ReadByte() >> 4);
                                        o -= (ushort)(2 + z);

                                        mMsgDataStream.Position = 0;
                                        InvokeCmd(t, mMsgDataStream, head);
                                    }

                                    // XORs every payload byte, from s to the current position,
                                    // into one checksum byte. The bytes go through mSwap when the
                                    // payload fits in 81920 bytes, and are read one at a time
                                    // otherwise. The unread count o, which is 0 after a full
                                    // decode, is stored high byte then low byte: 0x0102 gives 1
                                    // and 2.
                                    if (mFrameBuffer.ContainsFrame(head.frame_id))
                                    {
                                        FrameBuffer.RecordList record = mFrameBuffer.mMap[head.frame_id];
                                        int end = st.Position;
                                        int length = end - s;
                                        st.Position = s;
                                        byte r = 0;
                                        if (length <= mSwap.Length)
                                        {
                                            st.In.Read(mSwap, 0, length);
                                            for (int z = 0; z < length; z++)
                                            {
                                                r ^= mSwap[z];
                                            }
                                        }
                                        else
                                        {
                                            for (int z = 0; z < length; z++)
                                            {
                                                r ^= st.In.ReadByte();
                                            }
                                        }
                                        record.MD5_Value = r;
                                        record.MD5_Size = (byte)(o >> 8);
                                        record.MD5_Size2 = (byte)o;
                                        // Restoring the position leaves the stream at the next
                                        // frame head.
                                        st.Position = end;
                                    }

                                }
                                else
                                {
                                    st.Position += head.length;
                                }
                            }
                            else
                            {
                                st.Position += head.length;
                            }
                        }
                        mFrameBuffer.MarkTail();

                    }
                    catch (Exception)
                    {
                    }

                    break;
                } while (true);
            }
        }

        void PrintType(UInt16 type)
        {
            switch (type)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 5:
                    break;
                case 7:
                    break;
                case 10:
                    break;
                case 8:
                    break;
                case 11:
                    break;
            }
        }

        public void Replay()
        {
            if (mFrameBuffer == null)
            {
                return;
            }
        }

        /// <summary>
        /// OnRelpay stops executing frames once mReplaydFrame reaches this total.
        /// </summary>
        int mReplayTotalFrames;

        int mReplaydFrame = 1;

        /// <summary>
        /// Replays up to GameConfig.REPLAY_SPEED frames per call, with the same steps as
        /// ExecuteEachFrame except the cache write and timing. It sets mReplaying, which blocks
        /// TryDriveLogic, and returns false on every path.
        /// </summary>
        private bool OnRelpay(float t)
        {
            Logger.startLog = true;
            mReplaying = true;
            for (int i = 0; i < GameConfig.REPLAY_SPEED; i++)
            {
                // The counter rises before the check, and it starts at 1, so the first call runs a
                // frame only when the total is above 2.
                mReplaydFrame++;
                if (mReplaydFrame < mReplayTotalFrames)
                {
                    FrameBuffer.RecordList L = mFrameBuffer.NextFrame();
                    if (L == null)
                    {
                        return false;
                    }

                    FrameInfo.SetFrame(L.frameId);
                    KernalCache.Instance.CDTool.Update();
                    var l = KernalCache.Instance.SkillCmdQueueList;
                    for (int idx = 0, count = l.Count; idx < count; idx++)
                    {
                        l[idx].Update();
                    }
                    for (int idx = 0, count = L.mList.Count; idx < count; idx++)
                    {
                        var r = L.mList[idx];
                        r.Execute(false);
                    }

                    L.Release();
                    DriveLogic();
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a type code to a pooled command: it takes an instance from the pool, decodes it
        /// from st, passes it to FrameBuffer.PushCmd with the frame head and returns it to the
        /// pool. The same instance can come back from the next Get, so FrameBuffer.PushCmd has to
        /// take what it needs during the call. Unknown codes are ignored.
        /// </summary>
        private void InvokeCmd(short cmdType, StreamTool st, UdpServerPackHead pack)
        {
            KVDataPool mTempDataPool = KernalCache.Instance.DataPool;
            switch ((ushort)cmdType)
            {
                case 1:
                    {
                        XPool<CmdMove> poolMove = mTempDataPool.CmdMove_Pool;
                        CmdMove commandC1000 = poolMove.Get();
                        commandC1000.Decode(st.In);
                        mFrameBuffer.PushCmd(commandC1000, pack);
                        poolMove.Put(commandC1000);
                        break;
                    }

                case 2:
                    {
                        XPool<CmdStop> poolStop = mTempDataPool.CmdStop_Pool;
                        CmdStop commandC = poolStop.Get();
                        commandC.Decode(st.In);

                        mFrameBuffer.PushCmd(commandC, pack);

                        poolStop.Put(commandC);
                        break;
                    }

                case 5:
                    {
                        XPool<CmdSkillCtrl> poolSkillCtrl = mTempDataPool.CmdSkillCtrl_Pool;

                        CmdSkillCtrl commandC4 = poolSkillCtrl.Get();
                        commandC4.Decode(st.In);
                        commandC4.SkillIndex2ID();
                        mFrameBuffer.PushCmd(commandC4, pack);
                        poolSkillCtrl.Put(commandC4);
                    }
                    break;
                case (int)E_NetMatchCmd.LEVEL_UP:
                    {
                        XPool<CmdLevelUp> poolLevelUp = mTempDataPool.CmdLevelUp_Pool;
                        CmdLevelUp commandC2000 = poolLevelUp.Get();
                        commandC2000.Decode(st.In);
                        mFrameBuffer.PushCmd(commandC2000, pack);
                        poolLevelUp.Put(commandC2000);
                        break;
                    }

                case 10:
                    {
                        XPool<CmdReload> poolReload = mTempDataPool.CmdReload_Pool;
                        CmdReload commandC3000 = poolReload.Get();
                        commandC3000.Decode(st.In);
                        mFrameBuffer.PushCmd(commandC3000, pack);
                        poolReload.Put(commandC3000);
                        break;
                    }
                case (int)E_NetMatchCmd.CHANGE_LOCK_TYPE:
                    {
                        XPool<CmdChangeLockType> changeLockTypePool = mTempDataPool.CmdChangeLockType_Pool;
                        CmdChangeLockType commandChangeLockType = changeLockTypePool.Get();
                        commandChangeLockType.Decode(st.In);
                        mFrameBuffer.PushCmd(commandChangeLockType, pack);
                        changeLockTypePool.Put(commandChangeLockType);
                        break;
                    }
                case (int)E_NetMatchCmd.REQ_ROTATE:
                    {
                        XPool<CmdRotate> Pool = mTempDataPool.CmdRotate_Pool;
                        CmdRotate command = Pool.Get();
                        command.Decode(st.In);
                        mFrameBuffer.PushCmd(command, pack);
                        Pool.Put(command);
                        break;
                    }
            }
        }

        bool mFirstTimeToRequest = true;

        StringBuilder sb = new StringBuilder(256);


        /// <summary>
        /// Sends gap requests right away instead of waiting for the 0.1-second scan; does nothing
        /// while stopped or disconnected.
        /// </summary>
        public void RequestLostFrames(bool isReconnectRequest = false)
        {
            if (this.Stopped)
            {
                return;
            }

            if (!NetworkOkNow)
            {
                return;
            }

            if (mBufferChecker != null)
            {
                mBufferChecker.Update(isReconnectRequest);
            }
        }

        public void RequestMultyLostFrames()
        {
            RequestLostFrames(false);
        }

        /// <summary>
        /// Tracks a requested frame range. The first call sets start and end to i, turning 0 into
        /// 1, and raises start to mFramesRequestd. Later calls move the end and raise
        /// mFramesRequestd to it.
        /// </summary>
        void AddReqFrame(int i)
        {
            if (!mStartFramePlaced)
            {
                mStartFramePlaced = true;
                if (i == 0)
                {
                    i = 1;
                }
                mStarReqFrame = i;
                mEndReqFrame = i;
                if (mEndReqFrame == 0)
                {
                    mEndReqFrame = 3;
                    mFramesRequestd = 3;
                }
                if (mStarReqFrame < mFramesRequestd)
                {
                    mStarReqFrame = mFramesRequestd;
                }
            }
            else
            {
                mEndReqFrame = i;
                if (mEndReqFrame > this.mFramesRequestd)
                {
                    mFramesRequestd = mEndReqFrame;
                }
            }
        }


        bool mReplaying;

        int mFramesRequestd;
        bool mStartFramePlaced;

        int mStarReqFrame;
        int mEndReqFrame;

        private long FreeSequence()
        {
            CoreExtImpl.SetValue1(mCore, mByteSetHValue);
            return FREE_SEQ;
        }

        public const Int64 FREE_SEQ = -8586573556214152920L;
         
        uint orign;
        uint ext;
        void ICoreComponent.InitMagicDominoes(uint origin, uint extent)
        {
            orign = origin;
            ext = extent;
        }

        /// <summary>
        /// Passed to TokenGen together with mKeyChain; the seed depends on this array's byte values
        /// and only on mKeyChain's length.
        /// </summary>
        byte[] mByteSet = new byte[] { 0x5, 0x78, 0x53, 0x65, 0x74, 0x55, 0x70 };

        byte[] mKeyChain = new byte[] {0x46, 0x72, 0x65, 0x65, 0x53, 0x65, 0x71,
                 0x75, 0x65, 0x6E, 0x63, 0x65 };


        byte[] mByteSetHValue = new byte[] { 0x6D, 0x53, 0x65, 0x65, 0x64, 0x41,
                              0x6C, 0x72, 0x65, 0x61, 0x64, 0x79 };

        List<CmdItem> mListMove = new List<CmdItem>(128);

        List<CmdItem> mListCtrl = new List<CmdItem>(128);


        public void StopLogUpload()
        {
            if (mFrameBuffer != null)
            {
                mFrameBuffer.mStopLogUpload = true;
            }
        }

        /// <summary>
        /// Derives an int seed from two byte arrays; on Dispose it calls CoreExtImpl.CallSafely
        /// with them once.
        /// </summary>
        private class TokenGen : IDisposable
        {
            byte[] mSet;
            byte[] mKeys;
            ICoreComponent mComponent;
            public TokenGen(byte[] byteSet, byte[] keyChain, ICoreComponent component)
            {
                mSet = byteSet;
                mKeys = keyChain;
                mComponent = component;
            }

            /// <summary>
            /// Adds every byte of the set, then subtracts i*3 for each index of the key array, so
            /// only the key array's length matters. Example: set {1, 2} and a 3-byte key give 3 -
            /// (0 + 3 + 6) = -6.
            /// </summary>
            public int GetSeed()
            {
                int s = 0;
                for (int i = 0, j = mSet.Length; i < j; i++)
                {
                    s += mSet[i];
                }
                for (int i = 0, j = mKeys.Length; i < j; i++)
                {
                    s -= i * 3;
                }
                return s;
            }

            void IDisposable.Dispose()
            {
                // Nulling the component makes repeated Dispose calls do nothing.
                if (mComponent != null)
                {
                    CoreExtImpl.CallSafely(mComponent, mSet, mKeys);
                    mComponent = null;
                }
            }
        }
    }

}
