/*
 * Manages an owner's summons through object pools keyed by summon ID. CreateNewSummon lazily
 * builds an ID map and a pool for each summon ID, evicts the oldest active summon while the cap is
 * reached, and takes an entity from the pool. It then positions the entity, starts its AI,
 * registers it with the entity manager and physics, and announces it with battle message "23".
 * RemoveSummon reverses this: it unregisters the entity, sends its "1"/"3" messages, resets and
 * hides it, and returns it to the pool only if it was active. Three collections are kept in step:
 * the pools, the active list for each ID, and a flat list of all live summons.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    //用于控制召唤物的生成和销毁
    public class KSummonInfo : KProperty
    {
        /// <summary>
        /// Built on the first CreateNewSummon from the owner's hero config; SummonEntityCreate pops
        /// summon IDs from it.
        /// </summary>
        private IntMap mIDMap;
        //召唤池
        XDictionary<int, XPool<KernalEntity>> mSummonDic = new XDictionary<int, XPool<KernalEntity>>();

        //存储以召唤物ID为index的活跃中的召唤物，主要是用于限制该召唤物的最大数量
        XDictionary<int, List<KernalEntity>> mActiveSummonDic = new XDictionary<int, List<KernalEntity>>();

        //存储对局里所有召唤物存在的召唤物列表，用于方便遍历
        List<KernalEntity> mSummonList = new List<KernalEntity>();

        /// <summary>
        /// Returns the internal list itself, so any change a caller makes also changes what
        /// RemoveAllSummons walks.
        /// </summary>
        public List<KernalEntity> GetSummonList()
        {
            return mSummonList;
        }

        public KernalEntity CreateNewSummon(int summonId,
          int maxCount, E_SummonAIType aiType, Vec3 startPos, Rot startRot
          , bool NeedMoveComponent = false, bool LoadAnimationInfo = false, String TreeName = null
          , String SummonEffect1 = null, String SummonEffect2 = null, int skinid = 1, bool Ignored_Summon = false)
        {
            // The ID map is built only when null, so it reflects the owner's hero config as it was
            // on the first call.
            if (mIDMap == null)
            {
                mIDMap = new IntMap();
                mIDMap.Init(Parent.Entity, Parent.ConfigData.HeroConfig);
            }

            //召唤物池未初始化
            if (this.mSummonDic == null)
            {
                this.mSummonDic = new XDictionary<int, XPool<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mActiveSummonDic == null)
            {
                this.mActiveSummonDic = new XDictionary<int, List<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mSummonList == null)
            {
                this.mSummonList = new List<KernalEntity>();
            }
            //召唤物类型池未初始化
            if (false == mSummonDic.ContainsKey(summonId))
            {
                // The first call for a summonId fixes the pool's creator, so NeedMoveComponent and
                // LoadAnimationInfo passed on later calls with the same ID do not affect how new
                // entities are built.
                XPool<KernalEntity> pool = new XPool<KernalEntity>();
                SummonCreator creator = new SummonCreator(this, Parent.Entity, summonId
                  , NeedMoveComponent, LoadAnimationInfo);
                pool.mCreator = creator.Create;
                this.mSummonDic.Add(summonId, pool);
                List<KernalEntity> actived = new List<KernalEntity>();
                this.mActiveSummonDic.Add(summonId, actived);
            }
            var actives = this.mActiveSummonDic[summonId];
            // A maxCount of zero or less means no cap. With maxCount 3 and three active, the
            // oldest (index 0) is removed, leaving two before the new one is added; the loop stops
            // early if RemoveSummon returns false.
            if (maxCount > 0)
            {
                while (maxCount > 0 && actives.Count >= maxCount)
                {
                    //如果超出了该规格召唤物的最大值，则强制 回收 最早出现的召唤物
                    var first = actives[0];
                    bool success = this.RemoveSummon(first);
                    if (false == success)
                    {
                        break;
                    }
                }
            }
            //否则则获取新召唤物
            KernalEntity se = mSummonDic[summonId].Get();

            // Get may return an entity that RemoveSummon put back, so passive actions, position
            // and AI start are redone on every call.
            KernalEntityModel m = se.Model;
            m.SkillStatusInfo.CreatePassiveActions();
            se.SetPos(startPos, startRot);

            // AI is created only when the entity has none, so a reused entity keeps the AI from
            // its first creation; PassiveUseSkill and AIDriver create nothing, leaving KAI null
            // and skipping Start.
            if (se.KAI == null)
            {
                CreateSummonAI(se, aiType, TreeName, SummonEffect1, SummonEffect2, skinid);
            }
            if (se.KAI != null)
            {
                se.KAI.Start();
            }

            // The per-ID active list sets both the cap count and the eviction order; the flat list
            // serves iteration over all summons.
            actives.Add(se);
            mSummonList.Add(se);

            // Ignored summons go to a separate entity-manager list instead of the main one.
            if (Ignored_Summon == false)
            {
                KernalCache.Instance.EntitiesManager.AddEntity(se);
            }
            else
            {
                KernalCache.Instance.EntitiesManager.Add_Ignored_Summons(se);
            }
            se.SetParentEntity(Parent.Entity);

            if (se.KDisplay != null)
            {
                se.KDisplay.SetActive(true);
            }

            // A non-ignored summon's hit circle is registered as a dynamic physics item and tagged
            // ENTITY if untagged; the IndexOf check keeps a reused entity's circle from being
            // added twice, and Flush follows the Add. Ignored summons have their circle removed
            // instead.
            if (Ignored_Summon == false)
            {
                //增加召唤物碰撞体
                if (se.Model != null)
                {
                    if (se.Model.TriggerInfo != null)
                    {
                        KCircleInfo ci = se.Model.TriggerInfo.mHitCircleInfo;
                        if (ci != null)
                        {
                            if (ci.Tag == E_TagI.UNTAGGED)
                            {
                                ci.SetTag(E_TagI.ENTITY);
                            }
                            XArray<KCircleInfo> cis = KernalCache.Instance.Phys.mDynamicCircleItems;
                            if (cis.IndexOf(ci) < 0)
                            {
                                cis.Add(ci);
                                cis.Flush();
                            }

                        }
                    }
                }
            }
            else
            {
                if (se.Model != null)
                {
                    if (se.Model.TriggerInfo != null)
                    {
                        KCircleInfo ci = se.Model.TriggerInfo.mHitCircleInfo;
                        if (ci != null)
                        {
                            KernalCache.Instance.Phys.mDynamicCircleItems.Remove(ci);
                        }
                    }
                }
            }

            se.KDisplay.SyncPosAndRot();

            se.KFoWRevealComponent.VisionRange = Fix.ToFix(se.Model.ConfigData.HeroConfig.fow_vision_range);
            // Announces the ready summon, passed as the parameter, on the global battle notifier
            // after all registration is done.
            KernalCache.Instance.BattleNotifier.DispatchCmd(
              "23", se);
            return se;
        }

        /// <summary>
        /// Attaches an AI component chosen by type; only DefenseBattery, HighestAlert and
        /// BehaviourTreeAI create one, each initialized with the tree name and whichever of the
        /// other arguments its Init takes.
        /// </summary>
        private void CreateSummonAI(KernalEntity se, E_SummonAIType type,
          String TreeName = null, String SummonEffect1 = null, String SummonEffect2 = null, int skinID=1)
        {
            switch (type)
            {
                case E_SummonAIType.PassiveUseSkill:
                    {

                    }
                    break;
                case E_SummonAIType.AIDriver:
                    {

                    }
                    break;
                case E_SummonAIType.DefenseBattery:
                    {
                        KSummonAI_DefenseBattery ai = (KSummonAI_DefenseBattery)se.CreateDefenseBatteryAI(skinID);
                        ai.Init(TreeName, SummonEffect1, SummonEffect2, skinID);
                    }
                    break;
                case E_SummonAIType.HighestAlert:
                    {
                        KSummonAI_HighestAlert ai = (KSummonAI_HighestAlert)se.CreateHighestAlertAI(skinID);
                        ai.Init(TreeName, skinID);
                    }
                    break;
                case E_SummonAIType.BehaviourTreeAI:
                    {
                        KBehaviourTreeAIComponent ai = (KBehaviourTreeAIComponent)se.CreateBehaviourTreeAIComponent();
                        ai.Init(TreeName);
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Returns false when the entity's config ID has no active list, but by then the entity has
        /// already been dropped from both entity-manager lists and from physics, and it is neither
        /// reset nor pooled. Otherwise it returns true, even for a summon that was not active.
        /// </summary>
        public bool RemoveSummon(KernalEntity se,
          bool immediatelyStopSkill = true, bool IsDead = false)
        {

            // Both removals run, whichever list the summon was added to.
            KernalCache.Instance.EntitiesManager.RemoveEntity(se);
            KernalCache.Instance.EntitiesManager.Remove_Ignored_Summons(se);

            int summonID = se.Model.ID;

            //召唤物池未初始化
            if (this.mSummonDic == null)
            {
                this.mSummonDic = new XDictionary<int, XPool<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mActiveSummonDic == null)
            {
                this.mActiveSummonDic = new XDictionary<int, List<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mSummonList == null)
            {
                this.mSummonList = new List<KernalEntity>();
            }

            if (se.Model != null)
            {
                if (se.Model.TriggerInfo != null)
                {
                    KCircleInfo ci = se.Model.TriggerInfo.mHitCircleInfo;
                    if (ci != null)
                    {
                        KernalCache.Instance.Phys.mDynamicCircleItems.Remove(ci);
                    }
                }
            }

            int configID = se.Model.ConfigData.HeroConfig.id;

            if (false == mActiveSummonDic.ContainsKey(configID))
            {
                return false;
            }
            // Message "1" is sent only when IsDead is set and always comes before "3", which every
            // removal sends; both go to the summon's own notifier.
            if (se.KNotifier != null)
            {
                if (IsDead == true)
                {
                    //通知召唤物该怪物为死亡
                    se.KNotifier.DispatchCmd("1", se);
                }
                //通知召唤物该单位被移除
                se.KNotifier.DispatchCmd("3", se);
            }

            List<KernalEntity> types = mActiveSummonDic[configID];
            bool wasActive = types.Remove(se);
            if (wasActive)
            {
                mSummonList.Remove(se);
            }

            // Reset, hiding and AddDistinguishSign run even when the summon was not active.
            se.Reset();

            se.KDisplay.SetActive(false);
            se.AddDistinguishSign();

            // The entity goes back to the pool only when it was in the active list, so a
            // second remove of the same summon does not put it in the pool twice.
            if (wasActive)
            {
                mSummonDic[configID].Put(se);
            }


            return true;
        }
        /// <summary>
        /// Returns the live active list for the ID, not a copy, or null if no summon with that ID
        /// has been created yet.
        /// </summary>
        public List<KernalEntity> GetSummonsByID(int SummonID)
        {

            //召唤物池未初始化
            if (this.mSummonDic == null)
            {
                this.mSummonDic = new XDictionary<int, XPool<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mActiveSummonDic == null)
            {
                this.mActiveSummonDic = new XDictionary<int, List<KernalEntity>>();
            }
            //召唤物池未初始化
            if (this.mSummonList == null)
            {
                this.mSummonList = new List<KernalEntity>();
            }


            if (mActiveSummonDic.ContainsKey(SummonID))
            {
                return mActiveSummonDic[SummonID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new summon entity from the X_Hero row for configID and is called through
        /// SummonCreator by the pool. Components are created first, then the hero config is set,
        /// then stats are filled from the promotion table.
        /// </summary>
        private KernalEntity SummonEntityCreate(KernalEntity creator, int configID,
            bool NeedMoveComponent = false, bool LoadAnimationInfo = false)
        {
            TBL.X_Hero.Data.Values R = TBL.X_Hero.Data.map[configID];
            KernalEntity se = new KernalEntity();
            se.SetEntityType((int)E_KernalEntityType.SUMMON);
            se.SetUseGrassCheck(true);
            se.CreateTransform();
            se.CreateDisplayComponent();
            se.CreateNotifier();
            KernalEntityModel m = se.CreateModel();
            //召唤物都需要ConnID
            try
            {
                // If the ID map has no list for configID, the indexer returns null and the
                // resulting exception is swallowed, so no ID is set; an exhausted list pops -1,
                // which is then set as the ID.
                int summonid = mIDMap[configID].Pop();
                m.SetID(summonid);
            }
            catch (Exception)
            {
            }

            m.CreateConfigData();
            m.CreateSpeedInfo();
            m.CreateBuffData();
            m.CreateCriticleInfo();
            m.CreatePDefenseInfo();
            m.CreateSkillStatusInfo();
            m.CreateExpInfo();
            m.CreateCureInfo();
            m.CreateDpsInfo();
            m.CreateVision();
            m.CreateHideInfo(true);// 不能隐身
            m.CreateFowRevealerInfo();
            // 召唤物需要有状态信息
            m.CreateEntityStateInfo();
            m.CreateFightStatus();

            m.SetTeamID(creator.Model.TeamID);
            m.ConfigData.SetHeroConfig(R);
            se.CreateFoWRevealComponent();

            // 初始化所有组件
            if (NeedMoveComponent == true)
            {
                // In this method, movement, animation, trigger, HP, talent and rune parts are
                // created only in this branch.
                m.CreateOffensiveData();
                m.CreateTalent();
                m.CreateRuneInfo();

                m.CreateTriggerInfo();
                m.CreateAngleInfo();
                m.CreateHp();
                m.CreateResurgenceInfo();
                se.CreateMoveComponent();
                se.CreateAnimComponent();
                se.KAnim.Init();
                se.KAnim.mAnimationTimeInfo =
                  VMConfig.AnimationTimeInfoManager.GetInfo(R.game_model, false);
                se.KMove.Init();

            }
            se.SetParentEntity(creator);

            KernalCache KC = KernalCache.Instance;

            Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> PromotionDic = KC.ExpConfigMap.GetMap();

            // Promotion stats are looked up by (hero id, 1); if that pair is missing, the row for
            // (1001, 1) is used, and the Dictionary indexer throws if that row is missing too.
            IntXY intXY = new IntXY();
            intXY.x = R.id;
            intXY.y = 1;
            TBL.X_PromotionProperty.Data.Values R_Promotion;

            if (PromotionDic.TryGetValue(intXY,
                out R_Promotion) == false)
            {
                intXY.x = 1001;
                R_Promotion = PromotionDic[intXY];
            }
            KSpeedInfo spdi = m.SpeedData;
            spdi.mBaseSpeed = Fix.ToFix(R_Promotion.speed);
            spdi.mLowSpeed = Fix.ToFix(R.low_speed);
            spdi.mMaxSpeed = Fix.ToFix(R.max_speed);
            // When HP exists, its base total comes from the promotion row, the runes listed in
            // summon_rate (comma-separated ints, or an empty list when null) are applied, and
            // ResetValue runs after both.
            if (m.HP != null)
            {
                m.HP.SetBaseTotal(Fix.ToFix(R_Promotion.hp));
                String summon_rate = R.summon_rate;
                List<int> summonRunes = new List<int>();
                if (summon_rate != null)
                {
                    summonRunes = KC.SplitManager
                                    .GetListInt(summon_rate, ',');
                }
                if (summonRunes != null)
                {
                    m.RuneInfo.InitSummonRune(se, summonRunes);
                }
                m.HP.ResetValue();
            }
            m.Vision.SetBaseVisionRange((int)Fix.ToFix(R.vision_field));
            m.CriticleInfo.Init(R_Promotion.cr_rand, R_Promotion.cr_pow);
            m.PDefenseInfo.SetTalentDefRatio(Fix.ToFix(R_Promotion.def));
            m.CureInfo.SetCureIncRatio(Fix.ToFix(R_Promotion.cure_inc_ratio));
            KSkillStatusInfo skillInfo = m.SkillStatusInfo;
            skillInfo.Init();
            skillInfo.InitPassivitySkills(R.passivity_skill);
            return se;
        }

        /// <summary>
        /// Walks backward because RemoveSummon takes active summons out of mSummonList, which would
        /// shift later indices in a forward loop.
        /// </summary>
        public void RemoveAllSummons()
        {
            for (int i = mSummonList.Count - 1; i > -1; i--)
            {
                //immediate stop skill will reset skill state
                RemoveSummon(mSummonList[i]);
            }
        }

        /// <summary>
        /// Holds the arguments of the first CreateNewSummon for a summon ID so the pool can build
        /// more entities with them through Create.
        /// </summary>
        public class SummonCreator
        {
            KernalEntity Creator;
            int SummonConfigId;
            bool NeedMoveComponent;
            bool NeedAnimComponent;

            KSummonInfo Info;
            public SummonCreator(KSummonInfo info, KernalEntity creator, int summonConfigId,
                bool needMoveComponent, bool needAnimComponent)
            {
                this.Info = info;
                this.Creator = creator;
                this.SummonConfigId = summonConfigId;
                this.NeedMoveComponent = needMoveComponent;
                this.NeedAnimComponent = needAnimComponent;
            }
            public KernalEntity Create()
            {
                return this.Info.SummonEntityCreate(this.Creator, this.SummonConfigId
                  , this.NeedMoveComponent, this.NeedAnimComponent);
            }
        }
        bool mDisposed;
        /// <summary>
        /// Runs once; each collection is replaced with what TryDispose returns, then the base
        /// property is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            mSummonDic = mSummonDic.TryDispose();
            mActiveSummonDic = mActiveSummonDic.TryDispose();
            mSummonList = mSummonList.TryDispose();
            base.Dispose();
        }

        /// <summary>
        /// A stack of pre-assigned summon IDs for one summon ID; Pop takes from the end and returns
        /// -1 when empty, and Put pushes an ID back.
        /// </summary>
        public class IntList : List<int>
        {
            public int mSummonID;
            public int Pop()
            {
                int res = -1;
                int lastIndex = this.Count - 1;
                if (lastIndex >= 0)
                {
                    res = this[lastIndex];
                    this.RemoveAt(lastIndex);
                }
                return res;
            }
            public void Put(int id)
            {
                Add(id);
            }
            /// <summary>
            /// Adds IDs for every slot i in R.summon equal to summonID. The base is 100 +
            /// ownerID*10*length, and each slot's block of summonPreCount[i] IDs starts at base +
            /// 10*i. Owner 3 with two slots, slot 1 matching and a count of 3: base 160, block 170,
            /// IDs 170, 171, 172; Pop yields 172 first.
            /// </summary>
            public IntList Init(KernalEntity owner, TBL.X_Hero.Data.Values R, int summonID)
            {
                this.mSummonID = summonID;
                int length = R.summon.Length;
                int baseValue = 100 + owner.Model.ID * 10 * length;
                // Clear makes re-initializing an existing list start from empty.
                Clear();
                for (int i = 0, count = length; i < count; i++)
                {
                    int summonId = R.summon[i];
                    if (summonId == summonID)
                    {
                        int summonBaseValue = baseValue + 10 * i;// 第一个是召唤物[1-9]、第二个是 [10-19]
                        int countToLimit = R.summonPreCount[i];
                        for (int j = 0; j < countToLimit; j++)
                        {
                            Add(summonBaseValue + j);
                        }
                    }
                }
                return this;
            }
        }
        /// <summary>
        /// Maps summon IDs to their IntList; Init creates one list for each positive entry in
        /// R.summon.
        /// </summary>
        public class IntMap
        {
            List<IntList> L = new List<IntList>();
            public IntMap()
            {

            }
            public IntMap Init(KernalEntity owner, TBL.X_Hero.Data.Values R)
            {
                for (int i = 0, count = R.summon.Length; i < count; i++)
                {
                    int summonid = R.summon[i];
                    if (summonid > 0)
                    {
                        IntList g = new IntList();
                        g.Init(owner, R, summonid);
                        L.Add(g);
                    }
                }
                return this;
            }

            /// <summary>
            /// A linear scan that returns the first list whose summon ID matches, or null when none
            /// does.
            /// </summary>
            public IntList this[int summonID]
            {
                get
                {
                    for (int i = 0, count = L.Count; i < count; i++)
                    {
                        IntList a = L[i];
                        if (a.mSummonID == summonID)
                        {
                            return a;
                        }
                    }
                    return null;
                }
            }
        }
    }
}
