/*
 * Revives an entity: it places the entity at its resurgence point on the ground and restores its
 * collision circle, health, life bar, buffs and ultimate power. It then clears the dead flag,
 * dispatches HERO_REBORN and optionally waits for a revive effect to end. ExecuteRelive is the
 * entry point: it takes the instance for type 19 from the action reflector, sets Defender, adds it
 * to the action root and starts it. Start performs the revival at once. UpdateSelf reports
 * FINISHED only after mFinished is set by a missing Defender, by NeedEffect being false or by the
 * effect timeout.
 */
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class KOpResurgence : KBaseAction
    {
        //主体
        public KernalEntity Defender;
        //重生点信息
        public BornPosInfo.TransformData BornTrans;

        //表现实体
        KernalEntity mEffect;
        //结束
        bool mFinished;
        //复活特效结束回调
        Action<ITimerContext> mEffectEnd;

        /// <summary>
        /// 是否需要重置碰撞信息
        /// </summary>
        public bool NeedResetHitCircle = true;

        /// <summary>
        /// 是否需要显示血条
        /// </summary>
        public bool NeedShowLifeBar = true;

        /// <summary>
        /// 是否需要特效
        /// </summary>
        public bool NeedEffect = true;

        public KOpResurgence()
        {
            // Callback created once, so the effect timeout reuses one delegate per instance.
            mEffectEnd = new Action<ITimerContext>(EffectEnd);
        }

        public static void SetUp(KActionReflector Reflector)
        {
            // Registered under the raw id 19, which ExecuteRelive uses to fetch an instance.
            Reflector.Regist<KOpResurgence>(19, "亡者复活阶段");
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (Defender != null)
            {
                // Flying state is cleared first; speed data may be absent, in which case this step
                // is skipped.
                if (Defender.Model.SpeedData != null)
                {
                    Defender.Model.SpeedData.SetFlyStatus(FlyStatus.None);
                }

                if (Defender.KAnim != null)
                {
                    var anim = Defender.KAnim;

                    // Animation goes back to its default acts and decision, and any ongoing firing
                    // is force-stopped.
                    anim.ResetDefualtAct();
                    anim.Decision.PlayDefault();
                    anim.AngleInfo.mStatus.ForeceStopFiring();
                }

                // The timer-shaped handler is called directly with a null context, so the revival
                // happens synchronously inside Start, before the effect starts.
                OnResurgenceActionEnd(null);

                if (NeedEffect)
                {
                    //播放复活的特效
                    PlayResurgenceEffect();
                }
                else
                {
                    // Without an effect the action ends on its next update.
                    mFinished = true;
                }
            }
            else
            {
                mFinished = true;
            }
        }

        private void OnResurgenceActionEnd(ITimerContext ti)
        {
            // A caller-supplied BornTrans wins; otherwise the point comes from the current born
            // info by the defender's id. With no point at all the method returns before health,
            // buffs or flags are touched, so Deading is not cleared and HERO_REBORN is not
            // dispatched.
            if (BornTrans == null)
            {
                BornTrans = BornPosInfo.Current.GetResurgencePoint(Defender.Model.ID);
            }

            if (BornTrans == null)
            {
                return;
            }

            Vec3 bornPos = BornTrans.Pos;
            //检查是否在地面
            bornPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(bornPos.x, bornPos.z);
            // Position is set on the logic transform and then pushed to the display in one step.
            Defender.Transform.position = bornPos;
            Defender.KDisplay.SyncPosAndRot();
            if (Defender.KMove != null)
            {
                // The hit circle takes the born angle and is queued into the dynamic circle list
                // through AddDelay. An untagged circle is tagged ENTITY first, which is the tag
                // that target checks such as KOpRectangleRange's filter on.
                if (NeedResetHitCircle)
                {
                    Defender.KMove.NeedSetY = true;
                    KCircleInfo hitCircle = Defender.Model.TriggerInfo.mHitCircleInfo;
                    hitCircle.mLogicTransform.Angle = (BornTrans.Angle);
                    Defender.KMove.AngleInfo.SetMoveAngle(BornTrans.Angle);
                    Defender.KMove.AngleInfo.SetMoving(false);
                    if (hitCircle.Tag == E_TagI.UNTAGGED)
                    {
                        hitCircle.SetTag(E_TagI.ENTITY);
                    }

                    KCache.Phys.mDynamicCircleItems.AddDelay(hitCircle);
                }
            }

            //需要重置所有的血量
            if (Defender.EntityType != E_KernalEntityType.BOSS)
            {
                // Bosses keep their current health; every other type is refilled.
                Defender.Model.HP.ResetValue();
            }
            if (NeedShowLifeBar)
            {
                Defender.KDisplay.SetLifeBarActive(true);
            }
            int skinID = Defender.Model.SkinID;
            TBL.X_Skin.Data.Values skinData;
            // The revive sound comes from the skin table; a skin missing from the table plays
            // nothing.
            if (TBL.X_Skin.Data.map.TryGetValue(skinID, out skinData))
            {
                Defender.KDisplay.PlayAudio(skinData.relive_audio, 8);
            }

            // Death buffs are removed before the mode's revival buffs are added, so an id present
            // in both lists ends up applied.
            RemoveBuffs(Defender, GameConfig.DEAD_ADD_BUFF, false);
            CreateBuffList();
            KSkillStatusInfo skillStatus = Defender.Model.SkillStatusInfo;
            if (skillStatus != null)
            {
                // Only the ultimate's power is reset; other skill states are untouched here.
                KSkillPowerInfo ki = skillStatus.GetPowerInfo(E_SkillType.E_SKILL_ULTIMATE);
                if (ki != null)
                {
                    ki.ResetPower(); // 重置技能状态
                }
            }
            Defender.Model.ResurgenceInfo.Deading = false;//设置复活状态
            // Dispatched last, after position, health and buffs have been restored.
            Defender.KNotifier.DispatchCmd("HERO_REBORN");
        }

        private bool CheckNewResurgencePos(KCircleInfo circleInfo, LFixed R)
        {
            KCircleInfo hitCircle = circleInfo;
            KPhys kPhys = KCache.Phys;

            Vec3 entityPos = circleInfo.mLogicTransform.position;
            //东
            Vec3 east = Vec3.left;
            east.y = 0;
            east.Normalize();
            east = east * R;
            KPhys.ContentList contentList = kPhys.Check(hitCircle);
            if (contentList.BarrierCount() > 0)
            {
                int angle = Tr.Angle(east.x, east.z);
                for (var angleOffset = 1; angleOffset < 6; angleOffset++)
                {
                    var leftAngle = angle - 30 * angleOffset;
                    var rightAngle = angle + 30 * angleOffset;

                    Rot leftRot = Rot.identity;
                    int leftAngleInt = leftAngle;
                    if (leftAngleInt != 0)
                    {
                        leftRot = new Rot(leftAngleInt);
                    }
                    Vec3 leftPos = leftRot * Vec3.forward;
                    Vec3 moveVelLeft = MyPhys.CalMoveVel(east, leftPos);
                    hitCircle.mLogicTransform.position = entityPos + moveVelLeft;
                    hitCircle.CalculatePoints();
                    contentList = kPhys.Check(hitCircle);
                    if (contentList.BarrierCount() == 0)
                    {
                        hitCircle.mLogicTransform.position = entityPos + moveVelLeft;
                        return true;
                    }

                    Rot rightRot = Rot.identity;
                    int rightAngleInt = rightAngle;
                    if (rightAngleInt != 0)
                    {
                        rightRot = new Rot(rightAngleInt);
                    }
                    Vec3 rightPos = rightRot * Vec3.forward;
                    Vec3 moveVelRight = MyPhys.CalMoveVel(east, rightPos);
                    hitCircle.mLogicTransform.position = entityPos + moveVelRight;
                    hitCircle.CalculatePoints();
                    contentList = kPhys.Check(hitCircle);
                    if (contentList.BarrierCount() == 0)
                    {
                        hitCircle.mLogicTransform.position = entityPos + moveVelRight;
                        return true;
                    }
                }
                hitCircle.mLogicTransform.position = entityPos;
                return false;
            }
            else
            {
                hitCircle.mLogicTransform.position = entityPos + east;
                return true;
            }
        }

        /// <summary>
        /// Reads the comma-separated resurgence_add_buffs of the current mode record; a missing
        /// scene, a missing record or an unfilled field adds nothing.
        /// </summary>
        private void CreateBuffList()
        {
            if (KCache.Scene != null)
            {
                if (KCache.Scene.PVPRecord != null)
                {
                    TBL.X_Mode.Data.Values vocPVPRecord = KCache.Scene.PVPRecord;
                    if (vocPVPRecord.resurgence_add_buffs.Filled2())
                    {
                        List<int> intList = KernalCache.Instance.SplitManager.GetListInt(vocPVPRecord.resurgence_add_buffs, ',');
                        AddBuffs(Defender, intList);
                    }
                }
            }
        }

        private void PlayResurgenceEffect()
        {
            // Created once per run; Reset releases it, so a reused instance creates a fresh
            // effect.
            if (mEffect == null)
            {
                //创建一个变型的特效
                mEffect = KCache.Factory.CreateSkillEntity("Scene/Effects/Prefab/fuhuo_buf", 1, 0, null);
                mEffect.Transform.position = Defender.Transform.position;

                // The duration is looked up in X_SkillResConfig by the short name derived from the
                // prefab path. When no row exists, the end callback runs at once, so the action
                // finishes on its next update.
                string effectName = KCache.PathSubStrManager.GetSubName("Scene/Effects/Prefab/fuhuo_buf");
                //查表得到持续时间，设置完成的回调
                TBL.X_SkillResConfig.Data.Values skillEffect;
                if (TBL.X_SkillResConfig.Data.map.TryGetValue(effectName, out skillEffect))
                {
                    SetTimeout(mEffectEnd, Fix.ToFix(skillEffect.during));
                }
                else
                {
                    mEffectEnd(null);
                }
            }
        }

        private void EffectEnd(ITimerContext ti)
        {
            mFinished = true;
        }

        /// <summary>
        /// Restores the Need flags to true and clears BornTrans, so a caller that wants a custom
        /// point or a disabled effect must set them again after each reset.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            ReleaseSkillEntity(ref mEffect, true);
            mFinished = false;
            NeedResetHitCircle = true;
            BornTrans = null;
            NeedShowLifeBar = true;
            NeedEffect = true;
        }

        protected override KActionResult UpdateSelf()
        {
            if (mFinished)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        public static void ExecuteRelive(KernalEntity entity)
        {
            // The reflector's instance is used as it comes: Defender is set, the action joins the
            // root list and InvokeStart runs with no parent, so the revival itself happens during
            // this call.
            var kResurgence = KCache.ActionReflector.Get(19) as KOpResurgence;
            kResurgence.Defender = entity;
            KCache.ActionRoot.AddToList(kResurgence);
            kResurgence.InvokeStart(null);
        }
    }
}
