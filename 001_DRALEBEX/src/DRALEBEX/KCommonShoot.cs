/*
 * Fires a skill after a fixed gate sequence: the first condition and enough power, a nonzero
 * action ID, no blocking control state on the caster, a ready cooldown, then the second condition.
 * A failed gate returns false, and all but the last call mHandlerFail; the power and control gates
 * can also fully stop the skill when their Stop flags are set. On success it may stop this and
 * other skills, aims the same way KCommonChangeDir does, marks the skill firing, counts the shot
 * and creates the action. Subclasses only change which action is created: by fire-count parity, by
 * the frame gap between shots, or in a three-step chain.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KCommonShoot : IKCommonAction
    {
        /// <summary>
        /// 没有能量的时候，是否停止技能
        /// </summary>
        public bool StopSkillAtNoPower;
        /// <summary>
        /// 被眩晕或者沉默的时候，是否停止技能
        /// </summary>
        public bool StopSkillAtVertigoSilence;

        /// <summary>
        /// When true, Execute passes cmd to CreateActionToEntry; otherwise null is passed.
        /// </summary>
        bool _SendToSkillAction = false;

        private bool mManualMode;
        /// <summary>
        /// Search radius used in place of the attack and vision limit once ManualMode is set.
        /// </summary>
        private LFixed mRange = LFixed.zero;


        protected KCommonShoot()
        {
        }

        /// <summary>
        /// Zero is rejected by Execute right after the power and condition gate.
        /// </summary>
        public int mActionID { get; set; }
        public bool mStopCurrentSkill { get; set; }
        public bool mStopOtherSkill { get; set; }

        /// <summary>
        /// Skill IDs spared when mStopOtherSkill stops the caster's other skills; null spares none.
        /// </summary>
        public List<int> mFilterStopSkills { get; set; }

        /// <summary>
        /// Checked together with power before anything else; a failure takes the same path as no
        /// power, including OnNoPower and the StopSkillAtNoPower reset.
        /// </summary>
        public Func<KBaseSkillAction, bool> mConditional { get; set; }

        /// <summary>
        /// Checked last, after the cooldown call; a failure returns false without calling
        /// mHandlerFail.
        /// </summary>
        public Func<KBaseSkillAction, bool> mConditional2 { get; set; }

        /// <summary>
        /// 成功触发时的回调方法
        /// </summary>
        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }

        /// <summary>
        /// 失败时的回调方法
        /// </summary>
        public Action<KBaseSkillAction, CmdSkillCtrl> mHandlerFail { get; set; }

        /// <summary>
        /// 缺少能量的回调方法
        /// </summary>
        public Action<KBaseSkillAction, CmdSkillCtrl> mLackofPower { get; set; }

        /// <summary>
        /// 处理被眩晕或者沉默时候的回调
        /// </summary>
        public Action<KBaseSkillAction, CmdSkillCtrl> mStopSkillAtVertigoSilenceHandler { get; set; }

        public bool SendCmdToSkillAction {
            get {
                return _SendToSkillAction;
            }
            set {
                _SendToSkillAction = value;
            }
        }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo info = action.mSkillInfo;
            KSkillEntry entry = info.Entry;
            // Stamped on every call before any gate, so a failed attempt still records the frame.
            info.PointUpFrame = FrameInfo.CurFrame;

            //调用条件，如果条件不通过，是否继续调用下去
            bool pass = mConditional == null ? true : mConditional(action);

            //怒气是否足够
            bool cost = action.PowerReady();

            // mLackofPower runs only for a power shortfall, not for a failed condition, and before
            // the shared failure path.
            if (!cost && mLackofPower != null)
                mLackofPower(action, cmd);

            if (!cost || !pass)
            {
                // The failure path resets the action list's active state and clears firing before
                // the hooks run.
                action.mListBelong.ResetActiveState();

                info.mFiring = false;

                action.OnNoPower();

                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);

                // Only with StopSkillAtNoPower does the failure end the skill; otherwise only
                // mFiring is cleared.
                if (StopSkillAtNoPower)
                {
                    info.ResetSkillState();
                    info.ForceStopSkill();
                    info.ForceFinished = false;
                    info.mFiring = false;
                    info.mSettingDir = false;
                    info.mFireStateUI = false;
                }
                return false;
            }

            if (mActionID == 0)
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);

                return false;
            }


            // Any one of these states blocks the shot; the checks run left to right and stop at
            // the first true.
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action))
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);

                if (StopSkillAtVertigoSilence)
                {
                    if (mStopSkillAtVertigoSilenceHandler != null)
                        mStopSkillAtVertigoSilenceHandler(action, cmd);

                    info.ResetSkillState();
                    info.ForceStopSkill();
                    info.ForceFinished = false;
                    info.mFiring = false;
                    info.mSettingDir = false;
                    info.mFireStateUI = false;
                }
                return false;
            }


            // Blocked or failed shots never reach this CheckAndReset call.
            if (!action.CDReady())
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);

                return false;
            }

            bool pass2 = mConditional2 == null ? true : mConditional2(action);
            if (!pass2) {
                return false;
            }


            // Stopping happens only after every gate passes, so a failed shot leaves running
            // skills alone.
            if (mStopCurrentSkill)
                entry.ForceStop();

            if (mStopOtherSkill)
            {
                // Every other skill of the caster is force-stopped unless its ID is filtered; the
                // firing skill is skipped by ID.
                KSkillInfo[] skillList = action.mSkillInfo.mParent.mSkillInfos;

                for (int i = 0, iMax = skillList.Length; i < iMax; i++)
                {
                    KSkillInfo other = skillList[i];

                    int skillID = other.SkillID;
                    if (skillID != action.mSkillID)
                    {
                        if (mFilterStopSkills == null || !mFilterStopSkills.Contains(skillID))
                        {
                            other.Entry.ForceStop();
                        }
                    }
                }
            }

            KSkillInfo findInfo = action.mSkillInfo;
            KernalEntity curEntity = info.CasterEntity;

            // Only a held drag state can search for a target; any other state aims along the stick
            // angle.
            if (cmd.DragState == KBaseButtonSlide.InnerButtonDown)
            {
                //需要持续寻找目标
                if (findInfo.NeedAwaysFindTarget || cmd.IsAICtrl)
                {
                    KLockTargetLogic f = curEntity.Model.LockTargetInfo.TargetLogic;
                    //找目标
                    LFixed range = info.MaxAttackRange;
                    LFixed visionRange = Fix.ToFix(curEntity.Model.Vision.BaseVisionRange);
                    // The search radius is the smaller of attack range and vision. In manual mode
                    // mRange replaces it, as the search range does in KCommonChangeDir.
                    LFixed vision = range > visionRange ? visionRange : range;
                    // For example attack range 8 with vision 6 searches 6, while ManualMode with 4
                    // searches 4 whatever the other two are.
                    if (mManualMode)
                    {
                        vision = mRange;
                    }

                    bool useVision = this.IsUseVisionRange(action);

                    int targetType = SkillUtil.GetSkillTargetType(info.Record, curEntity.Model.LockTargetInfo.AssistAimType);

                    KTargetResult result = f.Find(curEntity, vision, useVision, targetType, false);
                    if (result.targetID >= 0)
                    {
                        ///如果存在目标
                        short angle = result.angle;
                        Rot rot = new Rot(angle);
                        info.SetFireDir(angle);
                        Vec3 dir = rot * Vec3.forward;
                        findInfo.TargetX = dir.x;
                        findInfo.TargetZ = dir.z;
                        findInfo.CircleRatio = cmd.RatioF;
                        findInfo.SkillRot = rot;
                        info.CurrentTargetID = result.targetID;
                    }
                    else
                    {
                        //用自己怪物角色的方向
                        KMoveComponent moveComp = curEntity.KMove;
                        // Unlike the found-target branch, the move component's fire angle is also
                        // set here.
                        int angle = moveComp.AngleInfo.MoveAngle;
                        Rot rot = new Rot((int)angle);
                        info.SetFireDir((short)angle);
                        moveComp.AngleInfo.SetFireAngle(angle);
                        Vec3 dir = rot * Vec3.forward;
                        findInfo.TargetX = dir.x;
                        findInfo.TargetZ = dir.z;
                        findInfo.CircleRatio = cmd.RatioF;
                        findInfo.SkillRot = rot;
                        info.CurrentTargetID = -1;
                    }
                }
                //绘制型技能，优先使用摇杆的方向
                else
                {
                    Rot rot = new Rot(cmd.Angle);
                    Vec3 dir = rot * Vec3.forward;
                    findInfo.TargetX = dir.x;
                    findInfo.TargetZ = dir.z;
                    findInfo.CircleRatio = cmd.RatioF;
                    findInfo.SkillRot = rot;
                    info.SetFireDir(cmd.Angle);
                    info.CurrentTargetID = -1;
                }
            }
            else
            {
                Rot rot = new Rot(cmd.Angle);
                Vec3 dir = rot * Vec3.forward;
                findInfo.TargetX = dir.x;
                findInfo.TargetZ = dir.z;
                findInfo.CircleRatio = cmd.RatioF;
                findInfo.SkillRot = rot;
                info.SetFireDir(cmd.Angle);
                info.CurrentTargetID = -1;
            }


            //技能自已的动作管理
            KernalEntity curEt = info.CasterEntity;
            KMoveComponent move = curEt.KMove;

            if (mHandler != null)
                mHandler(action, cmd);

            // AddFireCount runs before creation, so the parity subclass reads a count that already
            // includes this shot.
            findInfo.mFiring = true;
            findInfo.AddFireCount();
            CreateActionToEntry(findInfo, SendCmdToSkillAction ? cmd : null);
            return true;
        }

        /// <summary>
        /// The base creation ignores cmd.
        /// </summary>
        protected virtual void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd) {
            si.CreateToEntry(mActionID);
        }

        public static KCommonShoot Make(int actId, bool stopThis = true, bool stopOthers = true, List<int> filterStopSkills = null)
        {
            return new KCommonShoot() {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                mFilterStopSkills = filterStopSkills
            };
        }
        
        public KCommonShoot ManualMode(LFixed range) {
            mRange = range;
            mManualMode = true;
            return this;
        }

        static DateTime mTempTime = DateTime.UtcNow;
    }

    /// <summary>
    /// Keeps the command on the skill info, then uses the New creation call. Make does not set
    /// SendCmdToSkillAction, so KeepCmd gets null unless that is set afterwards.
    /// </summary>
    public class KCommonShootNew : KCommonShoot {
        protected KCommonShootNew() {


        }

        public static new KCommonShoot Make(int actId, bool stopThis = true, bool stopOthers = true) {
            return new KCommonShootNew() {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }

        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd) {
            si.KeepCmd(cmd);
            si.CreateToEntry_New(mActionID);
        }
    }

    public class KCommonShoot_MultiEntry : KCommonShootNew {
        int mActionID2;
        protected KCommonShoot_MultiEntry() {


        }

        /// <summary>
        /// Marked obsolete as an error so a one-ID Make on this class fails to compile instead of
        /// returning null.
        /// </summary>
        [Obsolete("CommonShoot_MultiEntry 不再支持父类的Make方法，请使用Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true)", true)]
        public static new KCommonShoot Make(int actId, bool stopThis = true, bool stopOthers = true) {
            return null;
        }

        public static KCommonShoot Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true) {
            return new KCommonShoot_MultiEntry() {
                mActionID = actId,
                mActionID2 = actId2,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }

        /// <summary>
        /// Odd fire counts use mActionID and even ones mActionID2; counts 1, 2, 3 give first,
        /// second, first.
        /// </summary>
        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd) {
            si.KeepCmd(cmd);
            bool isOdd = si.FireCount % 2 == 1;

            si.CreateToEntry_New(isOdd ? mActionID : mActionID2);
        }
    }

    public class KCommonShoot_MultiEntryFrame : KCommonShootNew {
        int mActionID2;
        /// <summary>
        /// Kept on this shooter object, so every skill info it fires for shares the chain.
        /// </summary>
        int lastAction = -1;
        protected KCommonShoot_MultiEntryFrame() {

        }

        [Obsolete("CommonShoot_MultiEntryFrame 不再支持父类的Make方法，请使用Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true)", true)]
        public static new KCommonShoot Make(int actId, bool stopThis = true, bool stopOthers = true) {
            return null;
        }

        public static KCommonShoot Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true) {
            return new KCommonShoot_MultiEntryFrame() {
                mActionID = actId,
                mActionID2 = actId2,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }

        /// <summary>
        /// si.CurFrame holds the frame of this skill's last shot. A gap over 15 frames restarts on
        /// mActionID; within 15 it alternates, mActionID after mActionID2 and mActionID2 after
        /// anything else. E.g. after a long pause, shots at frames 100, 110, 120 and 140 give
        /// first, second, first, first.
        /// </summary>
        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd) {
            si.KeepCmd(cmd);
            int preTime = si.CurFrame;
            int curFrame = FrameInfo.CurFrame;

            int action = mActionID;
            int space = curFrame - preTime;
            if (space > 15) {
                action = mActionID;
            }
            else {
                if (lastAction == mActionID2) {
                    action = mActionID;
                }
                else {
                    action = mActionID2;
                }
            }

            lastAction = action;

            si.CurFrame = curFrame;

            si.CreateToEntry_New(action);
        }
    }

    public class KCommonShoot_ThreeAttack : KCommonShootNew {
        int mActionID2;
        int mActionID3;
        int lastAction = -1;
        protected KCommonShoot_ThreeAttack() {

        }

        [Obsolete("CommonShoot_MultiEntryFrame 不再支持父类的Make方法，请使用Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true)", true)]
        public static new KCommonShoot Make(int actId, bool stopThis = true, bool stopOthers = true) {
            return null;
        }

        public static KCommonShoot Make(int actId, int actId2, int actId3, bool stopThis = true, bool stopOthers = true) {
            return new KCommonShoot_ThreeAttack() {
                mActionID = actId,
                mActionID2 = actId2,
                mActionID3 = actId3,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }

        /// <summary>
        /// Over 31 frames restarts on mActionID; within 31 the chain goes first, second, third and
        /// back to first. E.g. after a long pause, shots at frames 100, 120, 140 and 200 give
        /// first, second, third, first. With lastAction still -1 and a short gap, mActionID is
        /// kept.
        /// </summary>
        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd) {
            si.KeepCmd(cmd);
            int preTime = si.CurFrame;
            int curFrame = FrameInfo.CurFrame;

            int action = mActionID;
            int space = curFrame - preTime;
            if (space > 31) {//设置连击重置区间为1.0s（31帧）
                action = mActionID;
            }
            else {
                if (lastAction == mActionID2) {
                    action = mActionID3;
                }
                else if (lastAction == mActionID3) {
                    action = mActionID;
                }
                else if (lastAction == mActionID) {
                    action = mActionID2;
                }
            }

            lastAction = action;

            si.CurFrame = curFrame;

            si.CreateToEntry_New(action);
        }
    }
}
