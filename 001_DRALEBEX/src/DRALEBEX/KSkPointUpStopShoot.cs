/*
 * Release-to-stop action that acts on UP commands. After processing the trigger it runs
 * mCommonHandler and mHandler regardless of whether the action is alive. It then resets the owning
 * list's active state unless the action is alive and ResetState is false.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {

    // 指向松开并停止射击
    public class KSkPointUpStopShoot : KBaseSkillAction, ISkillCmdHandler {
        static readonly List<int> sInterestList = new List<int>() {
        (int)ESkillPerformCtrlState.UP
    };

        public IKCommonAction mCommonHandler
        {
            get;
            set;
        }

        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler
        {
            get;
            set;
        }

        public KSkPointUpStopShoot() {
            mActType = (int)ASkillCtrlType.Shoot_3;

            // ResetState starts true, so by default a release always ends the active state.
            ResetState = true;
        }

        public bool ResetState { get;set; }

        protected override void Start() {
            mStatus.mPipe.Add(this);
        }

        protected override void Reset() {
            mCommonHandler = null;
            mStatus.mPipe.Remove(this);
            mHandler = null;
        }

        public override bool UpdateSelf() {
            return false;
        }

        public List<int> GetInterestList() {
            return sInterestList;
        }

        public void OnCmdRecv(CmdSkillCtrl cmd) {
            byte ctrlState = cmd.CtrlState;

            switch (ctrlState) {
                case (byte)ESkillPerformCtrlState.UP:
                    ProcessTrigger(cmd);
                    if (mCommonHandler != null) {
                        mCommonHandler.Execute(this, cmd);
                    }
                    if (mHandler != null) {
                        mHandler(this, cmd);
                    }
                    // Alive with ResetState false is the only case that keeps the list active
                    // after a release.
                    if (IsAlive) {
                        if (ResetState) {
                            mListBelong.ResetActiveState();
                        }
                    }
                    else {
                        mListBelong.ResetActiveState();
                    }
                    break;
            }
        }
    }
}
