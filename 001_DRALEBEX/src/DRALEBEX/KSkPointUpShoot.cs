/*
 * Release-to-shoot action that acts only on UP commands, optionally ignoring them while the skill
 * cannot be used. On release it processes the trigger, then runs mComHandler if the action is
 * alive or resets the owning list's active state if not. It finally calls mHandler. The two
 * subclasses change only the control-type value.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    // 指向松开射击
    public class KSkPointUpShoot : KBaseSkillAction, ISkillCmdHandler {
        /// <summary>
        /// When set, UP commands are dropped while the skill reports CanUse false.
        /// </summary>
        public bool DisableWhenForbiden = false;

        public Action<KBaseSkillAction> mHandler;
        static readonly List<int> sCmdList = new List<int>() { (int)ESkillPerformCtrlState.UP };

        public KSkPointUpShoot() {
            mActType = (int)ASkillCtrlType.Shoot_4;
        }

        protected override void Start() {
            mStatus.mPipe.Add(this);
        }

        protected override void Reset() {
            mComHandler = null;
            mStatus.mPipe.Remove(this);
        }

        public override bool UpdateSelf() {
            return false;
        }

        public IKCommonAction mComHandler {
            get;
            set;
        }

        public void OnCmdRecv(CmdSkillCtrl cmd) {
            if (DisableWhenForbiden && mSkillInfo.CanUse == false) {
                return;
            }
            byte ctrlState = cmd.CtrlState;

            switch (ctrlState)
            {
                case (byte)ESkillPerformCtrlState.UP:
                    ProcessTrigger(cmd);
                    if (mComHandler != null) {
                        if (IsAlive) {
                            mComHandler.Execute(this, cmd);
                        }
                        else {
                            mListBelong.ResetActiveState();
                        }
                    }
                    // mHandler runs on every accepted UP, including when the action is not alive
                    // or mComHandler is unset.
                    if (mHandler != null) {
                        mHandler(this);
                    }
                    break;
            }
        }

        public List<int> GetInterestList() {
            return sCmdList;
        }
    }

    /// <summary>
    /// Identical behaviour, distinguished only by its action type so it can be bound to a different
    /// control slot.
    /// </summary>
    public class KSkPointUpShoot_2 : KSkPointUpShoot
    {
        public KSkPointUpShoot_2()
        {
            mActType = (int)ASkillCtrlType.Shoot_4_2;
        }
    }

    public class KSkPointUpShoot_3 : KSkPointUpShoot
	{
		public KSkPointUpShoot_3()
		{
			mActType = (int)ASkillCtrlType.Shoot_4_3;
		}
	}
}
