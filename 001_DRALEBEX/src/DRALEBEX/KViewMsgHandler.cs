
/*
 * Turns a batch of view-side messages into kernel actions. HandleMsg decodes the stream into a
 * pooled container and dispatches each entry by its type byte to a handler. Movement, rotation,
 * stop, skill, reload, level-up and lock-type commands are sent over UDP as network commands when
 * VMConfig.NetworkMode is set, and otherwise go straight to the local EntityCmdCenter. The
 * remaining entries, such as buffs, talent changes, speed settings, frame pause, AI stop, guide
 * enemies and dynamic gates, are always applied to local kernel state. The container is kept
 * between calls and released only when the next message arrives.
 */
namespace DRALEBEX
{
    public class KViewMsgHandler : System.IDisposable
    {
        /// <summary>
        /// Holds the decoded container from the latest HandleMsg, so its entries stay valid until
        /// the next call releases it.
        /// </summary>
        private ViewToKernalData mDataContainer;

        private bool mDisposed = false;

        /// <summary>
        /// A single stream reused for every outgoing command. SendCmd clears it before each encode.
        /// </summary>
        private StreamTool mStream = new StreamTool(256);

        public KViewMsgHandler()
        {
            
        }

        /// <summary>
        /// Releases the previous container before fetching a fresh node from the kernel-side pool.
        /// Without this, each message would leave one container outside the pool.
        /// </summary>
        private void RefreshDataContainer()
        {
            if (mDataContainer != null)
            {
                mDataContainer.Release();
            }

            mDataContainer = KernalCache.Instance.DataPool.ViewToKernalDataPool.GetNode();
        }

        /// <summary>
        /// Entries are handled in the order they were decoded. A type byte with no matching case is
        /// skipped silently.
        /// </summary>
        public void HandleMsg(StreamTool st)
        {
            RefreshDataContainer();
            mDataContainer.Decode(st.In);
            var list = mDataContainer.GetDataList();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                var data = list[i];
                switch (data.type)
                {
                    case (byte)ViewToKernalData.VK_DataType.MoveCmd:
                        // Each case casts with as, so it depends on the type byte agreeing with
                        // the entry's concrete class. Otherwise the handler receives null.
                        HandleMove(data as ViewToKernalData.MoveCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.StopCmd:
                        HandleStopMove(data as ViewToKernalData.StopCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.SkillCtrlCmd:
                        HandleSkillCtrl(data as ViewToKernalData.SkillCtrlCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.ReloadCmd:
                        HandleReload(data as ViewToKernalData.ReloadCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.LevelUpCmd:
                        HandleLevelUp(data as ViewToKernalData.LevelUpCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.ChangeLockTypeCmd:
                        HandleChangeLockType(data as ViewToKernalData.ChangeLockTypeCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.RotateCmd:
                        HandleRotate(data as ViewToKernalData.RotateCmdData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.AddOrRemoveBuffType:
                        HandleAddOrRemoveBuff(data as ViewToKernalData.AddOrRemoveBuffData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.AddTalentExp:
                        HandleAddTalentExp(data as ViewToKernalData.AddTalentExpData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.ResetTalent:
                        HandleResetTalent(data as ViewToKernalData.ResetTalentData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.SetOccupySpeed:
                        HandleSetOccupySpeed(data as ViewToKernalData.SetOccupySpeedData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.SetTalentExpPause:
                        HandleSetTalentExpPause(data as ViewToKernalData.SetTalentExpPauseData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.ForceStopTargetSkill:
                        HandleForceStopTargetSkill(data as ViewToKernalData.ForceStopTargetSkillData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.RemovePassiveAction:
                        HandleRemovePassiveAction(data as ViewToKernalData.RemovePassiveActionData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.ResetSkillUsingState:
                        HandleResetSkillUsingState(data as ViewToKernalData.ResetSkillUsingStateData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.SetFramePause:
                        HandleSetFramePaused(data as ViewToKernalData.SetFramePauseData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.StopTargetAI:
                        HandleStopTargetAI(data as ViewToKernalData.StopTargetAIData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.CreateGuideEnemy:
                        HandleCreateGuideEnemy(data as ViewToKernalData.CreateGuideEnemyData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.OpenOrCloseDynamicGate:
                        HandleOpenOrCloseDynamicGate(data as ViewToKernalData.OpenOrCloseDynamicGateData);
                        break;
                    case (byte)ViewToKernalData.VK_DataType.SetCarSpeed:
                        HandleSetCarSpeed(data as ViewToKernalData.SetCarSpeedData);
                        break;
                    
                }
            }
        }

        /// <summary>
        /// Encodes the command into the shared stream, then rewinds Position to 0 so the network
        /// manager reads from the start. Nothing is sent if KernalCache has no UDP manager.
        /// </summary>
        private void SendCmd(ushort cmd,ICmdEncodable en)
        {
            mStream.Clear();
            en.Encode(mStream.Out);
            mStream.Position = 0;
            NetworkManagerUDP networkManagerUdp = KernalCache.Instance.NetworkManagerUDP;
            if (networkManagerUdp != null)
            {
                networkManagerUdp.SendCmd(cmd,mStream);
            }
        }

        private void HandleMove(ViewToKernalData.MoveCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.REQ_MOVE,data.move);
                // The frame sequence is bumped after every network send. This also happens when
                // SendCmd found no UDP manager and sent nothing.
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.InvokeMove(data.move);
            }
        }

        private void HandleRotate(ViewToKernalData.RotateCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.REQ_ROTATE, data.rotate);
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.InvokeRotate(data.rotate);
            }
        }
        private void HandleStopMove(ViewToKernalData.StopCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.REQ_MOVE,data.cmd);
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.InvokeStop(data.cmd);
            }
        }

        private void HandleSkillCtrl(ViewToKernalData.SkillCtrlCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.SEND_SKILL_CTRL,data.cmd);
                FrameInfo.IncSeq();
            }
            else
            {
                // Only the local path converts the skill index to an id before invoking. The
                // networked path sends the command as it was received.
                data.cmd.SkillIndex2ID();
                KernalCache.Instance.EntityCmdCenter.InvokeSkillCtrl(data.cmd);
            }
        }
        private void HandleLevelUp(ViewToKernalData.LevelUpCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.LEVEL_UP, data.cmd);
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.InvokdLevelUp(data.cmd);
            }
        }

        private void HandleReload(ViewToKernalData.ReloadCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.REQ_RELOAD, data.cmd);
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.InvokdReload(data.cmd);
            }
        }

        private void HandleChangeLockType(ViewToKernalData.ChangeLockTypeCmdData data)
        {
            if (VMConfig.NetworkMode)
            {
                SendCmd((ushort)E_NetMatchCmd.CHANGE_LOCK_TYPE, data.cmd);
                FrameInfo.IncSeq();
            }
            else
            {
                KernalCache.Instance.EntityCmdCenter.OnChangeLockType(data.cmd);
            }
        }


        /// <summary>
        /// This handler and the ones below skip the NetworkMode check and always act on the local
        /// kernel.
        /// </summary>
        private void HandleAddOrRemoveBuff(ViewToKernalData.AddOrRemoveBuffData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeAddBuff(data);
        }
        
        private void HandleAddTalentExp(ViewToKernalData.AddTalentExpData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeAddTalentExp(data);
        }

        private void HandleResetTalent(ViewToKernalData.ResetTalentData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeResetTalent(data);
        }

        private void HandleSetOccupySpeed(ViewToKernalData.SetOccupySpeedData data)
        {
            KOccupyPoints.Current.SetGMSpeed(data.Speed);
        }

        /// <summary>
        /// Applies the speed only when the scene's game mode is a KOccupyGameMode with a car and
        /// car data. Any missing link makes this a no-op.
        /// </summary>
        private void HandleSetCarSpeed(ViewToKernalData.SetCarSpeedData data)
        {
            var gameMode = KernalCache.Instance.Scene.mGameMode as KOccupyGameMode;
            if (gameMode != null)
            {
                var car = gameMode.GetCar();
                if (car != null)
                {
                    KCarData carData = car.Model.CarData;
                    if (carData != null)
                    {
                        carData.SetGMCarSpeed(data.SpeedTimes);
                    }
                }
            }
        }
        
        private void HandleSetTalentExpPause(ViewToKernalData.SetTalentExpPauseData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeSetTalentExpPause(data);
        }

        private void HandleForceStopTargetSkill(ViewToKernalData.ForceStopTargetSkillData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeForceStopTargetSkill(data);
        }

        private void HandleRemovePassiveAction(ViewToKernalData.RemovePassiveActionData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeRemovePassiveAction(data);
        }

        private void HandleResetSkillUsingState(ViewToKernalData.ResetSkillUsingStateData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeResetSkillUsingState(data);
        }

        /// <summary>
        /// Does nothing when no frame driver is current.
        /// </summary>
        private void HandleSetFramePaused(ViewToKernalData.SetFramePauseData data)
        {
            var frameDriver = KFrameDriver.Current;
            if (frameDriver != null)
            {
                frameDriver.SetPaused(data.IsPause);
            }
        }

        private void HandleStopTargetAI(ViewToKernalData.StopTargetAIData data)
        {
            KernalCache.Instance.EntityCmdCenter.InvokeStopTargetAI(data);
        }

        /// <summary>
        /// Needs both a scene and its KCreateHeroEntities component. Without either, no guide enemy
        /// is created.
        /// </summary>
        private void HandleCreateGuideEnemy(ViewToKernalData.CreateGuideEnemyData data)
        {
            var scene = KernalCache.Instance.Scene;
            if (scene != null)
            {
                var procedure = scene.Get(E_KGameSceneComponentType.KCreateHeroEntities) as KCreateHeroEntities;
                if (procedure != null)
                {
                    procedure.CreateGuideEnemy(data.Position);
                }
            }
        }

        /// <summary>
        /// data.IsOpen picks open or close for the gate at GateIndex. Nothing happens without a
        /// scene or a game mode.
        /// </summary>
        private void HandleOpenOrCloseDynamicGate(ViewToKernalData.OpenOrCloseDynamicGateData data)
        {
            var scene = KernalCache.Instance.Scene;
            if (scene != null && scene.mGameMode != null)
            {
                if (data.IsOpen)
                {
                    scene.mGameMode.OpenDynamicGate(data.GateIndex);
                }
                else
                {
                    scene.mGameMode.CloseDynamicGate(data.GateIndex);
                }
            }
        }
        
        /// <summary>
        /// The flag is set only once, but the container reference is cleared on every call. The
        /// container is dropped rather than released back to its pool.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            mDataContainer = null;
        }
    }
}
