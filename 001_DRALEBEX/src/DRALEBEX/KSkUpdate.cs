/*
 * Per-tick driver that runs up to three handlers every update with the last stored control
 * command. UpdateCmd decides whether the action joins the status pipe, and so whether received
 * commands and the activating command are copied into mCtrlState. Without it, handlers always see
 * the empty command created in Start. Its interest list covers every command kind, so any control
 * change is recorded.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    // 持续update 取消持续射击
    public class KSkUpdate : KBaseSkillAction, ISkillCmdHandler
    {
        public IKCommonAction mUpdateHandler
        {
            get;
            set;
        }

        public IKCommonAction mUpdateHandler2
        {
            get;
            set;
        }

        public IKCommonAction mUpdateHandler3
        {
            get;
            set;
        }

        static readonly List<int> sCmdList = new List<int>() {
            (int)ESkillPerformCtrlState.DOWN,
            (int)ESkillPerformCtrlState.UP,
            (int)ESkillPerformCtrlState.UPDATE,
            (int)ESkillPerformCtrlState.CANCEL,
            (int)ESkillPerformCtrlState.PRESS,
            (int)ESkillPerformCtrlState.SECONDARY_ON
        };

        /** 是否要将命令经过下层,驱动其逻辑 */
        public bool UpdateCmd;

        public KSkUpdate()
        {
            mActType = (int)ASkillCtrlType.Update;
        }

        /// <summary>
        /// Created in Start, so Start must run before OnActive or a command arrives when UpdateCmd
        /// is set.
        /// </summary>
        CmdSkillCtrl mCtrlState;
        protected override void Start()
        {
            mCtrlState = new CmdSkillCtrl();
            if (UpdateCmd)
            {
                mStatus.mPipe.Add(this);
            }
        }

        protected override void Reset()
        {
            // UpdateCmd must hold the same value at Reset as at Start, or the pipe registration
            // and removal no longer match.
            if (UpdateCmd)
            {
                mStatus.mPipe.Remove(this);
            }
        }

        public void OnCmdRecv(CmdSkillCtrl cmd)
        {
            if (UpdateCmd)
            {
                mCtrlState.CopyFrom(cmd);
            }
        }

        public override void OnActive(CmdSkillCtrl cmd)
        {
            base.OnActive(cmd);
            if (UpdateCmd)
            {
                mCtrlState.CopyFrom(cmd);
            }
        }

        public override bool UpdateSelf()
        {
            if (mUpdateHandler != null) {
                // Handlers run in order 1, 2, 3 each tick. Any one left null is skipped.
                mUpdateHandler.Execute(this, mCtrlState);
            }

            if (mUpdateHandler2 != null) {
                mUpdateHandler2.Execute(this, mCtrlState);
            }

            if (mUpdateHandler3 != null) {
                mUpdateHandler3.Execute(this, mCtrlState);
            }
            return false;
        }

        public List<int> GetInterestList()
        {
            return sCmdList;
        }
    }
}
