/*
 * Builds a charged skill. Point-down, keyed 0, starts active and sets a forward direction through
 * KCommonSelfFrontDirNew. An update action starts inactive and runs three handlers each time it
 * updates. The first turns hold time into an extra fire radius, the second stops the skill when
 * KCheakBreak reports a break, and the third sets direction. Continue-shoot, cancel and point-up
 * follow, keyed 2, 3 and 1. Their trigger lists also handle number 12, which only point-down
 * enables. Cancel force-stops the skill, and release fires through KCommonShootNew.
 */
namespace DRALEBEX{
	using System;
	using TBL;

	public class AshJianBuChongZhuang {

		public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status) {
			status.SetSkillUiType(skillID, SKILL_UI.CONTINUE_SHOOT_WITH_CANCEL);

			SkillTriggerList triggerList = null;
			var pointDown = new KSkPointDownShoot();  // 0 
			status.AddAction(skillID, idx, pointDown);

			triggerList = pointDown.mTriggerList;
			triggerList.Active(0, 4);
			triggerList.Deactive(0, 1);
			triggerList.Active(0, 12);
			triggerList.Active(0, 2);
			triggerList.Active(0, 6);

			var frontDir = KCommonSelfFrontDirNew.Make(50, false, false, true, true);
			pointDown.mComHandler = frontDir;
			pointDown.Active = true;

			// UpdateCmd is set before the action is added to the status; this action gets no
			// trigger list edits here.
			var cumulation = new KSkUpdate();
			cumulation.UpdateCmd = true;
			status.AddAction(skillID, idx, cumulation);

			var upt = new KDoHandle();

			// 计算蓄力技能半径加成
			upt.mOnHandle = (act, cmd) => {
				var info = act.mSkillInfo;
				var skill = info.Record;
				var currFrame = FrameInfo.CurFrame;
				// Hold time is the frames since the press multiplied by the time per frame. The
				// rate is that time over storage_capacity__time, capped at one, so holding past
				// the capacity adds nothing.
				LFixed accumulatePowerTime = (currFrame - info.PointDownFrame) * GameConfig.FTime;
				LFixed maxTime = Fix.ToFix(skill.storage_capacity__time);
				LFixed rateTime = accumulatePowerTime / maxTime;
				rateTime = LFixed.Min(rateTime, LFixed.one);

				LFixed remainTime = LFixed.one - rateTime; // 发射半径 = 技能副半径 * 剩余蓄力时间比 + 蓄力最大额外半径 * 蓄力时间比
				LFixed radius = Fix.ToFix(skill.fire_radius); // 技能副半径
				LFixed accumulatePowerAddRadius = radius * remainTime +  Fix.ToFix(skill.max_fire_radius) * rateTime;
				// Only the radius above the base is stored. Example: fire_radius 2,
				// max_fire_radius 5, capacity 1 and a 0.5 hold give rate 0.5, radius 2*0.5 + 5*0.5
				// = 3.5, and 1.5 stored. A full hold stores 5 - 2 = 3.
				info.AccumulatePowerAddRadius = accumulatePowerAddRadius - radius;
			};
			cumulation.mUpdateHandler = upt;

			var cheakBreak = new KCheakBreak();
			// A break clears the same flags as cancel, force-stops the skill and also stops the
			// entity's display of this skill ID.
			cheakBreak.mOnBreak = (act, cmd) => {
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFiring = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
				act.mSkillInfo.ResetSkillState();

				act.mSkillInfo.ForceStopSkill(true);
				act.mSkillInfo.Entity.KDisplay.StopSkill(act.mSkillInfo.SkillID);
			};
			cumulation.mUpdateHandler2 = cheakBreak;
			cumulation.mUpdateHandler3 = KCommonSetDir.Make(false);
			cumulation.Active = false;

			var continueShoot = new KSkContinueShoot(); // 2
			status.AddAction(skillID, idx, continueShoot);
			triggerList = continueShoot.mTriggerList;
			triggerList.Active(2, 4);
			triggerList.Deactive(2, 1);
			triggerList.Active(2, 2);
			triggerList.Active(2, 6);
			continueShoot.Active = false;

			var cancel = new KSkCancel(true); // 3
			status.AddAction(skillID, idx, cancel);
			triggerList = cancel.mTriggerList;
			triggerList.Active(3, 1);
			triggerList.Deactive(3, 12);
			triggerList.Deactive(3, 2);
			triggerList.Deactive(3, 4);
			triggerList.Deactive(3, 6);

			Action<KBaseSkillAction, CmdSkillCtrl> clearDrag = (act, cmd) => {
				act.mSkillInfo.mIsDrag = false;
				act.mSkillInfo.mFiring = false;
				act.mSkillInfo.mFireStateUI = false;
				act.mSkillInfo.mSettingDir = false;
				act.mSkillInfo.ResetSkillState();
				act.mSkillInfo.ForceStopSkill(true);
			};
			cancel.mHandler = clearDrag;
			cancel.Active = false;

			var pointUp = new KSkPointUpShoot(); // 1
			status.AddAction(skillID, idx, pointUp);
			triggerList = pointUp.mTriggerList;
			triggerList.Deactive(1, 4);
			triggerList.Active(1, 1);
			triggerList.Deactive(1, 12);
			triggerList.Deactive(1, 2);
			triggerList.Deactive(1, 6);

			var commonShoot = KCommonShootNew.Make(1, false, false);

			pointUp.mComHandler = commonShoot;
			pointUp.Active = false;
		}

	}
}
