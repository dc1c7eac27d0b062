/*
 * Collects commands from the view side into a pooled ViewToKernalData container and sends them to
 * the kernal as one stream per Update. Each Add method asks the container for an entry of a
 * numeric type, fills it and appends it with AddData. Command objects are copied by encoding them
 * into mStream, rewinding and decoding into the entry's own command, so the queued entry does not
 * refer to the caller's object. Update sends only when the container holds entries, then swaps in
 * a fresh one. Start must run before any Add or Update call.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace DRALEBEX
{
    public class VSendKernalMsgComponent : VGameSceneComponent
    {
        /// <summary>
        /// Container for the current batch. It is replaced after each send and is null before Start
        /// and after Dispose.
        /// </summary>
        ViewToKernalData mData;
        /// <summary>
        /// One stream serves every per-command copy and the batched send, and each use begins with
        /// Clear. This works because the batch is encoded only in Update, after the Add calls have
        /// returned.
        /// </summary>
        StreamTool mStream = new StreamTool(256);

        public VSendKernalMsgComponent() {

        }

        /// <summary>
        /// The number passed to CreateDataByType picks the entry type, and the cast must name the
        /// class the container makes for it; here 1 gives a MoveCmdData. Rewinding to 0 between
        /// Encode and Decode lets Decode read the bytes that were just written.
        /// </summary>
        public void AddMoveCmd(CmdMove move) {
            var data = (ViewToKernalData.MoveCmdData)mData.CreateDataByType(1);
            mStream.Clear();
            move.Encode(mStream.Out);
            mStream.Position = 0;
            data.move.Decode(mStream.In);
            mData.AddData(data);
        }

        /// <summary>
        /// Same encode, rewind and decode copy as AddMoveCmd, with type 2 giving a StopCmdData.
        /// </summary>
        public void AddStopCmd(CmdStop stop)
        {
            var data = (ViewToKernalData.StopCmdData)mData.CreateDataByType(2);
            mStream.Clear();
            stop.Encode(mStream.Out);
            mStream.Position = 0;
            data.cmd.Decode(mStream.In);
            mData.AddData(data);
        }
        public void AddReLoadCmd(CmdReload reload)
        {
            var data = (ViewToKernalData.ReloadCmdData)mData.CreateDataByType(10);
            mStream.Clear();
            reload.Encode(mStream.Out);
            mStream.Position = 0;
            data.cmd.Decode(mStream.In);
            mData.AddData(data);
        }
        public void AddSkillCtrlCmd(CmdSkillCtrl skill)
        {
            var data = (ViewToKernalData.SkillCtrlCmdData)mData.CreateDataByType(5);
            mStream.Clear();
            skill.Encode(mStream.Out);
            mStream.Position = 0;
            data.cmd.Decode(mStream.In);
            mData.AddData(data);
        }

        public void AddLevelUpCmd(CmdLevelUp levelUp)
        {
            var data = (ViewToKernalData.LevelUpCmdData)mData.CreateDataByType(7);
            mStream.Clear();
            levelUp.Encode(mStream.Out);
            mStream.Position = 0;
            data.cmd.Decode(mStream.In);
            mData.AddData(data);
        }

        public void AddChangeLockTypeCmd(CmdChangeLockType lockType)
        {
            var data = (ViewToKernalData.ChangeLockTypeCmdData)mData.CreateDataByType(8);
            mStream.Clear();
            lockType.Encode(mStream.Out);
            mStream.Position = 0;
            data.cmd.Decode(mStream.In);
            mData.AddData(data);
        }

        /// <summary>
        /// Type 11 is used for rotation, and the copy goes into the entry's rotate field instead of
        /// cmd.
        /// </summary>
        public void AddRotate(CmdRotate rotate)
        {
            var data = (ViewToKernalData.RotateCmdData)mData.CreateDataByType(
                11);
            mStream.Clear();
            rotate.Encode(mStream.Out);
            mStream.Position = 0;
            data.rotate.Decode(mStream.In);
            mData.AddData(data);
        }

        /// <summary>
        /// From here on the entries carry plain values set directly as fields, so there is no
        /// decode step; type 100 gives an AddOrRemoveBuffData.
        /// </summary>
        public void AddOrRemoveBuffTypeData(int entityID, int buffID, bool isAdd)
        {
            var data = (ViewToKernalData.AddOrRemoveBuffData)mData.CreateDataByType(100);
            mStream.Clear();
            data.EntityID = entityID;
            data.BuffID = buffID;
            data.IsAdd = isAdd;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddTalentExpTypeData(int entityID, int addExp)
        {
            var data = (ViewToKernalData.AddTalentExpData)mData.CreateDataByType(101);
            mStream.Clear();
            data.EntityID = entityID;
            data.Exp = addExp;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddResetTalentData(int entityID)
        {
            var data = (ViewToKernalData.ResetTalentData)mData.CreateDataByType(102);
            mStream.Clear();
            data.EntityID = entityID;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddSetOccupySpeedData(LFixed speed)
        {
            var data = (ViewToKernalData.SetOccupySpeedData)mData.CreateDataByType(103);
            mStream.Clear();
            data.Speed = speed;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddSetCarSpeedData(LFixed speedTimes)
        {
            var data = (ViewToKernalData.SetCarSpeedData)mData.CreateDataByType(112);
            mStream.Clear();
            data.SpeedTimes = speedTimes;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddSetTalentExpPause(int entityID, bool isPause)
        {
            var data = (ViewToKernalData.SetTalentExpPauseData)mData.CreateDataByType(104);
            mStream.Clear();
            data.EntityID = entityID;
            data.IsPause = isPause;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddForceStopTargetSkill(int entityID, int skillPos)
        {
            var data = (ViewToKernalData.ForceStopTargetSkillData)mData.CreateDataByType(105);
            mStream.Clear();
            data.EntityID = entityID;
            data.SkillPos = skillPos;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddRemovePassiveActionData(int entityID, int skillPos)
        {
            var data = (ViewToKernalData.RemovePassiveActionData)mData.CreateDataByType(106);
            mStream.Clear();
            data.EntityID = entityID;
            data.SkillPos = skillPos;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddResetSkillUsingStateData(int entityID, int skillPos)
        {
            var data = (ViewToKernalData.ResetSkillUsingStateData)mData.CreateDataByType(107);
            mStream.Clear();
            data.EntityID = entityID;
            data.SkillPos = skillPos;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddSetFramePausedData(bool isPause)
        {
            var data = (ViewToKernalData.SetFramePauseData)mData.CreateDataByType(108);
            mStream.Clear();
            data.IsPause = isPause;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddStopTargetAIData(int entityID, bool isStop)
        {
            var data = (ViewToKernalData.StopTargetAIData)mData.CreateDataByType(109);
            mStream.Clear();
            data.EntityID = entityID;
            data.IsStop = isStop;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddCreateGuideEnemyData(Vec3 position)
        {
            var data = (ViewToKernalData.CreateGuideEnemyData)mData.CreateDataByType(110);
            mStream.Clear();
            data.Position = position;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        public void AddOpenDynamicGate(int gateIndex, bool isOpen)
        {
            var data = (ViewToKernalData.OpenOrCloseDynamicGateData)mData.CreateDataByType(111);
            mStream.Clear();
            data.GateIndex = gateIndex;
            data.IsOpen = isOpen;
            data.Encode(mStream.Out);
            mData.AddData(data);
        }

        /// <summary>
        /// Returns the previous container with Release before taking a new node from the pool, so
        /// each batch uses exactly one container.
        /// </summary>
        void RefreshDataContainer() {
            if (mData != null) {
                mData.Release();
            }
            mData = SimpleSingleton<VMCache>.Instance.DataPool.ViewToKernalDataPool.GetNode();
        
        }

        public override bool HandlePipeMsg { get { return false; } }

        bool mDisposed;
        /// <summary>
        /// Only drops the reference; the container is not released here.
        /// </summary>
        public override void Dispose() {
            if (mDisposed) return;
            mDisposed = true;
            mData = null;
        }

        public override void Start() {
            Logger.Info("VSendKernalMsgComponent Start.....");
            this.RefreshDataContainer();
        }

        /// <summary>
        /// Position goes back to 0 after encoding so the bridge reads the batch from its start.
        /// When the list is empty nothing is sent and the same container stays in use.
        /// </summary>
        public override void Update(float t) {
            base.Update(t);

            if (mData.GetDataList().Count > 0) {
                mStream.Clear();
                mData.Encode(mStream.Out);
                mStream.Position = 0;
                VMBridge.SendStreamToKernal(mStream);
                this.RefreshDataContainer();
            }
            
        }

        public override bool NeedUpdate { get { return true; } }
        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VSendKernalMsgComponent; } }
    }
}
