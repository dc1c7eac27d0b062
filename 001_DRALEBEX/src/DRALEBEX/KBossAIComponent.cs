/*
 * Controls a boss: Init reads its live time and aggro range from the mode table, takes its first
 * skill as attack skill, targets the other team's bastion along that team's Bezier path, and plays
 * KBossStartAction. When the intro ends, OnBossRealStart enables hit detection, life bar, attacks
 * and movement. Each OnUpdate adds elapsed time, ends the boss on timeout or death, refreshes
 * talent buffs on heroes in aggro range, and then either attacks, when the bastion is in attack
 * range, or moves along the track when allowed. Ending the boss removes those talent buffs from
 * every hero.
 */
using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    public class KBossAIComponent : KAIComponent
    {
        private KernalEntity mBossEntity;

        private KernalEntityModel mBossModel;

        private KSkillInfo mBossATSkill;

        private LFixed mBossATRange = LFixed.zero;

        private Vec3 mBastionPos = Vec3.zero;

        private LFixed mBastionATRange = LFixed.zero;

        public KernalEntity ATTarget;

        private KStandAttackUtil mAttackUtil;

        /// <summary>
        /// Created when movement starts; BossDeadHandle resets and force-stops it.
        /// </summary>
        private const int ADD_HP_SKILL_ID = 20003;

        //谨记不要参与帧流程
        private KGameScene scene;

        private KTrackUtil mTrackUtil = new KTrackUtil();

        private KBossStartAction mStartAction = null;

        //Boss存活时间
        private LFixed mBossLiveTime = LFixed.zero;

        //当前时间
        private LFixed mElapseTime = LFixed.zero;

        //Boss仇恨范围
        private LFixed mBossRange = LFixed.zero;

        //仇恨范内的英雄
        private List<KernalEntity> mAllRecordList = new List<KernalEntity>();

        /// <summary>
        /// Rebuilt by each CheckEntityInBossRange call with the living type 20 heroes of any team
        /// inside mBossRange.
        /// </summary>
        public List<KernalEntity> AllRecordList
        {
            get
            {
                return mAllRecordList;
            }
            set
            {
                mAllRecordList = value;
            }
        }

        //Boss剩余生存时间
        public int BossLiveTime
        {
            // Remaining live time cast to int; e.g. live time 120 with 30 elapsed gives 90.
            get
            {
                return (int)(this.mBossLiveTime - this.mElapseTime);
            }
        }

        //Boss剩余生存时间
        public LFixed BossLiveTimeRatio
        {
            get
            {
                // Fraction of live time left, e.g. 30 of 120 elapsed gives 0.75; 0 when no live
                // time is set, which also avoids dividing by zero.
                if (this.mBossLiveTime != LFixed.zero)
                {
                    return LFixed.one - this.mElapseTime / this.mBossLiveTime;
                }
                return LFixed.zero;
            }
        }

        protected override void OnDispose()
        {
            // Drops references and disposes the helpers, storing what TryDispose returns.
            mMoving = false;
            mBossEntity = null;
            mBossModel = null;
            mBossATSkill = null;
            ATTarget = null;
            mTrackUtil = mTrackUtil.TryDispose();
            mAttackUtil = mAttackUtil.TryDispose();
            mStartAction = mStartAction.TryDispose();
            scene = scene.TryDispose();

            base.OnDispose();
        }

        public override void Reset()
        {
            // Base reset runs first. mStartAction is kept, so a later OnBossBeforeStart reuses it
            // rather than creating a new one.
            base.Reset();

            mBossATRange = LFixed.zero;
            mBastionATRange = LFixed.zero;

            mBastionPos = Vec3.zero;

            this.mBossLiveTime = LFixed.zero;
            this.mElapseTime = LFixed.zero;
            this.mBossRange = LFixed.zero;
            mStartFrame = 0;
            mMoving = false;
            mPR = LFixed.zero;
            mCurStep = LFixed.zero;

            if (mBossModel != null)
            {
                // Team ID -1 matches neither 0 nor 1 until a team is set again.
                mBossModel.SetTeamID(-1);
            }
            this.mAllRecordList.Clear();
        }

        public override void Init()
        {
            // InitAIComponent must run first, because SetStatPath uses mBossModel and mAttackUtil.
            InitAIComponent();
            SetStatPath();
        }

        private void InitAIComponent()
        {
            TBL.X_Mode.Data.Values tbData = null;
            // If the mode has no row, live time stays zero and the first moving update treats the
            // boss as timed out.
            if (TBL.X_Mode.Data.map.TryGetValue(KGameScene.Current.CurGameMode, out tbData))
            {
                this.mBossLiveTime = Fix.ToFix((tbData.boss_live_time));
                this.mBossRange = Fix.ToFix((tbData.boss_range));
            }
            mAttackUtil = new KStandAttackUtil();
            mBossEntity = Entity;
            mBossModel = mBossEntity.Model;
            // The first skill slot is the attack skill. Without it CheckCanAttack and CheckCanMove
            // both return false, so the boss stays idle.
            mBossATSkill = mBossModel.SkillStatusInfo.GetSkillInfoByIdx(0);
            if (mBossATSkill != null)
            {
                mBossATRange = mBossATSkill.GetFireRadius();
            }

            scene = KGameScene.Current;
        }

        private void SetStatPath()
        {
            if (mBossModel != null)
            {
                int bossTeamID = mBossModel.TeamID;
                // The target team is the other of 0 and 1; any team ID other than 0 maps to 0.
                int ATTargetTeamID = bossTeamID == 0 ? 1 : 0;

                ATTarget = KernalCache.Instance.EntitiesManager.GetBastionEntity(ATTargetTeamID);
                if (ATTarget != null)
                {
                    mBastionPos = ATTarget.Transform.position;
                }

                KBezierPointList path = KernalCache.Instance.KBezierData.GetList(ATTargetTeamID);
                mTrackUtil.Set(path, mBossEntity, path.PathDistance);
                mAttackUtil.Init(mBossEntity);

                OnBossBeforeStart();
            }
        }

        /// <summary>
        /// Hides the hit circle and life bar for the intro; OnBossRealStart runs as the intro's
        /// completion callback.
        /// </summary>
        private void OnBossBeforeStart()
        {
            KCircleInfo circeInfo = mBossModel.TriggerInfo.mHitCircleInfo;
            if (circeInfo != null)
            {
                circeInfo.SetEnabled(false);
            }

            if (this.mBossEntity.Model != null)
            {
                this.mBossEntity.KDisplay.SetLifeBarActive(false);
            }

            if (mStartAction == null)
            {
                mStartAction = new KBossStartAction(this.mBossEntity, this.mTrackUtil);
            }
            this.mStartAction.PlayStartAction(this.OnBossRealStart);
        }

        private void OnBossRealStart()
        {
            KCircleInfo circeInfo = this.mBossEntity.KMove.mHitCircleInfo;
            if (circeInfo != null)
            {
                circeInfo.SetEnabled(true);
            }

            if (this.mBossEntity != null)
            {
                this.mBossEntity.KDisplay.SetLifeBarActive(true);
            }

            // Attacks stay paused until the intro ends; BossDeadHandle pauses them again.
            this.mAttackUtil.Pause = false;
            this.StartMove();
        }

        private int mStartFrame = 0;

        private bool mMoving = false;

        private void StartMove()
        {
            // Starting frame for the elapsed-time count in OnUpdate.
            this.mStartFrame = FrameInfo.CurFrame;
            this.mMoving = true;

            //创建增加BOSS血量的技能
            KSkillInfo addHpSkill = this.mBossEntity.Model.SkillStatusInfo.FindSkillInfoByID(ADD_HP_SKILL_ID);
            addHpSkill.CreateToEntry_New(1);
        }

        private LFixed mPR = LFixed.zero;

        private LFixed mCurStep = LFixed.zero;

        /// <summary>
        /// Returns false before the start or while the boss is active, and true once the model is
        /// missing or the boss has timed out or died.
        /// </summary>
        public override bool OnUpdate()
        {
            if (!this.mMoving)
                return false;

            if (this.mBossModel == null)
                return true;

            // Adds the frames since the last update times the frame time; e.g. 3 frames at an
            // FTime of 0.05 add 0.15. mStartFrame is moved forward afterwards, so each frame is
            // counted once.
            this.mElapseTime += (FrameInfo.CurFrame - mStartFrame) * GameConfig.FTime;
            if (this.mElapseTime >= this.mBossLiveTime)
            {
                this.BossDeadHandle();
                this.StopTalentTagBuff();
                return true;
            }
            mStartFrame = FrameInfo.CurFrame;

            if (this.mBossModel.ResurgenceInfo.IsDead)
            {
                this.BossDeadHandle();
                this.StopTalentTagBuff();
                return true;
            }

            CheckTalentTagBuff();

            bool canAttack = this.CheckCanAttack();
            // The attack branch returns before any movement, so the track does not advance and the
            // boss total time is not reported on attacking frames.
            if (canAttack)
            {
                //boss原地释放技能
                this.mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.ATTACK);
                this.Entity.KMove.AngleInfo.SetMoving(false);

                // Skills with input key 3 are stopped before the attack util runs.
                this.StopCure();
                this.mAttackUtil.CheckAndUse(true, 3);
                return false;
            }

            if (this.scene != null && this.scene.mBattleReport != null)
                this.scene.mBattleReport.AddBossTotalTime();

            //boss移动直到到达终点
            bool canMove = this.CheckCanMove();
            // The track is paused whenever movement is not allowed, so it does not advance while
            // idle.
            this.mTrackUtil.Pause = !canMove;
            if (canMove)
            {
                this.mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.MOVING);
                this.Entity.KMove.AngleInfo.SetMoving(true);

                // Advances along the track by current speed over one frame; mPR and mCurStep keep
                // the track progress between frames.
                this.mTrackUtil.CalLogicTransPos(this.mBossModel.SpeedData.CurrentSpeed, GameConfig.FTime, ref this.mPR, ref this.mCurStep);
            }
            else
            {
                this.mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.IDLE);
                this.Entity.KMove.AngleInfo.SetMoving(false);
            }
            return false;
        }

        private void StopCure()
        {
            // Force-stops every skill whose record has input_key 3.
            foreach (KSkillInfo info in this.mBossModel.SkillStatusInfo.mSkillInfos)
            {
                if (info != null && info.Record != null && info.Record.input_key == 3)
                {
                    info.ForceStopSkill(true);
                }
            }
        }

        /// <summary>
        /// Refills mAllRecordList with living type 20 heroes within mBossRange of the boss, of
        /// either team. Returns true if any of them shares the boss's team. needReport adds one to
        /// each listed hero's in-range counter; only CheckCanMove passes true.
        /// </summary>
        private bool CheckEntityInBossRange(bool needReport = false)
        {
            this.mAllRecordList.Clear();

            Vec3 bosstPos = this.mBossEntity.Transform.position;
            XFragmentList<KeyValue<int, KernalEntity>> heros = KernalCache.Instance.EntitiesManager.Heros.GetList();
            bool isSameTeamInBossRange = false;
            for (int i = 0; i < heros.Count; i++)
            {
                KeyValue<int, KernalEntity> keyvalue = heros[i];
                if (keyvalue == null)
                    continue;
                KernalEntity entity = keyvalue.value;
                if (entity == null || entity.Model == null || entity.Model.ResurgenceInfo.IsDead || entity.EntityType != 20)
                    continue;
                Vec3 entityPos = entity.Transform.position;
                LFixed dis = (bosstPos - entityPos).fastMagnitude;
                dis = dis < 0 ? -dis : dis;

                if (dis <= this.mBossRange)
                {
                    this.mAllRecordList.Add(entity);
                    if(needReport)
                        entity.Model.AddInCarOrBossRangeTimes();
                }

                if (entity.Model.TeamID != this.mBossEntity.Model.TeamID)
                    continue;
                if (dis <= this.mBossRange)
                {
                    isSameTeamInBossRange = true;
                }
            }
            return isSameTeamInBossRange;
        }

        /// <summary>
        /// Every listed hero gets the talent buff, and every other hero, dead ones included, has it
        /// removed.
        /// </summary>
        private void CheckTalentTagBuff()
        {
            this.CheckEntityInBossRange();
            XFragmentList<KeyValue<int, KernalEntity>> heros = KEntityManager.Current.Heros.GetList();
            if (heros == null)
                return;
            for (int i = 0, data_misTotalCount = heros.Count; i < data_misTotalCount; ++i)
            {
                if (heros[i] == null)
                    continue;
                KernalEntity entity = heros[i].value;
                if (this.mAllRecordList.Contains(entity))
                {
                    this.AddTalentTagBuff(entity);
                }
                else
                {
                    this.RemoveTalentTagBuff(entity);
                }
            }
        }

        /// <summary>
        /// Uses the first talent of type 29. Its Param is the buff ID, and 0 means none. The buff
        /// is added only if the hero lacks it and ParamString's comma list contains 1; e.g. "1,4"
        /// gives [1, 4], which qualifies.
        /// </summary>
        private void AddTalentTagBuff(KernalEntity entity)
        {
            List<KTalentInfo> talentInfos = entity.Model.AllTalents.TryGetList(29);
            if (talentInfos != null)
            {
                KTalentInfo talentInfo = talentInfos[0];
                if (talentInfo != null)
                {
                    int buffID = talentInfos[0].Param;

                    if (buffID == 0)
                        return;

                    if (entity.Model.AllBuffs.GetBuff(buffID) == null)
                    {
                        List<int> talentParamSkillIDList = KernalCache.Instance.SplitManager.GetListInt(talentInfo.ParamString, ',');
                        if (talentParamSkillIDList.Contains(1))
                        {
                            KActionRoot.Current.AddBuff(buffID, entity, null, null, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the talent buff from every hero; called when the boss times out or dies.
        /// </summary>
        public void StopTalentTagBuff()
        {
            XFragmentList<KeyValue<int, KernalEntity>> heros = KEntityManager.Current.Heros.GetList();
            if (heros == null)
                return;
            for (int i = 0, data_misTotalCount = heros.Count; i < data_misTotalCount; ++i)
            {
                if (heros[i] == null)
                    continue;
                KernalEntity entity = heros[i].value;
                RemoveTalentTagBuff(entity);
            }
        }

        /// <summary>
        /// Mirror of AddTalentTagBuff: removes the buff only if present and the same comma list
        /// contains 1.
        /// </summary>
        private void RemoveTalentTagBuff(KernalEntity entity)
        {
            List<KTalentInfo> talentInfos = entity.Model.AllTalents.TryGetList(29);
            if (talentInfos != null)
            {
                KTalentInfo talentInfo = talentInfos[0];
                if (talentInfo != null)
                {
                    int buffID = talentInfo.Param;
                    if (entity.Model.AllBuffs.GetBuff(buffID) != null)
                    {
                        List<int> talentParamSkillIDList = KernalCache.Instance.SplitManager.GetListInt(talentInfo.ParamString, ',');
                        if (talentParamSkillIDList.Contains(1))
                        {
                            entity.Model.AllBuffs.RemoveByID(buffID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops movement and attacks, clears elapsed time, resets and force-stops the add-HP
        /// skill, sets HP to zero and starts death. It then notifies mode 11 when the scene has
        /// one.
        /// </summary>
        private void BossDeadHandle()
        {
            this.mMoving = false;
            this.mElapseTime = LFixed.zero;

            this.mAttackUtil.Pause = true;

            //销毁BOSS增加血量的技能
            KSkillInfo addHpSkill = this.mBossEntity.Model.SkillStatusInfo.FindSkillInfoByID(ADD_HP_SKILL_ID);
            addHpSkill.CreateToEntry_New(1);
            addHpSkill.ResetSkillState();
            addHpSkill.ForceStopSkill(true);

            this.mBossModel.HP.SetCurrent(LFixed.zero);
            mBossEntity.KDead.StartDead(mBossEntity, null);

            //with kill boss mode
            KThreeEscortTowerMode mode = (KThreeEscortTowerMode)KGameScene.Current.Get(11);
            if (mode != null)
            {
                mode.ExecuteBossDead();
            }
        }

        private bool CheckCanAttack()
        {
            // Attack is possible when the boss is within its attack skill's fire radius of the
            // bastion position stored by SetStatPath; e.g. radius 6 and distance 5 allow it.
            if (this.mBossATSkill != null && this.ATTarget != null)
            {
                Vec3 bosstPos = this.mBossEntity.Transform.position;
                LFixed dis = (bosstPos - mBastionPos).fastMagnitude;
                dis = dis < 0 ? -dis : dis;
                return dis <= this.mBossATRange;
            }

            return false;
        }

        /// <summary>
        /// Movement is allowed when a same-team hero is in aggro range, or when the boss's distance
        /// to the bastion, less its hit radius and taken as an absolute value, is within the fire
        /// radius of the first skill of the bastion found for the boss's own team ID. E.g. distance
        /// 12 and radius 2 give 10, which against a fire radius of 10 forces movement.
        /// </summary>
        private bool CheckCanMove()
        {
            if (this.mBossATSkill != null && this.ATTarget != null)
            {
                Vec3 bosstPos = this.mBossEntity.Transform.position;
                LFixed dis = (bosstPos - mBastionPos).fastMagnitude;
                dis = dis - mBossEntity.Model.TriggerInfo.mHitCircleInfo.radius;
                dis = dis < 0 ? -dis : dis;

                KernalEntity bastion = KernalCache.Instance.EntitiesManager.GetBastionEntity(this.mBossModel.TeamID);
                KSkillInfo bastionSkill = bastion.Model.SkillStatusInfo.GetSkillInfoByIdx(0);
                LFixed atRange = bastionSkill.GetFireRadius();

                // This second range check per update, after CheckTalentTagBuff, is the one that
                // reports in-range counts.
                bool isSameTeamInBossRange = this.CheckEntityInBossRange(true);
                bool forceMove = dis <= atRange;

                return isSameTeamInBossRange || forceMove;
            }

            return false;
        }
    }
}
