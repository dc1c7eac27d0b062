/*
 * Holds one game entity's data as optional component objects. Most are built lazily by a Create
 * method that makes the component once, links it back with SetParent(this), and returns that same
 * instance on later calls. OnUpdate ticks the components that exist in a fixed order, recomputing
 * total defence from buffs and rebuilding the disabled and greyed skill sets. Reset restores
 * per-life values on existing components without freeing them. Dispose passes components through
 * DisposeExt.TryDispose. Some creators depend on earlier state: resurgence needs HP, crit creates
 * the buff data, and promotion takes the current Entity.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A new model has an empty EventCache and all components null until their Create methods run.
    /// </summary>
    public class KernalEntityModel : IUpdateItemLogic, IResetable, IDisposable
    {
        #region 实体基础数据

        public int ID = 0;
        public KernalEntity Entity;

        #endregion

        #region 系统数据
        /// <summary>
        /// Reset puts CacheMoveAngle and DisplayOverlayBuffID back to -1.
        /// </summary>
        public int CacheMoveAngle = -1;
        public int TeamID = 0;
        public int DisplayOverlayBuffID = -1;

        public KDPSInfo Dps;
        public KFightStatusInfo FightStatus;
        public KResurgenceInfo ResurgenceInfo;

        //配置数据
        public KConfigData ConfigData;
        //触发数据
        public KTriggerInfo TriggerInfo;
        //技能数据
        public KSkillStatusInfo SkillStatusInfo;
        //角度数据
        public KAnimAngleInfo AngleInfo;
        //隐身数据
        public KHideInfo HideInfo;
        //经验数据
        public KExpInfo ExpInfo;
        public KPromotionInfo PromotionInfo;
        public KHeroInfoRecord HeroInfoRecord;
        public KKillInfo KillInfo;
        public KLevelPorperty LevelPorperty;
        public KSpeedInfo SpeedData;
        public KCriticleInfo CriticleInfo;
        public KHpInfo HP;
        public KSummonInfo SummonInfo;
        public KPDefenseInfo PDefenseInfo;
        public KTalentList AllTalents;
        public KBuffData AllBuffs;
        public KVisionInfo Vision;
        public KOffensiveInfo OffensiveData;
        public KCureInfo CureInfo;
        public KBattleEffectsInfo BattleEffectsInfo;
        public KCardInfo CardInfo;
        public KRuneInfo RuneInfo;
        public KEntityStateInfo EntityStateInfo;
        public KLockTargetInfo LockTargetInfo;
        public KCarData CarData;
        public KAIInfo AIInfo;
        public KBossInfo BossInfo;
        public KBastionInfo BastionInfo;
        public KGemStoneInfo GemStoneInfo;

        public bool IsElectedKing = false;
        public int ShowEnemyIdex = 0;
        public KFowRevealerInfo fowRevealerInfo;
        /// <summary>
        /// Team 0 maps to tag value 8 and every other team id maps to 9, so team 5 also gets 9.
        /// </summary>
        public DRALEBEX.E_TagI Camp { get { return (DRALEBEX.E_TagI)(TeamID == 0 ? 8 : 9); } }

        public int SkinID;
        #endregion

        /// <summary>
        /// Created in the constructor, emptied by Reset through ClearAndRelease, and set to null by
        /// Dispose.
        /// </summary>
        public List<EventData> EventCache;
        /// <summary>
        /// Changed only through SetNeedCalculateHurtThreshold; it is not cleared by Reset.
        /// </summary>
        public bool NeedCalculateHurtThreshold { get; private set; }
        /// <summary>
        /// Counts AddInCarOrBossRangeTimes calls since the last Reset, which sets it to 0.
        /// </summary>
        public int InCarOrBossRangeTimes { get; private set; }
        public Vec3 LifeBarOffset;

        public KernalEntityModel()
        {
            EventCache = new List<EventData>();
        }

        #region 创建信息
        public void SetEntity(KernalEntity entity)
        {
            Entity = entity;
        }

        public void SetID(int id)
        {
            ID = id;
        }

        public void SetTeamID(int team_id)
        {
            TeamID = team_id;
        }

        /// <summary>
        /// Create pattern shared by the methods below: a null field gets a new instance linked to
        /// this model; otherwise the existing one is returned unchanged.
        /// </summary>
        public KDPSInfo CreateDpsInfo()
        {
            if (null == Dps)
            {
                Dps = new KDPSInfo();
                Dps.SetParent(this);
            }

            return Dps;
        }

        public KFightStatusInfo CreateFightStatus()
        {
            if (FightStatus == null)
            {
                FightStatus = new KFightStatusInfo();
                FightStatus.SetParent(this);
            }

            return FightStatus;
        }

        public void SetNeedCalculateHurtThreshold(bool val)
        {
            this.NeedCalculateHurtThreshold = val;
        }

        /// <summary>
        /// Requires HP: before CreateHp or CreateShieldHp it creates nothing and returns null, and
        /// a later call once HP exists will create it.
        /// </summary>
        public KResurgenceInfo CreateResurgenceInfo()
        {
            if (ResurgenceInfo == null)
            {
                if (HP != null)
                {
                    ResurgenceInfo = new KResurgenceInfo(HP);
                    ResurgenceInfo.SetParent(this);
                }
            }

            return ResurgenceInfo;
        }

        /// <summary>
        /// 创建配置属性数据
        /// </summary>
        /// <returns></returns>
        public KConfigData CreateConfigData()
        {
            if (null == ConfigData)
            {
                ConfigData = new KConfigData();
                ConfigData.SetParent(this);
            }

            return ConfigData;
        }

        /// <summary>
        /// 创建触发数据
        /// </summary>
        /// <returns></returns>
        public KTriggerInfo CreateTriggerInfo()
        {
            if (null == TriggerInfo)
            {
                TriggerInfo = new KTriggerInfo();
                TriggerInfo.SetParent(this);
            }

            return TriggerInfo;
        }

        public KSkillStatusInfo CreateSkillStatusInfo()
        {
            if (SkillStatusInfo == null)
            {
                SkillStatusInfo = new KSkillStatusInfo();
                SkillStatusInfo.SetParent(this);
            }

            return SkillStatusInfo;
        }

        public KAnimAngleInfo CreateAngleInfo()
        {
            if (AngleInfo == null)
            {
                AngleInfo = new KAnimAngleInfo();
                AngleInfo.SetParent(this);
            }

            return AngleInfo;
        }

        /// <summary>
        /// hasEye matters only on the first call, where it goes to both the constructor and
        /// SetHasEye; later calls ignore it.
        /// </summary>
        public KHideInfo CreateHideInfo(bool hasEye = true)
        {
            if (HideInfo == null)
            {
                HideInfo = new KHideInfo(hasEye);
                HideInfo.SetParent(this);
                HideInfo.SetHasEye(hasEye);
            }

            return HideInfo;
        }

        /// <summary>
        /// Init runs before SetParent here, while the other creators only set the parent.
        /// </summary>
        public KExpInfo CreateExpInfo()
        {
            if (ExpInfo == null)
            {
                ExpInfo = new KExpInfo();
                ExpInfo.Init();
                ExpInfo.SetParent(this);
            }
            return ExpInfo;
        }

        /// <summary>
        /// Receives whatever Entity holds at the first call, which is null if SetEntity has not run
        /// yet.
        /// </summary>
        public KPromotionInfo CreatePromotionInfo()
        {
            if (PromotionInfo == null)
            {
                PromotionInfo = new KPromotionInfo(Entity);
                PromotionInfo.SetParent(this);
            }

            return PromotionInfo;
        }

        public void SetHeroInfoRecord(KHeroInfoRecord record)
        {
            HeroInfoRecord = record;
        }

        public KKillInfo CreateKillInfo()
        {
            if (KillInfo == null)
            {
                KillInfo = new KKillInfo();
                KillInfo.SetParent(this);
            }

            return KillInfo;
        }

        public KLevelPorperty CreateLevelPorperty()
        {
            if (LevelPorperty == null)
            {
                LevelPorperty = new KLevelPorperty();
                LevelPorperty.SetParent(this);
            }

            return LevelPorperty;
        }

        public KSpeedInfo CreateSpeedInfo()
        {
            if (SpeedData == null)
            {
                SpeedData = new KSpeedInfo();
                SpeedData.SetParent(this);
            }

            return SpeedData;
        }

        /// <summary>
        /// Calls CreateBuffData, so creating crit data also creates AllBuffs if it is missing.
        /// </summary>
        public KCriticleInfo CreateCriticleInfo()
        {
            if (CriticleInfo == null)
            {
                CriticleInfo = new KCriticleInfo(CreateBuffData());
                CriticleInfo.SetParent(this);
            }

            return CriticleInfo;
        }

        /// <summary>
        /// CreateHp and CreateShieldHp share the HP field, so whichever runs first fixes its type;
        /// CreateShieldHp after CreateHp returns the plain KHpInfo.
        /// </summary>
        public KHpInfo CreateHp()
        {
            if (HP == null)
            {
                HP = new KHpInfo();
                HP.SetParent(this);
            }

            return HP;
        }

        public KHpInfo CreateShieldHp()
        {
            if (HP == null)
            {
                HP = new KShieldHpInfo();
                HP.SetParent(this);
            }
            return HP;
        }

        public KSummonInfo CreateSummonInfo()
        {
            if (SummonInfo == null)
            {
                SummonInfo = new KSummonInfo();
                SummonInfo.SetParent(this);
            }

            return SummonInfo;
        }

        public KPDefenseInfo CreatePDefenseInfo()
        {
            if (PDefenseInfo == null)
            {
                PDefenseInfo = new KPDefenseInfo();
                PDefenseInfo.SetParent(this);
            }

            return PDefenseInfo;
        }

        public KTalentList CreateTalent()
        {
            if (null == AllTalents)
            {
                AllTalents = new KTalentList();
                AllTalents.SetParent(this);
            }

            return AllTalents;
        }

        /// <summary>
        /// Stores SetParent's return value, so AllBuffs holds whatever KBuffData that call returns.
        /// </summary>
        public KBuffData CreateBuffData()
        {
            if (null == AllBuffs)
            {
                AllBuffs = new KBuffData().SetParent(this);
            }

            return AllBuffs;
        }

        public KVisionInfo CreateVision()
        {
            if (Vision == null)
            {
                Vision = new KVisionInfo();
                Vision.SetParent(this);
            }

            return Vision;
        }

        public KOffensiveInfo CreateOffensiveData()
        {
            if (OffensiveData == null)
            {
                OffensiveData = new KOffensiveInfo();
                OffensiveData.SetParent(this);
            }

            return OffensiveData;
        }

        public KCureInfo CreateCureInfo()
        {
            if (CureInfo == null)
            {
                CureInfo = new KCureInfo();
                CureInfo.SetParent(this);
            }

            return CureInfo;
        }

        public KBattleEffectsInfo CreateBattleEffecsInfo()
        {
            if (BattleEffectsInfo == null)
            {
                BattleEffectsInfo = new KBattleEffectsInfo();
                BattleEffectsInfo.SetParent(this);
            }

            return BattleEffectsInfo;
        }

        public KCardInfo CreateCardInfo()
        {
            if (CardInfo == null)
            {
                CardInfo = new KCardInfo();
                CardInfo.SetParent(this);
            }

            return CardInfo;
        }

        public KRuneInfo CreateRuneInfo()
        {
            if (RuneInfo == null)
            {
                RuneInfo = new KRuneInfo();
                RuneInfo.SetParent(this);
            }

            return RuneInfo;
        }

        public KEntityStateInfo CreateEntityStateInfo()
        {
            if (EntityStateInfo == null)
            {
                EntityStateInfo = new KEntityStateInfo();
                EntityStateInfo.SetParent(this);
            }

            return EntityStateInfo;
        }

        public KLockTargetInfo CreateLockTargetInfo()
        {
            if (null == LockTargetInfo)
            {
                LockTargetInfo = new KLockTargetInfo();
                LockTargetInfo.SetParent(this);
            }

            return LockTargetInfo;
        }

        public KCarData CreateCarData()
        {
            if (null == CarData)
            {
                CarData = new KCarData();
                CarData.SetParent(this);
            }

            return CarData;
        }

        public KAIInfo CreateAIInfo()
        {
            if (null == AIInfo)
            {
                AIInfo = new KAIInfo();
                AIInfo.SetParent(this);
            }

            return AIInfo;
        }

        public KBossInfo CreateBossInfo()
        {
            if (null == BossInfo)
            {
                BossInfo = new KBossInfo();
                BossInfo.SetParent(this);
            }

            return BossInfo;
        }

        public KBastionInfo CreateBastionInfo()
        {
            if (null == BastionInfo)
            {
                BastionInfo = new KBastionInfo();
                BastionInfo.SetParent(this);
            }

            return BastionInfo;
        }

        public KGemStoneInfo CreateGemStoneInfo()
        {
            if (null == GemStoneInfo)
            {
                GemStoneInfo = new KGemStoneInfo();
                GemStoneInfo.SetParent(this);
            }

            return GemStoneInfo;
        }

        /// <summary>
        /// FlushTotalDef runs after AllBuffs.Update, so it sums the buffs as they stand after this
        /// call's update. FlushSkillState runs after SkillStatusInfo.Update and reads AllBuffs and
        /// EntityStateInfo, so both must exist whenever SkillStatusInfo does. Always returns false.
        /// </summary>
        public bool OnUpdate()
        {
            if (null != HideInfo)
                HideInfo.Update();

            if (null != AllBuffs)
                AllBuffs.Update();

            if (null != SpeedData)
            {
                SpeedData.Calculate();
            }
            FlushTotalDef();
            if (null != SkillStatusInfo)
            {
                SkillStatusInfo.Update();
                FlushSkillState();
            }

            if (null != AngleInfo && null != AngleInfo.mStatus)
            {
                AngleInfo.mStatus.Tick();
            }

            if (null != HP)
            {
                HP.Update();
            }

            if (null != FightStatus)
                FightStatus.Update();

            return false;
        }

        public void SetElectedKing(bool value)
        {
            IsElectedKing = value;
        }

        public void SetShowEnemyIdex(int value)
        {
            ShowEnemyIdex = value;
        }

        public KFowRevealerInfo CreateFowRevealerInfo()
        {
            if (fowRevealerInfo == null)
            {
                fowRevealerInfo = new KFowRevealerInfo();
                fowRevealerInfo.SetParent(this);
            }

            return fowRevealerInfo;
        }

        public void AddInCarOrBossRangeTimes()
        {
            ++InCarOrBossRangeTimes;
        }

        public void SetSkinID(int id)
        {
            SkinID = id;
        }

        /// <summary>
        /// Sum of the values of type-12 buffs, recomputed on every OnUpdate; it is 0 when there are
        /// no buffs.
        /// </summary>
        public int TotalDef { get; private set; }

        //刷新技能状态(是否禁用、按钮是否置灰)
        void FlushSkillState()
        {
            HashSet<int> disabledSkills = SkillStatusInfo.mDisabledSkills;
            HashSet<int> skillBtnsGray = SkillStatusInfo.mSkillBtnsGray;
            List<KOpBuff> buffListForSwap = SkillStatusInfo.mBuffListForSwap;
            disabledSkills.Clear();
            skillBtnsGray.Clear();
            buffListForSwap.Clear();

            FindOutDisabledSkills(21, buffListForSwap);
            FindOutDisabledSkills(58, buffListForSwap);
            FindOutDisabledSkills(18, buffListForSwap);
            FindOutDisabledSkills(89, buffListForSwap);
            FindOutDisabledSkills(22, buffListForSwap, true);
            FindOutDisabledSkills(84, buffListForSwap, true);
            FindOutDisabledSkills(25, buffListForSwap);
            FindOutDisabledSkills(34, buffListForSwap, true);
            FindOutDisabledSkills(57, buffListForSwap, true);

            //处理完数据后，应用
            KSkillInfo[] skillInfos = SkillStatusInfo.mSkillInfos;
            var len = skillInfos.Length;
            for (int i = 0; i < len; ++i)
            {
                // Example: a skill that is disabled but not greyed ends with SkillEnabled false
                // and GrayMode false.
                KSkillInfo itr = skillInfos[i];
                if (null == itr) continue;
                int skill_id = itr.SkillID;
                itr.SkillEnabled = !disabledSkills.Contains(skill_id);
                itr.GrayMode = skillBtnsGray.Contains(skill_id);
            }
        }

        /// <summary>
        /// Fills the shared buffList with buffs of buffType. Each buff's ImpactSkills are added to
        /// the disabled set, and also to the greyed set when the buff's GrayMode is set. With
        /// checkCanUse, a skill for which CanUseInControl(skill, buffType) is true is skipped for
        /// both sets. Because the targets are sets, a skill hit by several buffs appears once.
        /// </summary>
        void FindOutDisabledSkills(int buffType, List<KOpBuff> buffList, bool checkCanUse = false)
        {
            HashSet<int> disabledSkills = SkillStatusInfo.mDisabledSkills;
            HashSet<int> skillBtnsGray = SkillStatusInfo.mSkillBtnsGray;
            //查BUFF
            AllBuffs.GetBuffsByType(buffType, buffList);
            if (buffList.Count > 0)
            {
                for (int i = 0, count = buffList.Count; i < count; ++i)
                {
                    KOpBuff buff = buffList[i];
                    List<int> disabledSkls = buff.ImpactSkills;
                    // A buff without an impacted-skill list contributes nothing.
                    if (null == disabledSkls) continue;
                    for (int j = 0, count2 = disabledSkls.Count; j < count2; ++j)
                    {
                        int skill_id = disabledSkls[j];
                        bool skillCanUse = false;
                        if (checkCanUse)
                        {
                            skillCanUse = EntityStateInfo.CanUseInControl(skill_id, buffType);
                        }
                        if (!disabledSkills.Contains(skill_id) && !skillCanUse)
                            disabledSkills.Add(skill_id);
                        if (buff.GrayMode && !skillBtnsGray.Contains(skill_id) && !skillCanUse)
                            skillBtnsGray.Add(skill_id);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the value of every non-null type-12 buff and stores the total, 0 when AllBuffs is
        /// null or has none.
        /// </summary>
        void FlushTotalDef()
        {
            int def = 0;
            if (null != AllBuffs)
            {
                var dfBuffs = AllBuffs.GetBuffByType(12);
                if (null != dfBuffs && dfBuffs.Count > 0)
                {
                    for (int i = 0; i < dfBuffs.Count; ++i)
                    {
                        var buff = dfBuffs[i];
                        if (null == buff) continue;
                        def = (int)(def + buff.mBuffValue);
                    }
                }
            }
            TotalDef = def;
        }
        #endregion

        #region 重置数据
        /// <summary>
        /// Only the components listed here are reset, and only if they exist; others such as Dps,
        /// ExpInfo and KillInfo keep their data. Every component stays allocated.
        /// </summary>
        public void Reset()
        {
            EventCache.ClearAndRelease();

            if (SkillStatusInfo != null)
                SkillStatusInfo.Reset();

            if (AllBuffs != null)
                AllBuffs.RemoveAllBuff(false);

            if (AllTalents != null)
                AllTalents.Reset();

            if (HP != null)
                HP.ResetValue();

            if (TriggerInfo != null)
                TriggerInfo.Reset();

            if (BossInfo != null)
                BossInfo.Reset();

            if (BastionInfo != null)
                BastionInfo.Reset();

            if (HideInfo != null)
                HideInfo.Reset();

            if (SpeedData != null)
                this.SpeedData.SetFlyStatus(InSpeedStatus.None);

            if (GemStoneInfo != null)
                GemStoneInfo.Reset();

            if (fowRevealerInfo != null)
                fowRevealerInfo.Reset();

            InCarOrBossRangeTimes = 0;
            DisplayOverlayBuffID = -1;
            CacheMoveAngle = -1;
        }
        #endregion


        #region 销毁
        /// <summary>
        /// Each listed component field is overwritten with TryDispose's return value. Vision,
        /// CardInfo, BattleEffectsInfo, HeroInfoRecord and Entity are left as they are.
        /// </summary>
        public void Dispose()
        {
            EventCache = null;

            SkillStatusInfo = DRALEBEX.DisposeExt.TryDispose(SkillStatusInfo);

            AllBuffs = DRALEBEX.DisposeExt.TryDispose(AllBuffs);

            Dps = DRALEBEX.DisposeExt.TryDispose(Dps);

            FightStatus = DRALEBEX.DisposeExt.TryDispose(FightStatus);

            ResurgenceInfo = DRALEBEX.DisposeExt.TryDispose(ResurgenceInfo);

            ConfigData = DRALEBEX.DisposeExt.TryDispose(ConfigData);

            TriggerInfo = DRALEBEX.DisposeExt.TryDispose(TriggerInfo);

            AngleInfo = DRALEBEX.DisposeExt.TryDispose(AngleInfo);

            ExpInfo = DRALEBEX.DisposeExt.TryDispose(ExpInfo);

            KillInfo = DRALEBEX.DisposeExt.TryDispose(KillInfo);

            PromotionInfo = DRALEBEX.DisposeExt.TryDispose(PromotionInfo);

            LevelPorperty = DRALEBEX.DisposeExt.TryDispose(LevelPorperty);

            SpeedData = DRALEBEX.DisposeExt.TryDispose(SpeedData);

            CriticleInfo = DRALEBEX.DisposeExt.TryDispose(CriticleInfo);

            HP = DRALEBEX.DisposeExt.TryDispose(HP);

            SummonInfo = DRALEBEX.DisposeExt.TryDispose(SummonInfo);

            PDefenseInfo = DRALEBEX.DisposeExt.TryDispose(PDefenseInfo);

            AllTalents = DRALEBEX.DisposeExt.TryDispose(AllTalents);

            OffensiveData = DRALEBEX.DisposeExt.TryDispose(OffensiveData);

            RuneInfo = DRALEBEX.DisposeExt.TryDispose(RuneInfo);

            AIInfo = DRALEBEX.DisposeExt.TryDispose(AIInfo);

            EntityStateInfo = DRALEBEX.DisposeExt.TryDispose(EntityStateInfo);

            CureInfo = DRALEBEX.DisposeExt.TryDispose(CureInfo);

            CarData = DRALEBEX.DisposeExt.TryDispose(CarData);

            LockTargetInfo = DRALEBEX.DisposeExt.TryDispose(LockTargetInfo);

            HideInfo = DRALEBEX.DisposeExt.TryDispose(HideInfo);

            BossInfo = DRALEBEX.DisposeExt.TryDispose(BossInfo);

            BastionInfo = DRALEBEX.DisposeExt.TryDispose(BastionInfo);

            GemStoneInfo = DRALEBEX.DisposeExt.TryDispose(GemStoneInfo);

            fowRevealerInfo = DRALEBEX.DisposeExt.TryDispose(fowRevealerInfo);
        }
        #endregion
    }

    public class KGameEntityType
    {
        public const int DefaultType = 0;//默认
        public const int Boss = 1;//boss
        public const int Tower = 2;//防御塔

    }
}
