/*
 * Handles an entity's death. StartDead ignores an entity already marked as dying. For a non-zero
 * entity type it resets advanced AI, updates kill statistics, builds and dispatches the death
 * record, reports to the battle report and puts the entity into dead status through
 * NormalDeadHandle. PlayDeadAction plays the "Death" animation through the KAnimComponent cached
 * by Init and schedules OnDeadActionFinished after its length. Subclasses override StartDead,
 * SendDeadData and OnDeadActionFinished.
 */
namespace DRALEBEX
{
    /*
     *	目标死亡组件
     */
    using System.Collections.Generic;

    public class KBaseDeadComponent : KernalComponent
    {
        //动作
        public const string DEAD_ACTION = "Death";

        public KBaseDeadComponent()
        {
            // Created once so every PlayDeadAction hands the timer the same delegate instead of
            // converting the method group again.
            mOnDeadActionFinished = OnDeadActionFinished;
        }

        KAnimComponent mCtrl;
        System.Action<ITimerContext> mOnDeadActionFinished;

        protected override void OnDispose()
        {
            mCtrl = null;
            mOnDeadActionFinished = null;
        }

        /// <summary>
        /// Has to run before PlayDeadAction and SendDeadData, which read mCtrl.
        /// </summary>
        public void Init()
        {
            mCtrl = Entity.KAnim;
        }
        public virtual bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            // SetToDeadStatus sets Deading at the end of a successful call, so a repeated
            // StartDead for the same death returns false here.
            if (defender.Model.ResurgenceInfo.Deading)
            {
                return false;
            }
            if (defender.EntityType != 0)
            {
                if (Entity.KAI != null)
                {
                    KAdvancedAIComponent ai = Entity.KAI as KAdvancedAIComponent;
                    if (ai != null)
                    {
                        ai.Reset();
                    }
                }

                // ExecuteDeadRecord must come before SendDeadData, because it refills the
                // defender's mMultiKillList, which SendDeadData copies into the dead record.
                UpdateKillInfo(defender);
                ExecuteDeadRecord(defender, skillInfo);
                SendDeadData(defender, skillInfo);

                KGameScene currentScene = KGameScene.Current;
                // KillHeroNoBooth fires when the skill's Parent has 200 HP or less at the kill.
                // Any missing scene, report, skill, parent or HP skips it.
                if (currentScene != null && currentScene.mBattleReport != null && skillInfo != null && skillInfo.Parent != null && skillInfo.Parent.HP != null)
                {
                    LFixed curHp = skillInfo.Parent.HP.Current;
                    if (curHp <= Fix.ToFix(200))
                    {
                        currentScene.mBattleReport.KillHeroNoBooth(skillInfo.Parent);
                    }
                }

                KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity>("1", defender);
                defender.KNotifier.DispatchCmd<KernalEntity>("1", defender);
                NormalDeadHandle(defender);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only for entity type 20. Each record left in the defender's offensive set after Flush
        /// adds one entry to mMultiKillList. The entry is that entity's MultiplyKillCount, or 0
        /// when the entity or its model can't be found, so the list stays index-aligned with the
        /// records.
        /// </summary>
        void ExecuteDeadRecord(KernalEntity defender, KSkillInfo skillInfo)
        {
            if (defender.EntityType == 20)
            {
                int killerid = defender.Model.OffensiveData.LastAttacker;
                if (defender.Model != null)
                {
                    defender.Model.KillInfo.AddDeadCount();
                    defender.Model.KillInfo.AddTotalDeadCount();

                    KGameScene currentScene = KGameScene.Current;
                    if (currentScene != null && currentScene.mBattleReport != null)
                    {
                        currentScene.mBattleReport.HeroKillInfo(defender.Model.ID, defender.Model.KillInfo);
                    }

                    KOffensiveInfo offInfo = defender.Model.OffensiveData;
                    XArray<KOffensiveInfo.OrderedSet.Record> list = offInfo.mItems.mList;
                    list.Flush();
                    List<int> multiKillCounts = offInfo.mMultiKillList;
                    multiKillCounts.Clear();
                    KEntityManager em = KernalCache.Instance.EntitiesManager;
                    for (int i = 0, imax = list.Count; i < imax; ++i)
                    {
                        KOffensiveInfo.OrderedSet.Record r = list[i];
                        KernalEntity ns = em.FindEntityByID(r.mEntityId);
                        if (ns != null && ns.Model != null)
                        {
                            ns.KNotifier.DispatchCmd<KernalEntity>("JOIN_KILL", defender);
                            ns.KNotifier.DispatchCmd<KernalEntity>("19", defender);
                            KKillInfo killInfo = ns.Model.KillInfo;
                            killInfo.AddTotalKilledCount();
                            killInfo.ResetDeadCount();
                            // With no skill, every participant gets a last-kill count. With a
                            // skill, only the entity whose model ID matches the skill owner's
                            // does.
                            if (skillInfo != null)
                            {
                                if (ns.Model.ID == skillInfo.Entity.Model.ID)
                                {
                                    killInfo.AddLastKilledCount();
                                }
                            }
                            else
                            {
                                killInfo.AddLastKilledCount();
                            }
                            multiKillCounts.Add(killInfo.MultiplyKillCount);//MultiKillList
                            if (currentScene != null && currentScene.mBattleReport != null)
                            {
                                currentScene.mBattleReport.HeroKillInfo(ns.Model.ID, killInfo);
                            }
                        }
                        else
                        {
                            multiKillCounts.Add(0);//MultiKillList
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the defender's kill-hero count is reset; a missing model or kill info is skipped.
        /// </summary>
        void UpdateKillInfo(KernalEntity defender)
        {
            if (defender.Model != null)
            {
                KKillInfo killInfo = defender.Model.KillInfo;
                if (killInfo != null)
                {
                    killInfo.ResetKillHeroCount();
                }
            }
        }

        /// <summary>
        /// The life bar turned off belongs to this component's own entity. The remaining steps
        /// reset the defender's dead status, hit circle, skills and combat time.
        /// </summary>
        public void NormalDeadHandle(KernalEntity defender)
        {
            SetLifeBarEnabled(false);
            ResetModelState(defender);
            RemoveHitCircle(defender);
            ResetAllSkillState(defender);
            if (defender != null && defender.Model != null && defender.Model.FightStatus != null)
            {
                defender.Model.FightStatus.SetCombatTimeToZero();
            }
        }

        /// <summary>
        /// Skills listed in VMConfig.DeadRestFilterSkill keep their state through death. Every
        /// other non-null skill is force-stopped and reset, including its phase info when present.
        /// </summary>
        public void ResetAllSkillState(KernalEntity defender)
        {
            KSkillInfo[] skillinfos = defender.Model.SkillStatusInfo.mSkillInfos;
            for (int i = 0, imax = skillinfos.Length; i < imax; ++i)
            {
                KSkillInfo skill = skillinfos[i];
                if (skill == null)
                {
                    continue;
                }
                if (VMConfig.DeadRestFilterSkill.Contains(skill.SkillID))
                {
                    continue;
                }
                skill.ForceStopSkill(true);
                skill.ResetSkillState();
                skill.ResetWhenDead();
                if (skill.PhaseInfo != null)
                {
                    skill.PhaseInfo.Reset();
                }
            }
        }

        public void SetLifeBarEnabled(bool value)
        {
            var display = Entity.KDisplay;
            display.SetLifeBarActive(value);
        }

        protected void ResetModelState(KernalEntity defender)
        {
            SetToDeadStatus(defender.Model);
        }

        /// <summary>
        /// Along with clearing bleeding and all buffs, this sets Deading, which StartDead checks to
        /// ignore repeated deaths.
        /// </summary>
        protected void SetToDeadStatus(KernalEntityModel deadModel)
        {
            deadModel.HP.ClearBleedValue();
            deadModel.KillInfo.ResetKillHeroCount();
            deadModel.AllBuffs.RemoveAllBuff(true);
            deadModel.ResurgenceInfo.Deading = true;
            deadModel.AllBuffs.HasBronSpeedBuff = false;
        }

        /// <summary>
        /// Only entities with a move component lose their hit circle, through the physics system's
        /// delayed removal.
        /// </summary>
        public void RemoveHitCircle(KernalEntity defender)
        {
            if (defender.KMove != null)
            {
                KCircleInfo circle = defender.Model.TriggerInfo.mHitCircleInfo;
                if (circle != null)
                {
                    KernalCache.Instance.Phys.mDynamicCircleItems.RemoveDelay(circle);
                }
            }
        }

        /// <summary>
        /// Reverse of RemoveHitCircle; an untagged circle is tagged ENTITY before being queued for
        /// delayed addition.
        /// </summary>
        public void AddHitCircle(KernalEntity defender)
        {
            if (defender.KMove != null)
            {
                KCircleInfo circle = defender.Model.TriggerInfo.mHitCircleInfo;
                if (circle != null)
                {
                    if (circle.Tag == E_TagI.UNTAGGED)
                    {
                        circle.SetTag(E_TagI.ENTITY);
                    }
                    KernalCache.Instance.Phys.mDynamicCircleItems.AddDelay(circle);
                }
            }
        }

        /// <summary>
        /// With no skill, or a skill whose owner (parent or self) is the defender, the killer is
        /// the entity with LastAttacker's id. It is the defender itself when LastAttacker is
        /// negative. Otherwise it is the skill's entity. A killer of type 5 is credited to its
        /// parent. For example, skillInfo null and LastAttacker -1 make atkHost the defender, so
        /// OnKill below is skipped.
        /// </summary>
        protected virtual void SendDeadData(KernalEntity defender, KSkillInfo skillInfo)
        {
            KernalEntity killer = null;
            int lastAttacker = defender.Model.OffensiveData.LastAttacker;
            if (skillInfo == null || skillInfo.Entity.GetParentEntityOrSelf().Model.ID == defender.Model.ID)
            {
                if (lastAttacker >= 0)
                {
                    killer = KernalCache.Instance.EntitiesManager.FindEntityByID(lastAttacker);
                }
                else
                {
                    killer = defender;
                }
            }
            else
            {
                killer = skillInfo.Entity;
            }
            if (killer != null)
            {
                KernalEntity atkHost = null;
                if (killer.EntityType == 5) // 子弹击杀
                {
                    atkHost = killer.ParentEntity.Lock();
                }
                else //HERO 自身作业
                {
                    atkHost = killer;
                }
                if (defender.EntityType == 20)
                {
                    // Only the first entry of the attacker's power list gets OnKill, and only when
                    // the attacker is not the defender.
                    if (atkHost.Model.ID != defender.Model.ID)//自身碰撞积分不触发,如666的荆棘
                    {
                        if (atkHost.Model.SkillStatusInfo != null && atkHost.Model.SkillStatusInfo.mPowerList.Count > 0)//如果击杀者没有技能,就不增加积分
                        {
                            atkHost.Model.SkillStatusInfo.mPowerList[0].OnKill(atkHost.Model);
                        }
                    }

                    atkHost.KNotifier.DispatchCmd<KernalEntity>("8", atkHost);

                    KVDataPool dataPool = KernalCache.Instance.DataPool;
                    EntityDeadData dd = dataPool.DeadPool.GetNode();
                    dd.SetEntityId(defender.Model.ID);
                    dd.DeaderID = defender.Model.ID;//
                    dd.AttackerID = atkHost.Model.ID;//
                    dd.SkillID = skillInfo != null ? skillInfo.SkillID : 0;

                    KKillInfo attkill = killer.Model.KillInfo;
                    KKillInfo derkill = defender.Model.KillInfo;
                    //技能击杀是以击杀者技能击杀;子弹击杀属性以击杀者子弹击杀
                    if (attkill != null && skillInfo != null)
                    {
                        // Streak and multi-kill counts are read from the killer's own kill info,
                        // not atkHost's, and only when a skill was involved.
                        dd.ContinueKillCount = attkill.ContinueKillCount;
                        dd.MultiplyKillCount = attkill.MultiplyKillCount;
                        dd.Shutdown = derkill.ShutDown;
                    }

                    dd.AllMultiKillCounts.Clear();
                    dd.AllMultiKillCounts.AddRange(defender.Model.OffensiveData.mMultiKillList);

                    // The death animation length travels with the record; it is zero when mCtrl
                    // has no "Death" action.
                    dd.DeathActionTime = (float)mCtrl.GetAnimTime(DEAD_ACTION);

                    KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity>("OTHER_HERO_DEAD", defender);
                    atkHost.Model.EventCache.Add(dd);
                    atkHost.KNotifier.DispatchCmd<EntityDeadData>("SKILL_KILL_HERO", dd);
                    defender.KNotifier.DispatchCmd("HERO_DEAD");
                }
                else if (defender.EntityType == 7)
                {
                    // For entity type 7, a shorter record without kill counts or animation time is
                    // sent as "DESTORY_SUPPLY". Other defender types send nothing.
                    KVDataPool dataPool = KernalCache.Instance.DataPool;
                    EntityDeadData dd = dataPool.DeadPool.GetNode();
                    dd.SetEntityId(defender.Model.ID);
                    dd.DeaderID = defender.Model.ID;//
                    dd.AttackerID = atkHost.Model.ID;//
                    dd.SkillID = skillInfo != null ? skillInfo.SkillID : 0;
                    atkHost.Model.EventCache.Add(dd);
                    atkHost.KNotifier.DispatchCmd<EntityDeadData>("DESTORY_SUPPLY", dd);
                }
            }
        }

        /// <summary>
        /// The decision is given LFixed.maxValue as the dead action's duration.
        /// OnDeadActionFinished is scheduled after the real animation length, which is also
        /// returned. Without mCtrl nothing is played and zero is returned.
        /// </summary>
        public virtual LFixed PlayDeadAction()
        {
            if (mCtrl != null)
            {
                LFixed animTime = mCtrl.GetAnimTime(DEAD_ACTION);
                mCtrl.Decision.PlayDead(LFixed.maxValue);
                KernalCache.Instance.DriverTimer.SetTimeout(mOnDeadActionFinished, animTime);
                return animTime;
            }
            return LFixed.zero;
        }

        /// <summary>
        /// Empty hook that subclasses override to act once the death animation time has passed.
        /// </summary>
        public virtual void OnDeadActionFinished(ITimerContext ti)
        {
        }
    }
}
