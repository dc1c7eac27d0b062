/*
 * Continuous-fire action. Received UPDATE commands, and DOWN commands when IsDownCmdValid is set,
 * are copied into mCached. UpdateSelf then replays the cached command every tick through
 * mComHandler, mFireHandler and mComDirHandler, in that order. Because the cached state persists,
 * firing repeats each tick until a new command overwrites it or activation or deactivation sets it
 * back to NONE. A command that arrives after the action is no longer alive is not cached and
 * instead resets the owning list's active state.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    // 持续射击
    public class KSkContinueShoot : KBaseSkillAction, ISkillCmdHandler {
        static List<int> sInterestList = new List<int>() {
            (int)ESkillPerformCtrlState.UPDATE,
            (int)ESkillPerformCtrlState.DOWN
        };

        /// <summary>
        /// False when built with the parameterless constructor, which makes DOWN commands ignored
        /// both on receipt and in UpdateSelf.
        /// </summary>
        public bool IsDownCmdValid;

        public Action<KBaseSkillAction> mFireHandler
        {
            get;
            set;
        }

        public IKCommonAction mComHandler
        {
            get;
            set;
        }

        public IKCommonAction mComDirHandler
        {
            get;
            set;
        }

        public KSkContinueShoot()
		{
			mActType = (int)ASkillCtrlType.Shoot_2;
		}

        public KSkContinueShoot(bool downCmdValid) {
            IsDownCmdValid = downCmdValid;
            mActType = (int)ASkillCtrlType.Shoot_2;
        }


        /// <summary>
        /// A single reused command, filled with CopyFrom, that holds the last accepted command
        /// between ticks.
        /// </summary>
        CmdSkillCtrl mCached = new CmdSkillCtrl();
        public override void OnDeactive() {
            // NONE makes UpdateSelf do nothing until a fresh command arrives.
            mCached.CtrlState = (byte)ESkillPerformCtrlState.NONE;
        }

        public override void OnActive(CmdSkillCtrl cmd)
        {
            mCached.CtrlState = (byte)ESkillPerformCtrlState.NONE;
        }

        protected override void Start() {
            mStatus.mPipe.Add(this);
        }

        public override bool UpdateSelf()
        {
            // Any cached state other than UPDATE or DOWN, including NONE, runs no handler.
            switch (mCached.CtrlState) {
                case (byte)ESkillPerformCtrlState.UPDATE:
                    if (mComHandler != null) {
                        mComHandler.Execute(this, mCached);
                    }

                    if (mFireHandler != null) {
                        mFireHandler(this);
                    }

                    //! 缺少得是方向命令
                    if (mComDirHandler != null) {
                        mComDirHandler.Execute(this, mCached);
                    }
                    break;
                case (byte)ESkillPerformCtrlState.DOWN:
                    if (IsDownCmdValid) {
                        if (mComHandler != null) {
                            mComHandler.Execute(this, mCached);
                        }
                        if (mFireHandler != null) {
                            mFireHandler(this);
                        }

                        if (mComDirHandler != null) {
                            mComDirHandler.Execute(this, mCached);
                        }
                    }
                    break;
            }
            return false;
        }

        protected override void Reset()
        {
            mFireHandler = null;
            mComHandler = null;
            mComDirHandler = null;

            mStatus.mPipe.Remove(this);
        }

        public void OnCmdRecv(CmdSkillCtrl cmd) {
            switch (cmd.CtrlState) {
                case (byte)ESkillPerformCtrlState.UPDATE:
                    ProcessTrigger(cmd);
                    if (IsAlive) {
                        // Only an alive action refreshes the cache. A dead one keeps its previous
                        // cached command and instead resets the owner's active state.
                        mCached.CopyFrom(cmd);
                    } else {
                        mListBelong.ResetActiveState();
                    }
                    break;
                case (byte)ESkillPerformCtrlState.DOWN:
                    if (IsDownCmdValid) {
                        ProcessTrigger(cmd);
                        if (IsAlive) {
                            mCached.CopyFrom(cmd);
                        } else {
                            mListBelong.ResetActiveState();
                        }
                    }
                    break;
            }
        }

        public List<int> GetInterestList() {
            return sInterestList;
        }
    }
}
