/*
 * Point-and-press shooting action keyed to DOWN commands. A DOWN is cached, the trigger is
 * processed, and mComHandler then mComHandler2 run once for the press. On later ticks UpdateSelf
 * replays the cached command through mUpdateHandler until the cache is set back to NONE by
 * activation, deactivation or running out of power. A non-alive action resets the owning list's
 * active state instead of running handlers, both on the press and on each later tick.
 */
using System.Collections.Generic;

namespace DRALEBEX {
    // 指向下按射击
    public class KSkPointDownShoot : KBaseSkillAction, ISkillCmdHandler {
        /// <summary>
        /// When set, commands are dropped while the skill reports CanUse false.
        /// </summary>
        public bool DisableWhenForbiden = false;
        static readonly List<int> sCmdList = new List<int>() { (int)ESkillPerformCtrlState.DOWN };

        public KSkPointDownShoot() {
            mActType = (int)ASkillCtrlType.Shoot_1;
        }

        protected override void Start() {
            mStatus.mPipe.Add(this);
        }

        protected override void Reset() {
            mComHandler = null;
            mUpdateHandler = null;
            mStatus.mPipe.Remove(this);
        }

        public override bool UpdateSelf() {
            // NONE means no press is pending, so nothing runs this tick.
            if (mCached.CtrlState == (byte)ESkillPerformCtrlState.NONE) {
                return false;
            }
            if (mUpdateHandler != null) {
                if (IsAlive) {
                    mUpdateHandler.Execute(this, mCached);
                } else {
                    mListBelong.ResetActiveState();
                }
            }
            return false;
        }

        public override void OnDeactive() {
            mCached.CtrlState = (byte)ESkillPerformCtrlState.NONE;
        }

        public override void OnActive(CmdSkillCtrl cmd)
        {
            mCached.CtrlState = (byte)ESkillPerformCtrlState.NONE;
        }

        public override void OnNoPower()
        {
            mCached.CtrlState = (byte)ESkillPerformCtrlState.NONE;
        }

        public IKCommonAction mComHandler
        {
            get;
            set;
        }

        public IKCommonAction mComHandler2
        {
            get;
            set;
        }

        public IKCommonAction mUpdateHandler {
            get;
            set;
        }

        CmdSkillCtrl mCached = new CmdSkillCtrl();
        public void OnCmdRecv(CmdSkillCtrl cmd) {
            if (DisableWhenForbiden && mSkillInfo.CanUse == false ) {
                return;
            }
            byte ctrlState = cmd.CtrlState;

            switch (ctrlState) {
                case (byte)ESkillPerformCtrlState.DOWN:
                    // The command is cached before ProcessTrigger, so a press is remembered even
                    // if the trigger ends the action.
                    mCached.CopyFrom(cmd);
                    ProcessTrigger(cmd);
                    // mComHandler2 runs only when mComHandler is assigned. With mComHandler null,
                    // no handler runs and no reset happens.
                    if (mComHandler != null) {
                        if (IsAlive) {
                            mComHandler.Execute(this, cmd);
                            if (mComHandler2 != null) {
                                mComHandler2.Execute(this, cmd);
                            }
                        } else {
                            mListBelong.ResetActiveState();
                        }
                    }
                    break;
            }
        }

        public List<int> GetInterestList() {
            return sCmdList;
        }
    }
}
