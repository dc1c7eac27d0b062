/*
 * Drives the logic layer each tick and mirrors its state to the display layer. The constructor
 * wires OnRecvDataFromView as VMSender.SendToKernal, where view messages arrive in chunks, are
 * assembled into pooled streams and queued. OnFrameTick later drains that queue under
 * VMConfig.KernalLock and hands each stream to KViewMsgHandler, then runs the heartbeat and the
 * frame driver, keeping its NormalState in mNeedFlushBuffer. SyncStatusToDisplayLayer rebuilds
 * mFullStatusData from the entity lists, and FlushBuffer runs when that flag is set or network
 * mode is off. FlushBuffer dispatches queued events and streams the encoded snapshot through
 * VMReceiver.OnPushData in 262144-byte chunks. Once disposed, OnUpdate returns true and no longer
 * ticks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

namespace DRALEBEX
{
    /// <summary>
    /// 数据驱动核心
    /// </summary>
    public class KernalDriver : IDisposable, IKernalDriver, IUpdateItemKernal
    {
        

        /// <summary>
        /// Field initializers run before this body, so mAllocator already exists when it is
        /// initialised here. Both swap buffers are 262144 bytes, the same size FlushBuffer uses per
        /// chunk, so one chunk always fits in mSwapSendToView. mPContext is built from that length,
        /// so it holds 262144 as its value. SendToKernal is assigned, replacing any earlier
        /// handler, and Dispose removes it with -=.
        /// </summary>
        public KernalDriver(int e)
        {
            ((ICoreComponent)mAllocator).InitMagicDominoes(5881856u, 32767890u);

            // 交换区,整个逻辑层的交换区分割成两份
            mSwapRecvFromView = CoreLib.AllocateBuffer(mAllocator, 1024 * 256);
            mSwapSendToView = CoreLib.AllocateBuffer(mAllocator, 1024 * 256);

            // 上下文指针
            mPContext = new IntPtr(mSwapSendToView.Length);

            // 接收view数据的句柄
            VMSender.SendToKernal = OnRecvDataFromView;

            //处理来自UI的消息
            mViewMsgHandler = new KViewMsgHandler();

            mFullStatusData = new FullStatusModel(e);

            // From here on the timer calls OnUpdate every tick; the cast picks the interface the
            // timer receives this driver as.
            KernalCache.Instance.KTimer.Add((IUpdateItemKernal)this);
        }

        /// <summary>
        /// Returns false while the driver is alive, so the timer keeps it registered, and true once
        /// disposed; the UDP flush runs after the frame so this tick's output goes out the same update.
        /// </summary>
        public bool OnUpdate(double t)
        {
            if (mDisposed)
                return true;
            OnFrameTick(t);
            // When no UDP manager exists the flush is skipped, but the frame has still run.
            var net = KernalCache.Instance.NetworkManagerUDP;
            net?.ManualFlush();
            return false;
        }

        /// <summary>
        /// UI线程调用的逻辑线程入口
        /// </summary>
        public void OnFrameTick(double t)
        {
            // Incoming work is taken in first, in order: view pipe, network bridge, UDP decoder,
            // then view messages. The frame driver at the end of this method therefore runs after
            // all of them in this tick.
            var viewPipe = KernalCache.Instance.EventPipeToView;
            viewPipe?.Receive();

            // 更新网络逻辑
            if (VMConfig.MatchNetBridge != null)
                VMConfig.MatchNetBridge.UpdateKernalCache(mPContext.ToInt32());

            NetstreamDecoderUDP.Current?.OnUpdate(t);

            // 读取View层发来的消息
            TryReadDataFromView();

            // 核心驱动
            var driver = KernalCache.Instance.FrameDriver;
            // Without a FrameDriver nothing below runs, heartbeat included. The NormalState read
            // here decides, in network mode, whether the next SyncStatusToDisplayLayer calls
            // FlushBuffer.
            if (driver != null)
            {
                mHeartBeatLogic?.Tick();
                driver.LoacalFastCal();
                mNeedFlushBuffer = driver.NormalState;

                driver.OnUpdateDriver(t);
            }
        }

        /// <summary>
        /// Creates the heartbeat at most once and only in network mode; OnFrameTick ticks it only
        /// when a FrameDriver exists.
        /// </summary>
        public void CreateHeartBeat()
        {
            if (mHeartBeatLogic == null && VMConfig.NetworkMode)
            {
                mHeartBeatLogic = new KernalHeartBeat();
            }
        }

        // 主线程逻辑
        private KViewMsgHandler mViewMsgHandler;

        // 快速计算完成的消息
        private Action mOnFastCalculationFinshed;

        // 当前的计算器
        private KernalCorountine mKernalCorountine;

        // 当前正在执行的步骤
        private int stepN;

        //===================计算缓存=================

        /// <summary>
        /// 未打开网络模式时,帧缓存
        /// </summary>
        public Queue<byte[]> mMemCache { get; private set; }

        //===================机器心跳=================
        private KernalHeartBeat mHeartBeatLogic;

        //====================流池===================

        private Queue<StreamTool> mRecvQueue = new Queue<StreamTool>();

        private Queue<IKernalCmd> mRequestQueue = new Queue<IKernalCmd>();

        private IKernalAllocator mAllocator = new KernalAllocator();

        private StreamPool mStreamPool = new StreamPool();

        /// <summary>
        /// Stream being filled by the current chunked message between its start and finish chunks;
        /// null after a finish.
        /// </summary>
        private StreamTool mTmp;

        //==================ReadWrite==================
        
        private IntPtr mPContext = IntPtr.Zero;

        private StreamTool mSendBuffer = new StreamTool(262144);
        /// <summary>
        /// Set when a full message has been queued and reset when a new message starts, so
        /// TryReadDataFromView waits while one is half received.
        /// </summary>
        private bool mDataReady;
        /// <summary>
        /// Copy of the frame driver's NormalState from the last OnFrameTick, read by
        /// SyncStatusToDisplayLayer.
        /// </summary>
        private bool mNeedFlushBuffer;
        private byte[] mSwapRecvFromView;
        private byte[] mSwapSendToView;
        private FullStatusModel mFullStatusData;
        private bool mDisposed;
        /// <summary>
        /// Lazily creates the frame queue; repeated calls keep the existing queue and its contents.
        /// </summary>
        public void CreateMemCache()
        {
            if (mMemCache == null)
            {
                mMemCache = new Queue<byte[]>();
            }
        }

        public void MakeMemoryCache(int cachedFrames)
        {
        }


        /// <summary>
        /// 接收到来自view层的数据
        /// </summary>
        private void OnRecvDataFromView(byte[] buffer, int dataSize, bool start, bool finish)
        {
            // A message may span several calls. The start chunk takes a stream from mStreamPool,
            // every chunk appends dataSize bytes of buffer, and the finish chunk queues the
            // stream; a single-chunk message has both flags set. Callers must send a start chunk
            // first, since mTmp is null after a finish.
            if (start)
            {
                mDataReady = false;
                mTmp = mStreamPool.Get();
            }
            mTmp.Out.Write(buffer, 0, dataSize);
            if (finish)
            {
                mRecvQueue.Enqueue(mTmp);
                mTmp = null;
                mDataReady = true;
            }
        }

        /// <summary>
        /// 读取来自view层的数据,并且进行广播出去
        /// </summary>
        public void TryReadDataFromView()
        {
            lock (VMConfig.KernalLock)
            {
                // Nothing is read while a message is mid-transfer. Once one is complete, every
                // queued stream is drained, not just the newest.
                if (mDataReady)
                {
                    while (mRecvQueue.Count > 0)
                    {
                        var s = mRecvQueue.Dequeue();
                        // Rewound to 0 so HandleMsg reads from the first byte, then the stream
                        // goes back to the pool for the next message.
                        s.Position = 0;
                        mViewMsgHandler.HandleMsg(s);
                        mStreamPool.Put(s);
                    }
                    mDataReady = false;
                }
            }

        }

        /// <summary>
        /// 将状态通知给界面，但不发真实的命令
        /// </summary>
        public void SyncStatusToDisplayLayer(KFrameDriver frameDriver)
        {
            VMDebugInfo debugInfo = VMConfig.DebugInfo;
            var dtBegin = DateTime.Now;

            KernalCache cache = KernalCache.Instance;
            KEntityManager e = cache.EntitiesManager;

            var heros = e.Heros.GetList();
            var summons = e.Summons.GetList();
            var ignoredSummons = e.Ignored_Summons.GetList();
            var skill = e.Skill.GetList();
            var shield = e.Shield.GetList();
            var others = e.Others.GetList();

            KVDataPool pool = cache.DataPool;

            // The snapshot is rebuilt from scratch each call: cleared, stamped with
            // FrameInfo.CurFrame, then filled list by list. Summons and ignored summons share one
            // routine, as do skills and shields.
            mFullStatusData.Clear();
            mFullStatusData.SetCurFrame(FrameInfo.CurFrame);

            SyncHeroStatus(heros, pool);
            SyncSummonStatus(summons, pool);
            SyncSummonStatus(ignoredSummons, pool);
            SyncSkillStaus(skill, pool);
            SyncSkillStaus(shield, pool);
            SyncOthersStatus(others, pool);
            SyncGameSceneData(cache, pool);

            // Outside network mode every sync is flushed; in network mode, only when the last
            // OnFrameTick saw the driver's NormalState.
            if (mNeedFlushBuffer || (!VMConfig.NetworkMode))
            {
                FlushBuffer();
            }
            // The measured time covers the flush too and is stored truncated to whole
            // milliseconds, e.g. 3.8 ms becomes 3.
            double tMs = (DateTime.Now - dtBegin).TotalMilliseconds;
            debugInfo.sendDataK2V = (int)tMs;
        }

        private void SyncGameSceneData(KernalCache cache, KVDataPool pool)
        {
            // Each part is copied only when both the scene and that snapshot slot exist; with no
            // scene nothing is copied.
            var scene = cache.Scene;
            if (scene != null && mFullStatusData != null)
            {
                if (mFullStatusData.mSceneData != null)
                {
                    mFullStatusData.mSceneData.CopyFrom(scene.mGameMode);
                }

                if (mFullStatusData.mBattleReport != null)
                {
                    mFullStatusData.mBattleReport.CopyFrom(scene.mGameMode);
                }
            }
        }

        private void FlushBuffer()
        {
            // Two outputs in order. First the events gathered by AddEventCache are queued on
            // AsyncEventPipe under the snapshot's frame and dispatched. Then the snapshot is
            // encoded and pushed to the view.
            var evtPipe = KernalCache.Instance.AsyncEventPipe;
            var vec = mFullStatusData.mVecEventData;
            for (int i = 0, c = vec.Count; i < c; i++)
            {
                var cmd = vec[i];
                evtPipe.AddCmd(mFullStatusData.CurFrame, 1, cmd);
            }
            // The event list is released once queued, so these events are handed to the pipe a
            // single time.
            mFullStatusData.ReleaseVecEventData();
            evtPipe.DispatchAllCmd();

            // Clear and rewind before encoding, then rewind again so In reads from the start of
            // what Encode wrote.
            mSendBuffer.Clear();
            mSendBuffer.Position = 0;
            mFullStatusData.Encode(mSendBuffer.Out);
            mSendBuffer.Position = 0;

            // 清算这个缓冲区一共有多少数据
            var size = mSendBuffer.BytesAvaliable;

            // 需要传输多少次帧
            var frameCount = (int) (Math.Ceiling((1.0 * size / 262144)));
            // OnFrameReady gets the total byte count before any chunk, and it is called even when
            // no OnPushData handler is set.
            if (VMReceiver.OnFrameReady != null)
                VMReceiver.OnFrameReady.Invoke(size);
            if (VMReceiver.OnPushData == null)
                return;

            var frameIndex = 0;
            // Chunking example: 600000 bytes give chunks of 262144, 262144 and 75712, and size
            // drops to 337856, 75712, then -186432. So start is true only on the first chunk and
            // finish only on the last. Each chunk overwrites mSwapSendToView. An empty snapshot
            // (size 0) makes no OnPushData call.
            while (size > 0)
            {
                var sizeToRead = size >= 262144
                    ? 262144
                    : size;
                size -= 262144;

                mSendBuffer.In.Read(mSwapSendToView, 0, sizeToRead);
                var start = frameIndex == 0;
                frameIndex++;
                var finish = size <= 0;

                VMReceiver.OnPushData(mSwapSendToView, sizeToRead, start, finish);
            }
            
        }

        // 同步英雄的状态
        private void SyncHeroStatus(XFragmentList<KeyValue<int,KernalEntity>> heros, KVDataPool pool)
        {
            if (heros == null)
                return;

            for (int i = 0; i < heros.Count; i++)
            {
                var item = heros[i];
                if (item == null)
                    continue;

                // Each hero takes one ViewPool node plus one node each from the hero UI, angle,
                // hide and info-record pools. It also takes a KVFoWRevealerInfoPool node when the
                // model has fowRevealerInfo. All are filled from the model or its KDisplay and
                // attached to the view node.
                var entity = item.value;
                var viewData = pool.ViewPool.GetNode();
                var model = entity.Model;

                viewData.SetUid(model.ID);
                viewData.SetTeamId(model.TeamID);
                // Hero entries carry a fixed entity type of 20, whereas SyncOthersStatus forwards
                // entity.EntityType.
                viewData.SetEntityType(20);

                var transform = entity.Transform;
                var pos = transform.position;
                viewData.SetPos((float) pos.x, (float) pos.y, (float) pos.z);
                viewData.SetScale((Vector3)transform.localScale);
                viewData.SetAngleY(transform.Angle);

                var trans = entity.KDisplay;
                viewData.SetAngle3D(trans.Angle3D);

                viewData.SetIsFightStatus(model.FightStatus.IsFighting);
                // ResID is narrowed to short, so only values inside the short range arrive
                // unchanged.
                viewData.SetResPath((short)trans.ResID);

                viewData.SetSkinId(model.SkinID);
                viewData.SetSkillLifeBarActive(trans.ShowSkillLifeBar);
                viewData.SetSkillLifeBarPos(trans.SkillLifeBarPos);
                viewData.SetStopOperateTime((float)trans.StopOperateTime);

                viewData.SetDynamicShow(trans.dynamicShowStatus, trans.dynamicShowStatusMask);
                viewData.SetMaterialID(trans.MaterialID);
                viewData.SetMaterialColor(trans.MatColor);
                viewData.SetActiveStatus(trans.ActiveStatus);
                viewData.SetShowLifeBar(trans.ShowLifeBar);
                viewData.SetPullUpCamera(trans.IsPullUpCamera);
                viewData.SetPullUpCameraTotalHeight(trans.PullUpCameraTotalHeight.ToRoundFloat());
                viewData.SetShadowState(trans.ShadowStatus);
                // 附加信息
                if (entity.AttachData.AttachEntityID >= 0)
                {
                    viewData.SetAttachInfo(entity.AttachData.Clone());
                }

                viewData.SetAttachParentAndChildren(entity);

                // 判断类型
                viewData.SetOffensiveIds(model.OffensiveData);

                var heroUIInfo = pool.HeroUIPool.GetNode();
                heroUIInfo.CopyFrom(model);

                var info = entity.Model.SkillStatusInfo;
                // Reload CD is set only when the model has a SkillStatusInfo with reload logic;
                // otherwise heroUIInfo keeps what CopyFrom gave it.
                if (info != null && info.mReloadLogic != null)
                {
                    heroUIInfo.SetReloadCdTime(entity.Model.SkillStatusInfo.mReloadLogic.ReLoadCDTime);
                }

                heroUIInfo.SetBombCount(trans.BombCount, trans.BombCountMax);
                heroUIInfo.SetShieldInfo((float)trans.ShieldCurrentHp, (float)trans.ShieldMaxHp,
                    trans.ShieldSkillId);

                viewData.SetUiInfo(heroUIInfo);

                var angleInfo = pool.AngleInfoPool.GetNode();
                angleInfo.CopyFrom(model);
                viewData.SetAngleInfo(angleInfo);

                var hideInfo = pool.HidePool.GetNode();
                hideInfo.CopyFrom(model);
                viewData.SetHideInfo(hideInfo);

                var infoRecord = pool.HeroInfoRecordPool.GetNode();
                infoRecord.CopyFrom(model);
                viewData.SetHeroInfoRecord(infoRecord);

                // 视野揭示单位
                if (model.fowRevealerInfo != null)
                {
                    var kvFoWInfo = pool.KVFoWRevealerInfoPool.GetNode();
                    kvFoWInfo.CopyFrom(model);
                    viewData.SetFoWRevealerInfo(kvFoWInfo);
                }

                // Events are moved before the node is added. SetSpeedInfo runs after the add and
                // changes the same node already in mVecView.
                AddEventCache(model);
                mFullStatusData.mVecView.Add(viewData);
                
                // 设置移动的速度
                SetSpeedInfo(viewData, entity);
            }
        }

        private void SetSpeedInfo(ViewEntityModel viewData, KernalEntity ent)
        {
            if (viewData == null || ent == null)
                return;
            
            // With no KDisplay neither stop nor speed is written. Otherwise a stopped entity is
            // flagged, else its X and Z speeds are sent as floats.
            var trans = ent.KDisplay;
            // 移动的速度反馈给UI层
            if (trans != null)
            {
                if (trans.Stopped)
                    viewData.SetStop();
                else
                    viewData.SetSpeed((float)trans.SpeedX, (float)trans.SpeedZ);
            }
        }

        private void SetParentInfo(ViewEntityModel viewData, KernalEntity ent)
        {
            if (viewData == null || ent == null)
                return;
            // Walks ParentEntity links upward and records the topmost reachable ancestor's ID.
            // E.g. for A with parent B with parent C, selfID becomes B's ID, then C's, and C's is
            // written. An entity with no parent, or whose parent's Lock() returns null, gets -1.
            // The loop breaks when the next ancestor has the same ID as the last, so a parent
            // resolving to itself does not loop forever.
            var selfID = -1;
            while (ent.ParentEntity != null && (ent=ent.ParentEntity.Lock())!=null)
            {
                if (selfID == ent.Model.ID)
                    break;

                selfID = ent.Model.ID;
            }

            viewData.SetParentId(selfID);
        }
        
        private void SetDirectParentInfo(ViewEntityModel viewData, KernalEntity ent)
        {
            // Writes only the immediate parent's ID. Nothing is written when the entity has no
            // ParentEntity or the parent's Model is null, and -1 is written when Lock() returns
            // null.
            int parentId = -1;
            if (viewData == null || ent == null || ent.ParentEntity == null)
                return;

            ent = ent.ParentEntity.Lock();
            if (ent != null)
            {
                if (ent.Model == null)
                    return;
                parentId = (int)ent.Model.ID;
            }

            viewData.SetDirectParentId(parentId);
        }

        private void AddEventCache(KernalEntityModel model)
        {
            // Moves each entity's pending events into the snapshot. The model's list is cleared
            // even when the snapshot has no event vector, so every event is offered at most once.
            var list = model.EventCache;
            if (mFullStatusData != null && mFullStatusData.mVecEventData != null)
            {
                mFullStatusData.mVecEventData.AddRangeNoAlloc(list);
            }
            
            list.Clear();
        }

        // 生成同步召唤物的状态
        private void SyncSummonStatus(XFragmentList<KeyValue<int, KernalEntity>> L, KVDataPool pool)
        {
            if (L == null)
                return;

            for (int i = 0; i < L.Count; i++)
            {
                var item = L[i];
                if (item == null)
                    continue;

                var entity = item.value;
                SyncSummonItemStatus(entity, pool);
            }
        }

        private void SyncSummonItemStatus(KernalEntity entity, KVDataPool pool)
        {
            if (entity == null)
                return;

            // Unlike heroes, a summon tolerates missing parts: a null model drops the entity,
            // while a missing transform or display just leaves those fields unset.
            var model = entity.Model;
            if (model == null)
                return;

            var viewData = pool.ViewPool.GetNode();
            viewData.SetUid(model.ID);
            viewData.SetTeamId(model.TeamID);

            
            // The caster is whatever GetParentEntity returns; with none, no caster ID is written.
            var caster = entity.GetParentEntity();
            if (caster != null)
            {
                viewData.SetSummonCasterId(caster.Model.ID);
            }
            // 类型
            viewData.SetEntityType(5);

            // 坐标,按照float传过去
            KLogicTransform lt = entity.Transform;
            if (lt != null)
            {
                var pos = lt.position;
                viewData.SetPos((float) pos.x, (float) pos.y, (float) pos.z);
                // Summon scale is always sent as one, not the transform's localScale.
                viewData.SetScale(Vector3.one);
                viewData.SetAngleY(lt.Angle);
            }

            var trans = entity.KDisplay;
            if (trans != null)
            {
                viewData.SetAngle3D(trans.Angle3D);
                viewData.SetResPath((short) trans.ResID);
                viewData.SetSkinId(model.SkinID);
                viewData.SetDynamicShow(trans.dynamicShowStatus, trans.dynamicShowStatusMask);
                viewData.SetMaterialID(trans.MaterialID);
                viewData.SetMaterialColor(trans.MatColor);
                viewData.SetShowLifeBarArrow(trans.ShowLifeBarArrow);
                viewData.SetShowLifeBar(trans.ShowLifeBar);
                viewData.SetActiveStatus(trans.ActiveStatus);

                var heroUIInfo = pool.HeroUIPool.GetNode();
                heroUIInfo.CopyFrom(model);
                heroUIInfo.SetBombCount(trans.BombCount, trans.BombCountMax);
                viewData.SetUiInfo(heroUIInfo);
            }

            if (entity.AttachData != null && entity.AttachData.AttachEntityID >= 0)
            {
                viewData.SetAttachInfo(entity.AttachData.Clone());
            }

            // 附加的召唤物数量
            viewData.SetAttachParentAndChildren(entity);

            var angleInfo = pool.AngleInfoPool.GetNode();
            angleInfo.CopyFrom(model);
            viewData.SetAngleInfo(angleInfo);

            var hideInfo = pool.HidePool.GetNode();
            hideInfo.CopyFrom(model);
            viewData.SetHideInfo(hideInfo);

            var infoRecord = pool.HeroInfoRecordPool.GetNode();
            infoRecord.CopyFrom(model);
            viewData.SetHeroInfoRecord(infoRecord);

            // 视野揭示单位
            if (model.fowRevealerInfo != null)
            {
                var kvFoWInfo = pool.KVFoWRevealerInfoPool.GetNode();
                kvFoWInfo.CopyFrom(model);
                viewData.SetFoWRevealerInfo(kvFoWInfo);
            }

            AddEventCache(model);
            mFullStatusData.mVecView.Add(viewData);

            // 设置移动的速度
            SetSpeedInfo(viewData, entity);
        }

        private void SyncSkillStaus(XFragmentList<KeyValue<int, KernalEntity>> L, KVDataPool pool)
        {
            // Used for both skills and shields. Both the topmost ancestor ID and the direct parent
            // ID are sent for each entry.
            for (int i = 0; i < L.Count; i++)
            {
                var item = L[i];
                if (item == null)
                    continue;

                var entity = item.value;
                var viewData = pool.ViewPool.GetNode();
                var model = entity.Model;

                viewData.SetUid(model.ID);
                viewData.SetTeamId(model.TeamID);
                viewData.SetEntityType(10);

                var transform = entity.Transform;
                var pos = transform.position;
                viewData.SetPos((float)pos.x, (float)pos.y, (float)pos.z);
                viewData.SetScale((Vector3)transform.localScale);
                viewData.SetAngleY(transform.Angle);


                var trans = entity.KDisplay;
                viewData.SetAngle3D(trans.Angle3D);
                viewData.SetResPath((short)trans.ResID);

                viewData.SetResPath2((short)trans.ResID2);

                viewData.SetEffectTeamCantSee(trans.EffectTeamCantSee);
                viewData.SetEffectSelfCantSee(trans.EffectSelfCantSee);
                viewData.SetEffectEnemyCantSee(trans.EffectEnemyCantSee);
                viewData.SetEffectOnlySelfCanSee(trans.EffectOnlySelfCanSee);
                viewData.SetA2BEffectDelayTime((float)trans.A2BEffectDelayTime);

                viewData.SetSkinId(model.SkinID);
                viewData.SetMaterialID(trans.MaterialID);

                viewData.SetDynamicShow(trans.dynamicShowStatus, trans.dynamicShowStatusMask);

                viewData.SetRedCircleRange((float)trans.RedCircleRange);
                viewData.SetBlueCircleRange((float)trans.BlueCircleRange);
                viewData.SetRectWidth((float)trans.RectWidth);
                viewData.SetActiveStatus(trans.ActiveStatus);

                viewData.EditParticleSize = trans.EditParticleSize;
                viewData.ParticleSize = trans.ParticleSize;
                viewData.SetSkillParam_Bool(trans.SkillParam_Bool);

                viewData.SetShadowState(trans.ShadowStatus);

                // Attach info is written as null explicitly when absent, here and for the second
                // attach slot, rather than left untouched.
                if (entity.AttachData != null && entity.AttachData.AttachEntityID >= 0)
                {
                    viewData.SetAttachInfo(entity.AttachData.Clone());
                }
                else
                {
                    viewData.SetAttachInfo(null);
                }

                if (entity.AttachData2 != null && entity.AttachData2.AttachEntityID >= 0)
                {
                    viewData.SetAttachInfo2(entity.AttachData2.Clone());
                }
                else
                {
                    viewData.SetAttachInfo2(null);
                }
                
                viewData.SetAttachParentAndChildren(entity);

                var hideInfo = pool.HidePool.GetNode();
                hideInfo.CopyFrom(model);
                viewData.SetHideInfo(hideInfo);

                var infoRecord = pool.HeroInfoRecordPool.GetNode();
                infoRecord.CopyFrom(model);
                viewData.SetHeroInfoRecord(infoRecord);

                // 视野揭示单位
                if (entity.EntityType == 6 && model.fowRevealerInfo != null)
                {
                    var kvFoWInfo = pool.KVFoWRevealerInfoPool.GetNode();
                    kvFoWInfo.CopyFrom(model);
                    viewData.SetFoWRevealerInfo(kvFoWInfo);
                }

                // SetParentInfo gives the top of the chain, SetDirectParentInfo the immediate
                // parent.
                SetParentInfo(viewData, entity);
                SetDirectParentInfo(viewData, entity);
                AddEventCache(model);
                mFullStatusData.mVecView.Add(viewData);

                // 设置移动的速度
                SetSpeedInfo(viewData, entity);
            }
        }

        private void SyncOthersStatus(XFragmentList<KeyValue<int, KernalEntity>> L, KVDataPool pool)
        {
            // Others forward their own EntityType and a fixed skin ID of 1. Angle, boss, bastion
            // and revealer nodes are taken from the pools only when the model has that info.
            for (int i = 0; i < L.Count; i++)
            {
                var item = L[i];
                if (item == null)
                    continue;

                var entity = item.value;
                var viewData = pool.ViewPool.GetNode();
                var model = entity.Model;

                viewData.SetUid(model.ID);
                viewData.SetTeamId(model.TeamID);
                viewData.SetEntityType(entity.EntityType);

                viewData.SetSkinId(1);

                var transform = entity.Transform;
                var pos = transform.position;
                viewData.SetPos((float)pos.x, (float)pos.y, (float)pos.z);
                viewData.SetScale(Vector3.one);
                viewData.SetAngleY(transform.Angle);

                var trans = entity.KDisplay;
                viewData.SetAngle3D(trans.Angle3D);
                viewData.SetActiveStatus(trans.ActiveStatus);

                if (model.AngleInfo != null)
                {
                    var angleInfo = pool.AngleInfoPool.GetNode();
                    angleInfo.CopyFrom(model);
                    viewData.SetAngleInfo(angleInfo);
                }

                if (model.BossInfo != null)
                {
                    var bossInfo = pool.BossInfoPool.GetNode();
                    bossInfo.CopyFrom(model);
                    viewData.SetBossInfo(bossInfo);
                }

                // 基地塔
                if (model.BastionInfo != null)
                {
                    var towerInfo = pool.BastionInfoPool.GetNode();
                    towerInfo.CopyFrom(model);
                    viewData.SetBastionInfo(towerInfo);
                }

                // 视野揭示单位
                if ( model.fowRevealerInfo != null)
                {
                    var kvFoWInfo = pool.KVFoWRevealerInfoPool.GetNode();
                    kvFoWInfo.CopyFrom(model);
                    viewData.SetFoWRevealerInfo(kvFoWInfo);
                }

                // EntityType 4 sends only the car speed from model.CarData. Every other type gets
                // UI, life-bar, hide and info-record data, with the life bar shown when KDisplay
                // is null.
                if (entity.EntityType != 4)
                {
                    var heroUIInfo = pool.HeroUIPool.GetNode();
                    heroUIInfo.CopyFrom(model);
                    viewData.SetUiInfo(heroUIInfo);

                    if (entity.KDisplay != null)
                    {
                        viewData.SetShowLifeBar(entity.KDisplay.ShowLifeBar);
                    }
                    else
                    {
                        viewData.SetShowLifeBar(true);
                    }

                    var hideInfo = pool.HidePool.GetNode();
                    hideInfo.CopyFrom(model);
                    viewData.SetHideInfo(hideInfo);

                    var infoRecord = pool.HeroInfoRecordPool.GetNode();
                    infoRecord.CopyFrom(model);
                    viewData.SetHeroInfoRecord(infoRecord);
                }
                else
                {
                    viewData.SetCarSpeed(model.CarData.CarSpeed.Current.ToRoundFloat());
                }

                AddEventCache(model);
                mFullStatusData.mVecView.Add(viewData);
                
                // 设置移动的速度
                SetSpeedInfo(viewData, entity);
            }
        }

        #region IKernalDriver implementation

        void IKernalDriver.ExecuteCmds()
        {
        }

        bool IKernalDriver.HasCmdInQueue()
        {
            return mRequestQueue.Count > 0;
        }

        void IKernalDriver.PushCmd(IKernalCmd cmd)
        {
            mRequestQueue.Enqueue(cmd);
        }

        #endregion

        #region IDisposable implementation

        void IDisposable.Dispose()
        {
            // Runs once: a second call returns right away, and after the first one OnUpdate
            // returns true. The view callback is detached first, then each owned object is
            // disposed and its field set to null.
            if (!mDisposed) mDisposed = true;
            else
                return;

            VMSender.SendToKernal -= OnRecvDataFromView;
            mRequestQueue = null;
            if (mViewMsgHandler != null)
            {
                mViewMsgHandler.Dispose();
                mViewMsgHandler = null;
            }

            if (mKernalCorountine != null)
            {
                mKernalCorountine.Dispose();
                mKernalCorountine = null;
            }

            if (mSendBuffer != null)
            {
                mSendBuffer.Dispose();
                mSendBuffer = null;
            }

            if (mStreamPool != null)
            {
                mStreamPool.Dispose();
                mStreamPool = null;
            }

            if (mAllocator != null)
            {
                mAllocator.Dispose();
                mAllocator = null;
            }

            if (mHeartBeatLogic != null)
            {
                mHeartBeatLogic.Dispose();
                mHeartBeatLogic = null;
            }
        }

        #endregion
    }

}
