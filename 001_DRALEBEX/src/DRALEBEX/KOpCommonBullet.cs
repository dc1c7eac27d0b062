/*
 * Simulates one skill projectile as a step in an action chain. Start reads values from the parent
 * action to fix the start point, heading, end point, range and speed. It then creates the
 * collision circle and the visual effect, either at once or after Model.StartTime through a timer.
 * Each UpdateSelf tick computes the next position, sweeps the circle from its old position to the
 * new one through TriggerListHandle, and moves and scales the circle; hits set flags and fire
 * event timings. Once movement ends, the step waits Model.EndWaitTime and then reports FINISHED,
 * and Reset returns pooled objects and clears run state so the instance can run again.
 */
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
	public class KOpCommonBullet : KBaseAction
	{
		public CommonBulletInfo Model = null;
		/// <summary>
		/// Start point read from the parent before the rotated bullet offset is added; MakeBullet
		/// sweeps from here to startPos when StartPos is "Skill:1".
		/// </summary>
		private Vec3 OriginalStartPos;
		/// <summary>
		/// Contact point of the latest hit; InitBaseData sets it to Vec3.left * 10000 until a hit
		/// writes a real point.
		/// </summary>
		private Vec3 mHitPoint;
		/// <summary>
		/// Start point after the rotated bulletOffset is added; it is the origin for the
		/// straight-line lerps and for CalculateMoveDis.
		/// </summary>
		private Vec3 startPos;
		/// <summary>
		/// End point for straight-line types; for DIR_REFLECT, Start replaces it with mReflectPoint
		/// when a reflection is found.
		/// </summary>
		private Vec3 targetPos;
		/// <summary>
		/// Power values copied once in Start when the skill has Power, and read back through ids 10
		/// and 11.
		/// </summary>
		private LFixed mPowerNow;
		private LFixed mPowerMax;
		/// <summary>
		/// Set when a struck enemy has a NO_MAGIC_DAMAGE buff; UpdateSelf then returns FINISHED at
		/// once, skipping BulletOver and the end wait.
		/// </summary>
		private bool IsSlake = false;
		/// <summary>
		/// Entity the bullet homes toward: the locked target for LOCK, and the caster after
		/// OnDirTurn for DIR_TURN.
		/// </summary>
		private KernalEntity targetDesc;
		private Vec3 direction;
		/// <summary>
		/// Range from GetRange, optionally scaled by DistanceScale; MakeBullet turns a value of
		/// about zero or less into LFixed.maxValue.
		/// </summary>
		private LFixed MaxDistance;
		/// <summary>
		/// Heading offset added after any random spread, either read from the parent or taken from
		/// Model.RangeValue.
		/// </summary>
		private LFixed mRangeValue = LFixed.zero;
		/// <summary>
		/// Model.BulletDelta_V3 with the caster's height added to y; rotated by bulletRot and added
		/// to startPos.
		/// </summary>
		private Vec3 bulletOffset;
		private Rot bulletRot;
		/// <summary>
		/// Straight length from startPos to targetPos; the ACCELERATE progress is divided by it.
		/// </summary>
		private LFixed distance;
		/// <summary>
		/// DIR_TURN phase flag: false while flying outward, true once homing back.
		/// </summary>
		private bool isTurn = false;
		/// <summary>
		/// Distance from startPos to the last computed or hit position; id 5 divides it by
		/// MaxDistance.
		/// </summary>
		private LFixed moveDisTemp = LFixed.zero;
		private int absValue = 0;
		/// <summary>
		/// Decides in OnBeforeReset whether MISSHITTARGET fires; a slaked hit also sets it.
		/// </summary>
		private bool mHasHitHero = false;

		/*******************************************************************************************/
		private LFixed mEndWaitTime = LFixed.zero;
		/// <summary>
		/// Distance per tick for homing types, and for CONSTANTTIME the total flight duration
		/// (InitBaseData sets totalTime to it).
		/// </summary>
		private LFixed mBulletSpeed;
		private LFixed mMoveSpeed = LFixed.zero;
		/// <summary>
		/// Circle position when the bullet is made; the base for mMovedDis and for the scale lerp
		/// in BulletMove.
		/// </summary>
		private Vec3 mStartPos;
		/// <summary>
		/// Distance from mStartPos to the hit point; only enemy hits write it.
		/// </summary>
		private LFixed mMovedDis;
		private bool isHitWall = false;
		private bool isHitFriend = false;
		/// <summary>
		/// Delegates are bound once in the constructor and then passed to SetTimeout and ScaneR.
		/// </summary>
		private Action<ITimerContext> mRemoveAppearEffect;
		/// <summary>
		/// Pooled collision circle; it exists only between MakeBullet and Reset, and ids 7, 9 and
		/// 13 read it.
		/// </summary>
		private KCircleInfo mChecker = null;
		private Action<ITimerContext> mMakeBullet;
		private LFixed mBaseRadius;
		private LFixed mBulletScale = LFixed.one;
		/// <summary>
		/// UpdateSelf does nothing until MakeBullet sets this.
		/// </summary>
		private bool mIsMakeBullet = false;
		private bool isMoveFinish = false;
		/// <summary>
		/// Makes BulletMove snap the bullet to mHitPoint instead of the computed movePos.
		/// </summary>
		private bool isHitTarget = false;
		/// <summary>
		/// Time flown since the bullet was made; totalTime is the flight duration that InitBaseData
		/// derives.
		/// </summary>
		private LFixed sumTime;
		private LFixed totalTime;
		/// <summary>
		/// Ensures BulletOver and its BULLETMOVEEND event fire only once.
		/// </summary>
		private bool isOver = false;
		private Vec3 movePos;
		private Func<KPhys.ContentList, Vec3, bool> mOnScane;
		/// <summary>
		/// Pooled move handler; only DIR_REFLECT gets one, and it replaces the per-type math in
		/// CalculateMovePos.
		/// </summary>
		private KBulletMoveHandler mMoveHandler = null;
		/// <summary>
		/// Enemies read from the parent that enemy hits skip.
		/// </summary>
		private List<KernalEntity> ExceptDescList;

		/// <summary>
		/// Entities already handled, so each one is processed once per flight; OnDirTurn clears it
		/// so the return trip can hit again, and id 16 exposes it.
		/// </summary>
		private HashSet<KernalEntity> tempScaneList = new HashSet<KernalEntity>();
		private bool mCanRefelct = false;
		/// <summary>
		/// Reflection count read from the parent plus one, or zero when none is configured.
		/// </summary>
		private int mReflectCount = 0;
		/// <summary>
		/// After CheckRefelct, the reflected heading relative to bulletRot; for the other
		/// DIRECTION-style types it holds the angle set in InitParam.
		/// </summary>
		private short mReflectAngle = 0;
		private Vec3 mReflectPoint;
		private KernalEntity hitTarget;
		public KernalEntity mBulletEffect;
		public KernalEntity mAppearEffect;
		public KOpAttachEffect mTailAttachEffect;

		/// <summary>
		/// Timer ids, with -1 meaning no timer is pending; OnBeforeReset cancels the ones that are
		/// set.
		/// </summary>
		int AppearEffectTimeout = -1;
		int MakeBulletTimeout = -1;


		/// <summary>
		/// Current scale factor, grown toward Model.MaxScale in BulletMove and read through id 18.
		/// </summary>
		private LFixed mCurScale = LFixed.one;
		private LFixed mBaseScale = LFixed.one;//子弹默认缩放
		/// <summary>
		/// Creates and registers the default config, and binds method groups to the delegate fields
		/// once for later timer and sweep calls.
		/// </summary>
		public KOpCommonBullet()
		{
			Model = new CommonBulletInfo();
			SetEditorInfo(Model);
			mMakeBullet = MakeBullet;
			mOnScane = OnScane;
			mRemoveAppearEffect = RemoveAppearEffect;
		}

		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpCommonBullet>(E_KActionType.KOpCommonBullet, "技能弹道阶段");
		}

		protected override void OnEditorInfoChange()
		{
			Model = EditorInfo as CommonBulletInfo;
		}

		/// <summary>
		/// Recomputes the flight duration from the current start and end points, for example a
		/// distance of 10 at speed 5 gives a totalTime of 2.
		/// </summary>
		public void SetSpeed(LFixed speed)
		{
			mBulletSpeed = speed;
			distance = (targetPos - startPos).fastMagnitude;
			totalTime = distance / mBulletSpeed;
		}

		public void SetAbsValue(LFixed abs)
		{
			// The cast truncates the fixed value to an int, which id 99 returns.
			absValue = (int)abs;
		}

		public void SetBulletRadius(LFixed radius)
		{
			// Before MakeBullet there is no circle, so the call has no effect; MakeBullet and
			// BulletMove (when MaxScale > 0) also write the radius later.
			if (mChecker !=null)
			{
				mChecker.radius = radius;
			}
		}

		public void SetBulletScale(LFixed scalePer)
		{
			// Only applied in BulletMove when Model.MaxScale is not positive.
			mBulletScale = scalePer;

		}

		public void SetBulletMaxDistance(LFixed dis)
		{
			MaxDistance = dis;
			// Shortened by BulletDelta_V3.z because startPos already sits that far forward; for
			// example, 10 with z 2 puts the target 8 beyond startPos. The move handler is not
			// updated here.
			targetPos = startPos + direction * (MaxDistance-Model.BulletDelta_V3.z);
			distance = (targetPos - startPos).fastMagnitude;
			totalTime = distance / mBulletSpeed;
		}
		protected override void Start(KBaseAction prevNode)
		{
			// InitParam must run first because CheckRefelct and the handler setup use the
			// startPos, bulletRot and MaxDistance it produces.
			base.Start(prevNode);
			// 参数和数据初始化
			InitParam(prevNode);

			KBulletMoveHandlerMgr mBulletMoveHandlerMgr = KernalCache.Instance.BulletMoveHandlerMgr;
			switch (Model.BulletType)
			{
				case E_CommonBulletType.DIR_REFLECT:
					mMoveHandler = mBulletMoveHandlerMgr.GetHandler<KBulletMoveForwardDistance>();
					if (StringExt.Filled(Model.ReflectCount))
					{
						SetParamValue_Int(prevNode, Model.ReflectCount, out mReflectCount);
						// The stored count is the configured count plus one.
						mReflectCount++;
					}
					else
                    {
						mReflectCount = 0;
                    }
					CheckRefelct();
					if (mCanRefelct)
					{
						// startPos minus the rotated BulletDelta_V3 undoes the forward and side
						// offset, so the range runs from that origin to the reflection point.
						MaxDistance = (mReflectPoint - (startPos - (new Rot(bulletRot.Angle) * Model.BulletDelta_V3))).fastMagnitude;
						targetPos = mReflectPoint;
					}

					if(mReflectCount > 0)
                    {
						// A reflection point whose squared distance from the origin is below
						// MapInfoV.LUNIT cancels the reflection.
						if((mReflectPoint - (startPos - new Rot(bulletRot.Angle) * Model.BulletDelta_V3)).fastSqrMagnitude < MapInfoV.LUNIT)
                        {
							mCanRefelct = false;
                        }
                    }
					break;
			}

			// The handler's fields are all set before Init so that it starts from the final range,
			// heading and end points.
			if (mMoveHandler != null)
			{
				mMoveHandler.mMoveSpeed = mBulletSpeed;
				mMoveHandler.mMaxDistance = MaxDistance;
				mMoveHandler.mMoveRot = bulletRot;
				mMoveHandler.mMoveDir = direction;
				mMoveHandler.mStartPos = startPos;
				mMoveHandler.mTargetPos = targetPos;
				mMoveHandler.Init();
			}

			// Power is copied now, so later changes to the skill's power do not reach ids 10 and
			// 11.
			if (SkillInfo.Power != null)
			{
				mPowerNow = SkillInfo.Power.Current;
				mPowerMax = SkillInfo.Power.Max;
			}

			if (StringExt.Filled(Model.AppearEffect))
			{
				MakeAppearEffect();
			}

			//缓存基础数据
			InitBaseData();
			// With no delay the bullet is made in this same call; otherwise the timer id is kept
			// so OnBeforeReset can cancel it.
			if (Model.StartTime <= LFixed.zero)
			{
				mMakeBullet(null);
			}
			else
			{
				MakeBulletTimeout = SetTimeout(mMakeBullet, Model.StartTime);
			}
			mEndWaitTime = LFixed.zero;

			// Fires after MakeBullet when StartTime is zero or less, but before the bullet exists
			// when it is delayed.
			EventTiming((int)E_EventTiming.BULLET_ENTER, null); //子弹初始化 作为弹道开始时机
		}

		private void InitParam(KBaseAction parent)
		{
			if (StringExt.Filled(Model.RangeValueFromParent))
			{
				SetParamValue_Fixed(parent, Model.RangeValueFromParent, out mRangeValue);
			}
			else
			{
				mRangeValue = Fix.ToFix(Model.RangeValue);
			}

			// A non-positive configured scale falls back to one.
			if (Model.BulletScale.L > 0)
			{
				mBaseScale = Model.BulletScale;
			}
			else
            {
				mBaseScale = LFixed.one;
            }

			mCurScale = mBaseScale;
			MaxDistance = GetRange(Model.DestroyDistance, Model.DestroyDistanceType);

			if (StringExt.Filled(Model.Except))
			{
				SetParamValue(parent, Model.Except, out ExceptDescList);
			}

			if (StringExt.Filled(Model.DistanceScale))
			{
				LFixed mDisScale = LFixed.zero;
				SetParamValue_Fixed(parent, Model.DistanceScale, out mDisScale);
				// Scales the range, for example 8 * 0.5 gives 4.
				MaxDistance *= mDisScale;
			}

			SetParamValue_Vec3_Y0(parent, Model.StartPos, out OriginalStartPos);
			startPos = OriginalStartPos;

			if (StringExt.Filled2(Model.AbsHitValue))
			{
				SetParamValue_Int(parent, Model.AbsHitValue, out absValue);
			}
			mBulletSpeed = Model.MoveSpeed;
			bulletOffset = Model.BulletDelta_V3;
			// Raising the offset by the caster's height puts the rotated start point at that
			// height.
			LFixed mHeight = SkillInfo.Entity.Transform.position.y;
			bulletOffset.y += mHeight;
			switch (Model.BulletType)
			{
				case E_CommonBulletType.LOCK:
					{
						if (Model.UseSkillTarget)
						{
							targetDesc = KernalCache.Instance.EntitiesManager.FindEntityByID(SkillInfo.CurrentTargetID);
						}
						else
						{
							SetParamValue(parent, Model.BulletTarget, out targetDesc);
						}
						// LOCK needs targetDesc to exist; the heading is flattened to the XZ plane
						// before the angle is taken.
						direction = targetDesc.Transform.position - startPos;
						direction.y = LFixed.zero;
						direction.Normalize();

						LFixed angle = Tr.LAngle(direction.x, direction.z);
						bulletRot = new Rot(angle);
						startPos += bulletRot * bulletOffset;
						break;
					}

				case E_CommonBulletType.DIRECTION:
				case E_CommonBulletType.DIR_SCALE:
				case E_CommonBulletType.SNAKE:
				case E_CommonBulletType.DIR_REFLECT:
				case E_CommonBulletType.DIR_TURN:
					{
						SetParamValue_Vec3_Y0(parent, Model.BulletTarget, out direction);
						direction.NormalizeWithoutY();
						LFixed angle = Tr.LAngle(direction.x, direction.z);
						bulletRot = new Rot(angle);
                        
                        // Random spread is applied only when the caster has no SPECIAL_ARROW buff.
                        var mBuffs = SkillInfo.Parent.AllBuffs.GetBuffByType(E_BuffType.SPECIAL_ARROW);
                        if((mBuffs == null || mBuffs.Count == 0) && Model.RandomRangeValue > 0)
                        {
                            LFixed randomFixed = Fix.ToFix(Model.RandomRangeValue);
							// With RandomRangeValue 10, the heading shifts by a random amount
							// between -10 and 10.
							LFixed random =  Random(-randomFixed, randomFixed);
							angle = bulletRot.Angle + random;
							bulletRot = new Rot(angle);
							direction = bulletRot * Vec3.forward;
                        }

						if (mRangeValue != LFixed.zero)
						{
							angle = bulletRot.Angle + mRangeValue;
							bulletRot = new Rot(angle);
							direction = bulletRot * Vec3.forward;
							// For DIR_REFLECT, CheckRefelct overwrites this value, because its out
							// parameter is always assigned.
							mReflectAngle = (short)angle;
						}

						startPos += bulletRot * bulletOffset;
						// Reach counted from the pre-offset origin equals MaxDistance; for
						// example, MaxDistance 10 with z 2 puts the target 8 ahead of startPos.
						targetPos = startPos + direction * (MaxDistance - Model.BulletDelta_V3.z);

						if(Model.RandomRangeValue_Y > 0 || Model.RangeValueY != 0)
						{
							LFixed randomFixed = Fix.ToFix(Model.RandomRangeValue_Y);
							LFixed random =  Random(-randomFixed, randomFixed);
							random += Model.RangeValueY;
							// Sin over Cos is the tangent of the tilt, so the end point rises by
							// tan(tilt) * MaxDistance.
							LFixed yScale = Tr.Sin(random)/Tr.Cos(random);
							LFixed height = yScale*MaxDistance;
							targetPos.y += height;
						}
					}
					break;
				case E_CommonBulletType.FIXEDTARGET:
					{
						//需要由调用者保证Y轴高度，由调用者保证技能的数据正确
						SetParamValue_Vec3_Y0(parent, Model.BulletTarget, out targetPos);
						direction = targetPos - startPos;
						direction.y = LFixed.zero;
						direction.Normalize();
						LFixed angle = Tr.LAngle(direction.x, direction.z);
						bulletRot = new Rot(angle);
						startPos += bulletRot * bulletOffset;
						// Flattens the end point to the bullet's own height after the offset.
						targetPos.y = startPos.y;
					}
					break;

				// Like DIRECTION, but the parent supplies a point instead of a direction, and the
				// offset is added before the random and fixed angle shifts; mReflectAngle is not
				// set.
				case E_CommonBulletType.TARGET_DERECTION:
					{
						//需要由调用者保证Y轴高度，由调用者保证技能的数据正确
						Vec3 target;
						SetParamValue_Vec3_Y0(parent, Model.BulletTarget, out target);
						direction = target- startPos;
						direction.y = LFixed.zero;
						direction.Normalize();
						LFixed angle = Tr.LAngle(direction.x, direction.z);
						bulletRot = new Rot(angle);
						startPos += bulletRot * bulletOffset;

						var mBuffs = SkillInfo.Parent.AllBuffs.GetBuffByType(E_BuffType.SPECIAL_ARROW);
						if((mBuffs == null || mBuffs.Count == 0) && Model.RandomRangeValue > 0)
						{
							LFixed randomFixed = Fix.ToFix(Model.RandomRangeValue);
							LFixed random =  Random(-randomFixed, randomFixed);
							angle = bulletRot.Angle + random;
							bulletRot = new Rot(angle);
							direction = bulletRot * Vec3.forward;
						}

						if (mRangeValue != LFixed.zero)
						{
							angle = bulletRot.Angle + mRangeValue;
							bulletRot = new Rot(angle);
							direction = bulletRot * Vec3.forward;
						}

						targetPos = startPos + direction * (MaxDistance - Model.BulletDelta_V3.z);

						if(Model.RandomRangeValue_Y > 0 || Model.RangeValueY != 0)
						{
							LFixed randomFixed = Fix.ToFix(Model.RandomRangeValue_Y);
							LFixed random =  Random(-randomFixed, randomFixed);
							random += Model.RangeValueY;
							LFixed yScale = Tr.Sin(random)/Tr.Cos(random);
							LFixed height = yScale*MaxDistance;
							targetPos.y += height;
						}
					}
					break;
				// Sets nothing, so direction, bulletRot and targetPos keep whatever the fields
				// already hold; Reset does not clear them.
				case E_CommonBulletType.TRACING:
					{

					}
					break;
				default:
					direction = Vec3.one;
					break;
			}

		}

		/// <summary>
		/// Lets later actions read results by numeric id through the implicit conversions of
		/// CommonActionParam; an unknown id returns a fresh empty value.
		/// </summary>
		public override CommonActionParam GetParentActionParam(int id)
		{
			CommonActionParam mResult = new CommonActionParam();

			switch (id)
			{
				case 1:
					{
						mResult = startPos;
						break;
					}
				case 2:
					{
						switch (Model.BulletType)
						{
							case E_CommonBulletType.DIRECTION:
							case E_CommonBulletType.FIXEDTARGET:
							case E_CommonBulletType.DIR_SCALE:
							case E_CommonBulletType.TARGET_DERECTION:
							case E_CommonBulletType.DIR_REFLECT:
							case E_CommonBulletType.DIR_TURN:
							{
								mResult = targetPos;
								break;
							}

							case E_CommonBulletType.LOCK:
								{
									if (targetDesc != null)
									{
										mResult = targetDesc.Transform.position;
									}
									break;
								}
							default:
								break;
						}
						break;
					}
				case 3:
					{
                        mResult.O = hitTarget;

                        break;
					}
				case 4:
					{
						// Needs a hit to have set hitTarget before it is read.
						mResult = hitTarget.Transform.position;
						break;
					}
				case 5:
					{
						// Fraction of the range flown so far, for example a hit 3 along a range of
						// 12 gives 0.25.
						mResult = moveDisTemp / MaxDistance;
						break;
					}
				case 6:
					{
						// Writes startPos.y into mHitPoint itself, not only into the returned
						// copy.
						mHitPoint.y = startPos.y;
						mResult = mHitPoint;
						break;
					}
				case 7:
					{

						// Ids 7, 9 and 13 read the circle, so they need the bullet to have been
						// made.
						Vec3 v = mChecker.mLogicTransform.position;
						v.y = startPos.y;

						mResult = v;
						break;
					}
				case 8:
					{
						mResult = mMovedDis;
						break;
					}
				case 9:
					{
						mResult = mChecker.mLogicTransform.rotation;
						break;
					}
				case 10:
					{
						mResult = mPowerNow;
						break;
					}
				case 11:
					{
						mResult = mPowerMax;
						break;
					}
				case 12:
					{
						mResult.O = mBulletEffect;
						break;
					}
				case 13:
					{
						mResult = mChecker.mLogicTransform.rotation * Vec3.forward;
						break;
					}
				case 14:
					{
						// Turns the stored reflection angle into a unit direction vector.
						mResult = new Rot(mReflectAngle) * Vec3.forward;
						break;
					}
				case 15:
					{
						mResult = mReflectPoint;
						break;
					}
				case 16:
					{
						mResult.O = tempScaneList;
						break;
					}
				case 17:
					{
						mResult.O = this;
						break;
					}
				case 18:
					{
						mResult = mCurScale;
						break;
					}
				case 19:
					{
						mResult = mReflectCount;
						break;
					}
				case 99:
					{
						mResult = absValue;
						break;
					}

			}
			return mResult;
		}

		/// <summary>
		/// Works out totalTime for the straight-line and SNAKE types; DIR_REFLECT and LOCK get none
		/// here.
		/// </summary>
		private void InitBaseData()
		{
			sumTime = LFixed.zero;
			mHitPoint = Vec3.left * 10000;

			switch (Model.BulletType)
			{
				case E_CommonBulletType.DIRECTION:
				case E_CommonBulletType.FIXEDTARGET:
				case E_CommonBulletType.DIR_SCALE:
				case E_CommonBulletType.SNAKE:
				case E_CommonBulletType.TARGET_DERECTION:
				case E_CommonBulletType.DIR_TURN:

					{

						switch (Model.BulletSpeedType)
						{
							case E_CommonBulletSpeedType.CONSTANT:
								{
									distance = (targetPos - startPos).fastMagnitude;
									totalTime = distance / mBulletSpeed;
									break;
								}
							case E_CommonBulletSpeedType.ACCELERATE:
								{
									distance = (targetPos - startPos).fastMagnitude;
									// Solves d = v t + a t² / 2 for t; for example v 2, a 2, d 8
									// gives sqrt(4 + 32) = 6 and (-2 + 6) / 2 = 2.
									totalTime = (-mBulletSpeed + (mBulletSpeed.pow_2 + 2 * Model.AcceleratedSpeed * distance).sqrt) / (Model.AcceleratedSpeed);
									break;
								}
							case E_CommonBulletSpeedType.CONSTANTTIME:
								{
									// For CONSTANTTIME the configured speed value is used as the
									// duration.
									totalTime = (mBulletSpeed);
									break;
								}
						}
						break;
					}

			}
		}

		private void MakeAppearEffect()
		{
			// Any earlier appear effect is released before a new one is created.
			ReleaseSkillEntity(ref mAppearEffect);
			mAppearEffect = KCache.Factory.CreateSkillEntity(Model.AppearEffect, null, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID, SkillInfo.Entity);
			mAppearEffect.SetUseGrassCheck(Model.BullectCheckGrass);

			mAppearEffect.Transform.position = startPos;
			mAppearEffect.Transform.rotation = SkillInfo.SkillRot;
			LFixed time = Model.SkillEffectConfigDic[Model.AppearEffect].Duration;

			// The effect is removed after the Duration configured for it in SkillEffectConfigDic.
			AppearEffectTimeout = SetTimeout(mRemoveAppearEffect, time);
		}

		private void RemoveAppearEffect(ITimerContext ti)
		{
			ReleaseSkillEntity(ref mAppearEffect);

		}

		/// <summary>
		/// The timer context is not used, and it is null when Start calls this directly.
		/// </summary>
		private void MakeBullet(ITimerContext ti)
		{
			// A range of about zero or less becomes unlimited.
			if (MaxDistance <= LFixed.kEpsilon)
			{
				MaxDistance = LFixed.maxValue;
			}
			mChecker = KCircleInfo.Get();
			mChecker.mLogicTransform.position = startPos;
			mChecker.mLogicTransform.rotation = bulletRot;
			// The radius is at least LFixed._01.
			mBaseRadius = LFixed.Max(Model.BulletRadius, LFixed._01);
			mChecker.radius = mBaseRadius;
			mChecker.CalculatePoints();

			if(mMoveHandler != null)
			{
				mMoveHandler.SetChecker(mChecker);
			}

			mStartPos = mChecker.mLogicTransform.position;

			if (StringExt.Filled(Model.BullectEffect))
			{
				mBulletEffect = KCache.Factory.CreateSkillEntity(Model.BullectEffect, null, SkillInfo.GetCasterSkinID, SkillInfo.Parent.TeamID, SkillInfo.Entity);

				mBulletEffect.SetUseGrassCheck(Model.BullectCheckGrass);

				mBulletEffect.Transform.position = startPos;
				mBulletEffect.Transform.rotation = bulletRot;
				// Unless BulletNotAttach is set, the effect is attached to the caster at the
				// configured point, or at FIRE.
				if (!Model.BulletNotAttach)
				{
					mBulletEffect.AttachTo(SkillInfo.Entity, Vec3.zero, Rot.identity, Model.UseBulletAttachPoint ? (byte)Model.BulletAttachPoint : AttachPointConvertor.ToInt(E_AttachPoint.FIRE), 4);
				}
				// The effect follows the circle's transform, so BulletMove only needs to move the
				// circle.
				mBulletEffect.SetTraceTarget(mChecker.mLogicTransform);

				// The tail is created only once per run, on the bullet effect, and can also be
				// attached to the caster.
				if (StringExt.Filled(Model.TailEffect) && mTailAttachEffect == null)
				{
					string skillEffect = Model.TailEffect;
					if (StringExt.Filled(skillEffect))
					{
						mTailAttachEffect = CreateAttachTRACING(skillEffect, LFixed.maxValue,
							mBulletEffect, AttachPointConvertor.ToInt(E_AttachPoint.NULL),
							Vec3.zero, Rot.identity, SkillInfo.GetCasterSkinID);
						if (Model.IsUseTailEffectAttachPoint2)
						{
							mTailAttachEffect.GetEffect().AttachTo2(SkillInfo.CasterEntity, AttachPointConvertor.ToInt(Model.TailEffectAttachPoint2));
						}
					}
				}

				MakeSkillMoveData(mBulletEffect);
			}

			mIsMakeBullet = true;

			//  前面使用技能阶段1位置
			if (Model.StartPos == "Skill:1" && startPos != OriginalStartPos)
			{
				var rectInfo = KRectInfo.Get();
				rectInfo.mLogicTransform.position = OriginalStartPos;
				rectInfo.mLogicTransform.rotation = bulletRot;
				var deltaV3 = bulletOffset;
				deltaV3.z = deltaV3.z.Abs;

				rectInfo.localA = new Vec3(-deltaV3.x, deltaV3.z);
				rectInfo.localB = new Vec3(-deltaV3.x, LFixed.zero);
				rectInfo.localC = new Vec3(deltaV3.x, LFixed.zero);
				rectInfo.localD = new Vec3(deltaV3.x, deltaV3.z);
				rectInfo.CalculatePoints();

				var targetListT = KernalCache.Instance.Phys.Check(rectInfo, null);
				// The contact list is cloned, handled and then released, the same pattern OnScane
				// uses.
				targetListT = targetListT.Clone();
				TriggerListHandle(targetListT, startPos, true);
				targetListT.Release(false);
				rectInfo.Release();
			}
		}

		/// <summary>
		/// Queues a minimap skill-move event on the bullet entity, but only when the skill record
		/// has show_minimap_arrow equal to 1.
		/// </summary>
		private void MakeSkillMoveData(KernalEntity entity)
		{
			var _skilInfo = this.SkillInfo;
			TBL.X_Skill.Data.Values mSkillData = _skilInfo.Record;
			if (mSkillData.show_minimap_arrow == 1)
			{
				KVDataPool mVDataPool = KernalCache.Instance.DataPool;
				ShowMiniMapSkillMoveData mSkillMove = mVDataPool.SkillMovePool.GetNode();
				mSkillMove.SetType(E_EventDataType.ShowMiniMapSkillMove);
				mSkillMove.SetEntityId(entity.Model.ID);
				mSkillMove.SkillID = _skilInfo.SkillID;
				entity.Model.EventCache.Add(mSkillMove);
			}
		}

		protected override void Reset()
		{
			base.Reset();
			if (ExceptDescList != null)
			{
				ExceptDescList.Clear();
			}
			MakeBulletTimeout = -1;
			mBaseRadius = LFixed._01;
			mCurScale = LFixed.one;
			mBaseScale = LFixed.one;
			AppearEffectTimeout = -1;
			MaxDistance = LFixed.zero;
			// The effect takes the last traced transform before the trace link is cleared and the
			// effect is released.
			if(mBulletEffect != null && mBulletEffect.TraceTransform != null)
			{
				mBulletEffect.Transform.CopyFrom(mBulletEffect.TraceTransform);
				mBulletEffect.SetTraceTarget(null);
			}
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
            if (mMoveHandler != null)
            {
                // The handler is given back to the manager's pool and released.
                KernalCache.Instance.BulletMoveHandlerMgr.PutHandler(mMoveHandler);
                mMoveHandler.Release();
                mMoveHandler = null;
            }
			ReleaseSkillEntity(ref mAppearEffect);
			ReleaseSkillEntity(ref mBulletEffect);
			// The tail is detached and lives on for its configured Duration; a zero Duration hides
			// its display at once.
			if (mTailAttachEffect != null)
			{
				mTailAttachEffect.mAttachEntity = null;
				LFixed time = Model.SkillEffectConfigDic[Model.TailEffect].Duration;
				mTailAttachEffect.SetDuring(time);
				mTailAttachEffect.SetDestoryImmediately(true);
				if (time == LFixed.zero)
				{
					mTailAttachEffect.GetEffect().KDisplay.SetActive(false);
				}
				mTailAttachEffect = null;
			}

			isMoveFinish = false;
			isHitTarget = false;
			isOver = false;
			mIsMakeBullet = false;
			hitTarget = null;
			movePos = Vec3.zero;
			sumTime = LFixed.zero;
			moveDisTemp = LFixed.zero;
			absValue = 0;
			mEndWaitTime = LFixed.zero;

			mPowerNow = LFixed.zero;
			mPowerMax = LFixed.zero;
			mHasHitHero = false;
			tempScaneList.Clear();
			isHitWall = false;
			isHitFriend = false;
			isHitTarget = false;
			mBulletScale = LFixed.one;
			mRangeValue = LFixed.zero;
			IsSlake = false;
			isTurn = false;
			mCanRefelct = false;
			mReflectCount = 0;
			mReflectAngle = 0;
		}

		/// <summary>
		/// Fires the stop events and cancels pending timers, so MakeBullet and RemoveAppearEffect
		/// cannot run after a reset.
		/// </summary>
		protected override void OnBeforeReset()
		{
			EventTiming((int)E_EventTiming.BULLETSTOP, null);//子弹结束时机
			// Fires when no enemy hero was hit and no slake happened.
			if (!mHasHitHero)
            {
				EventTiming((int)E_EventTiming.MISSHITTARGET, null);
			}

			if(MakeBulletTimeout >= 0)
			{
				RemoveTimeout(MakeBulletTimeout);
			}

			if (AppearEffectTimeout >= 0)
			{
				RemoveTimeout(AppearEffectTimeout);
			}

			// With DestroyImmediate the effects are released here and the tail ends at once, so
			// Reset finds those fields already null.
			if (Model.DestroyImmediate)
			{
				ReleaseSkillEntity(ref mAppearEffect);
				ReleaseSkillEntity(ref mBulletEffect);
				if (mTailAttachEffect != null)
				{
					mTailAttachEffect.SetDuring(LFixed.zero);
					mTailAttachEffect.SetDestoryImmediately(true);
					mTailAttachEffect = null;
				}
			}
		}

		public void ForceMoveFinished()
		{
			// Movement stops on the next UpdateSelf, which then runs the end-of-flight steps.
			isMoveFinish = true;
		}

		protected override KActionResult UpdateSelf()
		{
			if (mIsMakeBullet)
			{
				// A forced finish fires PLAYER_ORDER once, because it sets isMoveFinish.
				if(!isMoveFinish && SkillInfo.ForceFinished)
				{
					isMoveFinish = true;
					EventTiming((int)E_EventTiming.PLAYER_ORDER, null);
				}
				if (IsSlake)
                {
					return KActionResult.FINISHED;
				}

				if (isMoveFinish)
				{
					if (!isOver)
					{
						isOver = true;
						BulletOver();
					}
					// With EndWaitTime 0.1 and FTime 0.033 this finishes on the fourth tick after
					// the stop; a wait of 0 finishes on the first. A negative wait skips straight
					// to FINISHED without the delay events.
					if (mEndWaitTime <= Model.EndWaitTime)
					{
						mEndWaitTime += GameConfig.FTime;
						if (mEndWaitTime >= Model.EndWaitTime)
						{
							EventTiming((int)E_EventTiming.BULLET_STOPDELAY, null);
							if(isHitWall)
							{
								EventTiming((int)E_EventTiming.HITWALL, null);
							}
							if(isHitFriend)
							{
								EventTiming((int)E_EventTiming.HITFRIEND, null);
							}
							return KActionResult.FINISHED;
						}

						return KActionResult.CONTINUE;
					}
					return KActionResult.FINISHED;
				}

				// The order is to compute the target position, record the distance, and then sweep
				// and move; a hit during the sweep overwrites moveDisTemp.
				LFixed dt = GameConfig.FTime;
				CalculateMovePos(dt);
				CalculateMoveDis(movePos);
				BulletMove();
			}
			return KActionResult.CONTINUE;
		}

		private void CalculateMovePos(LFixed t)
		{
			// The handler path returns early, so sumTime does not advance for DIR_REFLECT.
			if(mMoveHandler != null)
			{
				isMoveFinish = mMoveHandler.OnUpdate(out movePos);
				if(isMoveFinish && mCanRefelct)
                {
					EventTiming((int)E_EventTiming.BULLETCHECKREFLECT, null);
				}
				return;
			}

			KLogicTransform bulletTransform = mChecker.mLogicTransform;
			sumTime += t;
			movePos = Vec3.zero;
			switch (Model.BulletType)
			{
				case E_CommonBulletType.DIRECTION:
				case E_CommonBulletType.FIXEDTARGET:
				case E_CommonBulletType.DIR_SCALE:
				case E_CommonBulletType.TARGET_DERECTION:
					{

						switch (Model.BulletSpeedType)
						{
							case E_CommonBulletSpeedType.CONSTANT:
							case E_CommonBulletSpeedType.CONSTANTTIME:
								LFixed percent;
								if (totalTime < LFixed.kEpsilon)
								{
									percent = LFixed.one;
								}
								else
								{
									// Fraction of the flight done, for example sumTime 0.5 over
									// totalTime 2 gives 0.25; a totalTime near zero jumps straight
									// to the end.
									percent = sumTime / (totalTime);
								}

								if (percent >= 1)
								{
									isMoveFinish = true;
									percent = LFixed.one;
								}
								movePos = startPos * (LFixed.one - percent) + targetPos * percent;
								break;
							case E_CommonBulletSpeedType.ACCELERATE:
								// Fraction of distance flown under acceleration, for example v 2,
								// a 2, t 1 over a distance of 8 gives 3 / 8.
								LFixed dis = mBulletSpeed * sumTime + LFixed.half * Model.AcceleratedSpeed * sumTime.pow_2;
								dis /= distance;
								if (dis >= 1)
								{
									isMoveFinish = true;
									dis = LFixed.one;
								}
								movePos = startPos * (LFixed.one - dis) + targetPos * dis;
								break;
							default:
								movePos = Vec3.zero;
								break;
						}
						break;
					}
				// Re-aims at the target every tick; the step uses the speed per tick without
				// scaling by t.
				case E_CommonBulletType.LOCK:
					{

						Vec3 dif = targetDesc.Transform.position - bulletTransform.position;
						direction = dif.normalizedWithoutY;

						int angle = Tr.Angle(direction.x, direction.z);
						bulletRot = new Rot(angle);
						Vec3 movePoint;
						switch (Model.BulletSpeedType)
						{
							case E_CommonBulletSpeedType.CONSTANT:
								movePoint = direction * mBulletSpeed;
								break;
							case E_CommonBulletSpeedType.ACCELERATE:
								LFixed curSpeed = mBulletSpeed + Model.AcceleratedSpeed * sumTime;
								movePoint = direction * curSpeed;
								break;
							case E_CommonBulletSpeedType.CONSTANTTIME:
								LFixed leftTime = mBulletSpeed - sumTime;
								if (leftTime <= LFixed.zero)
								{
									movePoint = dif * (LFixed.one + LFixed.one);
								}
								else
								{
									// Covers t / leftTime of the remaining gap, for example one
									// fifth when leftTime is 0.5 and t is 0.1; at leftTime ≤ 0 the
									// doubled gap forces the snap below.
									LFixed timePercent = t / leftTime;
									movePoint = timePercent * dif;
								}
								break;
							default:
								movePoint = Vec3.zero;
								break;
						}

						// A step that reaches or passes the target snaps onto it, records it as
						// hitTarget and fires REACHTARGET.
						if (movePoint.fastSqrMagnitude >= dif.fastSqrMagnitude)
						{
							isMoveFinish = true;
							movePoint = dif;
							hitTarget = targetDesc;
							EventTiming((int)E_EventTiming.REACHTARGET, null);

						}
						movePos = bulletTransform.position + movePoint;
						break;
					}
				case E_CommonBulletType.SNAKE:
					{
						Vec3 rightVector = Vec3.zero;
						rightVector.z = mBulletSpeed * sumTime;
						// The sine argument passes through 360 once every totalTime, and
						// SwingValue sets the side amplitude.
						rightVector.x = Model.SwingValue * Tr.Sin(sumTime * 360 / totalTime);
						if (Model.SnakeReverse)
						{
							rightVector.x = -rightVector.x;
						}
						movePos = startPos + bulletRot * rightVector;
						// Flight ends after SnakeMoveCycle multiples of totalTime.
						if (sumTime >= (totalTime * Model.SnakeMoveCycle))
						{
							isMoveFinish = true;
						}
						break;
					}
				// Flies the straight line outward until the turn, then homes on targetDesc the
				// same way LOCK does. sumTime keeps counting from the launch.
				case E_CommonBulletType.DIR_TURN:
					{
						if (!isTurn)
						{
							switch (Model.BulletSpeedType)
							{
								case E_CommonBulletSpeedType.CONSTANT:
								case E_CommonBulletSpeedType.CONSTANTTIME:
									LFixed percent;
									if (totalTime < LFixed.kEpsilon)
									{
										percent = LFixed.one;
									}
									else
									{
										percent = sumTime / (totalTime);
									}

									if (percent >= 1)
									{
										OnDirTurn();
										isTurn = true;
										percent = LFixed.one;
									}
									movePos = startPos * (LFixed.one - percent) + targetPos * percent;
									break;
								case E_CommonBulletSpeedType.ACCELERATE:
									LFixed dis = mBulletSpeed * sumTime + LFixed.half * Model.AcceleratedSpeed * sumTime.pow_2;
									dis /= distance;
									if (dis >= 1)
									{
										OnDirTurn();
										isTurn = true;
										dis = LFixed.one;
									}
									movePos = startPos * (LFixed.one - dis) + targetPos * dis;
									break;
								default:
									movePos = Vec3.zero;
									break;
							}
						}
						else
						{
							Vec3 dif = targetDesc.Transform.position - bulletTransform.position;
							direction = dif.normalizedWithoutY;

							int angle = Tr.Angle(direction.x, direction.z);
							bulletRot = new Rot(angle);
							Vec3 movePoint;
							switch (Model.BulletSpeedType)
							{
								case E_CommonBulletSpeedType.CONSTANT:
									movePoint = direction * mBulletSpeed;
									break;
								case E_CommonBulletSpeedType.ACCELERATE:
									LFixed curSpeed = mBulletSpeed + Model.AcceleratedSpeed * sumTime;
									movePoint = direction * curSpeed;
									break;
								case E_CommonBulletSpeedType.CONSTANTTIME:
									LFixed leftTime = mBulletSpeed - sumTime;
									if (leftTime <= LFixed.zero)
									{
										movePoint = dif * (LFixed.one + LFixed.one);
									}
									else
									{
										LFixed timePercent = t / leftTime;
										movePoint = timePercent * dif;
									}
									break;
								default:
									movePoint = Vec3.zero;
									break;
							}

							if (movePoint.fastSqrMagnitude >= dif.fastSqrMagnitude)
							{
								isMoveFinish = true;
								movePoint = dif;
								hitTarget = targetDesc;
								EventTiming((int)E_EventTiming.REACHTARGET, null);

							}
							movePos = bulletTransform.position + movePoint;
						}
						break;
					}
				default:
					movePos = Vec3.zero;
					break;
			}
		}

		/// <summary>
		/// Switches homing to the caster entity, clears the handled set so the return trip can hit
		/// again, and changes to TurnMoveSpeed.
		/// </summary>
		public void OnDirTurn()
		{
			targetDesc = SkillInfo.Entity;
			tempScaneList.Clear();
			mBulletSpeed = Model.TurnMoveSpeed;
		}
		private void BulletMove()
		{
			KLogicTransform bulletTransform = mChecker.mLogicTransform;
			// Sweeps the circle from its current position to movePos, and OnScane handles each
			// contact list found.
			KernalCache.Instance.Phys.ScaneR(mChecker, bulletTransform.position, movePos, mOnScane);
			if (isHitTarget)
			{
				// On a stopping hit the bullet snaps to the contact point, keeping the effect's
				// current height.
				movePos = mHitPoint;
				if (mBulletEffect != null)
				{
					movePos.y = mBulletEffect.Transform.position.y;
				}
			}

			Vec3 mOldPos = bulletTransform.position;
			LFixed deltaX = movePos.x - mOldPos.x;
			LFixed deltaZ = movePos.z - mOldPos.z;
			if (mBulletEffect != null)
			{
				// Display speed per second is the per-tick movement divided by FTime.
				mBulletEffect.KDisplay.SetSpeed(deltaX / GameConfig.FTime, deltaZ / GameConfig.FTime);
			}
			//设置技能物体的位置时，也设置了碰撞区域的位置，这里只需要设置技能物体的位置和旋转即可
			bulletTransform.position = movePos;
			bulletTransform.rotation = bulletRot;

			if(Model.MaxScale > LFixed.zero)
            {
				// Grows with the range covered, for example base 1, MaxScale 2 and (4 + 1) / 10
				// give 1.5, and the radius scales by the same factor.
				mCurScale = MathX.Lerp(mBaseScale, Model.MaxScale, (Vec3.Distance(movePos,mStartPos) + Model.BulletDelta_V3.z) / (MaxDistance));

				bulletTransform.localScale = Vec3.one * mCurScale;
				mChecker.radius = mCurScale * mBaseRadius;
			}
            else
            {
				bulletTransform.localScale = Vec3.one * mBulletScale;
			}
		}

		private void BulletOver()
		{
			EventTiming((int)E_EventTiming.BULLETMOVEEND, null);//子弹移动结束时机
		}

		/// <summary>
		/// Handles a cloned copy of the contact list and releases it afterwards, passing on
		/// TriggerListHandle's result.
		/// </summary>
		private bool OnScane(KPhys.ContentList L, Vec3 hitPos)
		{
			L = L.Clone();
			bool ret = TriggerListHandle(L, hitPos, false);
			L.Release(false);
			return ret;
		}

		/// <summary>
		/// Goes through the contacts in order and returns true at the first one that ends handling,
		/// after setting the hit flags and firing events; it returns false when none does.
		/// </summary>
		private bool TriggerListHandle(KPhys.ContentList L, Vec3 hitPos, bool FirstCheck = false)
		{
			int mCount = L.Count;
			for (int i = 0; i < mCount; i++)
			{
				KPhys.Content mContent = L[i];
				KTrigger mTrigger = mContent.Target;
				if(mTrigger == null)
                {
					continue;
                }
				switch (mTrigger.Tag)
				{
					case E_TagI.ENTITY:
						{
							KernalEntity desc = mTrigger.Entity;
							// With HitHeroOnly, only heroes pass, plus bosses when CanHitBoss is
							// set.
							if(Model.HitHeroOnly && desc.EntityType != (int)E_PhysicType.HERO 
								&& !(Model.CanHitBoss && desc.EntityType == (int)E_PhysicType.BOSS))
							{
								break;
							}

							if (FirstCheck && desc.EntityType == (int)E_PhysicType.WALL)
							{
								break;
							}

							if (tempScaneList.Contains(desc))
							{
								break;
							}

							// An entity is recorded before the attackability check, so one that
							// cannot be attacked is still never checked again.
							tempScaneList.Add(desc);

							if (desc != null && desc.CanBeAttacked && desc.IsActiveEntity)
							{
								KernalEntity _caster = desc;
								if (_caster.Model.TeamID == SkillInfo.Parent.TeamID)
								{
									//攻击范围内有较为特殊的类型
									if (desc.EntityType == (int)E_PhysicType.WALL)
									{
										// SELFLANDMINEMEET fires when the wall's parent, or the
										// parent's parent when the parent is a skill entity, is
										// the caster.
										KernalEntity _parentDesc = desc.GetParentEntity();
										if (_parentDesc.EntityType == (int)E_PhysicType.SKILL_ENTITY)
										{
											_parentDesc = _parentDesc.GetParentEntity();
										}
										if (_parentDesc == SkillInfo.Entity)
										{
											EventTiming((int)E_EventTiming.SELFLANDMINEMEET, null);
										}
									}

									if (desc == SkillInfo.Entity)
									{
										break;
									}

									if (Model.BulletType == E_CommonBulletType.LOCK && desc.Model.ID != targetDesc.Model.ID)
									{
										break;
									}

									// Friendly hits count only with HitFriendHero; a penetrating
									// bullet keeps going through later contacts.
									if (Model.HitFriendHero)
									{
										hitTarget = desc;
										if (!Model.IsPenetrate)
										{
											isHitTarget = true;
											isMoveFinish = true;
										}

										mHitPoint = hitPos;
										CalculateMoveDis(hitPos);
										isHitFriend = true;
										EventTiming((int)E_EventTiming.HITFRIENDTARGET, null);
										EventTiming((int)E_EventTiming.HITANY, null);
										if (hitTarget.EntityType == (int)E_PhysicType.HERO)
										{
											EventTiming((int)E_EventTiming.HITTARGETHERO, null);
										}

										if (!Model.IsPenetrate)
										{
											return true;
										}
									}
								}
								else
								{
									if (Model.HitEnemyHero)
									{
										if (ExceptDescList != null && ExceptDescList.Count > 0 && ExceptDescList.Contains(desc))
										{
											break;
										}
										if (Model.BulletType == E_CommonBulletType.LOCK && desc.EntityType != (int)E_PhysicType.WALL && desc.Model.ID != targetDesc.Model.ID)
										{
											break;
										}

										// A NO_MAGIC_DAMAGE buff cancels the bullet: it tells the
										// entity, marks a hero hit, and ends handling without hit
										// events.
										if (desc.Model != null && desc.Model.AllBuffs.HasBuffType(E_BuffType.NO_MAGIC_DAMAGE))
										{
											IsSlake = true;
											mHasHitHero = true;
											desc.KNotifier.DispatchCmd("BULLET_SLAKE");
											return true;
										}

										// Penetrating bullets still stop on wall entities unless
										// IngoreShield is set.
										if (!Model.IsPenetrate || (desc.EntityType == (int)E_PhysicType.WALL && !Model.IngoreShield))
										{
											isHitTarget = true;
											isMoveFinish = true;
										}

										hitTarget = desc;
										mHitPoint = hitPos;

										Vec3 moveVec = mHitPoint - mStartPos;
										mMovedDis = moveVec.fastMagnitude;
										CalculateMoveDis(hitPos);

										if(hitTarget.EntityType != 3 && hitTarget.EntityType != 7 && hitTarget.EntityType != 12)
                                        {
											EventTiming((int)E_EventTiming.HITENEMYONLY, null);
										}
										
										EventTiming((int)E_EventTiming.HITTARGET, null);
										EventTiming((int)E_EventTiming.HITANY, null);

										if (hitTarget.EntityType == (int)E_PhysicType.HERO)
										{
											mHasHitHero = true;

											if(Model.IsGetEnemyFowVisionWhenHit)
                                            {
												KFogOfWarLogic.SetEntityProvideVisionForEnemy(hitTarget, Model.GetEnemyFowVisionDuration, Model.GetEnemyFowVisionRangeWhenHit);
											}
											EventTiming((int)E_EventTiming.HITTARGETHERO, null);
										}

										// A wall entity ends handling even when IngoreShield lets
										// the bullet fly on.
										if (!Model.IsPenetrate || desc.EntityType == (int)E_PhysicType.WALL)
										{
											return true;
										}
									}
								}
							}
							break;
						}
					case E_TagI.WALL:
                    {
						if (Model.HitWall)
						{
							mHitPoint = hitPos;
							// DIR_REFLECT ignores wall contacts that do not belong to a wall
							// entity.
							if(Model.BulletType == E_CommonBulletType.DIR_REFLECT && (mTrigger.Entity == null || mTrigger.Entity.EntityType != (int)E_PhysicType.WALL))
                            {
								break;
							}
							// DIR_TURN turns back at a wall instead of stopping.
							if(Model.BulletType != E_CommonBulletType.DIR_TURN)
                            {
								isHitTarget = true;
								isMoveFinish = true;
							}
                            else
                            {
								isTurn = true;
								OnDirTurn();
							}
							CalculateMoveDis(hitPos);
							isHitWall = true;
							EventTiming((int)E_EventTiming.HITBLOCK, null);
							EventTiming((int)E_EventTiming.HITANY, null);
							{
								KernalEntity desc = mTrigger.Entity;
								if (desc != null && desc.Model.TeamID != SkillInfo.Parent.TeamID && desc.EntityType == (int)E_PhysicType.WALL && !Model.IngoreShield)
								{
									hitTarget = desc;
									mHitPoint = hitPos;
									// The break leaves the switch, so an already handled wall
									// moves on to the next contact instead of returning true.
									if (tempScaneList.Contains(desc))
									{
										break;
									}

									tempScaneList.Add(desc);
									EventTiming((int)E_EventTiming.HITTARGET, null);
								}
							}
							return true;
						}
						break;
					}
					case E_TagI.SUNKEN:
						{
							if (Model.HitSunkfence)
							{
								mHitPoint = hitPos;
								// DIR_REFLECT ignores sunken fences entirely.
								if(Model.BulletType == E_CommonBulletType.DIR_REFLECT)
                                {
									break;
								}
								if (Model.BulletType != E_CommonBulletType.DIR_TURN)
								{
									isHitTarget = true;
									isMoveFinish = true;
								}
								else
								{
									isTurn = true;
									OnDirTurn();
								}

								CalculateMoveDis(hitPos);
								isHitWall = true;
								EventTiming((int)E_EventTiming.HITBLOCK, null);
								EventTiming((int)E_EventTiming.HITANY, null);
								return true;
							}
							break;
						}
					// A map edge always stops the bullet, whatever the config says, and fires
					// HITEDGE without HITANY.
					case E_TagI.EDGE:
						{
							mHitPoint = hitPos;
							isHitTarget = true;
							CalculateMoveDis(hitPos);
							EventTiming((int)E_EventTiming.HITEDGE, null);
							isMoveFinish = true;
							return true;
						}
					case E_TagI.OBSTACLE:
						{
							if (Model.HitObstacle)
							{
								mHitPoint = hitPos;
								if(Model.BulletType == E_CommonBulletType.DIR_REFLECT)
                                {
									break;
								}
								isHitTarget = true;
								isMoveFinish = true;
								CalculateMoveDis(hitPos);
								isHitWall = true;
								EventTiming((int)E_EventTiming.HITBLOCK, null);
								EventTiming((int)E_EventTiming.HITANY, null);
								return true;
							}
							break;
						}
						
				}
			}
			return false;
		}

		/// <summary>
		/// Asks the map for a reflection along the heading within MaxDistance, starting from the
		/// pre-offset origin. On success the returned angle is made relative to the heading, for
		/// example 150 with heading 30 gives 120.
		/// </summary>
		private void CheckRefelct()
		{
			MapInfoV mapInfoV = SimpleSingleton<VMCache>.Instance.mMapInfoV;
			Vec3 mStart = startPos - (new Rot(bulletRot.Angle) * Model.BulletDelta_V3);
			mCanRefelct = IndicatorAdaptive.Adjust2(
				mapInfoV,
				mStart,
				(short)bulletRot.Angle,
				MaxDistance,
				out mReflectPoint,
				out mReflectAngle,
                Fix.ToFix(SkillInfo.Record.indicator_detectwidth),
                KernalCache.Instance.SplitManager.GetListByte(SkillInfo.Record.adaptive_indicator_type, ','));
			if (mCanRefelct)
			{
				mReflectAngle -= (short)bulletRot.Angle.round;
			}
		}

		public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
		{
			// Unless IsUseParentRoot is set, the bullet hangs under the current root action.
			if (Model.IsUseParentRoot)
			{
				return base.CalculateParentAction(parentAction, fowardAction);
			}
			else
			{
				return KActionRoot.Current;
			}
		}

		/// <summary>
		/// The parameter hides the targetPos field, so the distance is measured from startPos to
		/// the given point.
		/// </summary>
		private void CalculateMoveDis(Vec3 targetPos)
		{
			Vec3 dif = targetPos - startPos;

			moveDisTemp = dif.fastMagnitude;
		}
	}
}
