/*
 * Builds the action setup for three skills, each through a static InitSkillLogic that takes a
 * skill ID, an index and the KSkillStatusInfo to register into. Each method sets the skill's UI
 * type, creates pointer actions and registers each one with AddAction under the same skillID and
 * idx. It then configures their trigger lists and attaches handlers that change flags on
 * mSkillInfo. The first skill pairs a firing pointer-down action with a stop action that clears
 * those flags. The other two register a single pointer-up action that is active from the start.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class MokoaXuanZhuanWaiKe
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.EffectOnTime);

            // 按下
            SkillTriggerList tlist = null;
            var mSkActionDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, mSkActionDown);
            tlist = mSkActionDown.mTriggerList;
            tlist.Deactive(0, EStatusControl.EDeactive);
            tlist.Active(0, EStatusControl.EDashBoardShow);

            // This direction handler is replaced by the shoot handler assigned further down, so
            // after setup the pointer-down action holds only the shoot handler.
            mSkActionDown.mComHandler = KCommonCalDir.Make();
            mSkActionDown.Active = true;

            // 抬起命令,自身触发
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            tlist = mSkillUp3.mTriggerList;
            // The up action's slot-1 list calls Deactive for EDashBoardShow and EDeactive and
            // Active for EShow. The action starts inactive, and this method attaches no handler to
            // it.
            tlist.Deactive(1, EStatusControl.EDashBoardShow);
            tlist.Deactive(1, EStatusControl.EDeactive);
            tlist.Active(1, EStatusControl.EShow);

            mSkillUp3.Active = false;

            // On a successful shoot the handler raises both firing flags and the border.
            // mLackofPower lowers only the two firing flags and leaves ShowBorder as it was, so
            // within this method only the stop handler clears the border.
            var tSkillUp1Com2 = KCommonShootNew.Make(1, false, false);
            tSkillUp1Com2.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.mFireStateUI = true;
                action.mSkillInfo.mFiring = true;
                action.mSkillInfo.UserInfo.ShowBorder = true;
            };
            tSkillUp1Com2.StopSkillAtVertigoSilence = true;
            Action<KBaseSkillAction, CmdSkillCtrl> HanlderSkill1Lackof2 = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.mFireStateUI = false;
                action.mSkillInfo.mFiring = false;
            };
            tSkillUp1Com2.mLackofPower = HanlderSkill1Lackof2;

            mSkActionDown.mComHandler = tSkillUp1Com2;

            // 停止技能
            var mSkActionDown1 = new KSkPointDownStopShoot();
            status.AddAction(skillID, idx, mSkActionDown1);

            // 服务器命令执行时，执行停止动作
            tlist = mSkActionDown1.mTriggerList;
            // The stop list sets just one entry: Deactive for EShow in slot 0, the slot the
            // pointer-down action also uses.
            tlist.Deactive(0, EStatusControl.EShow);

            // 停止技能，打断技能以及交互的流程
            KCommonStop tSkillUp2Com = new KCommonStop();
            // The stop list holds this same skillID, so the stop action targets the skill this
            // method configures. Its handler below clears every flag the shoot handler raised.
            tSkillUp2Com.mStopSkills.Add(skillID);
            mSkActionDown1.mCommonStop = tSkillUp2Com;

            Action<KBaseSkillAction, CmdSkillCtrl> HANcanCelShot2 = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = false;
                action.mSkillInfo.mFireStateUI = false;
                action.mSkillInfo.mFiring = false;
            };
            tSkillUp2Com.mHandler = HANcanCelShot2;

            mSkActionDown1.Active = false;
        }
    }

    // 源孤之女
    public class MokoaYuanGuZhiNu
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.Fireable_multientryblend);

            // 抬起命令
            var mSkillUp3 = new KSkPointUpShoot();
            status.AddAction(skillID, idx, mSkillUp3);
            SkillTriggerList tlist = mSkillUp3.mTriggerList;

            // 服务器
            var tSkillUp1Com2 = KCommonShootNew.Make(1, true, false);
            tSkillUp1Com2.mHandler = (KBaseSkillAction action, CmdSkillCtrl cmd) =>
            {
                action.mSkillInfo.mFiring = true;
            };

            mSkillUp3.mComHandler = tSkillUp1Com2;

            mSkillUp3.Active = true;
        }
    }

    // 源孤之女2
    public class MokoaYuanGuZhiNu2
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.Fireable_multientryblend);

            // 抬起命令
            var skUpFire = new KSkPointUpShoot();
            status.AddAction(skillID, idx, skUpFire);

            SkillTriggerList tlist = skUpFire.mTriggerList;

            // 检查方向是否可以开火，检查服务器是否可以开火,播放Cast动作与Loop动作
            var tSkillUp1Com1 = KDirShoot_MultiEntry.Make(1, 2, false, false, true);
            // After a successful multi-entry shoot, the skill info is reset through ResetState
            // rather than by clearing single flags.
            tSkillUp1Com1.mHandler = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.ResetState();
            };

            skUpFire.mComHandler = tSkillUp1Com1;
            skUpFire.Active = true;

        }
    }
}
