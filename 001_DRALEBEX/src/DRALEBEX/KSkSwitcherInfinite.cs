/*
 * Open-ended press/release sequencer. Even step numbers accept DOWN, odd ones accept UP. Each
 * accepted command runs the action keyed by the current step in ICommonAction_Dic. The step then
 * advances only when that action returns true or no action is keyed there. Activation resets the
 * step to 0.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KSkSwitcherInfinite : KBaseSkillAction, ISkillCmdHandler
	{
		public Dictionary<int,IKCommonAction> ICommonAction_Dic { get;private set; }
		static List<int> sList = new List<int>() {
			(int)ESkillPerformCtrlState.DOWN,
			(int)ESkillPerformCtrlState.UP,
		};

		public bool CheakCD;

		bool TurbidState;

		public KSkSwitcherInfinite() {
			ICommonAction_Dic = new Dictionary<int, IKCommonAction> ();
			mActType = (int)ASkillCtrlType.Switcher_2;
			TurbidState = false;
			mState = 0;
		}

		protected override void Start()
		{
			mStatus.mPipe.Add(this);
		}

		protected override void Reset()
		{
			mStatus.mPipe.Remove(this);
		}

		public List<int> GetInterestList()
		{
			return sList;
		}

		public void OnCmdRecv(CmdSkillCtrl cmd)
		{
			switch (cmd.CtrlState)
			{
			case (byte)ESkillPerformCtrlState.DOWN:
				// For example, at step 0 a DOWN is accepted, and at step 1 only an UP is.
				if (mState%2 != 0)
					break;
				OnDownOrUp(cmd);
				break;
			case (byte)ESkillPerformCtrlState.UP:
				if (mState%2==0)
					break;
				OnDownOrUp(cmd);
				break;
			}
		}

		void NextState()
		{
			mState++;
		}

		void OnDownOrUp(CmdSkillCtrl cmd)
		{
			bool result = true;
			IKCommonAction com;
			// With no entry for the step, result stays true and the step still advances. An action
			// returning false keeps the step, so it is retried on the next matching command.
			if (ICommonAction_Dic.TryGetValue (mState, out com)) {
				result=com.Execute (this,cmd);
			}
			if(result)
				NextState();
		}

		public int mState
		{
			get;
			private set;
		}

		/// <summary>
		/// Jumps to any step. An odd value makes the next accepted command an UP.
		/// </summary>
		public void SetState(int state)
		{
			TurbidState = true;
			mState = state;
		}

		public override void OnActive(CmdSkillCtrl cmd)
		{
			TurbidState = false;
			mState = 0;
		}
	}
}
