/*
 * Drives a two-layer animator for an entity's view. On each Update with the animator enabled, it
 * eases the upper and lower body yaw toward the move, mouse or fire angle. It then turns their
 * difference into one of eight direction sectors and picks walk, run, idle or explicit actions for
 * layer 0 (lower) and layer 1 (upper). Finally it rotates the body transforms and scales animation
 * speed to move speed. Clip lengths come from the timing info that LoadAnimationInfo loads, and
 * HasAction gates each cross-fade. Init or SetView must supply the transforms and the animator
 * first.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
	public class VAnimCtrl : VComponent
	{
		public const string ACT_IDLE = "Idle";

		public const string ACT_DEAD = "Death";

		/// <summary>
		/// Set only in Init; SetView leaves it unchanged.
		/// </summary>
		private int hashSpeedMultiplier;

		private const string FIRE_RUN_EXT = "_Move";

		private const string ACT_WALK_F = "Walk_F";

		private const string ACT_WALK_BR = "Walk_BR";

		private const string ACT_WALK_B = "Walk_B";

		private const string ACT_WALK_FL = "Walk_FL";

		private const string ACT_RUN_F = "Run_F";

		private const string ACT_RUN_BR = "Run_BR";

		private const string ACT_RUN_B = "Run_B";

		private const string ACT_RUN_FL = "Run_FL";

		private const float CROSS_TIME = 0.1f;

		/// <summary>
		/// Sector values that CalculateDir assigns in 45-degree steps; the switches below use the
		/// raw numbers rather than these names.
		/// </summary>
		private const int UP = 0;

		private const int UP_RIGHT = 1;

		private const int LEFT = 6;

		private const int LEFT_UP = 7;

		private const int LEFT_DOWN = 5;

		private const int DOWN = 4;

		private const int RIGHT = 2;

		private const int RIGHT_DOWN = 3;

		/// <summary>
		/// Seconds since the lower action last changed. PlayUpAction uses it to line up the upper
		/// clip.
		/// </summary>
		private float mLowT;

		private KVAngleInfo mAngleInfo;

		private HeroUiInfo heroUIInfo;

		public KAnimationTimeInfo mAnimationTimeInfo { get; set; }

		public void LoadAnimationInfo(string gameModel)
		{
			if (gameModel.Filled())
			{
				mAnimationTimeInfo = VMConfig.AnimationTimeInfoManager.LoadInfo(gameModel);
			}
		}

		public bool HasAction(string act)
		{
			if (mAnimationTimeInfo != null)
			{
				return mAnimationTimeInfo.HasAction(act);
			}
			return false;
		}

		public LFixed GetAnimTime(string act)
		{
			if (HasAction(act))
			{
				return mAnimationTimeInfo[act];
			}
			return LFixed.zero;
		}

		public void Init(DescInfo descInfo, Animator animator, bool IsActionNull = false)
		{
			mUpper = descInfo.UpperBody;
			mWhole = descInfo.WholeBody;
			mLower = descInfo.LowerBody;
			mAnimator = animator;
			hashSpeedMultiplier = Animator.StringToHash("SpeedMultiplier");
		}

		public void SetView(DescInfo descInfo, Animator animator)
		{
			mUpper = descInfo.UpperBody;
			mWhole = descInfo.WholeBody;
			mLower = descInfo.LowerBody;
			mAnimator = animator;
		}

		public Transform mUpper { get; set; }

		public Transform mLower { get; set; }

		public Transform mWhole { get; set; }

		public Animator mAnimator { get; set; }

		public override void Update(float t)
		{
			// All four references, a model and an active GameObject are required; otherwise the
			// frame is skipped and mAngleInfo keeps its last value.
			if (!(mAnimator == null) && !(null == mUpper) && !(null == mLower) && !(null == mWhole) && Entity.Model != null && Entity.mGameObject.activeSelf)
			{
				mAngleInfo = Entity.Model.AngleInfo;
				heroUIInfo = Entity.Model.UiInfo;
				if (mAngleInfo != null)
				{
					if (mAnimator.enabled != mAngleInfo.AnimatorEnable)
					{
						mAnimator.enabled = mAngleInfo.AnimatorEnable;
					}
					if (mAnimator.enabled)
					{
						// Angles must come before the direction sector, because the walk/run clip
						// choice and the body offset both read it.
						mLowT += t;
						CalculateAngle();
						CalculateDir();
						PlayLow();
						PlayUp();
						UpdateRotation();
						UpdateAnimationSpeed();
					}
				}
			}
		}

		public void ForceUpdateAct()
		{
			if (mAngleInfo != null && mAnimator != null)
			{
				// Clearing the remembered names defeats the same-action check, so both layers
				// cross-fade again even to an unchanged action.
				mUpAct = string.Empty;
				mLowAct = string.Empty;
				PlayLow();
				PlayUp();
			}
		}

		public void ForcePlayIdle()
		{
			if (mAngleInfo != null && mAnimator != null)
			{
				PlayUpAction("Idle");
				PlayLowAction("Idle");
			}
		}

		private string GetWalkAct()
		{
			string newMoveActionPrefix = mAngleInfo.NewMoveActionPrefix;
			// Sectors 6–7 use FL, 2–3 use BR, 4–5 use B and 0–1 fall through to F, each with the
			// angle info's prefix prepended.
			switch (mActDir)
			{
			case 6:
			case 7:
				return newMoveActionPrefix + "Walk_FL";
			case 2:
			case 3:
				return newMoveActionPrefix + "Walk_BR";
			case 4:
			case 5:
				return newMoveActionPrefix + "Walk_B";
			default:
				return newMoveActionPrefix + "Walk_F";
			}
		}

		private string GetRunAct()
		{
			string newMoveActionPrefix = mAngleInfo.NewMoveActionPrefix;
			switch (mActDir)
			{
			case 6:
			case 7:
				return newMoveActionPrefix + "Run_FL";
			case 2:
			case 3:
				return newMoveActionPrefix + "Run_BR";
			case 4:
			case 5:
				return newMoveActionPrefix + "Run_B";
			default:
				return newMoveActionPrefix + "Run_F";
			}
		}

		private float GetCrossTime(string oldAct, string newAct)
		{
			// Leaving Death switches instantly; every other change blends over 0.1 seconds.
			if (oldAct == "Death")
			{
				return 0f;
			}
			return 0.1f;
		}

		public string mUpAct { get; set; }

		private void PlayUp()
		{
			if (mAngleInfo.ReplayUpAction)
			{
				PlayUpAction("Idle");
				mAngleInfo.ReplayUpAction = false;
			}
			string act = string.Empty;
			string newMoveActionPrefix = mAngleInfo.NewMoveActionPrefix;
			// -1 means no explicit action. While moving with a locked auto state, 2 picks walk and
			// 3 picks run, and any other value leaves act empty. Otherwise the speed status picks
			// idle, walk or run. The upper body always uses the forward clip.
			if (mAngleInfo.UpAction == -1)
			{
				if (mAngleInfo.isLockAutoState && mAngleInfo.SpeedStatus != KVAngleInfo.SPEED_STOP)
				{
					if (mAngleInfo.lockedAutoState == 2)
					{
						act = newMoveActionPrefix + "Walk_F";
					}
					else if (mAngleInfo.lockedAutoState == 3)
					{
						act = newMoveActionPrefix + "Run_F";
					}
				}
				else
				{
					switch (mAngleInfo.SpeedStatus)
					{
					case KVAngleInfo.SPEED_STOP:
						act = "Idle";
						break;
					case KVAngleInfo.SPEED_LOW:
						act = newMoveActionPrefix + "Walk_F";
						break;
					case KVAngleInfo.SPEED_NORMAL:
						act = newMoveActionPrefix + "Run_F";
						break;
					}
				}
			}
			else
			{
				act = mAngleInfo.UpAction.IntToPath();
			}
			PlayUpAction(act);
		}

		private void PlayUpAction(string act)
		{
			if (!(mUpAct == act))
			{
				float crossTime = GetCrossTime(mUpAct, act);
				mUpAct = act;
				// When both layers play the same action, the upper clip starts at the lower
				// layer's phase. At a fresh lower change it uses mLowT over the clip length;
				// otherwise it uses layer 0's normalized time wrapped to 0..1, so 2.3 becomes 0.3.
				if (mAngleInfo.UpAction == mAngleInfo.LowAction)
				{
					if (HasAction(mUpAct))
					{
						float mLowT = this.mLowT;
						float clipLength = GetAnimTime(mUpAct).ToRoundFloat();
						if (clipLength > 0f)
						{
							if (Mathf.Approximately(mLowT, 0f))
							{
								mAnimator.CrossFade(mUpAct, crossTime, 1, mLowT / clipLength);
							}
							else
							{
								mAnimator.CrossFade(mUpAct, crossTime, 1, mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1f);
							}
						}
					}
				}
				else if (HasAction(mUpAct))
				{
					mAnimator.CrossFadeInFixedTime(mUpAct, crossTime, 1);
				}
			}
		}

		public string mLowAct { get; set; }

		private void PlayLow()
		{
			if (mAngleInfo.ReplayLowAction)
			{
				mAngleInfo.ReplayLowAction = false;
				PlayLowAction("Idle");
			}
			string act = string.Empty;
			// Same choice as PlayUp, but walk and run use the sector-specific clip.
			if (mAngleInfo.LowAction == -1)
			{
				if (mAngleInfo.isLockAutoState && mAngleInfo.SpeedStatus != KVAngleInfo.SPEED_STOP)
				{
					if (mAngleInfo.lockedAutoState == 2)
					{
						act = GetWalkAct();
					}
					else if (mAngleInfo.lockedAutoState == 3)
					{
						act = GetRunAct();
					}
				}
				else
				{
					switch (mAngleInfo.SpeedStatus)
					{
					case KVAngleInfo.SPEED_STOP:
						act = "Idle";
						break;
					case KVAngleInfo.SPEED_LOW:
						act = GetWalkAct();
						break;
					case KVAngleInfo.SPEED_NORMAL:
						act = GetRunAct();
						break;
					}
				}
			}
			else
			{
				act = mAngleInfo.LowAction.IntToPath();
			}
			PlayLowAction(act);
		}

		private void PlayLowAction(string act)
		{
			if (!(mLowAct == act))
			{
				float crossTime = GetCrossTime(mLowAct, act);
				mLowAct = act;
				if (HasAction(mLowAct))
				{
					mAnimator.CrossFadeInFixedTime(mLowAct, crossTime, 0);
				}
				// Zeroed on every lower change, even when the new clip is missing.
				mLowT = 0f;
			}
		}

		public float UpAngle { get; private set; }

		public float LowAngle { get; private set; }

		private void CalculateAngle()
		{
			if (null == mAnimator || null == mUpper || null == mLower || null == mWhole)
			{
				return;
			}
			// Mouse aim (a non-robot hero, not firing, with a mouse angle of 0 or more) turns the
			// torso to the mouse and the legs to the move angle. If the UI disallows mouse
			// direction, both follow the move angle.
			if (IsUseMouseAngle())
			{
				if (!heroUIInfo.IsCanMouseDir())
				{
					float angle = UpAngle;
					FastLerpToAngle(ref angle, mAngleInfo.MoveAngle);
					UpAngle = angle;
					angle = LowAngle;
					FastLerpToAngle(ref angle, mAngleInfo.MoveAngle);
					LowAngle = angle;
					return;
				}
				float angle2 = UpAngle;
				FastLerpToAngle(ref angle2, mAngleInfo.MouseAngle);
				UpAngle = angle2;
				angle2 = LowAngle;
				FastLerpToAngle(ref angle2, mAngleInfo.MoveAngle);
				LowAngle = angle2;
			}
			else if (mAngleInfo.SkillStatus == KVAngleInfo.SKILL_NONE)
			{
				float angle = UpAngle;
				LerpToAngle(ref angle, mAngleInfo.MoveAngle);
				UpAngle = angle;
				angle = LowAngle;
				LerpToAngle(ref angle, mAngleInfo.MoveAngle);
				LowAngle = angle;
			}
			else if (mAngleInfo.SkillStatus == KVAngleInfo.SKILL_UP)
			{
				UpAngle = mAngleInfo.FireAngle;
				if (mAngleInfo.SpeedStatus == KVAngleInfo.SPEED_STOP)
				{
					float angle = LowAngle;
					FastLerpToAngle(ref angle, mAngleInfo.FireAngle);
					LowAngle = angle;
				}
				else
				{
					LowAngle = mAngleInfo.MoveAngle;
				}
			}
			else
			{
				float angle = UpAngle;
				FastLerpToAngle(ref angle, mAngleInfo.FireAngle);
				UpAngle = angle;
				angle = LowAngle;
				FastLerpToAngle(ref angle, mAngleInfo.FireAngle);
				LowAngle = angle;
			}
		}

		private bool IsUseMouseAngle()
		{
			if (heroUIInfo == null)
			{
				return false;
			}
			if (heroUIInfo.IsRobot)
			{
				return false;
			}
			if (mAngleInfo.Firing)
			{
				return false;
			}
			if (mAngleInfo.MouseAngle < 0f)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Steps by 0.4 × 60 × frame time of the gap and snaps once within 5 degrees. At 60 fps,
		/// going from 0 to 90 moves 36 degrees. Mathf.Lerp clamps t to 1, so long frames cannot
		/// overshoot.
		/// </summary>
		private float FastLerpToAngle(ref float angle, float dstAngle)
		{
			float delta = Tr.DeltaAngle(angle, dstAngle);
			if (Math.Abs(delta) > 5f)
			{
				float step = Mathf.Lerp(0f, delta, 0.4f * Time.deltaTime * 60f);
				angle += step;
			}
			else
			{
				angle = dstAngle;
			}
			return delta;
		}

		private float LerpToAngle(ref float angle, float dstAngle)
		{
			float delta = Tr.DeltaAngle(angle, dstAngle);
			if (Math.Abs(delta) > 5f)
			{
				// 24 × frame time equals FastLerpToAngle's 0.4 × 60 × frame time, so both helpers
				// step the same amount.
				float step = Mathf.Lerp(0f, delta, 24f * Time.deltaTime);
				angle += step;
			}
			else
			{
				angle = dstAngle;
			}
			return delta;
		}

		public int mActDir { get; private set; }

		private void CalculateDir()
		{
			// Sectors are 45 degrees wide and centred on multiples of 45. Example: legs at 100 and
			// torso at 10 give 90, which is sector 2 and selects the BR clips.
			float relAngle = Tr.FixAngle(LowAngle - UpAngle);
			if (relAngle >= 337.5f || relAngle < 22.5f)
			{
				mActDir = 0;
			}
			else if (relAngle < 67.5f)
			{
				mActDir = 1;
			}
			else if (relAngle < 112.5f)
			{
				mActDir = 2;
			}
			else if (relAngle < 157.5f)
			{
				mActDir = 3;
			}
			else if (relAngle < 202.5f)
			{
				mActDir = 4;
			}
			else if (relAngle < 247.5f)
			{
				mActDir = 5;
			}
			else if (relAngle < 292.5f)
			{
				mActDir = 6;
			}
			else
			{
				mActDir = 7;
			}
		}

		public float EntityAngle { get; private set; }

		private void CalculateEntityAngle()
		{
			// Whole-body yaw is the torso yaw plus a sector offset: 45 for sectors 1 and 5, -30
			// for 2 and 6, and 0 otherwise. Example: torso 100 in sector 2 gives 70.
			int angleOffset = 0;
			switch (mActDir)
			{
			case 0:
				angleOffset = 0;
				break;
			case 1:
				angleOffset = 45;
				break;
			case 2:
				angleOffset = -30;
				break;
			case 3:
				angleOffset = 0;
				break;
			case 4:
				angleOffset = 0;
				break;
			case 5:
				angleOffset = 45;
				break;
			case 6:
				angleOffset = -30;
				break;
			case 7:
				angleOffset = 0;
				break;
			}
			EntityAngle = Tr.FixAngle(UpAngle + angleOffset);
		}

		public void UpdateRotation()
		{
			// Bosses return here with no rotation at all. Bastions skip the whole-body rotation
			// but still get the torso yaw below. Other types turn the whole body to UpAngle during
			// a whole-body skill and to EntityAngle otherwise.
			mUpper.position = mLower.position;
			switch (Entity.Model.EntityType)
			{
			case E_KernalEntityType.BOSS:
				return;
			default:
				if (mAngleInfo.SkillStatus == KVAngleInfo.SKILL_WHOLE)
				{
					mWhole.rotation = Quaternion.Euler(0f, UpAngle, 0f);
				}
				else
				{
					CalculateEntityAngle();
					mWhole.rotation = Quaternion.Euler(0f, EntityAngle, 0f);
				}
				break;
			case E_KernalEntityType.BASTION:
				break;
			}
			Vector3 eulerAngles = mUpper.eulerAngles;
			eulerAngles.y = UpAngle;
			mUpper.eulerAngles = eulerAngles;
		}

		private void UpdateAnimationSpeed()
		{
			if (mAngleInfo.isAnimationSpeedAdaptMoveSpeed)
			{
				float speed = mAngleInfo.Speed;
				// Example: speed 3 over a represented speed of 6 plays at 0.5. Epsilon keeps a
				// represented speed of 0 from dividing by zero.
				float value = speed / (mAngleInfo.animationRepresentSpeed + float.Epsilon);
				mAnimator.SetFloat(hashSpeedMultiplier, value);
			}
		}

		public override void Release()
		{
			base.Release();
			Cache.VAmimCtrlPool.Put(this);
		}

		public override void Reset()
		{
			base.Reset();
			mUpAct = string.Empty;
			mLowAct = string.Empty;
			mLowT = 0f;
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			mUpper = null;
			mLower = null;
			mWhole = null;
			mAnimator = null;
			mAnimationTimeInfo = null;
			mAngleInfo = null;
			heroUIInfo = null;
		}
	}
}
