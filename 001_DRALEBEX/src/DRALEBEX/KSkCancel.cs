/*
 * Skill action that reacts only to CANCEL control commands. It joins the status pipe on Start and
 * leaves it on Reset. When a cancel arrives and the action is still alive after the trigger is
 * processed, it optionally force-stops the skill and then calls mHandler. Otherwise it resets the
 * owning list's active state. UpdateSelf always returns false, so the root never removes it on its
 * own.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    // 取消技能
    public class KSkCancel : KBaseSkillAction, ISkillCmdHandler {
		//是否自动停止技能
		private bool useForceStop = true;
        /// <summary>
        /// useForceStop defaults to true. Pass false to keep the skill running and leave the cancel
        /// to mHandler alone.
        /// </summary>
        public KSkCancel(bool useForceStop = true)
		{
			mActType = (int)ASkillCtrlType.Cancel;
			this.useForceStop = useForceStop;
		}

        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler
        {
            get;
            set;
        }

        private static List<int> sInterestList = new List<int>()
        {
            (int)ESkillPerformCtrlState.CANCEL
        };

        protected override void Start()
        {
            mStatus.mPipe.Add(this);
        }

        public override bool UpdateSelf()
        {
            return false;
        }

        /// <summary>
        /// Clears the handler and unregisters from the pipe, so no further commands reach this
        /// action.
        /// </summary>
        protected override void Reset()
        {
            mHandler = null;
            mStatus.mPipe.Remove(this);
        }

        public void OnCmdRecv(CmdSkillCtrl cmd) {
            byte ctrlState = cmd.CtrlState;

            switch (ctrlState) {
                case (byte)ESkillPerformCtrlState.CANCEL:
                    ProcessTrigger(cmd);
                    // IsAlive is checked after ProcessTrigger, so the trigger itself can end this
                    // action.
                    if (IsAlive) {
						if(useForceStop)
						{
							mSkillInfo.ForceStopSkill(true);
						}
                        if (mHandler != null) {
                            mHandler(this, cmd);
                        }
                    } else {
                        mListBelong.ResetActiveState();
                    }
                    break;
            }
        }

        public List<int> GetInterestList() {
            return sInterestList;
		}
	}
}
