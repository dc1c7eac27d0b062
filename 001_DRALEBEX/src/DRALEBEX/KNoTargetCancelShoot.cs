/*
 * Implements skill-release actions run through IKCommonAction.Execute. Most of them check power,
 * seven control states and cooldown, may force-stop sibling skills or this skill, then set the
 * fire direction, rotation and circle ratio on the KSkillInfo before asking it to create the
 * configured action ID. The direction comes from an auto-found target when the command is not a
 * drag and the skill always seeks a target or is AI-controlled; otherwise it comes from the
 * command angle and ratio, and the charge variant uses the move angle plus a random spread. The
 * "New" subclasses replace only the create step, storing the command with KeepCmd and calling the
 * _New create methods. KCheakBreak, KDoHandle and KCanShoot run a check or a callback without
 * creating any action.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// In auto-aim mode this action fires only at a found target; when none is found it cancels the
    /// skill, clears its firing flags, starts the automatic cooldown and reports failure.
    /// </summary>
    public class KNoTargetCancelShoot : IKCommonAction
    {
        /// <summary>
        /// When true, Execute creates the action through CreateActionToRoot instead of
        /// CreateActionToEntry.
        /// </summary>
        public bool CreateToRoot; //是否将技能释放为顶层

        /// <summary>
        /// Invoked after the direction fields are written and just before the action is created, so
        /// the handler sees the final aim.
        /// </summary>
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandler;

        public int mActionID { get; set; }

        public bool mStopCurrentSkill { get; set; }

        public bool mStopOtherSkill { get; set; }

        /// <summary>
        /// Skill IDs listed here are skipped by the stop-others loop; null skips none.
        /// </summary>
        public System.Collections.Generic.List<int> mFilterStopSkills { get; set; } //过滤掉不需要ForceStop的技能

        /// <summary>
        /// Called when the cooldown is not ready and when auto-aim finds no target; not called for
        /// power or control-state failures.
        /// </summary>
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandlerFail { get; set; }

        private bool _SendToSkillAction;
        /// <summary>
        /// When false, the create methods receive null instead of the command; the base create
        /// methods ignore it, and the New subclass passes it to KeepCmd.
        /// </summary>
        public bool SendCmdToSkillAction
        { get { return _SendToSkillAction; } set { _SendToSkillAction = value; } }

        /// <summary>
        /// Returns false for an unset action ID, missing power, a blocking state or cooldown;
        /// returns true otherwise, including the no-target cancel path.
        /// </summary>
        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            // Action ID 0 is treated as "nothing configured", so nothing is checked or stopped.
            if (mActionID == 0) return false;

            bool powerReady = action.PowerReady();
            if (!powerReady)
            {
                // Missing power resets the owning list's active state and fails silently, without
                // mHandlerFail.
                action.mListBelong.ResetActiveState();
                return false;
            }
            // Any one of the seven control states blocks the release, with no callback.
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action)) { return false; }//状态检查

            if (!action.CDReady())
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);
                return false;
            }

            KSkillInfo skillInfo = action.mSkillInfo;
            KSkillEntry entry = skillInfo.Entry;

            KSkillInfo si = action.mSkillInfo;
            // Stops every sibling skill of the same parent except this one and any ID in
            // mFilterStopSkills; this runs before the current skill is stopped.
            if(mStopOtherSkill)
            {
                    var skillInfos = action.mSkillInfo.mParent.mSkillInfos;
                    for (int i = 0, iMax = skillInfos.Length; i < iMax; i++)
                    {
                        var skill = skillInfos[i];
                        if (mFilterStopSkills != null && mFilterStopSkills.Contains(skill.SkillID))
                            continue;
                        if (skill.SkillID != action.mSkillID)
                        {
                            skill.Entry.ForceStop();
                        }
                    }
            }
            if (mStopCurrentSkill)
            {
                entry.ForceStop();
            }
            // Auto-aim runs only when the command is not a drag (DragState 0) and the skill either
            // always seeks a target or is AI-controlled; every other case falls through to the
            // command-angle block below.
            if (cmd.DragState == 0)
            {
                if (si.NeedAwaysFindTarget || cmd.IsAICtrl)
                {
                    KernalEntity casterEntity = skillInfo.CasterEntity;
                    KLockTargetLogic targetLogic = casterEntity.Model.LockTargetInfo.TargetLogic;
                    var radius = si.GetFireRadius();
                    bool useVisionRange = this.IsUseVisionRange(action);
                    int SkillTargetType = SkillUtil.GetSkillTargetType(skillInfo.Record, casterEntity.Model.LockTargetInfo.AssistAimType);
                    // Searches with the full fire radius; KDirShoot instead caps the radius at the
                    // vision range.
                    var findRes = targetLogic.Find(casterEntity, radius, useVisionRange, SkillTargetType);
                    // A negative targetID means nothing was found.
                    if (findRes.targetID >= 0)
                    {
                        // Rotating Vec3.forward by the target angle gives a unit facing whose x
                        // and z become TargetX and TargetZ.
                        Rot rot = new Rot((int)findRes.angle);
                        skillInfo.SetFireDir(findRes.angle);
                        skillInfo.CurrentTargetID = findRes.targetID;
                        Vec3 tt = Vec3.forward;
                        Vec3 newDir = rot * tt;

                        si.TargetX = newDir.x;
                        si.TargetZ = newDir.z;
                        Vec3 sp = casterEntity.Transform.position;
                        Vec3 ep = findRes.targetPos;
                        // CircleRatio is the planar caster-to-target distance over the fire
                        // radius: an offset of (3, 4) with radius 10 gives 5 / 10 = 0.5. Unlike
                        // the command path, no cap at one is applied here.
                        LFixed dst = sp.x - ep.x;
                        LFixed dsz = sp.z - ep.z;
                        LFixed dis = dst * dst + dsz * dsz;
                        si.CircleRatio = dis.sqrt / radius;
                        si.SkillRot = rot;
                        if (mHandler != null)
                            mHandler(action, cmd);
                        if (CreateToRoot)
                            CreateActionToRoot(si, SendCmdToSkillAction ? cmd : null);
                        else
                            CreateActionToEntry(si, SendCmdToSkillAction ? cmd : null);
                    }
                    else
                    {
                        // No target: force-stops the entry in the parent list with this skill's
                        // ID, clears the drag, UI and firing flags and starts the automatic
                        // cooldown, so the press is cancelled rather than fired blindly.
                        var skillInfos = action.mSkillInfo.mParent.mSkillInfos;
                        for (int i = 0, iMax = skillInfos.Length; i < iMax; i++)
                        {
                            var skill = skillInfos[i];
                            if (skill.SkillID == si.SkillID)
                            {
                                skill.ForceStopSkill(false);
                                break;
                            }
                        }
                        skillInfo.mIsDrag = false;
                        skillInfo.mFireStateUI = false;
                        skillInfo.mFiring = false;
                        skillInfo.CD.AutoCoolDown();
                        if (mHandlerFail != null)
                            mHandlerFail(action, cmd);
                    }
                    // Returns true whether or not a target was found, so the command-angle block
                    // below runs only for drags or non-auto-aim skills.
                    return true;
                }
            }

            {
                // Manual aim: the direction comes from cmd.Angle and the target ID is cleared to
                // -1.
                Rot rot = new Rot(cmd.Angle);

                Vec3 tt = Vec3.forward;
                Vec3 newDir = rot * tt;

                si.TargetX = newDir.x;
                si.TargetZ = newDir.z;
                // The ratio is capped at one; RatioF 1.3 becomes 1, and 0.4 stays 0.4.
                si.CircleRatio = cmd.RatioF > LFixed.one ? LFixed.one : cmd.RatioF;
                si.SkillRot = rot;
                skillInfo.SetFireDir(cmd.Angle);
                skillInfo.CurrentTargetID = -1;
            }

            if (mHandler != null)
                mHandler(action, cmd);
            if (CreateToRoot)
                CreateActionToRoot(si, SendCmdToSkillAction ? cmd : null);
            else
                CreateActionToEntry(si, SendCmdToSkillAction ? cmd : null);
            return true;
        }

        /// <summary>
        /// The base version ignores cmd; it marks the skill as firing before creating the action at
        /// the root.
        /// </summary>
        protected virtual void CreateActionToRoot(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.mFiring = true;
            si.CreateToRoot(mActionID);
        }

        protected virtual void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.mFiring = true;
            si.CreateToEntry(mActionID);
        }

        public static KNoTargetCancelShoot Make(int actId, bool stopThis = true, bool stopOthers = true, System.Collections.Generic.List<int> filterSkills = null)
        {
            return new KNoTargetCancelShoot()
            {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                mFilterStopSkills = filterSkills
            };
        }
    }

    /// <summary>
    /// Only the create step differs: the command is kept on the skill info and the _New create
    /// methods are used.
    /// </summary>
    public class KNoTargetCancelShootNew : KNoTargetCancelShoot
    {
        public KNoTargetCancelShootNew() : base()
        {

        }
        
        /// <summary>
        /// Has no filter parameter, so mFilterStopSkills stays null and the stop-others loop skips
        /// no sibling.
        /// </summary>
        public static new KNoTargetCancelShoot Make(int actId, bool stopThis = true, bool stopOthers = true)
        {
            return new KNoTargetCancelShootNew()
            {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
            };
        }

        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            // cmd is null here when SendCmdToSkillAction is false.
            si.KeepCmd(cmd);
            si.mFiring = true;
            si.CreateToEntry_New(mActionID);
        }
        protected override void CreateActionToRoot(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.KeepCmd(cmd);
            si.mFiring = true;
            si.CreateToRoot_New(mActionID);
        }
    }

    /// <summary>
    /// Directional release: unlike KNoTargetCancelShoot, a failed auto-aim search falls back to the
    /// command angle and still fires, and the action is always created at the entry.
    /// </summary>
    public class KDirShoot : IKCommonAction
    {
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandler;
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandlerFail { get; set; }

        public int mActionID { get; set; }
        public bool mStopCurrentSkill { get; set; }

        public bool mStopOtherSkill { get; set; }

        public System.Collections.Generic.List<int> mFilterStopSkills { get; set; } //过滤掉不需要ForceStop的技能

        /// <summary>
        /// When false, the cooldown check is skipped while the skill still has remaining phases;
        /// see UseCheckCD.
        /// </summary>
        public bool mUseCheckCD = true;
        /// <summary>
        /// When false and no auto-aim ran, the direction already stored on the skill info is kept
        /// instead of being taken from the command.
        /// </summary>
        public bool mChangeTarget = true;
        /// <summary>
        /// Protected, so instances come from Make or from subclasses.
        /// </summary>
        protected KDirShoot()
        {
        }
        private bool _SendToSkillAction;
        public bool SendCmdToSkillAction
        { get { return _SendToSkillAction; } set { _SendToSkillAction = value; } }

        /// <summary>
        /// Returns false only when mUseCheckCD is off and phases remain: with mUseCheckCD false and
        /// 2 phases remaining the check is skipped, and with 0 remaining it still runs.
        /// </summary>
        public bool UseCheckCD(KBaseSkillAction action)
        {
            if (!mUseCheckCD && action.mSkillInfo.GetPhaseRemainCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When true, the cooldown is reset right after the check passes, before any skills are
        /// stopped.
        /// </summary>
        public bool CDReset { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo skillInfo = action.mSkillInfo;
            // Stamped before any check, so the frame is recorded even when Execute returns false.
            skillInfo.PointUpFrame = FrameInfo.CurFrame;
            KSkillEntry entry = skillInfo.Entry;

            bool powerReady = action.PowerReady();
            if (!powerReady)
            {
                action.mListBelong.ResetActiveState();
                return false;
            }

            // Checked after the power check, so missing power still resets the active state even
            // when no action ID is set.
            if (mActionID == 0) return false;
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action)) { return false; }//状态检查

            // Uses the KSkillCDLogic check, which CDReset also acts on, rather than
            // action.CDReady.
            KSkillCDLogic cdlogic = action.GetCDLogic();
            if (UseCheckCD(action) && !cdlogic.Check())
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);
                return false;
            }
            if (CDReset)
            {
                cdlogic.ResetCD();
            }

            if(mStopOtherSkill)
            {
                var skillInfos = action.mSkillInfo.mParent.mSkillInfos;
                for (int i = 0, iMax = skillInfos.Length; i < iMax; i++)
                {
                    var skill = skillInfos[i];
                    if (mFilterStopSkills != null && mFilterStopSkills.Contains(skill.SkillID))
                        continue;
                    if (skill.SkillID != action.mSkillID)
                    {
                        skill.Entry.ForceStop();
                    }
                }
            }
            if (mStopCurrentSkill)
            {
                entry.ForceStop();
            }

            KSkillInfo si = action.mSkillInfo;
            KernalEntity casterEntity = skillInfo.CasterEntity;
            KMoveComponent KMove = casterEntity.KMove;
            // Cleared first; only a successful auto-aim search sets a target ID again.
            skillInfo.CurrentTargetID = -1;
            bool autoAimed = false;
            if (cmd.DragState == 0)
            {

                if (si.NeedAwaysFindTarget || cmd.IsAICtrl)
                {
                    LFixed radius = skillInfo.GetFireRadius();
                    LFixed visionRadius = casterEntity.Model.Vision.BaseVisionRange.ToFix();//视野范围
                    // The search radius is the smaller of the fire radius and the base vision
                    // range: fire 8 with vision 6 searches 6.
                    LFixed actualRadius = radius > visionRadius ? visionRadius : radius;
                    KLockTargetLogic targetLogic = casterEntity.Model.LockTargetInfo.TargetLogic;
                    bool useVisionRange = this.IsUseVisionRange(action);
                    int SkillTargetType = SkillUtil.GetSkillTargetType(skillInfo.Record, casterEntity.Model.LockTargetInfo.AssistAimType);
                    var findRes = targetLogic.Find(casterEntity, actualRadius, useVisionRange, SkillTargetType);
                    if (findRes.targetID >= 0)
                    {
                        Rot rot = new Rot((int)findRes.angle);

                        Vec3 tt = Vec3.forward;
                        Vec3 newDir = rot * tt;

                        si.TargetX = newDir.x;
                        si.TargetZ = newDir.z;
                        LFixed circleRatio = LFixed.one;
                        // A radius at or below kEpsilon would make the division meaningless, so
                        // the ratio becomes zero.
                        if (actualRadius <= LFixed.kEpsilon)
                        {
                            circleRatio = LFixed.zero;
                        }
                        else
                        {
                            // Uses the distance reported by the search, capped at one on the next
                            // line: distance 9 with radius 6 gives 1.5, stored as 1.
                            circleRatio = findRes.Distance / actualRadius;
                        }
                        si.CircleRatio = circleRatio > LFixed.one ? LFixed.one : circleRatio;
                        si.SkillRot = rot;
                        skillInfo.SetFireDir(findRes.angle);
                        skillInfo.CurrentTargetID = findRes.targetID;
                    }
                    else
                    {
                        // Nothing found: aims along the command angle instead, and the target ID
                        // stays -1.
                        Rot rot = new Rot(cmd.Angle);
                        Vec3 tt = Vec3.forward;
                        Vec3 newDir = rot * tt;

                        si.TargetX = newDir.x;
                        si.TargetZ = newDir.z;
                        si.CircleRatio = cmd.RatioF > LFixed.one ? LFixed.one : cmd.RatioF;
                        si.SkillRot = rot;
                        skillInfo.SetFireDir(cmd.Angle);
                    }
                    // Set even when no target was found, so the block below does not overwrite the
                    // fallback direction.
                    autoAimed = true;
                }
            }

            if (!autoAimed && mChangeTarget)
            {
                short cmdAngle = cmd.Angle;
                Rot rot = new Rot(cmdAngle);
                Vec3 tt = Vec3.forward;
                Vec3 newDir = rot * tt;

                si.TargetX = newDir.x;
                si.TargetZ = newDir.z;
                si.CircleRatio = cmd.RatioF > LFixed.one ? LFixed.one : cmd.RatioF;
                si.SkillRot = rot;
                skillInfo.SetFireDir(cmdAngle);
            }
            

            if (mHandler != null)
                mHandler(action, cmd);
            // Unlike KNoTargetCancelShoot there is no root option; creation always goes through
            // the entry.
            CreateActionToEntry(si, SendCmdToSkillAction ? cmd : null);
            return true;
        }

        protected virtual void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            // The base version clears mSettingDir before firing; the New subclasses do not.
            si.mSettingDir = false;
            si.mFiring = true;
            si.CreateToEntry(mActionID);
        }

        public static KDirShoot Make(int actId, bool stopThis = true, bool stopOthers = true, bool useCheckCD = true, bool CDReset = true, System.Collections.Generic.List<int> filterSkills = null)
        {
            return new KDirShoot()
            {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                mUseCheckCD = useCheckCD,
                CDReset = CDReset,
                mFilterStopSkills = filterSkills
            };
        }
    }

    /// <summary>
    /// Its Make has no useCheckCD or filter parameters, so the cooldown is always checked and no
    /// sibling is exempt from stopping.
    /// </summary>
    public class KDirShootNew : KDirShoot
    {
        public KDirShootNew() : base()
        {

        }
        
        public static new KDirShootNew Make(int actId, bool stopThis = true, bool stopOthers = true, bool CDReset = true)
        {
            return new KDirShootNew()
            {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                CDReset = CDReset
            };
        }

        /// <summary>
        /// Unlike the base version, mSettingDir is left unchanged.
        /// </summary>
        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.KeepCmd(cmd);
            si.mFiring = true;
            si.CreateToEntry_New(mActionID);
        }
    }

    // 每次释放时选择一个ActionID
    public class KDirShoot_MultiEntry : KDirShootNew
    {
        /// <summary>
        /// The alternate action ID, chosen by the parity of FireCount in CreateActionToEntry.
        /// </summary>
        int mActionID2;

        public KDirShoot_MultiEntry() : base()
        {

        }
        
        public static KDirShoot_MultiEntry Make(int actId, int actId2, bool stopThis = true, bool stopOthers = true, bool CDReset = true)
        {
            return new KDirShoot_MultiEntry()
            {
                mActionID = actId,
                mActionID2 = actId2,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                CDReset = CDReset
            };
        }

        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.KeepCmd(cmd);
            si.mFiring = true;
            // An odd FireCount creates mActionID and an even one creates mActionID2: FireCount 3
            // uses mActionID, and 4 uses mActionID2.
            bool isSecond = (si.FireCount % 2) == 1;
            si.CreateToEntry_New(isSecond ? mActionID : mActionID2);
        }
    }


    /// <summary>
    /// Adds a precondition to KCommonShoot by installing CheckCondition as its mConditional
    /// delegate in the constructor.
    /// </summary>
    public class KCommonPhaseShoot : KCommonShoot
    {
        public KCommonPhaseShoot() : base()
        {
            mConditional = CheckCondition;
        }

        public static KCommonPhaseShoot Make(int actId, bool stopThis = true, bool stopOthers = true)
        {
            return new KCommonPhaseShoot()
            {
                mActionID = actId,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }


        /// <summary> 这个技能是否符合前置BuffID，如果是，即super状态的TargetNormal执行后续
        ///  <para/> 返回 是否继续行为
        /// </summary>
        bool CheckCondition(KBaseSkillAction action)
        {
            // Reads the first entry of the parent status info's mItems as the required buff ID and
            // tests it against the owning model's buffs.
            KSkillStatusInfo sk = action.mSkillInfo.mParent;
            KernalEntityModel gpm = sk.Parent;

            if (sk.mItems.Count > 0)//只填一个作为判定
            {
                int preBuffID = sk.mItems[0].i;
                if (gpm.AllBuffs.HasBuff(preBuffID)) return true;
            }
            // With no items, or without the buff, the skill state is reset before returning false.
            action.mSkillInfo.ResetSkillState();
            return false;
        }


    }

    /// <summary>
    /// Skips every power, state and cooldown check: it runs the handler, creates the action and
    /// always returns true.
    /// </summary>
    public class KImmediateShoot : IKCommonAction
    {
        /// <summary>
        /// Protected, so only Make and subclasses set the action ID.
        /// </summary>
        protected int mActionID { get; set; }
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }
        private bool _SendToSkillAction;
        public bool SendCmdToSkillAction
        { get { return _SendToSkillAction; } set { _SendToSkillAction = value; } }

        public KImmediateShoot()
        {
        }

        public static KImmediateShoot Make(int actId)
        {
            return new KImmediateShoot()
            {
                mActionID = actId
            };
        }
        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            if (mHandler != null)
                mHandler(action, cmd);
            KSkillInfo si = action.mSkillInfo;
            CreateActionToEntry(si, SendCmdToSkillAction ? cmd : null);
            return true;
        }

        /// <summary>
        /// Unlike the other actions, the base version does not set mFiring.
        /// </summary>
        protected virtual void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.CreateToEntry(mActionID);
        }
    }

    public class KImmediateShootNew : KImmediateShoot
    {
        public KImmediateShootNew() : base()
        {

        }
        
        /// <summary>
        /// Hides the base Make and returns the base type, so callers see a KImmediateShoot
        /// reference.
        /// </summary>
        public static new KImmediateShoot Make(int actId)
        {
            return new KImmediateShootNew()
            {
                mActionID = actId
            };
        }

        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.KeepCmd(cmd);
            si.CreateToEntry_New(mActionID);
        }
    }

    /// <summary>
    /// A charge release aimed along the caster's move angle, with a random spread that shrinks the
    /// longer the button was held.
    /// </summary>
    public class KChargeAttackShoot : IKCommonAction
    {
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandler;
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandlerFail { get; set; }

        public int mActionID { get; set; }
        public bool mStopCurrentSkill { get; set; }

        public bool mStopOtherSkill { get; set; }

        public bool AutoFindTarget { get; set; }

        public bool mUseCheckCD = true;
        protected KChargeAttackShoot()
        {
        }
        private bool _SendToSkillAction;
        public bool SendCmdToSkillAction
        { get { return _SendToSkillAction; } set { _SendToSkillAction = value; } }

        public bool UseCheckCD(KBaseSkillAction action)
        {
            if (!mUseCheckCD && action.mSkillInfo.GetPhaseRemainCount() > 0)
            {
                return false;
            }
            return true;
        }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo skillInfo = action.mSkillInfo;
            skillInfo.PointUpFrame = FrameInfo.CurFrame;
            KSkillEntry entry = skillInfo.Entry;

            bool powerReady = action.PowerReady();
            if (!powerReady)
            {
                action.mListBelong.ResetActiveState();
                return false;
            }

            if (mActionID == 0) return false;
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action)) { return false; }//状态检查

            if (UseCheckCD(action) && !action.CDReady())
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);
                return false;
            }

            KSkillCDLogic cdlogic = action.GetCDLogic();

            // There is no filter list here; every other skill of the parent is stopped.
            if (mStopOtherSkill)
            {
                var skillInfos = action.mSkillInfo.mParent.mSkillInfos;
                for (int i = 0, iMax = skillInfos.Length; i < iMax; i++)
                {
                    var skill = skillInfos[i];
                    if (skill.SkillID != action.mSkillID)
                    {
                        skill.Entry.ForceStop();
                    }
                }
            }
            if (mStopCurrentSkill)
            {
                entry.ForceStop();
            }

            KSkillInfo si = action.mSkillInfo;
            KernalEntity casterEntity = skillInfo.CasterEntity;
            KMoveComponent KMove = casterEntity.KMove;

            // The held time (PointUp minus PointDown frames, times FTime) as a fraction of
            // storage_capacity__time scales SelectRadius, and that amount is then subtracted from
            // SelectRadius: with SelectRadius 30 and half the storage time held, 30 − 15 = 15.
            // Holding for the full time or longer gives zero after the Max.
            LFixed radius = skillInfo.SelectRadius * ((skillInfo.PointUpFrame - skillInfo.PointDownFrame) * GameConfig.FTime /
                Fix.ToFix(skillInfo.Record.storage_capacity__time));
            radius = skillInfo.SelectRadius - radius;
            radius = LFixed.Max(radius, LFixed.zero);
            LFixed moveAngle = LFixed.zero;
            if (radius != LFixed.zero)
            {
                // Adds a random offset between -radius and radius to the move angle.
                LFixed randomValue = KernalCache.Instance.Random.RangeFloat(-radius, radius);
                moveAngle = randomValue + KMove.AngleInfo.MoveAngle;
            }
            else
            {
                // At full charge there is no spread and the move angle is used as is.
                moveAngle = KMove.AngleInfo.MoveAngle.ToFix();
            }

            Rot rot = new Rot(moveAngle);
            Vec3 tt = Vec3.forward;
            Vec3 newDir = rot * tt;

            si.TargetX = newDir.x;
            si.TargetZ = newDir.z;
            // The circle ratio is always zero for a charge release.
            si.CircleRatio = LFixed.zero;
            si.SkillRot = rot;
            // The cast to short drops the fractional part of the angle.
            skillInfo.SetFireDir((short)moveAngle);
            skillInfo.CurrentTargetID = -1;

            if (mHandler != null)
                mHandler(action, cmd);
            CreateActionToEntry(si, SendCmdToSkillAction ? cmd : null);
            return true;
        }

        protected virtual void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.mSettingDir = false;
            si.mFiring = true;
            si.CreateToEntry(mActionID);
        }

        public static KChargeAttackShoot Make(int actId, bool stopThis = true, bool stopOthers = true, bool autoFindTarget = true, bool useCheckCD = true)
        {
            return new KChargeAttackShoot()
            {
                mActionID = actId,
                AutoFindTarget = autoFindTarget,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                mUseCheckCD = useCheckCD
            };
        }
    }
    public class KChargeAttackShootNew : KChargeAttackShoot
    {
        public KChargeAttackShootNew() : base()
        {

        }
        
        /// <summary>
        /// Leaves mUseCheckCD at its default of true, so the cooldown is always checked.
        /// </summary>
        public static KChargeAttackShootNew Make(int actId, bool stopThis = true, bool stopOthers = true, bool autoFindTarget = true)
        {
            return new KChargeAttackShootNew()
            {
                mActionID = actId,
                AutoFindTarget = autoFindTarget,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers
            };
        }

        /// <summary>
        /// Hides the base Make and returns the base type, while still building a New instance.
        /// </summary>
        public static new KChargeAttackShoot Make(int actId, bool stopThis = true, bool stopOthers = true, bool autoFindTarget = true, bool useCheckCD = true)
        {
            return new KChargeAttackShootNew()
            {
                mActionID = actId,
                AutoFindTarget = autoFindTarget,
                mStopCurrentSkill = stopThis,
                mStopOtherSkill = stopOthers,
                mUseCheckCD = useCheckCD
            };
        }

        protected override void CreateActionToEntry(KSkillInfo si, CmdSkillCtrl cmd)
        {
            si.KeepCmd(cmd);
            si.mFiring = true;
            si.CreateToEntry_New(mActionID);
        }
    }

    /// <summary>
    /// Returns false and calls mOnBreak when any of the seven control states holds; otherwise
    /// returns true with no other effect.
    /// </summary>
    public class KCheakBreak : IKCommonAction
    {
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mOnBreak;

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action))
            { 
                if (mOnBreak != null)
                    mOnBreak(action, cmd);
                return false; 
            }//状态检查

            return true;
        }
    }

    /// <summary>
    /// Runs mOnHandle if set and always returns true.
    /// </summary>
    public class KDoHandle : IKCommonAction
    {
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mOnHandle;

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            if (mOnHandle != null)
                mOnHandle(action, cmd);
            return true;
        }
    }

    /// <summary>
    /// A check-only action: it fires mHandler when the state and cooldown checks pass and
    /// mHandlerFail otherwise, without creating an action.
    /// </summary>
    public class KCanShoot : IKCommonAction
    {
        public KCanShoot()
        {
        }
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }
        public System.Action<KBaseSkillAction, CmdSkillCtrl> mHandlerFail { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            KSkillInfo skillInfo = action.mSkillInfo;
            KSkillEntry entry = skillInfo.Entry;

            bool powerRead = action.PowerReady();
            // Missing power only notifies; it does not end the check, so the result still depends
            // on the state and cooldown checks.
            if (!powerRead && mHandlerFail != null)
                mHandlerFail(action, cmd);
            if (this.IsVertigo(action) || this.IsSilence(action) || this.IsFly(action) || this.IsDrag(action) || this.IsFear(action) || this.IsPetrifaction(action) || this.IsEscape(action))
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);
                return false;
            }//状态检查

            // Uses CDCheck, unlike the CDReady and KSkillCDLogic checks used by the shoot actions.
            bool CDCheck = action.CDCheck();
            if (!CDCheck)
            {
                if (mHandlerFail != null)
                    mHandlerFail(action, cmd);
                return false;
            }

            if (mHandler != null)
                mHandler(action, cmd);
            return true;
        }

    }
}
