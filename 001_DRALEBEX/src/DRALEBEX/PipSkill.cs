/*
 * Configures five skills that share one action layout: a pointer-down action created active,
 * followed by continue, cancel and pointer-up actions created inactive, each registered with
 * status.AddAction under the same skillID and idx. Each action kind keeps its own trigger-list
 * slot: 0 for pointer-down, 2 for continue, 3 for cancel and 1 for pointer-up. The down and
 * continue lists call Active for EDashBoardShow, ERangeCircle and ECheckAim. The cancel and up
 * lists call Deactive for those three and Active for EDeactive. In every skill, a shoot failure or
 * a cancel ends in ResetSkillState, while a successful shoot only clears flags.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    // 技能1
    public class PipSkill1
    {
        /// <summary>
        /// Sets up the layout with Fireable_multientryblend as the UI type. PipSkill2 differs from
        /// this method only in using EffectOnTime, and PipSkill5 repeats it step for step.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.Fireable_multientryblend);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            // The down list calls Active for the dashboard, range circle and aim check and
            // Deactive for EDeactive. This is the mirror of what the cancel and up lists do, so a
            // press and a later release or cancel set these four entries in opposite directions.
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            // Only this action is created active; the continue, cancel and up actions below are
            // all registered inactive.
            mSkActionDown.Active = true;

            // 移动
            KSkContinueShoot mSkillMove1 = new KSkContinueShoot();
            status.AddAction(skillID, idx, mSkillMove1);
            tlist = mSkillMove1.mTriggerList;

            tlist.Active(2, EStatusControl.EDashBoardShow);
            tlist.Deactive(2, EStatusControl.EDeactive);
            tlist.Active(2, EStatusControl.ERangeCircle);
            tlist.Active(2, EStatusControl.ECheckAim);

            // KCommonSetDir.Make(true) is the continue action's direction handler. The Ruckus
            // skills use the same call as an update handler on the pointer-down action instead.
            mSkillMove1.mComDirHandler = KCommonSetDir.Make(true);

            mSkillMove1.Active = false;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(true);
            status.AddAction(skillID, idx, mSkillCancel2);
            tlist = mSkillCancel2.mTriggerList;
            tlist.Active(3, EStatusControl.EDeactive);
            tlist.Deactive(3, EStatusControl.ERangeCircle);
            tlist.Deactive(3, EStatusControl.EDashBoardShow);
            tlist.Deactive(3, EStatusControl.ECheckAim);

            // The cancel handler clears the drag, firing, fire-UI and direction flags and then
            // calls ResetSkillState, so a cancelled press leaves none of them set.
            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;

                act.mSkillInfo.ResetSkillState();
            };

            mSkillCancel2.mHandler = HANcanCelShot2;
            mSkillCancel2.Active = false;


            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Active(1, EStatusControl.EDeactive);
            tlist.Deactive(1, EStatusControl.ERangeCircle);
            tlist.Deactive(1, EStatusControl.ECheckAim);

            //检测CD和蓝量，檢查方向

            // 服务器
            KNoTargetCancelShoot tSkillUp1Com1 = KNoTargetCancelShootNew.Make(1, false, true);
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkillShoot = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.ResetSkillState();
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandler = HanlderSkillShoot;

            mSkillUp3.mComHandler = tSkillUp1Com1;

            // Like the continue and cancel actions, the up action starts inactive, with its own
            // list in slot 1.
            mSkillUp3.Active = false;
        }
    }

    // 技能2
    public class PipSkill2
    {
        /// <summary>
        /// Identical to PipSkill1 except for the EffectOnTime UI type. The Pip classes share no
        /// code, so a change to a common step has to be repeated in each class.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.Active = true;

            // 移动
            KSkContinueShoot mSkillMove1 = new KSkContinueShoot();
            status.AddAction(skillID, idx, mSkillMove1);
            tlist = mSkillMove1.mTriggerList;

            tlist.Active(2, EStatusControl.EDashBoardShow);
            tlist.Deactive(2, EStatusControl.EDeactive);
            tlist.Active(2, EStatusControl.ERangeCircle);
            tlist.Active(2, EStatusControl.ECheckAim);

            mSkillMove1.mComDirHandler = KCommonSetDir.Make(true);

            mSkillMove1.Active = false;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(true);
            status.AddAction(skillID, idx, mSkillCancel2);
            tlist = mSkillCancel2.mTriggerList;
            tlist.Active(3, EStatusControl.EDeactive);
            tlist.Deactive(3, EStatusControl.ERangeCircle);
            tlist.Deactive(3, EStatusControl.EDashBoardShow);
            tlist.Deactive(3, EStatusControl.ECheckAim);

            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;

                act.mSkillInfo.ResetSkillState();
            };

            mSkillCancel2.mHandler = HANcanCelShot2;
            mSkillCancel2.Active = false;

            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Active(1, EStatusControl.EDeactive);
            tlist.Deactive(1, EStatusControl.ERangeCircle);
            tlist.Deactive(1, EStatusControl.ECheckAim);

            //检测CD和蓝量，檢查方向

            // 服务器
            KNoTargetCancelShoot tSkillUp1Com1 = KNoTargetCancelShootNew.Make(1, false, true);
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkillShoot = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.ResetSkillState();
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandler = HanlderSkillShoot;

            mSkillUp3.mComHandler = tSkillUp1Com1;

            mSkillUp3.Active = false;
        }
    }

    // 技能3
    public class PipSkill3
    {
        /// <summary>
        /// Differs from PipSkill1 in three places. The continue list makes no Deactive call for
        /// EDeactive, the up action uses KCommonShoot.Make instead of the no-target cancel shoot,
        /// and a shoot failure reuses the cancel handler.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.Active = true;

            // 移动
            KSkContinueShoot mSkillMove1 = new KSkContinueShoot();
            status.AddAction(skillID, idx, mSkillMove1);
            tlist = mSkillMove1.mTriggerList;

            // There is no Deactive for EDeactive here, unlike in PipSkill1, 2 and 5; the other
            // three entries match.
            tlist.Active(2, EStatusControl.EDashBoardShow);
            tlist.Active(2, EStatusControl.ERangeCircle);
            tlist.Active(2, EStatusControl.ECheckAim);

            mSkillMove1.mComDirHandler = KCommonSetDir.Make(true);

            mSkillMove1.Active = false;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(true);
            status.AddAction(skillID, idx, mSkillCancel2);
            tlist = mSkillCancel2.mTriggerList;
            tlist.Active(3, EStatusControl.EDeactive);
            tlist.Deactive(3, EStatusControl.ERangeCircle);
            tlist.Deactive(3, EStatusControl.EDashBoardShow);
            tlist.Deactive(3, EStatusControl.ECheckAim);

            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;

                act.mSkillInfo.ResetSkillState();
            };

            mSkillCancel2.mHandler = HANcanCelShot2;
            mSkillCancel2.Active = false;

            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Active(1, EStatusControl.EDeactive);
            tlist.Deactive(1, EStatusControl.ERangeCircle);
            tlist.Deactive(1, EStatusControl.ECheckAim);

            //检测CD和蓝量，檢查方向

            // 服务器
            KCommonShoot tSkillUp1Com1 = KCommonShoot.Make(1001, false, true, null);
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkillShoot = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            // One delegate serves both cancel and shoot failure, so a failed shoot runs the full
            // cancel clean-up, including ResetSkillState. Editing HANcanCelShot2 changes both
            // paths.
            tSkillUp1Com1.mHandlerFail = HANcanCelShot2;
            tSkillUp1Com1.mHandler = HanlderSkillShoot;

            mSkillUp3.mComHandler = tSkillUp1Com1;

            mSkillUp3.Active = false;
        }
    }

    // 技能4
    public class PipSkill4
    {
        /// <summary>
        /// Same as PipSkill3, except that no KSkCancel action is registered, so this method
        /// configures no slot-3 trigger list.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.Active = true;

            // 移动
            KSkContinueShoot mSkillMove1 = new KSkContinueShoot();
            status.AddAction(skillID, idx, mSkillMove1);
            tlist = mSkillMove1.mTriggerList;

            tlist.Active(2, EStatusControl.EDashBoardShow);
            tlist.Active(2, EStatusControl.ERangeCircle);
            tlist.Active(2, EStatusControl.ECheckAim);

            mSkillMove1.mComDirHandler = KCommonSetDir.Make(true);

            mSkillMove1.Active = false;

            // With no cancel action registered, this delegate is used only as the shoot failure
            // handler below.
            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;

                act.mSkillInfo.ResetSkillState();
            };

            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Active(1, EStatusControl.EDeactive);
            tlist.Deactive(1, EStatusControl.ERangeCircle);
            tlist.Deactive(1, EStatusControl.ECheckAim);

            //检测CD和蓝量，檢查方向

            // 服务器
            KCommonShoot tSkillUp1Com1 = KCommonShoot.Make(1001, false, true, null);
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkillShoot = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandlerFail = HANcanCelShot2;
            tSkillUp1Com1.mHandler = HanlderSkillShoot;

            mSkillUp3.mComHandler = tSkillUp1Com1;

            mSkillUp3.Active = false;
        }
    }

    // 技能5
    public class PipSkill5
    {
        /// <summary>
        /// Step for step the same as PipSkill1, including the Fireable_multientryblend UI type and
        /// the no-target cancel shoot with identical handlers.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.Fireable_multientryblend);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.Active = true;

            // 移动
            KSkContinueShoot mSkillMove1 = new KSkContinueShoot();
            status.AddAction(skillID, idx, mSkillMove1);
            tlist = mSkillMove1.mTriggerList;

            tlist.Active(2, EStatusControl.EDashBoardShow);
            tlist.Deactive(2, EStatusControl.EDeactive);
            tlist.Active(2, EStatusControl.ERangeCircle);
            tlist.Active(2, EStatusControl.ECheckAim);

            mSkillMove1.mComDirHandler = KCommonSetDir.Make(true);

            mSkillMove1.Active = false;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(true);
            status.AddAction(skillID, idx, mSkillCancel2);
            tlist = mSkillCancel2.mTriggerList;
            tlist.Active(3, EStatusControl.EDeactive);
            tlist.Deactive(3, EStatusControl.ERangeCircle);
            tlist.Deactive(3, EStatusControl.EDashBoardShow);
            tlist.Deactive(3, EStatusControl.ECheckAim);

            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;

                act.mSkillInfo.ResetSkillState();
            };

            mSkillCancel2.mHandler = HANcanCelShot2;
            mSkillCancel2.Active = false;

            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Active(1, EStatusControl.EDeactive);
            tlist.Deactive(1, EStatusControl.ERangeCircle);
            tlist.Deactive(1, EStatusControl.ECheckAim);

            //检测CD和蓝量，檢查方向

            // 服务器
            KNoTargetCancelShoot tSkillUp1Com1 = KNoTargetCancelShootNew.Make(1, false, true);
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkillShoot = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.ResetSkillState();
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            tSkillUp1Com1.mHandler = HanlderSkillShoot;

            mSkillUp3.mComHandler = tSkillUp1Com1;

            mSkillUp3.Active = false;
        }
    }
}
