/*
 * Selects targets inside a circle, or a ring, around a configured centre as one step of a skill's
 * action graph, and reports what it found through timing events and parent parameters. Start reads
 * the radius, scale, centre and exclusion lists through InitParam and spawns an optional visual
 * effect. Detection then runs either at once or after DetectionDelay. UpdateSelf advances the
 * clock and finishes once detection has run and the effect's timer has expired. StartDetection
 * builds a pooled circle shape, queries physics, and passes each hit through exclusion, type and
 * team rules to fill descInfoList and nearestDesc. Later actions read the centre, the hits and the
 * scale from GetParentActionParam, and Reset clears the per-run state.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	/// <summary>
	/// 圆形范围检测
	/// </summary>
	public class KOpCircleRange : KBaseAction
	{
		/// <summary>
		/// Editor configuration that drives every step; OnEditorInfoChange rebinds it to the
		/// current EditorInfo.
		/// </summary>
		public CircleRangeInfo Model;

		/// <summary>
		/// 用于获取天赋数值
		/// </summary>
		public const string TalentChange = "TalentChange";

		/// <summary>
		/// Circle centre read from Model.CircleCenter. It places the effect, and it is the origin
		/// given to the shield filter.
		/// </summary>
		private Vec3 startPos;
		/// <summary>
		/// Accepted targets of the last detection, in physics-list order. KC_DESCLIST hands out
		/// this same instance, and Reset clears it.
		/// </summary>
		private List<KernalEntity> descInfoList;
		/// <summary>
		/// Last accepted entity in list order, not a distance pick. Each accepting branch
		/// overwrites it, so with accepted hits A then B it ends as B.
		/// </summary>
		private KernalEntity nearestDesc;

		private int mAbsBulletValue;
		/// <summary>
		/// Radius after scaling; for example, a base range of 4 with a scale of 1.5 gives 6.
		/// StartDetection may replace or extend the radius, but only on the circle shape.
		/// </summary>
		private LFixed mCircleRadius;
		private LFixed mCircleScale;

		/// <summary>
		/// Time accumulated by UpdateSelf and compared with DetectionDelay.
		/// </summary>
		private LFixed sumTime;
		private bool isDetection;

		private KernalEntity mEffect;
		private KernalEntity mFloodEffect;
		/// <summary>
		/// Set when the effect timer fires, or at once when no effect is configured. Finishing
		/// needs it together with isDetection.
		/// </summary>
		private bool isEffectOver;
		/// <summary>
		/// Delegate made once in the constructor, so every SetTimeout call reuses the same
		/// instance.
		/// </summary>
		private Action<ITimerContext> mEffectOver;

		/// <summary>
		/// Entities that are never selected. The list survives Reset when NotDestroyImmediateExcept
		/// is set, and each Start then appends to it again.
		/// </summary>
		private List<KernalEntity> ExceptDescList = new List<KernalEntity>();
		private List<KernalEntity> tempList = new List<KernalEntity>();
		/// <summary>
		/// Second exclusion list, filled from Model.ExceptDescList and always cleared in Reset.
		/// </summary>
		private List<KernalEntity> ExceptHeroMoveDescList = new List<KernalEntity>();
		/// <summary>
		/// Consulted only while Model.Ignore is filled, so a set left from an earlier run is not
		/// used when that field is empty.
		/// </summary>
		private HashSet<KernalEntity> mIgnoreEntities = new HashSet<KernalEntity>();
		/// <summary>
		/// Summons of the configured ids, used only to fire ETT_TARGET_SUMMONS for friendly hits.
		/// Reset drops it to null and InitParam rebuilds it.
		/// </summary>
		private List<KernalEntity> summonList = new List<KernalEntity>();

		public KOpCircleRange()
		{
			Model = new CircleRangeInfo();
			SetEditorInfo(Model);

			isEffectOver = false;

			descInfoList = new List<KernalEntity>();
			mEffectOver = EffectOver;

		}

		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpCircleRange>(VmCommonActionIdEnum.COMMON_ID_1004, "圆形范围选择目标");
		}

		protected override void OnEditorInfoChange()
		{
			Model = EditorInfo as CircleRangeInfo;
		}

		protected override void Reset()
		{
			base.Reset();

			mCircleRadius = LFixed.zero;
			mCircleScale = LFixed.one;
			mAbsBulletValue = 0;

			// Both effects are released here, so StartEffect creates a fresh one on the next Start
			// because mEffect is null again.
			ReleaseSkillEntity(ref mEffect, true);
			ReleaseSkillEntity(ref mFloodEffect, true);
			isEffectOver = false;

            // With NotDestroyImmediateExcept set, the exclusions carry into the next run.
            if(!Model.NotDestroyImmediateExcept)
            {
                ExceptDescList.Clear();
            }

			if(ExceptHeroMoveDescList != null)
			{
				ExceptHeroMoveDescList.Clear();
			}

			startPos = Vec3.zero;
			descInfoList.Clear();

            nearestDesc = null;

			if (summonList != null)
			{
				summonList.Clear();
				summonList = null;
			}
		}

		protected override void Start(KBaseAction prevNode)
		{
			base.Start(prevNode);
			InitParam(prevNode);
			EventTiming((int)EventTimingTypeEnum.ETT_START);
			// InitParam already runs StartEffect when DetectionDelay is zero or less. This null
			// check keeps a second effect from spawning in that case, and it starts the effect
			// here when detection is delayed.
			if (mEffect == null)
			{
				StartEffect();
			}
		}

		private void InitParam(KBaseAction parent)
		{
            // Base range comes first, then the scale. A RadiusScale parent parameter wins, then a
            // ScaleValue whose raw value is positive, and otherwise the scale is 1.
            mCircleRadius = GetRange(Model.CircleRadius, Model.CircleRadiusType);

            //改变了大小后的半径;
            if (Model.RadiusScale.Filled())
            {
                SetParamValue_Fixed(parent, Model.RadiusScale, out mCircleScale);
            }
            else if (Model.ScaleValue.L > 0)
            {
                mCircleScale = Model.ScaleValue;
            }
            else
            {
                mCircleScale = LFixed.one;
            }

            // For example, radius 4 with scale 1.5 becomes 6.
            if (mCircleScale != LFixed.one)
            {
                mCircleRadius *= mCircleScale;
            }

            if (Model.AbsBulletValue.Filled())
			{
				SetParamValue_Int(parent, Model.AbsBulletValue, out mAbsBulletValue);
			}
			// The centre comes from a parent parameter. When no effect exists, it is also where
			// the detection circle is placed.
			SetParamValue_Vec3(parent, Model.CircleCenter, out startPos);

			if (Model.Ignore.Filled())
			{
				SetParamValue(parent, Model.Ignore, out mIgnoreEntities);
			}

			if (Model.SummonID.Filled())
			{
				if (summonList != null)
				{
					summonList.Clear();
				}
				else
				{
					summonList = new List<KernalEntity>();
				}
				// Summon ids are a split list. Every summon that SkillInfo.Parent.SummonInfo
				// returns for each id is collected, and ids with no summons add nothing.
				List<int> allSummonIds = KernalCache.Instance.SplitManager.GetListInt(Model.SummonID);

				for (int i = 0, max = allSummonIds.Count; i < max; i++)
				{
					int summonRootID = allSummonIds[i];
					List<KernalEntity> curSummonTypeMore = SkillInfo.Parent.SummonInfo.GetSummonsByID(summonRootID);
					if (curSummonTypeMore != null)
					{
						summonList.AddRange(curSummonTypeMore);
					}
				}
			}

			if (Model.Except.Filled())
			{
				// Except is a '|'-separated list of parameter keys, and each resolved entity is
				// excluded. With ShieldAsTarget, a shield's parent entity is excluded as well.
				string[] exceptPath = KernalCache.Instance.SplitManager.GetListString(Model.Except, '|');
				for (int i = 0, max = exceptPath.Length; i < max; i++)
				{
					string key = exceptPath[i];
					KernalEntity target = null;
					SetParamValue(parent, key, out target);

					if (target != null)
					{
						ExceptDescList.Add(target);
						if (target.EntityType == (int)E_KernalEntityType.SHIELD && Model.ShieldAsTarget)
						{
							KernalEntity mo = target.ParentEntity.Lock();
							if (mo != null)
							{
								ExceptDescList.Add(mo);
							}
						}
					}
				}
			}
			if (Model.ExceptDescList.Filled())
			{
				// SetParamValue may replace tempList with another list, so its items are copied
				// into ExceptHeroMoveDescList.
				SetParamValue(parent, Model.ExceptDescList, out tempList);
				if (tempList != null && tempList.Count > 0)
				{
					for (int i = 0, max = tempList.Count; i < max; i++)
					{
						ExceptHeroMoveDescList.Add(tempList[i]);
					}
				}
			}
			// Detection state is rearmed on each Start. With a zero or negative delay, the effect
			// and detection run immediately, before UpdateSelf is first called.
			sumTime = LFixed.zero;
			isDetection = false;
			if (Model.DetectionDelay <= LFixed.zero)
			{
				StartEffect();
				StartDetection();
			}
		}

		/// <summary>
		/// Detection starts on the first update where sumTime strictly exceeds DetectionDelay. With
		/// a delay of 0.5 and a step of 0.25, the second update reaches 0.5 and waits, and the
		/// third reaches 0.75 and detects.
		/// </summary>
		protected override KActionResult UpdateSelf()
		{
			sumTime += GameConfig.FTime;
			if (!isDetection && sumTime > Model.DetectionDelay)
			{
				StartDetection();
			}
			if (isDetection && isEffectOver)
			{
				return KActionResult.FINISHED;
			}
			return KActionResult.CONTINUE;
		}

		private void StartEffect()
		{
			// Without an effect there is no timer to wait for, so the action can finish right
			// after detection.
			if (!Model.Effect.Filled())
			{
				isEffectOver = true;
				return;
			}

			int teamID = SkillInfo.Entity.Model.TeamID;
            mEffect = KCache.Factory.CreateSkillEntity(Model.Effect, null, SkillInfo.GetCasterSkinID, teamID, SkillInfo.Entity);

			mEffect.SetUseGrassCheck(false);

			Vec3 pos = startPos;

			// FLOOR sets the effect's height from the terrain height at the centre's x and z.
			if (Model.EffectHightType == E_CirleRange_HightType.FLOOR)
			{
				pos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(pos.x, pos.z);
			}
			else if (Model.FloorEffect.Filled() && Model.EffectHightType == E_CirleRange_HightType.CENTER)
			{
				// For CENTER, a floor effect is spawned only when the centre's height lies within
				// LFixed._01 of the terrain height, on either side.
				Vec3 testPos = pos;
				testPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(testPos.x.ToFix(), testPos.z.ToFix());

				LFixed deltaY = testPos.y - pos.y;
				if (deltaY < LFixed._01 && -deltaY < LFixed._01)
				{
					mFloodEffect = KCache.Factory.CreateSkillEntity(Model.FloorEffect, null, SkillInfo.GetCasterSkinID, teamID, SkillInfo.Entity);
					mFloodEffect.Transform.position = testPos;
				}
			}
			mEffect.Transform.position = pos;

            // The effect is scaled by the same factor as the radius.
            if (mCircleScale != LFixed.one)
                mEffect.Transform.localScale = Vec3.one * mCircleScale;

            // The configured Duration of Model.Effect sets the timer that marks isEffectOver.
            LFixed effectTime = Model.SkillEffectConfigDic[Model.Effect].Duration;
			SetTimeout(mEffectOver, effectTime);
		}

		private void EffectOver(ITimerContext ti)
		{
			isEffectOver = true;
		}

		private void StartDetection()
		{
			isDetection = true;
			// The shape comes from a pool and is returned with Release right after the physics
			// query.
			KCircleInfo mCircle = KCircleInfo.Get();

			// When an effect exists, the circle copies the effect's transform, including the scale
			// set in StartEffect. Otherwise the circle sits at startPos with no rotation and unit
			// scale.
			if (mEffect != null)
			{
				mCircle.mLogicTransform.CopyFrom(mEffect.Transform);
			}
			else
			{
				mCircle.mLogicTransform.position = startPos;
				mCircle.mLogicTransform.rotation = Rot.identity;
				mCircle.mLogicTransform.localScale = Vec3.one;
			}

			// Radius overrides apply in order, and later ones win. A card value for the first CEID
			// comes first, then a non-zero TalentChange status value. Last, the first talent id
			// adds its value divided by 100; for example, 150 adds 1.5.
			if (Model.CircleRadiusCEIDList != null && Model.CircleRadiusCEIDList.Count > 0)
			{
				int CEID = Model.CircleRadiusCEIDList[0];
				LFixed cardValue = KCache.CardUtil.GetCardValue(CEID, SkillInfo.Entity, mCircleRadius);

				mCircle.radius = cardValue;
			}
			else
			{
				mCircle.radius = mCircleRadius;
            }
            //用于判断是否由天赋提升半径，获取天赋值时，
            if (Model.TalentChange)
            {
                KUserStatus userStatus = SkillInfo.GetUserStatus();
                LFixed value = userStatus.TryGetFiexed(TalentChange);
                if (value != LFixed.zero)
                {
                    mCircle.radius = value;
                }
            }

			if (Model.CircleRadiusTalentIDList != null && Model.CircleRadiusTalentIDList.Count > 0)//获取天赋不做乘法;
			{
				int recordID = Model.CircleRadiusTalentIDList[0];
				KTalentInfo info = SkillInfo.Entity.Model.AllTalents.GetTalentByID(recordID);
				if (info != null)
				{
					LFixed Range = info.Value / LFixed._100;	//右边要乘100的值;
					if (Range != LFixed.zero)
					{
						mCircle.radius = mCircle.radius + Range;
					}
				}
			}

			// mSizer receives the radius minus AnnulusWidth; for example, 6 - 2 = 4. With a zero
			// width it is not set.
			if (Model.AnnulusWidth != LFixed.zero)
			{
				mCircle.mSizer = mCircle.radius - Model.AnnulusWidth;
			}

			mCircle.CalculatePoints();
			KPhys.ContentList detectionContents = KCache.Phys.Check(mCircle);
			mCircle.Release();

			// Unless PierceSheld is set, hits are filtered by FindTargetsExceptShield around
			// startPos for the caster's team. Only in that case is detectionContents released at
			// the end.
			if (!Model.PierceSheld)
			{
				detectionContents = detectionContents.FindTargetsExceptShield(ref startPos, Model.CheckSheld
                    , SkillInfo.Parent.TeamID);
			}
			// The loop walks a clone, which is released after the loop with Release(false).
			KPhys.ContentList physlist = detectionContents.Clone();

			for (int i = 0, max = physlist.Count; i < max; i++)
			{
				KPhys.Content content = physlist[i];
				KTrigger ktrigger = content.Target;
				if (ktrigger == null)
				{
					continue;
				}
                // Only ENTITY and WALL triggers can become targets; every other tag is ignored.
                switch (ktrigger.Tag)
				{
					case E_TagI.ENTITY:
					case E_TagI.WALL:
						KernalEntity descEntity = ktrigger.Entity;
						if (descEntity == null)
						{
							continue; ;
						}
						// Exclusion checks run before the attack and type filters. When
						// ShieldAsTarget is on, a shield is also skipped if its parent entity is
						// excluded.
						if (Model.Ignore.Filled() && mIgnoreEntities.Contains(descEntity))
						{
							continue;
						}
						if (ExceptDescList.Contains(descEntity))
						{
							continue;
						}

						if (ExceptHeroMoveDescList.Contains(descEntity))
						{
							continue;
						}
						if (descEntity.EntityType == (int)E_KernalEntityType.SHIELD && Model.ShieldAsTarget)
						{
							KernalEntity mod = descEntity.ParentEntity.Lock();
							if (mod != null)
							{
								if (ExceptDescList.Contains(mod))
								{
									continue;
								}

								if (ExceptHeroMoveDescList.Contains(mod))
								{
									continue;
								}
							}
						}

						// Bosses, bastions and supplies are dropped when their ignore flag is set,
						// and OnlyHero drops every non-hero. The OnlyActive, DetectionCanSee and
						// ExceptSelf filters apply last.
						if (descEntity != null && descEntity.CanBeAttacked)
						{
							if (descEntity.EntityType == (int)E_KernalEntityType.BOSS && Model.IgnoreBoss)
							{
								continue;
							}
							if (descEntity.EntityType == (int)E_KernalEntityType.BASTION && Model.IgnoreBastion)
							{
								continue;
							}
							if (descEntity.EntityType == (int)E_KernalEntityType.SUPPLY && Model.IgnoreSupply)
							{
								continue;
							}
							if (descEntity.EntityType != (int)E_KernalEntityType.HERO && Model.OnlyHero)
							{
								continue;
							}
							if (!descEntity.IsActiveEntity && Model.OnlyActive)
							{
								continue;
							}
							if (Model.DetectionCanSee && !SkillInfo.Entity.Model.HideInfo.CanSee(descEntity))
							{
								continue;
							}
							if (Model.ExceptSelf && descEntity == SkillInfo.Entity)
							{
								continue;
							}

							// A same-team shield whose parent, or whose BOMB parent's parent, is
							// the caster sets nearestDesc and fires ETT_DETECTION_TO_UP_HERO. This
							// alone does not add it to descInfoList.
							if (descEntity.EntityType == (int)(E_KernalEntityType.SHIELD)
								&& descEntity.Model.TeamID == SkillInfo.Parent.TeamID)
							{
								KernalEntity shieldParent = descEntity.GetParentEntity();
								if (shieldParent.EntityType == (int)(E_KernalEntityType.BOMB))
								{
									shieldParent = shieldParent.GetParentEntity();
								}

								if (shieldParent == SkillInfo.Entity)
								{
									nearestDesc = descEntity;
									EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_TO_UP_HERO);
								}
							}

							// Friendly hits need HitFriendHero, and BOMB entities also need
							// HitFriendSummon. Dead entities are skipped. The friendly branch
							// tests an equal team and the enemy branch an unequal team, so an
							// entity enters at most one of them.
							if (Model.HitFriendHero && descEntity.Model.TeamID == SkillInfo.Parent.TeamID)
							{
								if (!Model.HitFriendSummon && descEntity.EntityType == (int)E_KernalEntityType.BOMB)
								{
									continue;
								}
                                if (descEntity.Model.HP.IsDead)
                                {
                                    continue;
                                }
									nearestDesc = descEntity;
								descInfoList.Add(descEntity);
								EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_TO_FRIEND);
								if (descEntity == SkillInfo.Entity)
								{
									EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_TO_SELF);
								}
								if (descEntity == SkillInfo.Entity.GetParentEntity())
								{
									EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_TO_PARENT);
								}
								if (descEntity.EntityType == (int)(E_KernalEntityType.SHIELD))
								{
									EventTiming((int)EventTimingTypeEnum.ETT_HIT_SHIELD);
								}
								else
								{
									EventTiming((int)EventTimingTypeEnum.ETT_HIT_NOT_SHIELD);
								}


								if (summonList != null && summonList.Count > 0 && summonList.Contains(descEntity))
								{
									EventTiming((int)EventTimingTypeEnum.ETT_TARGET_SUMMONS);
								}
							}

							// Enemy hits need HitEnemyHero and are not checked for death. BOMB
							// enemies fire ETT_TARGET_SUMMONS_ENEMY instead of ETT_TARGET_ENEMY.
							if (Model.HitEnemyHero && descEntity.Model.TeamID != SkillInfo.Parent.TeamID)
							{
								nearestDesc = descEntity;
								descInfoList.Add(descEntity);
								EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_TO_ENEMY);
								if (descEntity.EntityType == (int)(E_KernalEntityType.SHIELD))
								{
									EventTiming((int)EventTimingTypeEnum.ETT_HIT_SHIELD);
								}
								else
								{
									EventTiming((int)EventTimingTypeEnum.ETT_HIT_NOT_SHIELD);
								}
								if (descEntity.EntityType == (int)(E_KernalEntityType.BOMB))
								{
									EventTiming((int)EventTimingTypeEnum.ETT_TARGET_SUMMONS_ENEMY);
								}
								else
								{
									EventTiming((int)EventTimingTypeEnum.ETT_TARGET_ENEMY);
								}
							}
						}
						break;
				}
			}

			physlist.Release(false);
			// Summary events follow the loop. No hits give NO_TARGET, one hit gives TARGET and
			// ONE_TARGET, and two or more give TARGET and TARGETS.
			EventTiming((int)EventTimingTypeEnum.ETT_FINISH_DETECTION);
			if (descInfoList.Count > 0)
			{
				EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_RESULT_TARGET);
				if (descInfoList.Count == 1)
				{
					EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_RESULT_ONE_TARGET);
				}
				if (descInfoList.Count > 1)
				{
					EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_RESULT_TARGETS);
				}
			}
			else
			{
				EventTiming((int)EventTimingTypeEnum.ETT_DETECTION_RESULT_NO_TARGET);
			}
            if(!Model.PierceSheld)
               detectionContents.Release(false);
		}

		public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
		{
			// With PutInActionRoot set, the action is parented under KCache.ActionRoot instead of
			// the usual parent.
			if (Model.PutInActionRoot)
			{
				return KCache.ActionRoot;
			}
			return base.CalculateParentAction(parentAction, fowardAction);
		}

		public override CommonActionParam GetParentActionParam(int id)
		{
			// The lists are handed out as the same instances this action clears in Reset.
			// ExceptDescList may also be kept across runs.
			CommonActionParam value = new CommonActionParam();
			switch (id)
			{
				case (int)KOC_CIRCLE_RANGE_KEY.KC_CENTER:
					value = startPos;
					break;
        		case (int)KOC_CIRCLE_RANGE_KEY.KC_DESCENTITY:
	        		value.O = nearestDesc;
	        		break;
				case (int)KOC_CIRCLE_RANGE_KEY.KC_DESCLIST:
					value.O = descInfoList;
					break;
				case (int)KOC_CIRCLE_RANGE_KEY.KC_EXCEPTLIST:
					value.O = ExceptDescList;
					break;
				case (int)KOC_CIRCLE_RANGE_KEY.KC_POSITION:
					// The value stays at its default when no target was found.
					if (nearestDesc != null)
						value = nearestDesc.Transform.position;
					break;
				case (int)KOC_CIRCLE_RANGE_KEY.KC_ROTATION:
					if (nearestDesc != null)
						value = nearestDesc.Transform.GetRot();
					break;
                case (int)KOC_CIRCLE_RANGE_KEY.KC_SCALE:
                    // KC_SCALE returns the scale factor, not the scaled radius.
                    value = mCircleScale;
                    break;
                case VmCommonActionIdEnum.COMMON_ID_99:
					// Returns the integer read from AbsBulletValue, or 0 when that field was not
					// filled.
					value = mAbsBulletValue;
					break;
                default:
					break;
			}
			return value;
		}
	}
}
