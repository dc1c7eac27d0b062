/*
 * Configures five skills through static InitSkillLogic methods that register pointer actions with
 * status.AddAction under one skillID and idx. Four follow the Pip layout: an active pointer-down
 * action plus inactive cancel and pointer-up actions in the same trigger-list slots. Of those
 * four, only RuckusSkill3 and RuckusSkill5 add a continue action. RuckusSkill2 registers only a
 * pointer-up action that is active from the start. The other four fire through KDirShoot with only
 * a failure handler, and their cancel handlers clear flags without calling ResetSkillState. Three
 * of them pass an exception list holding 82.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    // 惨红狼人
    public class RuckusSkill1
    {
        /// <summary>
        /// Has no continue action. Instead, the pointer-down action carries
        /// KCommonSetDir.Make(true) as its update handler.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);
            
            // 按下启动
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Active(0, EStatusControl.EDashBoardShow);
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.mUpdateHandler = KCommonSetDir.Make(true);

            mSkActionDown.Active = true;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(false);
            status.AddAction(skillID, idx, mSkillCancel2);
            tlist = mSkillCancel2.mTriggerList;
            tlist.Active(3, EStatusControl.EDeactive);
            tlist.Deactive(3, EStatusControl.ERangeCircle);
            tlist.Deactive(3, EStatusControl.EDashBoardShow);
            tlist.Deactive(3, EStatusControl.ECheckAim);

            // Unlike the Pip cancel handlers, this one does not call ResetSkillState; it only
            // clears the four flags.
            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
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
            KDirShoot tSkillUp1Com2 = KDirShoot.Make(1001, false, false, false, true, null);
            tSkillUp1Com2.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            mSkillUp3.mComHandler = tSkillUp1Com2;

            mSkillUp3.Active = false;
        }
    }

    // 惨红狼人2
    public class RuckusSkill2
    {
        /// <summary>
        /// Registers a single pointer-up action, created active and with no trigger-list changes.
        /// Its shoot handler raises mFireStateUI and ShowBorder, and no handler in this method
        /// lowers them again.
        /// </summary>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);

            // 抬起命令,自身触发
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            mSkillUp3.Active = true;

            var tSkillUp1Com1 = KCommonShootNew.Make(1, false, false);
            tSkillUp1Com1.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.mFireStateUI = true;
                action.mSkillInfo.UserInfo.ShowBorder = true;
            };
            mSkillUp3.mComHandler = tSkillUp1Com1;
            
        }
    }

    // 惨红狼人3
    public class RuckusSkill3
    {
        /// <summary>
        /// The down list makes no Deactive call for EDeactive, unlike the Pip skills, though the
        /// continue list below does make one.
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
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            // 设置自身所在位置与方向
            mSkActionDown.mComHandler = KCommonSelfFrontDir.Make();
            mSkActionDown.mUpdateHandler = KCommonSetDir.Make(true);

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
            KSkCancel mSkillCancel2 = new KSkCancel(false);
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
            List<int> exceptSkillTargetMask = new List<int>();
            exceptSkillTargetMask.Add(82);

            // Compared with RuckusSkill1, the third argument is true, and the exception list is
            // passed in place of null.
            KDirShoot tSkillUp1Com2 = KDirShoot.Make(1001, false, true, false, true, exceptSkillTargetMask);
            tSkillUp1Com2.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };

            mSkillUp3.mComHandler = tSkillUp1Com2;

            mSkillUp3.Active = false;
        }
    }

    // 惨红狼人4
    public class RuckusSkill4
    {
        /// <summary>
        /// Like RuckusSkill3, but without the continue action and with no handler on the
        /// pointer-down action.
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
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            mSkActionDown.Active = true;

            // 取消
            KSkCancel mSkillCancel2 = new KSkCancel(false);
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
            List<int> exceptSkillTargetMask = new List<int>();
            exceptSkillTargetMask.Add(82);

            // The arguments and failure handler match RuckusSkill3 and RuckusSkill5.
            KDirShoot tSkillUp1Com2 = KDirShoot.Make(1001, false, true, false, true, exceptSkillTargetMask);
            tSkillUp1Com2.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            mSkillUp3.mComHandler = tSkillUp1Com2;

            mSkillUp3.Active = false;
        }
    }

    // 惨红狼人5
    public class RuckusSkill5
    {
        /// <summary>
        /// Same as RuckusSkill3 except for the Fireable_multientryblend UI type,
        /// DisableWhenForbiden on the down and up actions, and no command handler on the down
        /// action.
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
            tlist.Active(0, EStatusControl.ERangeCircle);
            tlist.Active(0, EStatusControl.ECheckAim);

            // Only the down and up actions set DisableWhenForbiden; the continue and cancel
            // actions keep whatever default their classes have.
            mSkActionDown.DisableWhenForbiden = true;
            mSkActionDown.mUpdateHandler = KCommonSetDir.Make(true);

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
            KSkCancel mSkillCancel2 = new KSkCancel(false);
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
            List<int> exceptSkillTargetMask = new List<int>();
            exceptSkillTargetMask.Add(82);

            KDirShoot tSkillUp1Com2 = KDirShoot.Make(1001, false, true, false, true, exceptSkillTargetMask);
            tSkillUp1Com2.mHandlerFail = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            };
            mSkillUp3.DisableWhenForbiden = true;
            mSkillUp3.mComHandler = tSkillUp1Com2;

            mSkillUp3.Active = false;
        }
    }
}
