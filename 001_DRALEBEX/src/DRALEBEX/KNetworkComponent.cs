/*
 * Receives the decoded network commands for one entity. Each handler first records LastCmdFrame as
 * the current frame, then passes the command to the move component, the skill command queue or the
 * model state. Init must run after Entity.KMove exists, because it caches it. Move, stop, attack
 * and rotate handlers do nothing more while the entity is in rebirth.
 */
using System;






namespace DRALEBEX
{
    public class KNetworkComponent : KernalComponent
    {
        public KMoveComponent mMoveComponent;

        public KNetworkComponent()
        {
            LastCmdFrame = 0;
            // The stream is owned by this component and disposed in OnDispose.
            mStream = new StreamTool(256);
        }

        /// <summary>
        /// Null when the component has no entity; of the handlers, only OnRecvAttack checks for
        /// that.
        /// </summary>
        KernalEntityModel mModel
        {
            get
            {
                return Entity != null ? Entity.Model : null;
            }
        }

        public void Init() // not SetInfo
        {
            mMoveComponent = Entity.KMove;
        }

        protected override void OnDispose()
        {     
            mMoveComponent = null;

            if (mStream != null)
            {
                mStream.Dispose();
                mStream = null;
            }
        }

        StreamTool mStream;

        public int LastCmdFrame
        {
            private set;
            get;
        }

        #region 注意：任何指令处理都不能直接执行原子指令，只能通过解析指令。

        public void RecvChangeLockType(Int32 lockType)
        {
            LastCmdFrame = FrameInfo.CurFrame;
            mModel.LockTargetInfo.SetLockType(lockType);
        }

        public void RecvChangeLockTarget(Int32 lockTargetID)
        {
            LastCmdFrame = FrameInfo.CurFrame;
            mModel.LockTargetInfo.SetLockTargetID(lockTargetID);
        }
        public void OnRecvMove(CmdMove cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;

            // The angle is cached before the rebirth and control checks, so it is kept even when
            // the move is ignored; a stop sets it to -1.
            mModel.CacheMoveAngle = cmd.RotationY;

            if (mModel.ResurgenceInfo.IsInReborn)
            {
                return;
            }

            if (!mModel.EntityStateInfo.Controllable)
            {
                return;
            }
            if (mMoveComponent != null)
            {
                mMoveComponent.OnMoveCmd(cmd);
            }

        }

        public void OnRecvStop(CmdStop cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;

            mModel.CacheMoveAngle = -1;

            if (mModel.ResurgenceInfo.IsInReborn)
            {
                return;
            }

            if (mMoveComponent != null)
            {
                mMoveComponent.OnStopCmd(cmd);
            }
        }

        //逻辑层：常规技能
        public void OnRecvAttack(CmdSkillCtrl cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;
            if (mModel == null)
            {
                return;
            }
            if (mModel.ResurgenceInfo.IsInReborn)
            {
                return;
            }

            // An entity with a command queue gets queued handling; otherwise the command goes
            // straight to the skill pipe, or nowhere without SkillStatusInfo.
            if (Entity.KCmdQueue != null)
            {
                Entity.KCmdQueue.PutCmd(cmd);
            }
            else if (mModel.SkillStatusInfo != null)
            {
                mModel.SkillStatusInfo.mPipe.Dispatch(cmd);
            }
        }

        public void OnRecvRotate(CmdRotate cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;
            if (mModel.ResurgenceInfo.IsInReborn)
            {
                return;
            }
            if (!mModel.EntityStateInfo.Controllable)
            {
                return;
            }
            if (mMoveComponent != null)
            {
                mMoveComponent.OnRotateCmd(cmd);
            }
        }

        public void OnLevelUp(CmdLevelUp cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;
            KernalEntity thisEntity = Entity;
            KPromotionInfo promotionInfo = thisEntity.Model.PromotionInfo;

            // Applies only the next level: with 3 levels learned, a command for level 4 is
            // applied; a repeated or skipped level is ignored.
            if (promotionInfo.HasLearndLevel + 1 == cmd.Level)
            {
                promotionInfo.LearnCurrent(cmd.Selection); // 注意：只能是原子升级指令
            }
        }

        public void OnReLoad(CmdReload cmd)
        {
            LastCmdFrame = FrameInfo.CurFrame;            
            KernalEntity thisEntity = Entity;
            // Unlike the move and attack handlers, reload does not check rebirth or the
            // controllable state.
            thisEntity.Model.SkillStatusInfo.GetPowerInfo((int)enumUserSkillPower.ReloadSkill).DoReload();
        }

        #endregion
    }
}
