/*
 * Builds the input logic for each listed skill when the skill is set up. Every class has one
 * static InitSkillLogic(skillID, idx, status) that usually sets the skill's UI type, creates
 * action objects, registers each one through status.AddAction under the same skillID and idx, and
 * then wires its trigger list and handlers. The multi-step skills pair a press action that starts
 * active with continuous, cancel and release actions that start inactive. The press and continuous
 * actions activate tags such as Tag_Skill_ComShoot and Tag_Skill_Cancel, and the cancel and most
 * release actions deactivate those tags and activate TrueCondition. The handlers are
 * Action<KBaseSkillAction, CmdSkillCtrl> delegates that set or clear flags on the acting action's
 * mSkillInfo; TerminusSkill3 also keeps a captured mTag toggle that its press and stop handlers
 * share.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    #region 烟雾弹 - Skye 技能1
    /// <summary>
    /// Wires a four-action directional skill. The press and continuous actions each get a
    /// KCommonSetDir.Make(true) handler, the cancel action gets the fuller CondHandlerFail reset,
    /// and the release action fires through KDirShootNew with the lighter HandlerFail as its
    /// mHandler. Only the press action is created active.
    /// </summary>
    public class SkyeYanWuDan
    {
        // 可以使用的临界状态
        private static Action<KBaseSkillAction, CmdSkillCtrl> CondHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // The cancel path clears all four flags, mIsDrag, mFiring, mFireStateUI and
            // mSettingDir, and then calls ResetSkillState. Because the delegate reads only its
            // arguments, one static instance serves every skill and every call.
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.ResetSkillState();
        });

        // 发力执行后的函数
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Unlike CondHandlerFail, this handler leaves mFiring unchanged and never calls
            // ResetSkillState. It is attached to the release shoot's mHandler, not to
            // mHandlerFail, so after that handler runs the firing flag keeps whatever value it
            // had.
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
        });

        /// <summary>
        /// Skye 技能1
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // Direction-style UI. StrixSemiAutoPistol is the only class in this document that
            // never calls SetSkillUiType; every other setup sets a UI type.
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            // BL is reused for each action's trigger list in turn. Every block below reassigns it
            // before configuring, so the Active and Deactive calls land on that block's own action
            // and not on the previous one.
            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            // Every action in this method is registered under the same skillID and idx, so all
            // four are grouped under one skill and one action index.
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // On PointDown the press turns on Tag_Skill_ComShoot, Tag_Skill_Dir_Update and
            // Tag_Skill_Cancel and turns off TrueCondition. The cancel and release blocks below
            // make exactly the opposite four calls on their own trigger types.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            pointDown.mComHandler = KCommonSetDir.Make(true);
            // Only this press action starts active. The continuous, cancel and release actions are
            // created with Active = false, and nothing in this method switches them on.
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            // The continuous action repeats the press tag set on the Continuous trigger type. Its
            // direction handler is built with the same argument, true, as the press handler, so
            // both stages pass the same value to KCommonSetDir.
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(true);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(true);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            // For the Cancel trigger, TrueCondition is on and the three press tags are off. The
            // true passed to the KSkCancel constructor matches StrixFlashBang; every other cancel
            // in this document passes false.
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = CondHandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            // The release is handled by KDirShootNew rather than the KDirShoot used by most other
            // release blocks. HandlerFail is placed on its mHandler, and no mHandlerFail is set
            // here.
            KDirShootNew kDirShootNew = KDirShootNew.Make(1, false, true, true);
            kDirShootNew.mHandler = HandlerFail;
            pointUp.mComHandler = kDirShootNew;
            pointUp.Active = false;
        }
    }
    #endregion

    #region 隐身 - Skye 技能2
    /// <summary>
    /// Single-step skill: one active point-up action whose command handler is KCommonShoot built
    /// with eCtrlRangeParam.TargetBase. Its trigger list gets no tag changes, so whatever defaults
    /// KSkPointUpShoot carries stay in place.
    /// </summary>
    public class SkyeYinShen
    {
        /// <summary>
        /// Skye 技能2
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            KSkPointUpShoot skillPointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, skillPointUp);
            BL = skillPointUp.mTriggerList;
            // KCommonShoot.Make takes a range parameter here. SkyeSiWangDaoShu, TerminusSkill5 and
            // TyraSkill4 instead call KCommonShootNew.Make with eSkillTag.Skill.
            skillPointUp.mComHandler = KCommonShoot.Make((int)eCtrlRangeParam.TargetBase, false, false);
            skillPointUp.Active = true;
        }
    }
    #endregion

    #region 死亡倒数 - Skye 技能3
    /// <summary>
    /// Single-step point skill: one active point-up action firing through KCommonShootNew tagged
    /// eSkillTag.Skill, with no handler delegates and no trigger changes.
    /// </summary>
    public class SkyeSiWangDaoShu
    {
        /// <summary>
        /// Skye 技能3
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            KSkPointUpShoot skill = new KSkPointUpShoot();
            status.AddAction(skillID, idx, skill);
            skill.Active = true;
            skill.mComHandler = KCommonShootNew.Make((int)eSkillTag.Skill, false, true);
        }
    }
    #endregion

    #region 偷袭型半自动手枪 - Strix 被动技能1
    /// <summary>
    /// Passive skill without a SetSkillUiType call. One active point-up action fires through
    /// KDirShoot with the General range parameter and a one-entry animator list, and its mHandler
    /// calls ResetState.
    /// </summary>
    public class StrixSemiAutoPistol
    {
        /// <summary>
        /// Strix 被动技能1
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList TL = pointUp.mTriggerList;
            // LIt holds the animator states passed into KDirShoot.Make. This one lists only
            // StrixStandingRight, while StrixTalonRifle passes three states.
            List<int> LIt = new List<int>();
            LIt.Add((int)ePLAnimatorDefine.StrixStandingRight);
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.General, false, true, true, true, LIt);
            kDirShoot.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                // This calls ResetState, which is a different KSkillInfo method from the
                // ResetSkillState that the cancel handlers use.
                act.mSkillInfo.ResetState();
            });
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = true;
        }
    }
    #endregion

    #region 偷袭型突击步枪 - Strix 被动技能2
    /// <summary>
    /// Passive skill built like StrixSemiAutoPistol but with a Point UI type, the TargetBase range,
    /// and three animator states in LIt: standing down, up and right.
    /// </summary>
    public class StrixTalonRifle
    {
        /// <summary>
        /// Strix 被动技能2
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            KSkPointUpShoot pUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pUp);
            List<int> LIt = new List<int>();
            LIt.Add((int)ePLAnimatorDefine.StrixStandingDown);
            LIt.Add((int)ePLAnimatorDefine.StrixStandingUp);
            LIt.Add((int)ePLAnimatorDefine.StrixStandingRight);
            // The boolean flags match the pistol's call. Only the range parameter and the animator
            // list differ, and the mHandler again calls ResetState.
            KDirShoot pKDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, true, true, true, LIt);
            pKDirShoot.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                act.mSkillInfo.ResetState();
            });
            pUp.mComHandler = pKDirShoot;
            pUp.Active = true;
        }
    }
    #endregion

    #region 偷袭型快速瞄准镜 - Strix 被动技能3
    /// <summary>
    /// Passive directional skill with a single active point-up action. Its KDirShoot handler turns
    /// the firing flags on instead of clearing them.
    /// </summary>
    public class StrixQuickSwitch
    {
        /// <summary>
        /// Sets mFiring and mFireStateUI to true. Despite its name, it is assigned to the shoot's
        /// mHandler below, not to mHandlerFail.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            act.mSkillInfo.mFiring = true;
            act.mSkillInfo.mFireStateUI = true;
        });

        /// <summary>
        /// Strix 被动技能3
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            // BL is read from pointUp before AddAction. It is the same mTriggerList object either
            // way, so changing the order relative to registration doesn't change which list BL
            // holds.
            SkillTriggerList BL = pointUp.mTriggerList;
            status.AddAction(skillID, idx, pointUp);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // KDirShoot with TargetBase and no animator list. Its flag arguments are the same as
            // TyraSkill1's call.
            KDirShoot skTargetBase = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, false, true, true);
            skTargetBase.mHandler = HandlerFail;
            pointUp.mComHandler = skTargetBase;
            pointUp.Active = true;
        }
    }
    #endregion

    #region 静默 - Strix 被动技能4
    /// <summary>
    /// Three actions. An active point-up fires through KCommonShootNew tagged Skill, and on failure
    /// it resets the active states of the list that owns pointUp. An inactive point-down listens
    /// for Tag_Common_ShootStop and has no handler, and an inactive KSkPointUpShoot_2 holds an
    /// immediate shot tagged Attach.
    /// </summary>
    public class StrixStealth
    {
        // 执行发力之后调用的函数
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
        {
            // This handler sets ShowBorder on the skill's UserInfo and turns both mFireStateUI and
            // mFiring on. It is attached as mHandler; failure is handled separately by the lambda
            // below.
            action.mSkillInfo.UserInfo.ShowBorder = true;
            action.mSkillInfo.mFireStateUI = true;
            action.mSkillInfo.mFiring = true;
        });

        /// <summary>
        /// Strix 被动技能4
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            SkillTriggerList BL = null;
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            // On Release, ComShoot is off and TrueCondition is on. The Dir_Update and Cancel tags
            // aren't touched because this skill has no continuous or cancel actions.
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            // KCommonShootNew.Make's result is stored as a KCommonShoot so that the mHandler and
            // mHandlerFail fields can be assigned through that type.
            KCommonShoot skNT = KCommonShootNew.Make((int)eSkillTag.Skill, true, false);
            skNT.mHandler = HandlerFail;
            // The failure lambda captures the local pointUp and reads pointUp.mListBelong, not its
            // own act argument. pointUp is never reassigned, so the lambda always refers to this
            // one action's owning list.
            skNT.mHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((a, b) =>
            {
                pointUp.mListBelong.ResetActiveState();
            });
            pointUp.mComHandler = skNT;
            pointUp.Active = true;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.TrueCondition);
            // This point-down doesn't use the skill tags. It only swaps TrueCondition off for
            // Tag_Common_ShootStop, and it is given no command handler.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Common_ShootStop);
            pointDown.Active = false;
            KSkPointUpShoot_2 pointUp2 = new KSkPointUpShoot_2();
            status.AddAction(skillID, idx, pointUp2);
            // An immediate shot tagged eSkillTag.Attach. It starts inactive like the point-down,
            // and nothing in this method activates it.
            pointUp2.mComHandler = KImmediateShootNew.Make((int)eSkillTag.Attach);
            pointUp2.Active = false;
        }
    }
    #endregion

    #region 闪光弹 - Strix 技能1
    /// <summary>
    /// Four-action throwable skill with the same press, continuous, cancel and release layout as
    /// SkyeYanWuDan. The press uses KCommonCalDir, and the release uses KNoTargetCancelShoot with a
    /// StrixStandingDown animator entry.
    /// </summary>
    public class StrixFlashBang
    {
        // 可以使用的临界状态
        private static Action<KBaseSkillAction, CmdSkillCtrl> CondHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Same four-flag clear followed by ResetSkillState as Skye's cancel handler. It is a
            // separate static copy, so changing one leaves the other unchanged.
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.ResetSkillState();
        });

        /// <summary>
        /// Strix 技能1
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // The press enables only ComShoot and Cancel on PointDown. Unlike Skye's press, it
            // does not enable Tag_Skill_Dir_Update; the continuous action below enables it.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // KCommonCalDir, not KCommonSetDir, handles the press command. The continuous action
            // still uses KCommonSetDir.Make(true).
            pointDown.mComHandler = KCommonCalDir.Make();
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            // The continuous tags are the same as Skye's: ComShoot, Dir_Update and Cancel on,
            // TrueCondition off.
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(true);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(true);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            // The cancel setup is identical to Skye's, including KSkCancel(true) and the
            // ResetSkillState-calling handler.
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = CondHandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            List<int> LIt = new List<int>();
            LIt.Add((int)ePLAnimatorDefine.StrixStandingDown);
            // The release fires KNoTargetCancelShoot with TargetBase and the one-entry LIt. Its
            // mHandler calls ResetState, and no mHandlerFail is set.
            KNoTargetCancelShoot kNoTargetShoot = KNoTargetCancelShoot.Make((int)eCtrlRangeParam.TargetBase, false, true, LIt);
            kNoTargetShoot.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                act.mSkillInfo.ResetState();
            });
            pointUp.mComHandler = kNoTargetShoot;
            pointUp.Active = false;
        }
    }
    #endregion

    #region 单兵战术目标 - Terminus 技能1
    /// <summary>
    /// Three-action directional skill with no continuous action. The press carries only an update
    /// handler, the cancel clears four flags, and the release fires KDirShoot with only a failure
    /// handler set.
    /// </summary>
    public class TerminusSkill1
    {
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                // Cancel handler: it clears mIsDrag, mFiring, mFireStateUI and mSettingDir, but
                // unlike the Skye and Strix cancels it doesn't call ResetSkillState.
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            });
        private static Action<KBaseSkillAction, CmdSkillCtrl> UpdateHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                // Release failure handler. It leaves mIsDrag untouched, which is the only
                // difference from HandlerFail above.
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            });


        /// <summary>
        /// Terminus 技能1
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // The PointDown tags are the same as Skye's press: three skill tags on and
            // TrueCondition off.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // Only mUpdateHandler is set on the press, with KCommonSetDir.Make(false); the press
            // has no mComHandler. Since there is no continuous action, the cancel and release
            // follow the press directly.
            pointDown.mUpdateHandler = KCommonSetDir.Make(false);
            pointDown.Active = true;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(false);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            // Standard cancel tags. This constructor and TerminusSkill2, 4 and Tyra 2, 3 pass
            // false to KSkCancel.
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = HandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            // The release tags are the inverse of the press tags, as in the Skye layout.
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            // KDirShoot.Make(TargetBase, true, false, false, true). Only mHandlerFail is assigned,
            // so there is no handler for the non-failure case.
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, true, false, false, true);
            kDirShoot.mHandlerFail = UpdateHandlerFail;
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = false;
        }
    }
    #endregion

    #region 单兵指挥协议 - Terminus 技能2
    /// <summary>
    /// Four-action directional skill whose power is set to zero at setup. The press has both a
    /// KCommonSelfFrontDir command handler and a KCommonSetDir(false) update handler, and the
    /// continuous, cancel and release actions follow the Terminus 1 pattern.
    /// </summary>
    public class TerminusSkill2
    {
        /// <summary>
        /// Four-flag cancel handler with no ResetSkillState call. It is the same body as
        /// TerminusSkill1's, kept as its own static field.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                act.mSkillInfo.mIsDrag = false;
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            });
        private static Action<KBaseSkillAction, CmdSkillCtrl> UpdateHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            });

        /// <summary>
        /// Terminus 技能2
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            KSkillPowerInfo pPower = status.GetPower(skillID);
            // Current power for this skill is set to LFixed.zero before any action is created. No
            // other class in this document changes power.
            pPower.SetCurrent(LFixed.zero);

            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // Unlike TerminusSkill1's press, this one doesn't deactivate TrueCondition on
            // PointDown. It only turns the three skill tags on.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // The press gets both handlers: KCommonSelfFrontDir for the command and
            // KCommonSetDir(false) for updates. The continuous action reuses the same false
            // argument.
            pointDown.mComHandler = KCommonSelfFrontDir.Make();
            pointDown.mUpdateHandler = KCommonSetDir.Make(false);
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(false);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(false);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = HandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            // The release KDirShoot flags are (false, true, false, true), which differ from
            // TerminusSkill1's (true, false, false, true). Only mHandlerFail is set.
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, true, false, true);
            kDirShoot.mHandlerFail = UpdateHandlerFail;
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = false;
        }
    }
    #endregion

    #region 单兵炸力遥引弹药 - Terminus 技能3
    /// <summary>
    /// Toggle skill driven by pSkillInfo.mTag. While mTag is 0, the press shoot's second condition
    /// passes. The first stop handler run sets mTag to 1. The next run sets it back to 0,
    /// configures the release triggers, clears the firing UI and force-stops the skill entry. The
    /// press shoot and the change-direction handler share one mHandler delegate and one
    /// lack-of-power delegate, and pKey ties every SetFiringUITrue and SetFiringUIFalse call to the
    /// same object.
    /// </summary>
    public class TerminusSkill3
    {
        /// <summary>
        /// Terminus 技能3
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // pSkillInfo is captured by the conditional and by the stop handler below, so both
            // read and write the same mTag on this one info object.
            KSkillInfo pSkillInfo = status.GetSkillInfoBySkillID(skillID);

            pSkillInfo.mTag = 0;     // 初始化的时候是0

            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // This skill uses Tag_Skill_ComShoot_Stop and Tag_Attach_Counter instead of the plain
            // ComShoot and Cancel tags the other directional skills use.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot_Stop);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Attach_Counter);

            KCommonShoot kCommonShoot = KCommonShoot.Make((int)eCtrlRangeParam.TargetBase, true, false);
            // mConditional2 passes only while mTag is 0. Trace: at setup it is 0 and passes; after
            // one stop run sets mTag to 1, it fails until the next stop run resets mTag to 0.
            kCommonShoot.mConditional2 = (KBaseSkillAction act) => { return pSkillInfo.mTag == 0; };
            pointDown.mComHandler = kCommonShoot;
         
            KAnimAngleInfo pAngleInfo = null;
            if (status != null && status.Parent != null && status.Parent.AngleInfo != null)
            {
                // AngleInfo is read once at setup. The handler lambdas below capture this local
                // rather than reading status.Parent again.
                pAngleInfo = status.Parent.AngleInfo;
            }
            // pKey is the object passed to SetFiringUITrue and to both SetFiringUIFalse calls, so
            // each true and false call in this skill uses the same key.
            KCommonShoot pKey = kCommonShoot;
            kCommonShoot.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
            {
                // Sets firing UI to true for pKey, shows the user border, and sets mFireStateUI.
                // The same delegate is later copied to iDir.mHandler.
                pAngleInfo.mStatus.SetFiringUITrue(pKey); 
                action.mSkillInfo.UserInfo.ShowBorder = true;
                action.mSkillInfo.mFireStateUI = true;
            });

            // The lack-of-power handler reverses the firing UI for pKey and clears mFireStateUI.
            // It is shared by kCommonShoot and iDir.
            var HandlerFailKey = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
            {
                pAngleInfo.mStatus.SetFiringUIFalse(pKey);
                action.mSkillInfo.mFireStateUI = false;
            }); 
            kCommonShoot.mLackofPower = HandlerFailKey;
          
            // The failure handler only calls ResetSkillState; it does not touch the firing UI for
            // pKey.
            kCommonShoot.mHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
            {
                action.mSkillInfo.ResetSkillState();
            });

            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            // Continuous: ComShoot_Stop is on, while TrueCondition and Attach_Counter are both
            // off.
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot_Stop);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.Tag_Attach_Counter);
            // One KCommonChangeDir instance serves as both the press's mUpdateHandler and the
            // continuous action's mComDirHandler, so any state it keeps is shared by the two.
            KCommonChangeDir iDir = KCommonChangeDir.Make(true, false);
            pointDown.mUpdateHandler = iDir;
            continuousSet.mComDirHandler = iDir;
            continuousSet.Active = false;
            // This copies the delegate from kCommonShoot.mHandler, so it must stay after that
            // field is assigned above. Moved earlier, it would copy whatever mHandler held before.
            iDir.mHandler = kCommonShoot.mHandler;
            iDir.mLackofPower = HandlerFailKey;
            

            // 释放技能
            KSkPointUpStopShoot pointUpStop = new KSkPointUpStopShoot();
            status.AddAction(skillID, idx, pointUpStop);
            BL = pointUpStop.mTriggerList;
            // The stop action starts inactive with no trigger tags set here. Its Release tags are
            // only configured inside its own handler, on the run that resets mTag to 0.
            pointUpStop.Active = false;
            pointUpStop.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
            {
                // ski comes from the action argument, while the toggle reads and writes the
                // captured pSkillInfo.
                KSkillInfo ski = action.mSkillInfo;
                if (pSkillInfo.mTag == 0)
                {                    
                    // First run after setup: mTag 0 becomes 1, and nothing else changes on this
                    // run.
                    pSkillInfo.mTag = 1;
                }
                else
                {                    
                    pSkillInfo.mTag = 0;
                    // BL is captured as a variable, not as a value. It last holds
                    // pointUpStop.mTriggerList, so reassigning BL after that point would redirect
                    // these four calls to another list.
                    BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
                    BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
                    BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot_Stop);
                    BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Attach_Counter);
                    // Clears the firing UI set by the press handler, using the same pKey.
                    pAngleInfo.mStatus.SetFiringUIFalse(pKey);

                    ski.mFireStateUI = false;
                    ski.Entry.ForceStop();   // 强制跳出，停止持续施法
                }                
            });
        }
    }
    #endregion

    #region 单兵考尔特快梭子 - Terminus 技能4

    /// <summary>
    /// Five actions: a press with a self-front direction and a set-direction update, continuous
    /// direction, a cancel that also dispatches KINESSA_CLOSE_SNIPE, a release gated on
    /// Tag_Counter_BubbleShoot instead of TrueCondition, and an inactive point-down-stop holding a
    /// KDirShootNew.
    /// </summary>
    public class TerminusSkill4
    {
        // 可以使用的临界状态
        private static Action<KBaseSkillAction, CmdSkillCtrl> CondHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Besides clearing the four flags, this cancel handler dispatches the
            // KINESSA_CLOSE_SNIPE command through the entity's KNotifier. It doesn't call
            // ResetSkillState.
            act.mSkillInfo.mIsDrag = false;   
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.Entity.KNotifier.DispatchCmd("KINESSA_CLOSE_SNIPE");
        });
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
            {
                // Release failure handler: it clears firing, fire UI and direction, and leaves
                // mIsDrag as it is.
                act.mSkillInfo.mFiring = false;
                act.mSkillInfo.mFireStateUI = false;
                act.mSkillInfo.mSettingDir = false;
            });

        /// <summary>
        /// Terminus 技能4
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // KCommonSelfFrontDir is built with explicit arguments here, whereas TerminusSkill2
            // and TyraSkill3 call the no-argument Make.
            KCommonSelfFrontDir iDir = KCommonSelfFrontDir.Make(1000, false, false, true, true);
            pointDown.mComHandler = iDir;
            pointDown.mUpdateHandler = KCommonSetDir.Make(false);
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(false);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(false);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = CondHandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            // Unlike the other release blocks, TrueCondition is deactivated here, and
            // Tag_Counter_BubbleShoot is activated in its place.
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Release, (int)eT.Tag_Counter_BubbleShoot);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, true, false, true);
            kDirShoot.mHandler = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
                {
                    // The mHandler sets SelectTypeIdx to 1 on the skill info, and the failure path
                    // uses HandlerFail.
                    act.mSkillInfo.SelectTypeIdx = 1;
                });
            kDirShoot.mHandlerFail = HandlerFail;
            pointUp.mComHandler = kDirShoot;           
            pointUp.Active = false;

            // 蓄力结束后，按下的，
            KSkPointDownStopShoot pointDownStop = new KSkPointDownStopShoot();
            status.AddAction(skillID, idx, pointDownStop);
            BL = pointDownStop.mTriggerList;
            // Point-down-stop only deactivates TrueCondition, ComShoot and Dir_Update on
            // PointDown; it activates nothing.
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            KDirShootNew kCommonStop = KDirShootNew.Make(4, true, false, true);
            // mChangeTarget is set after Make, so false is the value in effect when the shoot is
            // handed to pointDownStop.mCommonStop.
            kCommonStop.mChangeTarget = false;
            pointDownStop.mCommonStop = kCommonStop;
            pointDownStop.Active = false;
        }
    }
    #endregion

    #region 白噪音 - Terminus 技能5
    /// <summary>
    /// Single-step point skill. An active point-up fires through KCommonShootNew tagged Skill, and
    /// its mHandler turns mFireStateUI on.
    /// </summary>
    public class TerminusSkill5
    {
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
        {
            // Sets only mFireStateUI to true and leaves mFiring unchanged. It is attached as
            // mHandler.
            action.mSkillInfo.mFireStateUI = true;
        });

        /// <summary>
        /// Terminus 技能5
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            // Point UI. Active is set before the handler is attached, and both happen during
            // setup.
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            pointUp.Active = true;
            KCommonShoot kTargetBase = KCommonShootNew.Make((int)eSkillTag.Skill, false, false);
            kTargetBase.mHandler = HandlerFail;
            pointUp.mComHandler = kTargetBase;
        }
    }
    #endregion

    #region 辉光突击 - Tyra 技能1
    /// <summary>
    /// Single-step point skill: one active point-up firing KDirShoot with TargetBase, with a
    /// mHandler that calls ResetState.
    /// </summary>
    public class TyraSkill1
    {
        // 发力执行后的函数
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Calls ResetState rather than ResetSkillState, the same as the Strix pistol and rifle
            // handlers.
            act.mSkillInfo.ResetState();
        });

        /// <summary>
        /// Tyra 技能1
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Point);
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList BL = pointUp.mTriggerList;
            // Same Make arguments as StrixQuickSwitch, but here the handler resets state instead
            // of setting the firing flags.
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, false, true, true);
            kDirShoot.mHandler = HandlerFail;
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = true;
        }
    }
    #endregion

    #region 烈光痛击 - Tyra 技能2
    /// <summary>
    /// Four-action directional skill. The press has only a KCommonSetDir(true) update handler, a
    /// continuous direction action follows, the cancel clears four flags, and the release fires
    /// KDirShoot with only a failure handler.
    /// </summary>
    public class TyraSkill2
    {
        // 可以使用的临界状态
        private static Action<KBaseSkillAction, CmdSkillCtrl> CondHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // The cancel handler clears the same four flags as TerminusSkill1's cancel, with no
            // ResetSkillState call.
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mSettingDir = false;
        });
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Release failure handler: it leaves mIsDrag untouched.
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
        });

        /// <summary>
        /// Tyra 技能2
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            //点击时，
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            // The press turns on the three skill tags but, like TerminusSkill2, leaves
            // TrueCondition as it is on PointDown.
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // Only mUpdateHandler is set on the press, with true as its argument, matching the
            // continuous handler below.
            pointDown.mUpdateHandler = KCommonSetDir.Make(true);
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(true);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(false);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = CondHandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            // KDirShoot.Make(TargetBase, false, false, false, true) with only mHandlerFail set.
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, false, false, true);
            kDirShoot.mHandlerFail = HandlerFail;
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = false;
        }
    }
    #endregion
    #region 烈光横扫 - Tyra 技能3
    /// <summary>
    /// Same wiring as TyraSkill2, except that the press action also gets a KCommonSelfFrontDir
    /// command handler.
    /// </summary>
    public class TyraSkill3
    {
        // 可以使用的临界状态
        private static Action<KBaseSkillAction, CmdSkillCtrl> CondHandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Four-flag cancel handler, identical to TyraSkill2's but held as this class's own
            // static field.
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
        });

        // 发力执行后的函数
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((act, cmd) =>
        {
            // Three-flag release failure handler; mIsDrag is left unchanged.
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
        });

        /// <summary>
        /// Tyra 技能3
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);

            SkillTriggerList BL = null;
            KSkPointDownShoot pointDown = new KSkPointDownShoot();
            status.AddAction(skillID, idx, pointDown);
            BL = pointDown.mTriggerList;
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.PointDown, (int)eT.Tag_Skill_Cancel);
            // The added KCommonSelfFrontDir command handler is the only difference from
            // TyraSkill2's press.
            KCommonSelfFrontDir iDir = KCommonSelfFrontDir.Make();
            pointDown.mComHandler = iDir;
            pointDown.mUpdateHandler = KCommonSetDir.Make(true);
            pointDown.Active = true;

            // 持续设置方向
            KSkContinueShoot continuousSet = new KSkContinueShoot();
            status.AddAction(skillID, idx, continuousSet);
            BL = continuousSet.mTriggerList;
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Continuous, (int)eT.TrueCondition);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Dir_Update);
            BL.Active((int)eSkTriggerType.Continuous, (int)eT.Tag_Skill_Cancel);
            continuousSet.mComDirHandler = KCommonSetDir.Make(true);
            continuousSet.Active = false;

            // 取消本次发力
            KSkCancel cancelShoot = new KSkCancel(false);
            status.AddAction(skillID, idx, cancelShoot);
            BL = cancelShoot.mTriggerList;
            BL.Active((int)eSkTriggerType.Cancel, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_ComShoot);
            BL.Deactive((int)eSkTriggerType.Cancel, (int)eT.Tag_Skill_Cancel);
            cancelShoot.mHandler = CondHandlerFail;
            cancelShoot.Active = false;

            // 释放技能
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            BL = pointUp.mTriggerList;
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_ComShoot);
            BL.Active((int)eSkTriggerType.Release, (int)eT.TrueCondition);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Dir_Update);
            BL.Deactive((int)eSkTriggerType.Release, (int)eT.Tag_Skill_Cancel);
            // The release arguments and handler are identical to TyraSkill2's.
            KDirShoot kDirShoot = KDirShoot.Make((int)eCtrlRangeParam.TargetBase, false, false, false, true);
            kDirShoot.mHandlerFail = HandlerFail;
            pointUp.mComHandler = kDirShoot;
            pointUp.Active = false;
        }
    }
    #endregion

    #region 辉恐武装 - Tyra 技能4
    /// <summary>
    /// Single-step directional skill: one active point-up action firing KCommonShootNew tagged
    /// Skill, whose mHandler calls ResetState.
    /// </summary>
    public class TyraSkill4
    {
        // 发力执行后的函数
        private static Action<KBaseSkillAction, CmdSkillCtrl> HandlerFail = new Action<KBaseSkillAction, CmdSkillCtrl>((action, cmd) =>
        {
            // Resets the skill info's state through ResetState after the shoot handler runs.
            action.mSkillInfo.ResetState();
        });

        /// <summary>
        /// Tyra 技能4
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="idx">所属动作Idx</param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, (int)eSkillUiType.Dir);
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            // KCommonShootNew.Make(Skill, false, false) takes the same arguments as
            // TerminusSkill5's call; only the handler differs.
            KCommonShoot kCommonShoot = KCommonShootNew.Make((int)eSkillTag.Skill, false, false);
            kCommonShoot.mHandler = HandlerFail;
            pointUp.mComHandler = kCommonShoot;
            pointUp.Active = true;
        }
    }
    #endregion
}
