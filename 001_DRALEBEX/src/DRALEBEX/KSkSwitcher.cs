/*
 * Two-press toggle that walks a fixed four-step cycle, DOWN_1, UP_1, DOWN_2, UP_2, then back to
 * DOWN_1. A command of the wrong kind for the current step is ignored. An accepted one advances
 * the step and then runs the action bound to the step it was accepted in. Activation and
 * deactivation both return the cycle to DOWN_1.
 */
using System.Collections.Generic;

namespace DRALEBEX {
    // 松开 按下 按下 松开 切换器
    public class KSkSwitcher : KBaseSkillAction, ISkillCmdHandler {

        public enum E_State {
            DOWN_1 = 0,
            UP_1 = 1,
            DOWN_2 = 2,
            UP_2 = 3,
        }

        static List<int> sList = new List<int>() {
            (int)ESkillPerformCtrlState.DOWN,
            (int)ESkillPerformCtrlState.UP,
        };

        public KSkSwitcher() {
            mActType = (int)ASkillCtrlType.Switcher;

            mState = E_State.DOWN_1;
        }

        protected override void Start() {
            mStatus.mPipe.Add(this);
        }

        protected override void Reset() {
            mStatus.mPipe.Remove(this);
        }

        public List<int> GetInterestList() {
            return sList;
        }

        public void OnCmdRecv(CmdSkillCtrl cmd) {
            switch (cmd.CtrlState) {
                case (byte)ESkillPerformCtrlState.DOWN:
                    // For example, a second DOWN arriving while waiting at UP_1 is dropped without
                    // changing state.
                    if (mState == E_State.DOWN_1 || mState == E_State.DOWN_2) {
                        OnDown(cmd);
                    }
                    break;
                case (byte)ESkillPerformCtrlState.UP:
                    if (mState == E_State.UP_1 || mState == E_State.UP_2) {
                        OnUp( cmd ) ;
                    }
                    break;
            }
        }

        void NextState() {
            switch (mState) {
                case E_State.DOWN_1:
                    mState = E_State.UP_1;
                    break;
                case E_State.UP_1:
                    mState = E_State.DOWN_2;
                    break;
                case E_State.DOWN_2:
                    mState = E_State.UP_2;
                    break;
                case E_State.UP_2:
                    mState = E_State.DOWN_1;
                    break;
            }
        }

        void OnDown(CmdSkillCtrl cmd) {
            E_State state = mState;

            // The step advances before the action runs, so an action reads the next step in
            // mState. A SetState call made from inside an action overrides the advance.
            NextState();

            switch (state) {
                case E_State.DOWN_1:
                    if (mDown_1 != null) {
                        mDown_1.Execute(this, cmd);
                    }
                    break;
                case E_State.DOWN_2:
                    if (mDown_2 != null) {
                        mDown_2.Execute(this, cmd);
                    }
                    break;
            }
        }

        void OnUp(CmdSkillCtrl cmd) {
            E_State state = mState;

            NextState();

            switch (state)  {
                case E_State.UP_1:
                    if ( mUp_1 != null ) {
                        mUp_1.Execute( this,cmd ) ;
                    }
                    break;
                case E_State.UP_2:
                    if (mUp_2 != null) {
                        mUp_2.Execute(this, cmd);
                    }
                    break;
            }
        }

        public E_State mState {
            get;
            private set;
        }

        /// <summary>
        /// Jumps straight to any step. Setting UP_2, for example, makes the next release run mUp_2
        /// and then wrap to DOWN_1.
        /// </summary>
        public void SetState( KSkSwitcher.E_State state ) {
            mState = state;
        }

        public IKCommonAction mDown_1 {
            get;
            set;
        }

        public IKCommonAction mDown_2 {
            get;
            set;
        }

        public IKCommonAction mUp_1 {
            get;
            set;
        }

        public IKCommonAction mUp_2 {
            get;
            set;
        }

        public override void OnActive(CmdSkillCtrl cmd) {
            mState = E_State.DOWN_1;
        }

        public override void OnDeactive() {
            mState = E_State.DOWN_1;
        }

        public override bool UpdateSelf() {
            return false;
        }

    }


}
