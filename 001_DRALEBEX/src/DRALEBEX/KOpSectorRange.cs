/*
 * Picks targets inside a circular sector and shows an optional effect over it. Start reads the
 * sector center, rotation and excluded entities from the parent action. Once DetectionDelay has
 * passed, or at once when it is zero or less, it runs a single physics query for a circle of
 * SectorRadius and keeps entities whose direction from the center lies within SectorAngleHalf of
 * the sector heading. Friendly and enemy hits raise events 1 and 2 per target, event 5 marks a run
 * with no enemy hit, and event 3 ends the scan. The action finishes once detection has run and the
 * effect's duration timer has fired, or right after detection when no effect is configured.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpSectorRange : KBaseAction
    {
        public SectorRangeActionInfo Model;

        /// <summary>
        /// Filled from the parent's parameters in InitParam by appending, and cleared in Reset so
        /// excluded entities do not pile up across runs.
        /// </summary>
        private List<KernalEntity> ExceptDescList = new List<KernalEntity>();

        //=============================

        Vec3 startPos;
        Rot sectorRot;
        /// <summary>
        /// Every target accepted by the one detection, friendly and enemy alike; exposed as
        /// parameter 3.
        /// </summary>
        List<KernalEntity> descInfoList;
        /// <summary>
        /// Holds the last target accepted in the scan, not the closest one.
        /// </summary>
        KernalEntity nearestDesc;
        /// <summary>
        /// Position of the last accepted target. It is read from the collision target's transform
        /// for friends and from the entity's transform for enemies.
        /// </summary>
        Vec3 checkTargetPos;
        /// <summary>
        /// Time accumulated since start, compared with DetectionDelay in UpdateSelf.
        /// </summary>
        LFixed sumTime;
        /// <summary>
        /// Guards StartDetection so the query runs only once per start.
        /// </summary>
        bool isDetection;

        // 动作状态
        KernalEntity mEffect;
        KernalEntity mFloodEffect;
        /// <summary>
        /// Becomes true when the effect timer fires, or at once when no effect name is configured;
        /// finishing needs both this and isDetection.
        /// </summary>
        bool isEffectOver;

        System.Action<ITimerContext> mEffectOver;
        //=============================

        public KOpSectorRange()
        {
            Model = new SectorRangeActionInfo();
            this.SetEditorInfo(Model);

            isEffectOver = false;

            descInfoList = new List<KernalEntity>();

            // Storing the method as a delegate lets every SetTimeout call reuse one instance
            // instead of converting the method group each time.
            mEffectOver = EffectOver;
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSectorRange>(E_KActionType.KOpSectorRange, "扇形范围选择目标"); }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SectorRangeActionInfo;
        }

        //--------------------                    

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);

            // When DetectionDelay is zero or less, InitParam has already created the effect, so
            // this check avoids creating a second one.
            if (this.mEffect == null)
            {
                StartEffect();
            }
        }

        private void InitParam(KBaseAction parent)
        {
            this.SetParamValue_Vec3(parent, Model.SectorCenter, out startPos);
            this.SetParamValue_Rot(parent, Model.SectorRot, out sectorRot);

            if (StringExt.Filled(Model.Except))
            {
                var exceptData = Model.ExceptList;
                for (int i = 0; i < exceptData.Length; i++)
                {
                    string id = exceptData[i];

                    KernalEntity data;
                    this.SetParamValue<KernalEntity>(parent, id, out data);
                    this.ExceptDescList.Add(data);
                }
            }

            sumTime = LFixed.zero;
            isDetection = false;
            // With no delay the effect is created first, so StartDetection can place its circle on
            // the effect's transform.
            if (Model.DetectionDelay <= LFixed.zero)
            {
                StartEffect();
                StartDetection();
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                // Parameters 2 and 4 change with each accepted target, so handlers of events 1 and
                // 2 see the target just accepted; parameter 3 grows during the scan.
                case 1:
                    ret = startPos;
                    break;
                case 2:
                    ret.O = nearestDesc;
                    break;
                case 3:
                    ret.O = descInfoList;
                    break;
                case 4:
                    ret = checkTargetPos;
                    break;
                default:
                    break;
            }

            return ret;
        }

        protected override void Reset()
        {
            base.Reset();
            // Both effect entities are released and the lists cleared, so a reused instance starts
            // without targets or exclusions from the previous run.
            ReleaseSkillEntity(ref mEffect, true);
            ReleaseSkillEntity(ref mFloodEffect, true);
            isEffectOver = false;
            startPos = Vec3.zero;
            checkTargetPos = Vec3.zero;
            descInfoList.Clear();
            ExceptDescList.Clear();
            nearestDesc = null;
        }

        protected override KActionResult UpdateSelf()
        {
            sumTime += GameConfig.FTime;
            // The delay must be strictly exceeded. With a delay of 0.1 and a step of 0.05, the
            // sums 0.05 and 0.1 still wait, and the third update, at 0.15, starts detection.
            if (!isDetection && sumTime > Model.DetectionDelay)
            {
                StartDetection();
            }

            if (isDetection && isEffectOver)
            { return KActionResult.FINISHED; }

            return KActionResult.CONTINUE;
        }

        void StartEffect()
        {
            if (StringExt.Filled(Model.Effect))
            {
                int teamLayer = SkillInfo.Entity.Model.TeamID;
                mEffect = KCache.Factory.CreateSkillEntity(Model.Effect, null
                    , SkillInfo.GetCasterSkinID, teamLayer, SkillInfo.Entity
                    , true, false, false, false, false);

                Vec3 v3 = startPos;
                // FLOOR replaces the height with the terrain height at the center. The configured
                // offset is then rotated by the sector rotation before being added.
                if (Model.EffectHightType == E_SectorRange_HightType.FLOOR)
                {
                    v3.y = KCache.Scene.mMapHypsogramInfo.GetHeight(v3.x, v3.z);
                }
                v3 += sectorRot * Model.EffectOffset_V3;

                mEffect.Transform.position = v3;
                mEffect.Transform.rotation = sectorRot;

                // The effect's configured duration drives the timer that sets isEffectOver; while
                // an effect exists, this is the only path to finishing.
                LFixed dura = Model.SkillEffectConfigDic[Model.Effect].Duration;
                this.SetTimeout(mEffectOver, dura);
            }
            else
            {
                isEffectOver = true;
            }
        }

        void EffectOver(ITimerContext ti)
        {
            isEffectOver = true;
        }

        void StartDetection()
        {
            isDetection = true;
            KCircleInfo circle = KCircleInfo.Get();
            // Using the effect's transform places the query at the offset effect position, while
            // the angle test below still measures from startPos.
            if (mEffect != null)
            {
                circle.mLogicTransform.CopyFrom(mEffect.Transform);
            }
            else
            {
                circle.mLogicTransform.position = startPos;
                circle.mLogicTransform.rotation = Rot.identity;
                circle.mLogicTransform.localScale = Vec3.one;
            }

            circle.radius = Model.SectorRadius;
            circle.CalculatePoints();
            var enter = KCache.Phys.Check(circle, null, false);
            circle.Release();

            // Without PierceSheld, targets blocked by shields are dropped using the shield check
            // mode and the caster's team; otherwise the list is cloned. Either way, the resulting
            // list is released at the end.
            if (!Model.PierceSheld)
            {
                // 根据护盾的阻挡类型，找出未被阻挡的英雄.
                enter = enter.FindNotShieldTargets(ref startPos, Model.CheckSheld, SkillInfo.Parent.TeamID);
            }
            else
            {
                enter = enter.Clone();
            }

            bool hitBastion = false;
            for (int i = 0, imax = enter.Count; i < imax; i++)
            {
                var t = enter[i];
                var tag = t.Target;
                if (null != tag)
                {
                    var tagI = tag.Tag;
                    if (E_TagI.ENTITY != tagI)
                        continue;

                    var p = tag.Entity;
                    if (null == p)
                        continue;

                    if (null == p.Model)
                        continue;

                    if (ExceptDescList.Contains(p))
                        continue;

                    // Angle between the sector direction and the direction to the target.
                    Vec3 v = p.Transform.position;
                    // Example: a heading of 90 and a target at 120 give a gap of 30, which is kept
                    // when SectorAngleHalf is 45. The sign of DeltaAngle is removed so both sides
                    // of the heading count.
                    int delAngle = Tr.Angle(v.x - startPos.x, v.z - startPos.z);
                    int gapAngle = Tr.DeltaAngle((int)sectorRot.Angle, delAngle);

                    gapAngle = gapAngle > 0 ? gapAngle : -gapAngle;
                    if (gapAngle > Model.SectorAngleHalf)
                        continue;

                    if (p != null && p.CanBeAttacked)
                    {
                        var sameTeam = p.Model.TeamID == SkillInfo.Parent.TeamID;
                        // Friendly branch: event 1 fires for each target, and event 4 fires as
                        // well when the target is the caster itself.
                        if (Model.HitFriendHero && sameTeam)
                        {
                            nearestDesc = p;
                            descInfoList.Add(p);

                            checkTargetPos = tag.mLogicTransform.position;

                            EventTiming(1, null);

                            if (p == SkillInfo.Entity)
                            {
                                // 把自己给传到另一边的信息
                                EventTiming(4, null);
                            }
                        }

                        if (Model.HitEnemyHero && !sameTeam)
                        {
                            // OnlyHitBastion limits enemy hits to bastions; skipped enemies are
                            // neither added nor counted.
                            if (Model.OnlyHitBastion && p.EntityType != E_KernalEntityType.BASTION)
                            {
                                continue;
                            }

                            nearestDesc = p;

                            checkTargetPos = p.Transform.position;

                            descInfoList.Add(p);

                            // Set for any accepted enemy, not only bastions; if it stays false
                            // after the loop, event 5 is raised.
                            hitBastion = true;

                            EventTiming(2, null);
                        }
                    }
                }
            }

            // Event 5 fires before the closing event 3, so handlers learn of a run with no enemy
            // hit before the final notification.
            if (!hitBastion) EventTiming(5, null);

            // final
            EventTiming(3, null);
            enter.Release(false);
        }

    }
}
