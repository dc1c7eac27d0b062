/*
 * Several AI components for battle entities live here. KCarAIComponent moves an escort car along
 * Bezier paths; each update it sorts living heroes in car range into attacker and defender sets by
 * team, sets the car status from those counts, advances the car with mTrackUtil, runs the path and
 * additional-time counters, and pushes overlapping heroes and bosses out of the car's hit
 * rectangle. KSummonAI_DefenseBattery and KSummonAI_HighestAlert are behaviour-tree turret
 * components that show a line or attack effect while the tree's value under key 1 holds a target.
 * KSupplyAIComponent checks every few frames for an in-range, same-team hero whose matching skill
 * lacks full power, gives it an HP buff, then waits out a reset time before it can give another.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Per-frame flow: DoUpdate runs range check, status, movement and timers in that order, then
	/// resolves overlaps; Init must run first because it binds the car entity, its data and its hit
	/// rectangle.
	/// </summary>
	public class KCarAIComponent : KAIComponent
    {
        public bool IsFinished { get; set; }

        private readonly static LFixed LerpTime = LFixed._03;
        private bool mInitedStatus;
        private KBezierPointRecord mStartRecord = new KBezierPointRecord();
        private LFixed st = LFixed.zero;
        /// <summary>
        /// Path progress ratio, written by mTrackUtil.CalLogicTransPos through ref and copied to
        /// CurPathRatio; 1 or more ends the path, 0 or less zeroes the speed.
        /// </summary>
        private LFixed mPR = LFixed.zero;
        /// <summary>
        /// Step state kept between frames and passed by ref to CalLogicTransPos, so it must not be
        /// cleared mid-path.
        /// </summary>
        private LFixed mCarStep = LFixed.zero;

        private KGameSceneModel mSceneModel;
        private KGameScene mScene;
        public KernalEntity mCar;
        public KCarData mCarData;
        public bool isEnd;
        /// <summary>
        /// Set by EndAllPath and cleared by SceneMovieEnd; while set, DoUpdate skips range checks,
        /// movement and timers but still resolves overlaps.
        /// </summary>
        private bool mPause;
        /// <summary>
        /// Init sets this to the car's own team; DefenderTeamID becomes 1 for team 0 and 0 for any
        /// other team ID.
        /// </summary>
        public int AttackerTeamID;
        public int DefenderTeamID = 1;
        public KTrackUtil mTrackUtil = new KTrackUtil();
        /// <summary>
        /// Scratch list reused every frame to avoid allocating; FlickOtherEntity clears it before
        /// filling.
        /// </summary>
        private List<KernalEntity> mFlickList = new List<KernalEntity>();

        /// <summary>
        /// True once the base path time has run out with attackers present, switching TimeHandle
        /// into the additional-time phase.
        /// </summary>
        public bool mIsActiveAddTime;
        /// <summary>
        /// Seconds the car may sit in LEISURE or DEFENDER status before UpdateState switches it to
        /// RETROGRESS.
        /// </summary>
        private static readonly LFixed DELAY_TIME = Fix.ToFix(4);

        protected override void OnDispose()
        {
			// TryDispose results are assigned back so the fields end up holding the returned
			// value.
			mSceneModel = mSceneModel.TryDispose();
			mScene = mScene.TryDispose();
			mStartRecord = mStartRecord.TryDispose();
            mTrackUtil = mTrackUtil.TryDispose();
            mCar = null;
            mCarData = null;
            mCarChecker = null;
            // Null guard because the list reference itself is dropped after clearing.
            if (mFlickList != null) { mFlickList.Clear(); mFlickList = null; }
            base.OnDispose();
        }
        public override void Init()
        {
            base.Init();
            // Must run before the team IDs are read, since it assigns mCar from this.Entity.
            InitAIComponent();

            AttackerTeamID = this.mCar.Model.TeamID;
            DefenderTeamID = this.AttackerTeamID == 0 ? 1 : 0;
        }
        /// <summary>
        /// Registers the car's hit rectangle, tagged OBSTACLE, in both the physics dynamic rects
        /// and the pathfinder; Reset removes it from both.
        /// </summary>
        private void InitAIComponent()
        {
			mScene = KGameScene.Current;
			mSceneModel = mScene.Model;
            this.mCar = this.Entity;
			mCarChecker = this.Entity.Model.TriggerInfo.mHitRectInfo;
			mCarChecker.SetTag(E_TagI.OBSTACLE);
			mCarData = this.mCar.Model.CarData;

			KernalCache.Instance.Phys.mDynamicRectItems.Add(mCarChecker);
			KernalCache.Instance.PathFinder.mDynamicRect.Add(mCarChecker);
            this.IsFinished = false;

            SetStartPath();
         
        }
        /// <summary>
        /// Loads the Bezier path for this car and primes the track helper; nothing is set when no
        /// paths exist or mCarData is null.
        /// </summary>
        private void SetStartPath()
        {
            if (mCarData != null)
            {
                int count = KernalCache.Instance.KBezierData.GetPathCount;

                // The bound check runs on the index held before the next line replaces it with the
                // car's team ID.
                if (count > 0 && mCarData.mCurPathIdx < count)
                {
                    mCarData.mCurPathIdx = this.mCar.Model.TeamID;

                    KBezierPointList list = KernalCache.Instance.KBezierData.GetList(mCarData.mCurPathIdx);
                    mCarData.mCurPathDistance = list.PathDistance;
                    mCarData.mTotalPathDistance = KernalCache.Instance.KBezierData.GetSingleDistance;
                    // The out argument writes straight into mCarData.PVPRecord; InitPathData only
                    // runs when the current game mode has a table row, and ChangePath later reads
                    // transportation_time from that row.
                    if (TBL.X_Mode.Data.map.TryGetValue(KGameScene.Current.CurGameMode, out mCarData.PVPRecord))
                    {
                        mCarData.InitPathData(mCarData.mCurPathIdx);
                    }
                    mTrackUtil.Set(list, this.mCar, mCarData.mCurPathDistance);
                }
            }
        }
        /// <summary>
        /// Clears progress and additional time, unregisters the hit rectangle, and sets IsFinished
        /// so the next DoUpdate calls StopCar.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (mCarData != null)
            {
                mCarData.CurPathRatio = LFixed.zero;
                mCarData.mAdditionalTime = LFixed.zero;
            }

            var phys = KernalCache.Instance.Phys;
            if (phys != null)
            {
                phys.mDynamicRectItems.Remove(mCarChecker);
            }
            // HasInstance is checked here so reset during teardown does not touch a cache that is
            // gone.
            if (KernalCache.HasInstance() && KernalCache.Instance.PathFinder != null)
            {
                KernalCache.Instance.PathFinder.mDynamicRect.Remove(mCarChecker);
            }

            this.IsFinished = true;

            mInitedStatus = false;
            st = LFixed.zero;
        }
        /// <summary>
        /// Order matters: CalCarSpeed reads the sets CheckEntityInCarRange just filled, MoveCar
        /// records mOldCarPos before FlickOtherEntity uses it, and TimeHandle reads the same
        /// attacker set; the return value reports whether the car is finished.
        /// </summary>
        protected override bool DoUpdate()
        {
            if (this.IsFinished)
            {
                // Runs every frame while finished, so speed and additional time stay zero and car
                // talent buffs stay removed.
                this.StopCar();
            }

            if (mCarData != null && !mPause && !this.IsFinished)
            {
                CheckEntityInCarRange();
                CalCarSpeed();
                MoveCar(GameConfig.FTime);
                TimeHandle(GameConfig.FTime);
            }
			// Runs even when paused or finished, so units are still pushed out of a stopped car.
			FlickOtherEntity();
			return this.IsFinished;
        }
        /// <summary>
        /// Besides zeroing speed and additional time, strips the car talent buff from every hero in
        /// the entity manager.
        /// </summary>
        private void StopCar()
        {
            mIsActiveAddTime = false;
            mCarData.mAdditionalTime = LFixed.zero;
            mCarData.CarSpeed.Current = LFixed.zero;
            StopTalentTagBuff();
        }

		/// <summary>
		/// Finds heroes and bosses whose circles overlap the car rectangle and moves each to the
		/// nearest free spot around it.
		/// </summary>
		private void FlickOtherEntity()
		{
            mFlickList.Clear();
			if(null == mCarChecker)
			{
				return;
			}
			var phys = KernalCache.Instance.Phys;
            // Corner points must be recalculated after the car moved, or the physics check would
            // test last frame's rectangle.
            mCarChecker.CalculatePoints();
            var array = phys.Check(mCarChecker, null);
			for (int i = 0, iMax = array.Count; i < iMax; ++i)
			{
				KPhys.Content dCont = array[i];

                // Only contents of type CIRCLE_DYNAMIC_IN are considered; any other overlap is
                // ignored.
                if (dCont.triggerType == E_TriggerType.CIRCLE_DYNAMIC_IN)
                {
                    if (dCont.Target != null && dCont.Target.Entity != null)
                    {
                        var e = dCont.Target.Entity;

                        switch (e.EntityType)
                        {
                            case E_KernalEntityType.HERO://Hero
                            case E_KernalEntityType.BOSS:
                                {
                                    var move = e.KMove;
                                    if (move != null && move.GetObstacleLevel() == KPhys.ObstacleLevel.SUNKEN)
                                    {
                                        // This break leaves the switch, so a SUNKEN unit is not
                                        // added to the list.
                                        break;
                                    }
                                    mFlickList.Add(e);
                                }
                                break;
                        }
                    }
                }
			}

			if (mFlickList.Count > 0)
            {
                for (int i = 0, j = mFlickList.Count; i < j; ++i)
                {
                    var e = mFlickList[i];
                    if (e != null && e.KMove != null)
                    {
                        var circle = e.KMove.mHitCircleInfo;
                        // Radius grows by LFixed._02 each try, for m from 0 to 99; the first
                        // radius with a free spot wins, and after 100 failed tries the unit stays
                        // where it is.
                        for (int m = 0; m < 100; ++m)
                        {
                            if (CheckOtherEntityNewPos(circle, LFixed._02 * m))
                            {
                                break;
                            }
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Tries positions at distance R around the unit, fanning out from the direction that
		/// points away from the car's position before this frame's move; returns true when the unit
		/// either had no overlap or was moved to a spot with no barriers.
		/// </summary>
		private bool CheckOtherEntityNewPos(KCircleInfo circleInfo, LFixed R)
		{
			KCircleInfo hitInfo = circleInfo;
			var phys = KernalCache.Instance.Phys;
			var pos = circleInfo.mLogicTransform.position;
            var posB = mOldCarPos;
            var A2B = pos - posB;
            // The push direction is kept flat on the XZ plane before normalizing.
            A2B.y = LFixed.zero;
            A2B.Normalize();
			var llIn = phys.Check(hitInfo, null, false);
            int angle = Tr.Angle(A2B.x, A2B.z);
			// The first test counts any contents, while the candidate tests below only count
			// barriers.
			if (llIn.Count > 0)
			{
                // Nine steps of 10 on each side, so offsets reach 80 either way; with angle 90 and
                // j 2 the tries are 70 then 110, and j 0 tests the same angle twice.
                for (int j = 0; j < 9; ++j)
                {
                    int f = angle - 10 * j;
                    int b = angle + 10 * j;

                    var rot = new Rot(f);
                    var magger = ((rot * Vec3.forward) * R);

                    hitInfo.mLogicTransform.position = pos + magger;
                    hitInfo.CalculatePoints();
                    llIn = phys.Check(hitInfo, null, false);
                    if (llIn.BarrierCount() == 0)
                    {
                        hitInfo.mLogicTransform.position = pos + magger;
                        return true;
                    }


                    var __rot = new Rot(b);
                    var __magger = ((__rot * Vec3.forward) * R);

                    hitInfo.mLogicTransform.position = pos + __magger;
                    hitInfo.CalculatePoints();
                    llIn = phys.Check(hitInfo, null, false);
                    if (llIn.BarrierCount() == 0)
                    {
                        hitInfo.mLogicTransform.position = pos + __magger;
                        return true;
                    }
                }
				// No free spot at this radius, so the original position is restored and the caller
				// tries a larger radius.
				hitInfo.mLogicTransform.position = pos;
				return false;
			}
            // No overlap at all: position is restored and true stops the caller's radius loop.
            hitInfo.mLogicTransform.position = pos;
			return true;
		}

		/// <summary>
		/// Two phases: first mPathResidue counts down by t; once it reaches zero, the
		/// additional-time phase starts only when attackers are present, and from then on any
		/// attacker in range refills mAdditionalTime to full while an empty set lets it count down.
		/// </summary>
		private void TimeHandle(LFixed t)
        {
            // Guide mode freezes both timers.
            if (VMConfig.GuideMode)
            {
                return;
            }

            if (this.IsFinished)
            {
                return;
            }
            if (mIsActiveAddTime)
            {
                if (mCarData.AttackerList.Count > 0)
                {
                    mIsActiveAddTime = true;
                    mCarData.mAdditionalTime = GameConfig.GAME_CARMODE_ADDITIONAL_TIME;
                }
                else
                {
                    mCarData.mAdditionalTime -= t;
                }
            }
            else
            {
                if (mCarData.mPathResidue > LFixed.kEpsilon)
                {
                    mCarData.mPathResidue -= t;
                }

                // With residue at 0.05 and t at 0.1 it drops to -0.05, is clamped to zero here,
                // and while no attacker is in range this branch repeats every frame without
                // starting additional time.
                if (mCarData.mPathResidue <= LFixed.kEpsilon)
                {
                    mCarData.mPathResidue = LFixed.zero;
                    if (mCarData.AttackerList.Count > 0)
                    {
                        mIsActiveAddTime = true;
                        mCarData.mAdditionalTime = GameConfig.GAME_CARMODE_ADDITIONAL_TIME;
                    }
                    
                }
            }
        }
		/// <summary>
		/// Reports whether pos is within CarAddExpRange of the car; a missing car gives false.
		/// </summary>
		public bool CheckEntityInCarExpRange(Vec3 pos)
		{
			if (this.mCar == null)
			{
				return false;
			}
			Vec3 vec = this.mCar.Transform.position;
			return (vec - pos).fastMagnitude <= this.mCarData.CarAddExpRange;
		}
        /// <summary>
        /// Rebuilds the attacker and defender sets from scratch each frame, so they only hold
        /// heroes in range this frame; an early return leaves both sets empty.
        /// </summary>
        private void CheckEntityInCarRange()
        {
            if (mCarData == null)
            {
                return;
            }

            mCarData.AttackerList.Clear();
            mCarData.DefenderList.Clear();
            if (this.mCar == null || this.mCar.Transform == null)
            {
                return;
            }

            Vec3 myPos = this.mCar.Transform.position;

            var list = KernalCache.Instance.EntitiesManager.Heros.GetList();
            for (int i = 0; i < list.Count; ++i)
            {
                var heroInfo = list[i];
                if (heroInfo == null)
                {
                    continue;
                }
                var target = heroInfo.value;
                // Dead heroes and entities of any other type in the hero list are skipped and keep
                // any talent buff they have.
                if (target == null || target.Model == null || !target.Model.ResurgenceInfo.IsAlive || target.EntityType != E_KernalEntityType.HERO)
                {
                    continue;
                }

                Vec3 heroPos = target.Transform.position;

                LFixed distance = (myPos - heroPos).fastMagnitude;
                // Guards against a negative magnitude before comparing with CarRange.
                distance = distance < LFixed.zero ? -distance : distance;

                if (distance <= mCarData.CarRange)
                {
                    this.AddToList(target.Model);
                    // Heroes of both teams in range go through the talent check; only the talent's
                    // own parameters decide whether a buff is added.
                    this.AddTalentTagBuff(target);
                }
                else
                {
                    // Leaving range removes the talent buff, so it lasts only while the hero stays
                    // near the car.
                    this.RemoveTalentTagBuff(target);
                }
            }
        }
        /// <summary>
        /// Uses only the first TalentCarBuff talent: its Param is the buff ID, 0 means no buff, and
        /// the buff is added only when the hero lacks it and the comma-separated ParamString
        /// includes the ATTACKER status value.
        /// </summary>
        private void AddTalentTagBuff(KernalEntity entity)
        {
            var talnetList = entity.Model.AllTalents.TryGetList(E_Feature.TalentCarBuff);
            if (talnetList != null)
            {
                var talent = talnetList[0];
                if(null != talent)
                {
                    int buffid = talnetList[0].Param;
                    if(0 == buffid)
                    {
                        return;
                    }
                    var buff = entity.Model.AllBuffs.GetBuff(buffid);
                    if(null == buff)
                    {
                        var list = KernalCache.Instance.SplitManager.GetListInt(talent.ParamString, ',');
                        if(list.Contains((int) K_E_CAR_STATUS.ATTACKER))
                        {
                            KActionRoot.Current.AddBuff(buffid, entity, null, null, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads heroes from KEntityManager.Current rather than the cache's EntitiesManager, and
        /// removes the talent buff from each one.
        /// </summary>
        public void StopTalentTagBuff()
        {
            var list = KEntityManager.Current.Heros.GetList();
            if(null == list)
            {
                return;
            }
            for (var i = 0; i < list.Count; ++i)
            {
                if(null == list[i])
                {
                    continue;
                }
                var hero = list[i].value;
                RemoveTalentTagBuff(hero);
            }
        }
        /// <summary>
        /// Mirror of AddTalentTagBuff: removes the buff only when the hero has it and the talent's
        /// ParamString lists the ATTACKER status value.
        /// </summary>
        private void RemoveTalentTagBuff(KernalEntity entity)
        {
            var talnetList = entity.Model.AllTalents.TryGetList(E_Feature.TalentCarBuff);
            if (talnetList != null)
            {
                var talent = talnetList[0];
                if (null != talent)
                {
                    int buffid = talent.Param;
                    var buff = entity.Model.AllBuffs.GetBuff(buffid);
                    if (null != buff)
                    {
                        var list = KernalCache.Instance.SplitManager.GetListInt(talent.ParamString, ',');
                        if (list.Contains((int)K_E_CAR_STATUS.ATTACKER))
                        {
                            entity.Model.AllBuffs.RemoveByID(buffid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts a hero into the attacker set when it shares the car's team, otherwise the defender
        /// set; the range counter on the model is bumped on every frame the hero stays in range.
        /// </summary>
        public void AddToList(KernalEntityModel gameModel)
        {
            XHashSet<int> list = gameModel.TeamID == this.AttackerTeamID ? mCarData.AttackerList : mCarData.DefenderList;
            list.Add(gameModel.ID);
            gameModel.AddInCarOrBossRangeTimes();
        }
        /// <summary>
        /// Status from the two counts: both zero gives LEISURE unless already DEFENDER or
        /// RETROGRESS, which then persist; both nonzero gives NEUTRALITY; only attackers gives
        /// ATTACKER with the count, for example 2 and 0 gives ATTACKER with 2; only defenders gives
        /// DEFENDER with the count.
        /// </summary>
        private void CalCarSpeed()
        {
            if (mCarData == null || mCarData.AttackerList == null)
            {
                return;
            }

            int attackerCarNum = mCarData.AttackerList.Count; 
            int defenderCarNum = mCarData.DefenderList.Count;

            if (attackerCarNum == 0 && defenderCarNum == 0 && mCarData.CarCurStatus != K_E_CAR_STATUS.DEFENDER && mCarData.CarCurStatus != K_E_CAR_STATUS.RETROGRESS)
            {
                mCarData.SetCarCurStatus(K_E_CAR_STATUS.LEISURE);
            }

            if (attackerCarNum > 0 && defenderCarNum > 0)
            {
                mCarData.SetCarCurStatus(K_E_CAR_STATUS.NEUTRALITY);
            }

            if (attackerCarNum > 0 && defenderCarNum == 0)
            {
                mCarData.SetCarCurStatus(K_E_CAR_STATUS.ATTACKER, attackerCarNum);
            }

            if (defenderCarNum > 0 && attackerCarNum == 0)
            {
                mCarData.SetCarCurStatus(K_E_CAR_STATUS.DEFENDER, defenderCarNum);
            }
        }


        /// <summary>
        /// Car hit rectangle taken from the entity's trigger info; shared with physics and the
        /// pathfinder while registered.
        /// </summary>
        private KRectInfo mCarChecker;

        /// <summary>
        /// Sends the car time, rounded, to the battle report when one exists.
        /// </summary>
        private void ReportCarTotalTime(LFixed teamCarTime)
        {
            var gameScene = KGameScene.Current;
            if (null != gameScene && null != gameScene.mBattleReport)
            {
                gameScene.mBattleReport.GetCarTime(teamCarTime.round);
            }
        }
        /// <summary>
        /// Time spent continuously in LEISURE or DEFENDER status; any other status clears it.
        /// </summary>
        private LFixed mElapsedTime = LFixed.zero;
        /// <summary>
        /// After DELAY_TIME of 4 in LEISURE or DEFENDER the car switches to RETROGRESS and the
        /// timer restarts; since CalCarSpeed does not replace RETROGRESS when nobody is in range,
        /// it lasts until a hero enters range.
        /// </summary>
        private void UpdateState(LFixed t)
        {
            int attackerCarNum = mCarData.AttackerList.Count;
            int defenderCarNum = mCarData.DefenderList.Count;

            if (mCarData.CarCurStatus == K_E_CAR_STATUS.LEISURE || mCarData.CarCurStatus == K_E_CAR_STATUS.DEFENDER)
            {
                mElapsedTime += t;
                if (mElapsedTime >= (DELAY_TIME))
                {
                    mElapsedTime = LFixed.zero;
                    mCarData.SetCarCurStatus(K_E_CAR_STATUS.RETROGRESS, mCarData.DefenderList.Count);
                }
            }
            else
            {
                mElapsedTime = LFixed.zero;
            }
        }
        private Vec3 mOldCarPos;

        /// <summary>
        /// UpdateState runs first so a status change takes effect in the same frame's movement.
        /// </summary>
        private void MoveCar(LFixed t)
        {
            UpdateState(t);
            // Saved before moving so FlickOtherEntity pushes units away from where the car was,
            // not where it lands.
            mOldCarPos = this.mCar.Transform.position;
			mTrackUtil.CalLogicTransPos(mCarData.CarSpeed.Current, t, ref mPR, ref mCarStep);
            // At or before the path start the speed is zeroed so the ratio does not keep falling.
            if (mPR <= LFixed.zero)
            {
                mCarData.CarSpeed.Current = LFixed.zero;
            }
            mCarData.CurPathRatio = mPR;
            if (mPR >= LFixed.one)
            {
                FinishedCarPathHandle();
				// Clears the arrival flag after finishing so the track helper does not report
				// arrival again.
				mTrackUtil.IsArrive = false;
            }
        }
        #region Finish_Logic
        /// <summary>
        /// Marks the path done and resets car data; the next DoUpdate then calls StopCar.
        /// </summary>
        public void FinishedCarPathHandle()
        {
            mIsActiveAddTime = false;
            this.IsFinished = true;

			if(null != mCarData)
			{
				mCarData.ResetData();
			}
        }

        /// <summary>
        /// Resumes updates and loads the next stage of the path.
        /// </summary>
        private void SceneMovieEnd(int idx)
        {
            mPause = false;
            this.ChangePath();
        }

        /// <summary>
        /// Announces stage success, then adds this path's transportation_time to the leftover
        /// residue, so unused time carries over: residue 3 plus a table value of 60 gives 63.
        /// </summary>
        private void ChangePath()
        {
            KernalCache.Instance.BattleNotifier.DispatchCmd("GAME_CARMODE_STAGE_SUCCESS");
            st = LFixed.zero;
            LFixed t = mCarData.mPathResidue;
            t += Fix.ToFix(mCarData.PVPRecord.transportation_time[mCarData.mCurPathIdx]);
			mCarData.mPathResidue = t;
            mCarData.mAdditionalTime = LFixed.zero;
            mIsActiveAddTime = false;
            // Uses mCurPathIdx as it stands; this method does not change it.
            KBezierPointList list = KernalCache.Instance.KBezierData.GetList(mCarData.mCurPathIdx);
            mCarData.mCurPathDistance = list.PathDistance;
			if (mTrackUtil != null)
			{
				mTrackUtil.Reset(list, mCarData.mCurPathDistance);
			}
        }

        /// <summary>
        /// Pauses and finishes the car, then reports total time as mPathTotalTime minus
        /// mPathResidue plus mAdditionalTime: 120, 30 and 5 report 95.
        /// </summary>
        public void EndAllPath()
        {
            this.mPause = true;
            this.IsFinished = true;
            mIsActiveAddTime = false;
			this.ReportCarTotalTime(mCarData.mPathTotalTime - mCarData.mPathResidue + mCarData.mAdditionalTime);

            if (mCarData != null)
            {
                mCarData.mAdditionalTime = LFixed.zero;
                mCarData.CarSpeed.Current = LFixed.zero;
            }

            KernalCache.Instance.BattleNotifier.DispatchCmd("GAME_CARMODE_BATTLE_SUCCESS");
        }
        /// <summary>
        /// Clears additional time and car data, then announces battle failure.
        /// </summary>
        public virtual void GameFail()
        {
            mIsActiveAddTime = false;
            if (mCarData != null)
            {
                mCarData.ResetData();
            }
            KernalCache.Instance.BattleNotifier.DispatchCmd("GAME_CARMODE_BATTLE_FAIL");
        }
        #endregion
    }

    /// <summary>
    /// Turret that keeps its behaviour tree off during an intro animation, then draws a line effect
    /// to whatever target the tree holds under key 1.
    /// </summary>
    public class KSummonAI_DefenseBattery : KBehaviourTreeAIComponent
    {
        private string mBatteryEffectPath;
        private string mLinePath;

        private const string InAnim = "PaoTai_In";
        /// <summary>
        /// Key under which the behaviour tree stores the current target.
        /// </summary>
        const int mTargetKey = 1;
        private KernalEntity mBatteryEffect;
        private KernalEntity mLineEffect;

        /// <summary>
        /// The battery effect is created once and reused across Init calls, then reattached to the
        /// entity at unit scale.
        /// </summary>
        public void Init(string TreeName, string SummonEffect1, string SummonEffect2, int skinid = 1)
        {
            base.Init(TreeName);

            mBatteryEffectPath = SummonEffect1;
            mLinePath = SummonEffect2;
            this.parentSkinID = skinid;
            if (mBatteryEffect == null)
            {
                mBatteryEffect = KernalCache.Instance.Factory.CreateSkillEntity(mBatteryEffectPath, parentSkinID, Entity.Model.TeamID, Entity);
            }
            mBatteryEffect.AttachTo(Entity, Vec3.zero, Rot.identity, E_AttachPoint.NULL.ToInt(), 0, true);
            mBatteryEffect.Transform.localScale = Vec3.one;
        }
        private LFixed time = LFixed.zero;

        public override void Start()
        {
            base.Start();
            // The tree stays inactive until AnimFinish runs after the intro animation's length.
            mAITree.Active = false;

            var anim = this.Entity.KAnim;
            anim.mUpAct = string.Empty;
            anim.mLowAct = string.Empty;
            anim.Decision.PlaySkill(InAnim);
            LFixed ta = anim.GetAnimTime(InAnim);
            // The timeout ID is kept so Reset and OnDispose can cancel it; -1 means none is
            // pending.
            animFinishTimeout = KernalCache.Instance.DriverTimer.SetTimeout<object>(mAnimFinish, ta, null);
        }

        public override void Reset()
        {
            base.Reset();
            RemoveLineEffect();
            // Cancels a pending intro timeout so it cannot reactivate the tree after reset.
            if (animFinishTimeout >= 0)
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(animFinishTimeout);
                animFinishTimeout = -1;
            }
        }

        /// <summary>
        /// Each update draws the line to the tree's current target or removes it when there is
        /// none; returning false keeps the component running.
        /// </summary>
        public override bool OnUpdate()
        {
            base.OnUpdate();
            KernalEntity target = null;
            var value = mAITree.GetValue<KernalEntity>(mTargetKey);
            if (value != null)
            {
                target = value.value;
            }
            if (target != null)
            {
                SetLineEffect(target);
            }
            else
            {
                if (mLineEffect != null)
                {
                    RemoveLineEffect();
                }
            }
            return false;
        }

        private System.Action<ITimerContext> mAnimFinish;

        /// <summary>
        /// The callback delegate is built once and stored so every SetTimeout call receives the
        /// same instance.
        /// </summary>
        public KSummonAI_DefenseBattery()
        {
            mAnimFinish = AnimFinish;
        }

        private void AnimFinish(ITimerContext ti)
        {
            animFinishTimeout = -1;
            mAITree.Active = true;
        }

        private int parentSkinID = 1;
        private int animFinishTimeout = -1;
        /// <summary>
        /// The timeout is only removed while the cache and its timer still exist; the ID is cleared
        /// either way.
        /// </summary>
        protected override void OnDispose()
        {
            mBatteryEffect = mBatteryEffect.TryDispose();
            mLineEffect = mLineEffect.TryDispose();
            mAnimFinish = mAnimFinish.TryDispose();
            if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null && animFinishTimeout >= 0)
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(animFinishTimeout);
            }
            animFinishTimeout = -1;
            base.OnDispose();
        }

        /// <summary>
        /// Creates the line effect on first use, then every frame reattaches its start to this
        /// entity and its other end to the target.
        /// </summary>
        private void SetLineEffect(KernalEntity target)
        {
            if (mLineEffect == null)
            {
                mLineEffect = KernalCache.Instance.Factory.CreateSkillEntity(mLinePath, parentSkinID, Entity.Model.TeamID, Entity);
            }
            mLineEffect.AttachTo(Entity, Vec3.zero, Rot.identity, E_AttachPoint.NULL.ToInt(), 0, true);
            mLineEffect.AttachTo2(target, E_AttachPoint.NULL.ToInt());
        }

        /// <summary>
        /// Releases the effect through the factory at once and drops the reference so the next
        /// target creates a fresh one.
        /// </summary>
        private void RemoveLineEffect()
        {
            if (mLineEffect != null)
            {
                var factory = KernalCache.Instance.Factory;
                factory.ImmediatelyReleaseSkillEntity(mLineEffect);
                mLineEffect = null;
            }
        }
    }
    /// <summary>
    /// Turret that plays an intro animation, then loops its attack animation and shows a fire
    /// effect while the tree holds a target, stopping both when it has none.
    /// </summary>
    public class KSummonAI_HighestAlert : KBehaviourTreeAIComponent
    {
        private const int mTargetKey = 1;
        private const string mAttackEffectPath = "Skill/Barik/yijijiebei/Prefab/flo_yjjb";

        private const string InAnim = "PaoTai_In";
        private const string AttAnim = "PaoTai_Attack2";
        private KernalEntity AttackEffect;

        public void Init(string TreeName, int skinID = 1)
        {
            base.Init(TreeName);
            this.parentSkinID = skinID;
        }
        public override void Start()
        {
            base.Start();
            var anim = this.Entity.KAnim;
            anim.mUpAct = string.Empty;
            anim.mLowAct = string.Empty;
            // The intro plays at the P_Skill_Down1 action priority.
            anim.Decision.PlaySkill(InAnim, LFixed.zero, KernalCache.Instance.ActPriority.P_Skill_Down1);
        }
        public override void Reset()
        {
            base.Reset();
            var anim = this.Entity.KAnim;
            anim.Decision.PlayDefault();
            HideAttackEffect();
            if (animFinishTimeout >= 0)
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(animFinishTimeout);
                animFinishTimeout = -1;
            }
        }
        /// <summary>
        /// Target is read each update; with a target the attack effect is ensured and the attack
        /// animation is played, otherwise the effect is released and the skill animation stopped.
        /// </summary>
        public override bool OnUpdate()
        {
            base.OnUpdate();
            KernalEntity target = null;
            var value = mAITree.GetValue<KernalEntity>(mTargetKey);
            if (value != null)
            {
                target = value.value;
            }

            var anim = this.Entity.KAnim;
            if (target != null)
            {
                ShowAttackEffect();
                anim.Decision.PlaySkill(AttAnim, LFixed.maxValue);
            }
            else
            {
                HideAttackEffect();
                anim.Decision.StopSkill();
            }

            return false;
        }

        private int parentSkinID = 1;
        private System.Action<ITimerContext> mAnimFinish;
        public KSummonAI_HighestAlert()
        {
            mAnimFinish = AnimFinish;
        }

        private int animFinishTimeout = -1;

        private void AnimFinish(ITimerContext ti)
        {
            animFinishTimeout = -1;
            mAITree.Active = true;
        }
        protected override void OnDispose()
        {
            animFinishTimeout = -1;
            AttackEffect = AttackEffect.TryDispose();
            mAnimFinish = mAnimFinish.TryDispose();
            if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null && animFinishTimeout >= 0)
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(animFinishTimeout);
                animFinishTimeout = -1;
            }
            base.OnDispose();

        }

        /// <summary>
        /// Created once per showing, then reattached at the FIRE attach point every frame while a
        /// target exists.
        /// </summary>
        private void ShowAttackEffect()
        {
            if (AttackEffect == null)
            {
                AttackEffect = KernalCache.Instance.Factory.CreateSkillEntity(mAttackEffectPath, parentSkinID, Entity.Model.TeamID, Entity);
            }
            AttackEffect.AttachTo(Entity, Vec3.zero, Rot.identity, E_AttachPoint.FIRE.ToInt(), 0, true);
        }

        private void HideAttackEffect()
        {
            if (AttackEffect != null)
            {
                var factory = KernalCache.Instance.Factory;
                factory.ImmediatelyReleaseSkillEntity(AttackEffect);
                AttackEffect = null;
            }
        }
    }

    /// <summary>
    /// Supply point that buffs one nearby same-team hero, then goes inactive until mResetTime has
    /// elapsed.
    /// </summary>
    public class KSupplyAIComponent : KAIComponent
    {
        private int checkFrame;
        private int mTempFrame;
        private KernalEntity mGE;
        private KernalEntityModel mGEM;

        private LFixed mCheckRange;
        public LFixed mResetTime;
        public LFixed mElaspeTime;
        private int mSkillStyle;
        private int mHpBuffID;
        public bool mIsActive;

        public KSupplyAIComponent()
        {

        }
        public override void Init()
        {
            base.Init();
            mGE = this.Entity;
            mGEM = this.Entity.Model;
            InitData();
        }
        /// <summary>
        /// Reads check interval, radius and buff ID from constants; buff_param "1" selects
        /// SS_Skill, any other number or an empty value selects SS_Some, and a missing buff row
        /// returns before the reset time is read or mIsActive is set.
        /// </summary>
        private void InitData()
        {
            checkFrame = E_ConstantValue.GetIntValue(E_ConstantValue.HP_BUFF_CHECK_FRAME);
            mCheckRange = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.HP_BUFF_RADIUS);
            mHpBuffID = E_ConstantValue.GetIntValue(E_ConstantValue.SUPPLY_HP_BUFF);

            TBL.X_Buff.Data.Values data;
            TBL.X_Buff.Data.map.TryGetValue(mHpBuffID, out data);
            if (data == null)
            {
                return;
            }

            if (StringExt.Filled2(data.buff_param))
            {
                // int.Parse throws on text that is not a whole number.
                int styleParam = int.Parse(data.buff_param);
                mSkillStyle = styleParam == 1 ? (int)E_SkillStyle.SS_Skill : (int)E_SkillStyle.SS_Some;
            }
            else
            {
                mSkillStyle = (int)E_SkillStyle.SS_Some;
            }
            mResetTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.HP_BUFF_RESET_TIME);
            mElaspeTime = LFixed.zero;
            mIsActive = true;
        }

        /// <summary>
        /// While the supply is alive, the inactive countdown runs before the buff check; returning
        /// false means this component never finishes by itself.
        /// </summary>
        protected override bool DoUpdate()
        {
            if (!mGEM.HP.IsDead)
            {
                if (!mIsActive)
                {
                    mElaspeTime += GameConfig.FTime;
                    if (mElaspeTime >= mResetTime)
                    {
                        ChangeToReliveState();
                    }
                }
                OnCheckAddHpBuff();
            }
            return false;
        }

        /// <summary>
        /// Runs the scan once every checkFrame frames: with checkFrame 10 it runs on frames 10, 20
        /// and so on.
        /// </summary>
        private void OnCheckAddHpBuff()
        {
            mTempFrame++;
            if (mTempFrame < checkFrame)
            {
                return;
            }
            mTempFrame = 0;

            if (mIsActive)
            {
                var entitiesManager = KernalCache.Instance.EntitiesManager;
                var pool = KernalCache.Instance.PoolManager.KernalEntityList_Pool;
                // Borrowed list from a pool; it is returned at the end so each scan reuses
                // storage.
                var arrayPool = pool.Get();

                entitiesManager.PutDicToList(arrayPool, entitiesManager.Heros);
                entitiesManager.PutDicToList(arrayPool, entitiesManager.Summons);

                for (int i = 0, iMax = arrayPool.Count; i < iMax; ++i)
                {
                    var entity = arrayPool[i];
                    if (entity != null)
                    {
                        KernalEntity e = entity;
                        if (e != null && e.Model != null)
                        {
                            KernalEntityModel m = e.Model;
                            if (e.EntityType == E_KernalEntityType.HERO && !m.HP.IsDead && m.TeamID == mGEM.TeamID)
                            {
                                // ExecuteAddHpBuff clears mIsActive, so this recheck stops later
                                // heroes in the same scan and only the first qualifying hero is
                                // buffed.
                                if (mIsActive)
                                {
                                    if (IsInBigBuffRange(e))
                                    {
                                        if (!IsPowerFull(e))
                                        {
                                            ExecuteAddHpBuff(e);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                pool.Put(arrayPool);
            }
        }
        /// <summary>
        /// Straight-line distance; a hero exactly at mCheckRange still counts as in range.
        /// </summary>
        private bool IsInBigBuffRange(KernalEntity entity)
        {
            Vec3 enemyPos = entity.Transform.position;
            Vec3 myPos = mGE.Transform.position;
            if (Vec3.Distance(enemyPos, myPos) > mCheckRange)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// True when any skill of the configured style has full power, which makes the hero skip
        /// the buff.
        /// </summary>
        private bool IsPowerFull(KernalEntity entity)
        {
            KSkillStatusInfo skillstatus = entity.Model.SkillStatusInfo;
            if (skillstatus != null)
            {
                KSkillInfo[] arr = skillstatus.mSkillInfos;
                for (int i = 0, iMax = arr.Length; i < iMax; ++i)
                {
                    KSkillInfo skillInfo = arr[i];
                    if (skillInfo.Record.skill_style == mSkillStyle)
                    {
                        KSkillPowerInfo powerInfo = skillInfo.Power;
                        if (powerInfo != null && powerInfo.IsFullPower)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the buff, records the supply use and healing in the battle report when one
        /// exists, and starts the countdown.
        /// </summary>
        private void ExecuteAddHpBuff(KernalEntity desc)
        {
            KernalCache.Instance.ActionRoot.AddBuffWithoutSkillInfo(mHpBuffID, desc);

            KGameScene gameScene = KGameScene.Current;
            if (null != gameScene && null != gameScene.mBattleReport)
            {
                gameScene.mBattleReport.SupplyUse(mGEM.ID);
                ExecuteAddHpReport(mHpBuffID);
            }

            ChangeToCountDownState();
        }

        private void ExecuteAddHpReport(int buffID)
        {
            KGameScene gameScene = KGameScene.Current;
            if (null != gameScene && null != gameScene.mBattleReport)
            {
                TBL.X_Buff.Data.Values data;
                TBL.X_Buff.Data.map.TryGetValue(buffID, out data);
                if (data == null)
                {
                    return;
                }

                var report = gameScene.mBattleReport;
                // Reports the buff's instant_value from its table row against the supply's team.
                report.SupplyAddHp((int)mGEM.TeamID, data.instant_value);
            }
        }

        private void ChangeToCountDownState()
        {
            mIsActive = false;
            mElaspeTime = LFixed.zero;
        }

        private void ChangeToReliveState()
        {
            mIsActive = true;
        }

        /// <summary>
        /// Refills the supply's HP and makes it ready to buff immediately.
        /// </summary>
        public override void Reset()
        {
            mGEM.HP.ResetValue();
            mIsActive = true;
            mElaspeTime = LFixed.zero;
        }
        protected override void OnDispose()
        {
            base.OnDispose();
            mGE = null;
            mGEM = null;
        }
    }
}
