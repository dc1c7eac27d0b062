/*
 * Each class here has a static InitSkillLogic that wires one skill into a KSkillStatusInfo. It
 * sets the skill's UI type, creates one or more skill actions, registers each with AddAction under
 * the same skillID and idx, and attaches the shoot or stop handlers those actions call. Three
 * wiring patterns recur. The first is a single active point-up action with one shoot handler. The
 * second is a KSkSwitcher that alternates between a shoot in mUp_1 and a force-stop in mUp_2. The
 * third is a four-action chain (point down, continue, wheel cancel, point up) where only the
 * point-down action starts active. The static lambdas are shared by every skill initialised
 * through their class and only touch flags or reset calls on the acting action's mSkillInfo.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX 
{
    /// <summary>
    /// 维克托射程 Range
    /// </summary>
    public class ViktorSaoshe
    {
        /// <summary>
        /// Runs after the directional shot through commonShoot.mHandler and calls ResetState on the
        /// acting skill's info. Being static, one delegate instance serves every skillID this class
        /// is initialised for.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            // A single point-up action carries the whole skill. It is registered under skillID and
            // idx, then given its shoot handler below.
            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList trigger = pointUp.mTriggerList;

            // WilloManShengMoZhang calls Make with these same five arguments, while
            // WilloZhiShangYunXiao passes different flags and attaches no handler.
            KDirShoot commonShoot = KDirShoot.Make(1001, false, true, true, true);

            // The chain is point-up action, then commonShoot, then funcPointUp, so ResetState
            // follows the shot.
            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            // Set active here so the action takes part from the start, unlike the later actions of
            // the four-action chains, which start inactive.
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 维克托迫击炮 武器射击(残骸爆炸）
    /// </summary>
    public class ViktorJiQiangMiaoZhunQi
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            // The switcher holds two steps, mUp_1 (shoot) and mUp_2 (stop). A failed shot and a
            // completed stop both put it back with SetState(DOWN_1).
            KSkSwitcher sw = new KSkSwitcher();
            status.AddAction(skillID, idx, sw);
            sw.Active = true;

            //1->2   targer
            KCommonShoot commonShoot = KCommonShoot.Make(1001, true, true);
            sw.mUp_1 = commonShoot;
            // ShowBorder is turned on only by a successful shot and turned off only by the stop
            // handler below, so it stays on for the span between the two switcher steps.
            commonShoot.mHandler = (action, cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = true;
            };

            // On a failed shot, ShowBorder is never set. The switcher is set to DOWN_1, the same
            // state the stop handler restores.
            commonShoot.mHandlerFail = (action, cmd) =>
            {
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };

            //2 -> 1  action
            KCommonStop commonStop = new KCommonStop();
            // The force-stop list holds this skill's own id, so the stop step ends the skill that
            // the shoot step started.
            commonStop.mForceStopSkills.Add(skillID);
            sw.mUp_2 = commonStop;

            // Clears the border set by the shot handler, then resets the switcher to DOWN_1,
            // closing the two-step cycle.
            commonStop.mHandler = (action, cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = false;
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };
        }
    }

    /// <summary>
    /// 维克托冲刺 Rush
    /// </summary>
    public class ViktorShoulei
    {
        /// <summary>
        /// Attached to the no-target shoot on the point-up action and calls ResetState once that
        /// shot's handler runs.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };
        /// <summary>
        /// Used by the cancel action. It clears the drag, firing, fire-UI and direction-setting
        /// flags one by one, then calls ResetSkillState. Unlike funcPointUp, it does not call
        /// ResetState.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUpForceStop = (act, cmd) =>
        {
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.ResetSkillState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            SkillTriggerList trigger = null;


            // Four actions are registered in this order: point down, continue, cancel, point up.
            // Only the point-down action starts active, and the other three are set Active =
            // false.
            KSkPointDownShoot downShoot = new KSkPointDownShoot();
            status.AddAction(skillID, idx, downShoot);


            trigger = downShoot.mTriggerList;
            // Each trigger rule pairs a button event with a skill state. For the press, the rule
            // is enabled under ALLOW_CHARGE and JOYSTICK_MOVE and disabled under JOYSTICK_DRAG.
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Deactive(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);

            // The press only runs KCommonCalDir. The actual shoot handler is attached to the
            // point-up action further down.
            downShoot.mComHandler = KCommonCalDir.Make();
            downShoot.Active = true;


            KSkContinueShoot continueShoot = new KSkContinueShoot();
            status.AddAction(skillID, idx, continueShoot);
            trigger = continueShoot.mTriggerList;
            // The continue action listens on CONTIUE_SHOOT_R. It is enabled in ALLOW_CHARGE,
            // JOYSTICK_SKILL and JOYSTICK_MOVE and disabled in JOYSTICK_DRAG.
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_MOVE);

            // Only a direction handler (KCommonSetDir with true) is attached to the continue
            // action; it has no shoot handler of its own.
            continueShoot.mComDirHandler = KCommonSetDir.Make(true);
            continueShoot.Active = false;

            KSkCancel cancel = new KSkCancel(true);
            status.AddAction(skillID, idx, cancel);
            trigger = cancel.mTriggerList;
            // The cancel rule is enabled only for WHEEL_ON in JOYSTICK_DRAG. The three Deactive
            // calls switch it off for the other states listed.
            trigger.Active(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_MOVE);

            // Cancelling runs the full flag clear in funcPointUpForceStop rather than ResetState.
            cancel.mHandler = funcPointUpForceStop;
            cancel.Active = false;


            KSkPointUpShoot pointUpShoot = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUpShoot);
            trigger = pointUpShoot.mTriggerList;
            // The release rules mirror the press rules: enabled only in JOYSTICK_DRAG and disabled
            // in ALLOW_CHARGE, JOYSTICK_SKILL and JOYSTICK_MOVE.
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_MOVE);

            // The shot fires on release through KNoTargetCancelShoot, and its handler funcPointUp
            // calls ResetState afterwards.
            KNoTargetCancelShoot noEntity = KNoTargetCancelShoot.Make(1001);
            noEntity.mHandler = funcPointUp;

            pointUpShoot.mComHandler = noEntity;
            pointUpShoot.Active = false;
        }
    }

    /// <summary>
    /// 维克托制蒸架 Charge
    /// </summary>
    public class ViktorChongci
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            // This is the same switcher wiring as ViktorJiQiangMiaoZhunQi, except the shoot and
            // stop handlers also toggle mFiring and mFireStateUI.
            KSkSwitcher sw = new KSkSwitcher();
            status.AddAction(skillID, idx, sw);
            sw.Active = true;

            //1->2   targer
            KCommonShoot commonShoot = KCommonShoot.Make(1001, true, true);
            sw.mUp_1 = commonShoot;
            // A successful shot turns on the border, firing and fire-UI flags together. All three
            // are turned off again only in the stop handler.
            commonShoot.mHandler = (action, cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = true;
                action.mSkillInfo.mFiring = true;
                action.mSkillInfo.mFireStateUI = true;
            };
            commonShoot.mHandlerFail = (action, cmd) =>
            {
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };


            //2 -> 1  action
            KCommonStop commonStop = new KCommonStop();
            commonStop.mForceStopSkills.Add(skillID);
            sw.mUp_2 = commonStop;

            // Clears the three flags set by the shot, in the same order of concern, then returns
            // the switcher to DOWN_1.
            commonStop.mHandler = (action, cmd) =>
            {
                action.mSkillInfo.UserInfo.ShowBorder = false;
                action.mSkillInfo.mFiring = false;
                action.mSkillInfo.mFireStateUI = false;
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };
        }
    }

    /// <summary>
    /// 维克托直接呼叫支援 Call
    /// </summary>
    public class ViktorZhiyuan
    {
        /// <summary>
        /// Used as the handler of the point-up shoot below, despite its name. It calls ResetState
        /// after the shot.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcBtnDown = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            SkillTriggerList trigger = null;

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);

            trigger = pointUp.mTriggerList;

            // This is the only setup in this class group that passes 1000 rather than 1001 to
            // Make. The press-down name of the handler does not change that it runs on the
            // point-up action.
            KNoTargetCancelShoot commonShoot = KNoTargetCancelShoot.Make(1000);
            commonShoot.mHandler = funcBtnDown;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    ///////////////////////////////  Willo//////////////////////////////
    /// <summary>
    /// 威尔哟曼生磨杖
    /// </summary>
    public class WilloManShengMoZhang
    {
        /// <summary>
        /// Identical in effect to ViktorSaoshe.funcPointUp: it calls ResetState after the shot.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcBtnDown = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            SkillTriggerList trigger = pointUp.mTriggerList;

            // Same Make arguments and handler as ViktorSaoshe, so this skill behaves the same
            // apart from its skillID.
            KDirShoot commonShoot = KDirShoot.Make(1001, false, true, true, true);

            commonShoot.mHandler = funcBtnDown;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 威尔哟坤维进取
    /// </summary>
    public class WilloKuWeiJinQu
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            // This is the switcher pattern with E_COMMON UI. No success handler is set on the
            // shot, so no flags change when it lands, and the stop handler only resets the
            // switcher.
            KSkSwitcher sw = new KSkSwitcher();
            status.AddAction(skillID, idx, sw);
            sw.Active = true;

            //1->2   targer
            KCommonShoot commonShoot = KCommonShoot.Make(1001, true, true);
            sw.mUp_1 = commonShoot;

            // A failed shot returns the switcher to DOWN_1, as does the stop below.
            commonShoot.mHandlerFail = (action, cmd) =>
            {
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };

            //2 -> 1  action
            KCommonStop commonStop = new KCommonStop();
            commonStop.mForceStopSkills.Add(skillID);
            sw.mUp_2 = commonStop;

            commonStop.mHandler = (action, cmd) =>
            {
                sw.SetState(KSkSwitcher.E_State.DOWN_1);
            };
        }
    }

    /// <summary>
    /// 威尔哟真尺
    /// </summary>
    public class WilloZhenChi
    {
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };
        /// <summary>
        /// Cancel handler for the four-action chain. It clears four flags and calls
        /// ResetSkillState, matching ViktorShoulei.
        /// </summary>
        private static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUpForceStop = (act, cmd) =>
        {
            act.mSkillInfo.mIsDrag = false;
            act.mSkillInfo.mFiring = false;
            act.mSkillInfo.mFireStateUI = false;
            act.mSkillInfo.mSettingDir = false;
            act.mSkillInfo.ResetSkillState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            SkillTriggerList trigger = null;

            // This is the same four-action chain as ViktorShoulei, with the same trigger rules and
            // initial Active values; only the UI type differs (E_COMMON here).
            KSkPointDownShoot downShoot = new KSkPointDownShoot();
            status.AddAction(skillID, idx, downShoot);

            trigger = downShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Deactive(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            trigger.Active(E_BTN_STATE.BTN_POINT_DOWN, E_SKILL_STATE.JOYSTICK_MOVE);


            downShoot.mComHandler = KCommonCalDir.Make();
            downShoot.Active = true;


            KSkContinueShoot continueShoot = new KSkContinueShoot();
            status.AddAction(skillID, idx, continueShoot);

            trigger = continueShoot.mTriggerList;
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Active(E_BTN_STATE.CONTIUE_SHOOT_R, E_SKILL_STATE.JOYSTICK_MOVE);

            continueShoot.mComDirHandler = KCommonSetDir.Make(true);
            continueShoot.Active = false;


            // Passing true to KSkCancel matches the other drag chains in this file; the
            // TyraSkill6-style chains pass false.
            KSkCancel cancel = new KSkCancel(true);
            status.AddAction(skillID, idx, cancel);

            trigger = cancel.mTriggerList;
            trigger.Active(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_DRAG);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.ALLOW_CHARGE);
            trigger.Deactive(E_BTN_STATE.WHEEL_ON, E_SKILL_STATE.JOYSTICK_MOVE);

            cancel.mHandler = funcPointUpForceStop;
            cancel.Active = false;


            KSkPointUpShoot pointUpShoot = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUpShoot);

            trigger = pointUpShoot.mTriggerList;
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.ALLOW_CHARGE);// 技能按下
            trigger.Active(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_DRAG);// 滚轮和后撤键
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_SKILL);
            trigger.Deactive(E_BTN_STATE.BTN_POINT_UP, E_SKILL_STATE.JOYSTICK_MOVE);

            // On release, the no-target shoot fires and funcPointUp calls ResetState.
            KNoTargetCancelShoot noEntity = KNoTargetCancelShoot.Make(1001);
            noEntity.mHandler = funcPointUp;

            pointUpShoot.mComHandler = noEntity;
            pointUpShoot.Active = false;
        }
    }



    /// <summary>
    /// 威尔哟至上运霄
    /// </summary>
    public class WilloZhiShangYunXiao
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            // No mHandler is assigned, so after this shot nothing in this setup resets state or
            // changes flags. The flag arguments also differ from the other KDirShoot calls in this
            // file.
            KDirShoot commonShoot = KDirShoot.Make(1001, true, true, false, false);
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }

    /// <summary>
    /// 威尔哟空中轰炸 64106  BOMBARDE
    /// </summary>
    public class WilloKongZhongHongZha
    {
        /// <summary>
        /// With no access modifier, this static field is private by the C# default, like the
        /// explicitly private ones above.
        /// </summary>
        static Action<KBaseSkillAction, CmdSkillCtrl> funcPointUp = (act, cmd) =>
        {
            act.mSkillInfo.ResetState();
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            // A one-element list is passed as Make's sixth argument; the other KDirShoot skills in
            // this file use the five-argument form.
            List<int> buffers = new List<int>();
            buffers.Add(138);
            KDirShoot commonShoot = KDirShoot.Make(1001, false, true, true, true, buffers);

            commonShoot.mHandler = funcPointUp;
            pointUp.mComHandler = commonShoot;
            pointUp.Active = true;
        }
    }




}
