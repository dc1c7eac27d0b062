/*
 * Selects targets instantly in a circle. Start reads the center and an optional integer from the
 * parent, queries physics with a circle of Model.CircleRadius, and can drop targets behind
 * shields. It filters the hit entities by type and visibility and fires hit events per entity. A
 * second pass fires Hit_Team or Hit_Enemy for every collected entity and keeps the last one for
 * ReturnNearest. The pooled lists are borrowed and returned within Start.
 */
using System;
using System.Linq;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpInstantCircleRange : KInstantAction
    {
        public InstantCircleRangeInfo Model;
        /// <summary>
        /// Read only when Model.TargetValue is filled, and returned unchanged under ReturnValue.
        /// </summary>
        int mTargetValue;

        /// <summary>
        /// Ends up as the last entity of the collected list; no distance comparison is made.
        /// </summary>
        KernalEntity nearestEntity;

        public KOpInstantCircleRange() : base()
        {
            Model = new InstantCircleRangeInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpInstantCircleRange>(E_KActionType.KOpInstantCircleRange, "即时圆形范围选择目标");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as InstantCircleRangeInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //初始化目标列表
            Vec3 v;
            SetParamValue_Vec3(parent, Model.CircleCenter, out v);
            if (Model.TargetValue.Filled())
            {
                SetParamValue_Int(parent, Model.TargetValue, out mTargetValue);
            }

            // The circle sits at the center with identity rotation and unit scale, so the radius
            // applies as configured; it is released right after the physics check.
            KCircleInfo circle = KCircleInfo.Get();
            circle.mLogicTransform.position = v;
            circle.mLogicTransform.rotation = Rot.identity;
            circle.mLogicTransform.localScale = Vec3.one;
            circle.radius = Model.CircleRadius;
            circle.CalculatePoints();

            var list = KCache.Phys.Check(circle, null, false);
            circle.Release();
            // Without PierceSheld, the list is replaced by a filtered one built from the center,
            // CheckSheld and the skill owner's team; only that replaced list is released after the
            // loop.
            if (!Model.PierceSheld)
            {
                list = list.FindTargetsExceptShield(ref v, Model.CheckSheld, SkillInfo.Parent.TeamID);//不穿透盾
            }

            var tempPool = KernalCache.Instance.PoolManager.KernalEntityList_Pool;
            var temps = tempPool.Get();
            temps.Clear();
            var temps2 = tempPool.Get();
            temps2.Clear();

            var list1 = list;
            for (int i = 0, imax = list1.Count; i < imax; ++i)
            {
                KPhys.Content tempV2 = null;
                tempV2 = list1[i];
                KTrigger belongto = tempV2.Target;
                if (belongto != null)
                {
                    var tag = belongto.Tag;
                    // Only triggers tagged ENTITY count as targets.
                    if (tag != E_TagI.ENTITY)
                        continue;

                    var entity = belongto.Entity;
                    if (temps2.Contains(entity))
                        continue;
                    if (entity.EntityType == (int)E_KernalEntityType.SHIELD && Model.ShieldAsTarget)
                    {
                        var tempPE = entity.ParentEntity.Lock(); //避免缓存指针
                        if (tempPE != null)
                        {
                            if (temps2.Contains(tempPE))
                                continue;
                        }
                    }

                    // Non-attackable entities are skipped. The type filters below run in order,
                    // and the first one that matches drops the entity.
                    if (entity != null && entity.CanBeAttacked)
                    {
                        //检测单位类型
                        if (entity.EntityType == (int)E_KernalEntityType.BOSS && Model.IgnoreBoss)
                            continue;
                        if (entity.EntityType == (int)E_KernalEntityType.BASTION && Model.IgnoreBastion)
                            continue;
                        if (entity.EntityType != (int)E_KernalEntityType.HERO && Model.OnlyHero)
                            continue;
                        if (!entity.IsActiveEntity && Model.OnlyActive)
                            continue;
                        if (Model.DetectionCanSee && !SkillInfo.Entity.Model.HideInfo.CanSee(entity))
                            continue;


                        // The entity is collected before the team checks, so friends skipped below
                        // as summons or as dead still receive Hit_Team in the second pass.
                        temps.Add(entity);
                        // Friend branch needs HitFriendHero, and summons also need
                        // HitFriendSummon. The caster itself gets Hit_Self first, then Hit_Shield
                        // or Hit_Hero.
                        if (Model.HitFriendHero && entity.Model.TeamID == SkillInfo.Parent.TeamID)
                        {
                            if (!Model.HitFriendSummon && entity.EntityType == (int)E_KernalEntityType.SUMMON)
                            {
                                continue;
                            }
                            if (entity.Model.HP.IsDead)
                            {
                                continue;
                            }

                            if (entity == SkillInfo.Entity)
                            {
                                EventTiming((int)E_Execute.Hit_Self);
                            }

                            if (entity.EntityType == (int)E_KernalEntityType.SHIELD)
                            {
                                EventTiming((int)E_Execute.Hit_Shield);
                            }
                            else
                            {
                                EventTiming((int)E_Execute.Hit_Hero);
                            }
                        }


                        // Enemy branch always fires Hit_Shield or Hit_Hero. It then fires
                        // Hit_Summon for summons, or Hit_Monster for anything that is neither hero
                        // nor shield. Example: an enemy summon fires Hit_Hero and then Hit_Summon.
                        if (Model.HitEnemyHero && entity.Model.TeamID != SkillInfo.Parent.TeamID)
                        {
                            if (entity.EntityType == (int)E_KernalEntityType.SHIELD)
                            {
                                EventTiming((int)E_Execute.Hit_Shield);
                            }
                            else
                            {
                                EventTiming((int)E_Execute.Hit_Hero);
                            }
                            if (entity.EntityType == (int)E_KernalEntityType.SUMMON)
                            {
                                EventTiming((int)E_Execute.Hit_Summon);
                            }
                            else if (entity.EntityType != (int)E_KernalEntityType.HERO && entity.EntityType != (int)E_KernalEntityType.SHIELD)
                            {
                                EventTiming((int)E_Execute.Hit_Monster);
                            }
                        }
                    }
                }
            }
            if (!Model.PierceSheld)
            {
                list.Release(false);
            }

            // Second pass: each collected entity fires Hit_Team or Hit_Enemy, and nearestEntity is
            // overwritten on each step.
            for (int i = 0, imax = temps.Count; i < imax; ++i)
            {
                KernalEntity hit = temps[i];
                nearestEntity = hit;
                if (hit.Model.TeamID == SkillInfo.Parent.TeamID)
                {
                    EventTiming((int)E_Execute.Hit_Team);
                }
                else
                {
                    EventTiming((int)E_Execute.Hit_Enemy);
                }
            }

            // Both borrowed lists are cleared before going back to the pool.
            temps2.Clear();
            tempPool.Put(temps2);
            temps.Clear();
            tempPool.Put(temps);

        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();
            switch ((E_Execute)id)
            {
                case E_Execute.ReturnNearest:
                    rParam.O = nearestEntity;
                    break;
                case E_Execute.ReturnValue:
                    rParam = mTargetValue;
                    break;
            }
            return rParam;
        }



    }
}
