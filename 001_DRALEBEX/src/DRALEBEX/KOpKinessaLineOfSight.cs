/*
 * Draws an aiming line from the caster's feet along the skill's target direction and stretches it
 * to the first wall, sunken area or edge found by a swept circle scan, or to the full fire radius
 * when nothing blocks. Start creates and attaches the line effect, prepares a small circle checker
 * and sizes the line once. UpdateSelf repeats the scan and resize on every tick and never finishes
 * by itself. OnScane writes isHit and hitPoint, which UpdateEffect reads right after the scan
 * returns. Reset returns the checker to its pool and releases the effect.
 */
using System;
using DRALEBEX;
using static TBL.X_Skill.Data;

namespace DRALEBEX
{
    public class KOpKinessaLineOfSight : KBaseAction
    {
        public KinessaLineOfSightActionInfo Model;
        private KernalEntity mEffect;
        private KLogicTransform mCasterLTF;
        public KCircleInfo mChecker;
        public bool isHit;
        public Vec3 hitPoint;
        Func<KPhys.ContentList, Vec3, bool> mOnScane;

        public KOpKinessaLineOfSight()
            : base()
        {
            Model = new KinessaLineOfSightActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpKinessaLineOfSight>(E_KActionType.KOpKinessaLineOfSight, "凯妮莎瞄准线");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as KinessaLineOfSightActionInfo;
            // The scan callback is bound here, so UpdateEffect depends on editor info having been
            // applied before Start runs.
            mOnScane = OnScane;    
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //直线特效
            mEffect = KCache.Factory.CreateSkillEntity(Model.Effect, null, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID,SkillInfo.Entity, true);
            mEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, AttachPointConvertor.ToInt(E_AttachPoint.NULL),1, true);

            // A checker still held from an earlier run is reused; Reset releases it and sets the
            // field to null, so a fresh one comes from the pool on the next run.
            if (mChecker == null)
            {
                mChecker = KCircleInfo.Get();
            }

            KLogicTransform Ltf = mChecker.mLogicTransform;
            Ltf.localScale = Vec3.one;
            mChecker.radius = LFixed._02;
            mChecker.CalculatePoints();

            UpdateEffect();
        }

        private void UpdateEffect()
        {
            //强制绑定怪物脚底位置
            mEffect.Transform.position = SkillInfo.Entity.Transform.position;
            //更新朝向YX
            mEffect.Transform.rotation = new Rot(SkillInfo.TargetX,SkillInfo.TargetZ);

            LFixed length = SkillInfo.GetFireRadius();
            // Cleared before every scan so a hit from the previous tick cannot keep the line short
            // once the path is clear.
            isHit = false;
            Vec3 origin = mEffect.Transform.position;
            Vec3 end = origin + (mEffect.Transform.rotation * Vec3.forward * length);
            KernalCache.Instance.Phys.Scane(mChecker, origin, end, mOnScane,LFixed._02);

            LFixed distance = LFixed.one;
            // On a hit, the line reaches from the caster to the recorded hit point; otherwise it
            // spans the whole fire radius.
            if (isHit)
            {
                distance = (hitPoint - origin).fastMagnitude;
            }
            else
            {
                distance = length;
            }
            // LineScale converts world distance into effect scale, and values at or below epsilon
            // leave the distance unscaled so there is no division by zero; for example, a distance
            // of 6 with LineScale 2 gives a Z scale of 3.
            if (Model.LineScale > LFixed.kEpsilon)
            {
                distance /= Model.LineScale;
            }
            //更新射线特效的长度，其实特效不该有太复杂的Z轴变化
            mEffect.Transform.localScale = new Vec3(1,1,0) + Vec3.forward * distance;
        }

        /// <summary>
        /// Exposes nothing: every id gets an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            if (mChecker != null)
            {
                mChecker.Release();
            }
            mChecker = null;
            this.ReleaseSkillEntity(ref mEffect, true);
        }

        protected override KActionResult UpdateSelf()
        {
            // Re-aims and re-measures on each tick, so the line follows the caster's position and
            // target direction.
            UpdateEffect();

            // Never reports FINISHED; the line lasts until the owning action resets it.
            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Records the hit position and returns true at the first wall, sunken or edge content in
        /// the list; entities and other tags never block the line.
        /// </summary>
        private bool OnScane(KPhys.ContentList L,Vec3 hitPos)
        {
            for (int i = 0,imax = L.Count;i < imax; i++)
            {
                KPhys.Content content = L[i];
                KTrigger target = content.Target;
                if (target != null)
                {
                    switch (target.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.SUNKEN:
                        case E_TagI.EDGE:
                            {
                                isHit = true;
                                hitPoint = hitPos;
                                return true;
                            }
                    }
                }
            }
            return false;
        }
    }
}
