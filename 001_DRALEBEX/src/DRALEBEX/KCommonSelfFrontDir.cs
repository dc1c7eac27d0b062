/*
 * Fires a skill straight along the caster's current move direction, with optional power and
 * cooldown checks that call mFailHandler and return false when they fail. On success it stamps the
 * press frame, writes the direction fields with no target, runs mHandler and, when ActionID is
 * set, marks the skill as firing and creates that action on the skill entry.
 * KCommonSelfFrontDirNew differs only in the creation call it uses.
 */
using System;

namespace DRALEBEX
{
    public class KCommonSelfFrontDir : IKCommonAction
    {
        protected bool mCheckPower;
        protected bool mCheckCD;

        /// <summary>
        /// -1 means Execute only sets the direction and creates nothing.
        /// </summary>
        public int ActionID = -1;

        /// <summary>
        /// When false the action is still created, but mFiring is left as it was.
        /// </summary>
        public bool SetFiring = true;

        public KCommonSelfFrontDir()
        {

        }

        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }

        public Action<KBaseSkillAction, CmdSkillCtrl> mFailHandler { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd)
        {
            bool needExcute = true;
            ///能量是否足够
            if (mCheckPower)
            {
                needExcute = action.PowerReady();
            }

            if (!needExcute)
            {
                if(mFailHandler != null)
                    mFailHandler(action, cmd);
                return false;
            }

            bool cdReady = true;
            if(mCheckCD)
            {
                // Uses CDCheck, which calls Check rather than the CheckAndReset that CDReady
                // calls.
                cdReady = action.CDCheck();
            }

            if (!cdReady)
            {
                if (mFailHandler != null)
                    mFailHandler(action, cmd);
                return false;
            }


            KSkillInfo info = action.mSkillInfo;
            // Stamped only after both checks pass; KWritePointDownFrame writes the same field.
            info.PointDownFrame = FrameInfo.CurFrame;

            KSkillInfo findInfo = action.mSkillInfo;
            LFixed range = info.MaxAttackRange;
            KernalEntity curEntity = info.CasterEntity;
            KMoveComponent m = curEntity.KMove;
            Rot rot = new Rot(m.AngleInfo.MoveAngle);
            Vec3 forward = rot * Vec3.forward;
		    
            findInfo.TargetX = forward.x;
            findInfo.TargetZ = forward.z;
            findInfo.CircleRatio = cmd.RatioF;
            findInfo.SkillRot = rot;
            info.SetFireDir((short)m.AngleInfo.MoveAngle);
            info.CurrentTargetID = -1;

            if (mHandler != null)
                mHandler(action, cmd);
            if (ActionID != -1)
            {
                if(SetFiring)
                    findInfo.mFiring = true;
                CreateAction(action);
            }
            return true;
        }

        /// <summary>
        /// Virtual so subclasses can swap the creation call while Execute keeps the same checks and
        /// aiming.
        /// </summary>
        public virtual void CreateAction(KBaseSkillAction action) {
            action.mSkillInfo.CreateToEntry(ActionID);
        }

        public static KCommonSelfFrontDir Make()
        {
            return new KCommonSelfFrontDir();
        }

        /// <summary>
        /// Power and cooldown checks are off unless requested.
        /// </summary>
        public static KCommonSelfFrontDir Make (int actId, bool stopThis = true, bool stopOthers = true, bool checkPower = false, bool checkCD = false) 
        {
            return new KCommonSelfFrontDir() { ActionID = actId, mCheckCD = checkCD, mCheckPower = checkPower};
        }
    }

    public class KCommonSelfFrontDirNew : KCommonSelfFrontDir
    {
        public KCommonSelfFrontDirNew() {

        }

        public override void CreateAction(KBaseSkillAction action) {
            action.mSkillInfo.CreateToEntry_New(ActionID);
        }

        /// <summary>
        /// Hides the base Make so this factory builds the subclass with the same settings.
        /// </summary>
        public static new KCommonSelfFrontDirNew Make(int actId, bool stopThis = true, bool stopOthers = true, bool checkPower = false, bool checkCD = false) {
            return new KCommonSelfFrontDirNew() { ActionID = actId, mCheckCD = checkCD, mCheckPower = checkPower };
        }
    }
}
