/*
 * Runs the king PvP mode. InitModel loads the mode record and the start countdown. Start picks one
 * king per team from the first monster-role record of each side, gives it the king buff and an
 * enlarged king max HP, and subscribes to every hero's notifier. Once the countdown ends, each
 * frame drains both kings' HP at a speed that grows over time, with extra king HP absorbing damage
 * first, and a king gains extra HP when an enemy hero it attacked dies. When a king enters reborn
 * its team loses relive, and the battle ends when every member of one side is in reborn.
 */
using System;
using TBL;

namespace DRALEBEX
{
    public class KKingFightMode : KBaseGameMode, IObserver
    {
        #region Values
        public KGameSceneModel mModel;
        KernalEntity mKingA;
        KernalEntity mKingB;

        public LFixed mBeginBattleCD;
        public bool IsTeamAKingDead;
        /// <summary>
        /// Set when a team's king first enters reborn, so UpdataKingStatus disables that team's
        /// relive only once.
        /// </summary>
        public bool IsTeamBKingDead;

        bool mIsTeamAAllDead;
        bool mIsTeamBAllDead;

        /// <summary>
        /// Damage per unit of time applied to each king. Start sets it to mKingHpHurtBaseValue and
        /// it grows on every battle frame.
        /// </summary>
        LFixed mHurtSpeed;
        bool mDisposed;
        /// <summary>
        /// These config values are read at construction: the flat king HP pool, the share of base
        /// max HP added to it, the starting drain speed, the drain speed growth per unit of time,
        /// and the extra HP granted for each enemy hero kill.
        /// </summary>
        LFixed mTotalHp = E_ConstantValue.GetFloatLFixedValue(9001);

        LFixed mKingHpRatio =
            E_ConstantValue.GetFloatLFixedValue(9005);

        LFixed mKingHpHurtBaseValue =
            E_ConstantValue.GetFloatLFixedValue(9006);

        LFixed mKingHpHurtIncreaseValue =
            E_ConstantValue.GetFloatLFixedValue(9007);

        LFixed mKingKillHeroRecoverValue =
            E_ConstantValue.GetFloatLFixedValue(9008);

        /// <summary>
        /// Winner sent by CheckBattleEnd: 1 when team A is fully in reborn, otherwise 0.
        /// </summary>
        int winTeamID = -1;

        #endregion

        #region Interface
        public KKingFightMode()
        {
        }

        public override int Type
        {
            get
            {
                return (int)E_PVPMode.KING_MODE;
            }
        }

        public void SetTeamAKingDead(bool value)
        {
            IsTeamAKingDead = value;
        }

        public void SetTeamBKingDead(bool value)
        {
            IsTeamBKingDead = value;
        }

        public override void Start()
        {
            base.Start();
            // Writes the config value into the static VMConfig setting instead of a field of this
            // mode.
            VMConfig.KING_HURT_POWER_RATIO = E_ConstantValue.GetFloatLFixedValue(9004);

            mIsTeamAAllDead = false;
            mIsTeamBAllDead = false;
            mHurtSpeed = mKingHpHurtBaseValue;
            // SetKings runs before the subscriptions below, so any message that arrives finds both
            // kings already picked.
            SetKings();

            var list = KEntityManager.Current.Heros.GetList();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                KernalEntity ent = list[i].value;
                // Only heroes already in the list when Start runs are registered for message "1".
                ent.KNotifier.Regist("1", this);
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            // The param is treated as the dead entity, and anything that is not a hero entity is
            // ignored. Both kings are checked, but DoRecoverKingHp lets only the enemy king gain
            // HP.
            var deadEnt = e.param as KernalEntity;
            if (deadEnt != null && deadEnt.EntityType == (int)E_KernalEntityType.HERO)
            {
                if (mKingA != null) DoRecoverKingHp(mKingA.Model, deadEnt.Model);
                if (mKingB != null) DoRecoverKingHp(mKingB.Model, deadEnt.Model);
            }
        }

        private void DoRecoverKingHp(KernalEntityModel kingEntity, KernalEntityModel deadEntity)
        {
            // Only a living king of the other team, listed as an attacker in the dead hero's
            // offensive data, gains mKingKillHeroRecoverValue. The gain goes into KingExtraCurrent
            // rather than Current, and the display shows the amount truncated to int.
            if (kingEntity.TeamID != deadEntity.TeamID)
            {
                if (!kingEntity.HP.IsDead
                    && deadEntity.OffensiveData.IsAttacher(kingEntity.ID))
                {
                    kingEntity.HP.KingExtraCurrent += mKingKillHeroRecoverValue;
                    kingEntity.Entity.KDisplay.ShowKingHpRecover(
                        (int)mKingKillHeroRecoverValue);
                }
            }
        }

        public override void Update()
        {
            base.Update();

            if (mModel.mIsBattleBegin)
            {
                if (!mModel.mIsBattleEnd)
                {
                    HurtKingHpByTime();
                    CheckBattleEnd();
                }
            }
            else
            {
                mBeginBattleCD -= GameConfig.FTime;
                // The gate opens once the countdown falls to LFixed._07 or below, and the
                // countdown is then clamped to zero.
                if (mBeginBattleCD <= LFixed._07)
                {
                    mBeginBattleCD = LFixed.zero;
                    mModel.mIsBattleBegin = true;

                    OpenGate();
                }
            }

            // Runs every frame, both before the battle begins and after it ends.
            UpdataKingStatus();
        }

        private void SetKings()
        {
            var recordList = VMConfig.HeroInfo.VecRecord;
            var KEM = KEntityManager.Current;

            var kingBuff = GameConfig.KING_BUFF;

            // Entity IDs follow record indexes, so record i is looked up as entity i.
            for (int i = 0, count = recordList.Count; i < count; i++)
            {
                var record = recordList[i];
                var roleType = (proto.EGameRoleType)record.SvrInfo.match_role.role_type;
                var ent = KEM.FindEntityByID(i);

                if (roleType == proto.EGameRoleType.KGR_Monster)
                {
                    if (record.IsTeamA)
                    {
                        // Only the first monster-role record of each team becomes its king; later
                        // ones are ignored.
                        if (mKingA == null)
                        {
                            mKingA = ent;
                            mKingA.Model.SetElectedKing(true);
                            AddBuff(mKingA);
                            // Example: mTotalHp 1000, BaseMaxHp 500 and mKingHpRatio 2 give
                            // KingMaxHp 1000 + 500*2 = 2000.
                            mKingA.Model.HP.KingMaxHp = mTotalHp
                                                        + mKingA.Model.HP.BaseMaxHp*mKingHpRatio;
                        }
                    }
                    else
                    {
                        if (mKingB == null)
                        {
                            mKingB = ent;
                            mKingB.Model.SetElectedKing(true);
                            AddBuff(mKingB);
                            mKingB.Model.HP.KingMaxHp = mTotalHp
                                                        + mKingB.Model.HP.BaseMaxHp*mKingHpRatio;
                        }
                    }
                }
            }

        }

        private void AddBuff(KernalEntity entity)
        {
            var kingBuff = GameConfig.KING_BUFF;
            var actionRoot = KActionRoot.Current;

            actionRoot.AddBuffs(entity, kingBuff);
        }

        void HurtKingHpByTime()
        {
            // Speed grows linearly with time, and damage is speed times frame time. Example: base
            // 1, increase 0.5 and FTime 0.1 give speed 1.05 and damage 0.105 on the first frame,
            // then speed 1.1 and damage 0.11.
            mHurtSpeed += mKingHpHurtIncreaseValue*
                          GameConfig.FTime;
            LFixed hurtValue = mHurtSpeed*GameConfig.FTime;

            DoHurtKing(mKingA, hurtValue);
            DoHurtKing(mKingB, hurtValue);
        }

        private void DoHurtKing(KernalEntity kingEntity, LFixed hurtValue)
        {
            if (kingEntity == null)
            {
                return;
            }

            var hp = kingEntity.Model.HP;
            if (hp.IsDead)
            {
                return;
            }

            // Extra king HP absorbs damage first. Example: extra 3 against damage 5 leaves extra 0
            // and takes 2 from Current. Extra 8 against damage 5 leaves extra 3 and Current
            // unchanged.
            if (hp.KingExtraCurrent >= hurtValue)
            {
                hp.KingExtraCurrent -= hurtValue;
            }
            else
            {
                if (hp.KingExtraCurrent > LFixed.zero)
                {
                    hurtValue -= hp.KingExtraCurrent;
                    hp.KingExtraCurrent = LFixed.zero;
                }
                hp.Current -= hurtValue;
                // When the king is really dead, the dead action held by the reflector under ID 6
                // is pointed at this king, queued on the action root and started at once.
                if (hp.IsRealDead)
                {
                    var KDReflector = KernalCache.Instance.ActionReflector;
                    var confID = 6;
                    var opDead = (KOpDead) KDReflector.Get(confID);
                    opDead.SetSkillInfo(null);
                    opDead.DeadEntity = kingEntity;
                    KernalCache.Instance.ActionRoot.AddToList(opDead);
                    opDead.InvokeStart(null);
                }
            }
        }

        void UpdataKingStatus()
        {
            // The king-dead flag limits this to the first frame the king is in reborn; after that,
            // the team's relive stays disabled.
            if (mKingA != null && !IsTeamAKingDead
                && mKingA.Model.ResurgenceInfo.IsInReborn)
            {
                CheckCanRelive(mKingA);
                SetTeamAKingDead(true);
            }

            if (mKingB != null && !IsTeamBKingDead
                && mKingB.Model.ResurgenceInfo.IsInReborn)
            {
                CheckCanRelive(mKingB);
                SetTeamBKingDead(true);
            }
        }

        void CheckBattleEnd()
        {
            // Cleared on each call and set again only when a side is wiped, so it reflects the
            // current frame.
            mModel.mIsBattleEnd = false;

            if (VMConfig.HeroInfo == null)
            {
                return;
            }
            var EntitiesManager = KEntityManager.Current;
            var recordList = VMConfig.HeroInfo.VecRecord;
            bool isTeamALive = false;
            bool isTeamBLive = false;
            // A team counts as alive as soon as one of its entities is not in reborn. Once that is
            // true, the team is not rechecked.
            for (int i = 0, count = recordList.Count; i < count; i++)
            {
                var record = recordList[i];
                var ent = EntitiesManager.FindEntityByID(i);
                if (record.IsTeamA
                    && !isTeamALive)
                {
                    isTeamALive = !ent.Model.ResurgenceInfo.IsInReborn;
                }
                if (!record.IsTeamA
                    && !isTeamBLive)
                {
                    isTeamBLive = !ent.Model.ResurgenceInfo.IsInReborn;
                }
            }

            mIsTeamAAllDead = !isTeamALive;
            mIsTeamBAllDead = !isTeamBLive;

            if (mIsTeamAAllDead
                || mIsTeamBAllDead)
            {
                // If both sides are wiped in the same frame, team A is tested first, so team 1
                // wins.
                winTeamID = mIsTeamAAllDead ? 1 : 0;
                mModel.mIsBattleEnd = true;
                SendBattleEnd(winTeamID);
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KGameSceneModel();
            mModel.Init();
            Scene.Model = mModel;

            // The out argument overwrites Scene.PVPRecord even when the ID is missing, and in that
            // case no countdown or total time is set.
            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                Scene.CurMapID = Scene.PVPRecord.map_id;

                mBeginBattleCD = mModel.GetBattleBeginTime(Scene.PVPRecord);
                mModel.mGameTotalTime = Fix.ToFix(Scene.PVPRecord.GameTime);
                mModel.mIsBattleBegin = false;
            }
            else
            {
            }
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // The model and both kings take TryDispose's result, and the mDisposed guard keeps
            // this to one run.
            mModel = mModel.TryDispose();
            mKingA = mKingA.TryDispose();
            mKingB = mKingB.TryDispose();

            IsTeamAKingDead = false;
            IsTeamBKingDead = false;

            mIsTeamAAllDead = false;
            mIsTeamBAllDead = false;

            mBeginBattleCD = LFixed.zero;

            mTotalHp = LFixed.zero;
        }

        #endregion
        #region Private Method

        void CheckCanRelive(KernalEntity kingEntity)
        {
            var EntManager = KEntityManager.Current;
            var heroList = EntManager.Heros.GetList();
            for (int i = 0, count = heroList.Count; i < count; i++)
            {
                KernalEntity ent = heroList[i].value;
                if (ent.Model.TeamID == kingEntity.Model.TeamID)
                {
                    // Every hero of the king's team, alive or not, loses the ability to relive in
                    // king mode.
                    ent.Model.ResurgenceInfo.SetCanReliveInKingMode(false);
                }
            }
        }
        #endregion
    }
}
