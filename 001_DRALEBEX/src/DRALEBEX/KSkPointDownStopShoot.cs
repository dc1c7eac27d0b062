/*
 * On a DOWN command, runs mCommonStop if the action is alive and then always resets the owning
 * list's active state. Neither step happens unless mCommonStop is assigned. Deactivation also
 * hides the user's border after the base handling.
 */
using System.Collections.Generic;

namespace DRALEBEX {
	public class KSkPointDownStopShoot : KBaseSkillAction, ISkillCmdHandler {
		private static readonly List<int> sInterestList = new List<int>()
		{
			(int)ESkillPerformCtrlState.DOWN
		};

		public KSkPointDownStopShoot()
		{
			mActType = (int)ASkillCtrlType.Shoot_5;
		}

		protected override void Start()
		{
			mStatus.mPipe.Add(this);
		}

		protected override void Reset()
		{
			mCommonStop = null;
			mStatus.mPipe.Remove(this);
		}

		public override bool UpdateSelf()
		{
			return false;
		}

		public IKCommonAction mCommonStop {
			get;
			set;
		}

		public List<int> GetInterestList() {
			return sInterestList;
		}

		public void OnCmdRecv(CmdSkillCtrl cmd) {
			byte ctrlState = cmd.CtrlState;

			switch (ctrlState) {
			case (byte)ESkillPerformCtrlState.DOWN:
				ProcessTrigger(cmd);
				// The reset runs whether or not the action was alive, so one press both stops and
				// deactivates.
				if (mCommonStop != null) {
					if (IsAlive) {
						mCommonStop.Execute(this, cmd);
					}
					mListBelong.ResetActiveState();
				}
				break;
			}
		}

		public override void OnDeactive()
		{
			base.OnDeactive() ;

			mSkillInfo.UserInfo.ShowBorder = false ;
		}
	}
}
