/*
 * Runs an automatic attack for one entity. Init picks the first skill whose record has skill_style
 * 1 and caches its cooldown, power, fire radius and power cost. CheckAndUse is called repeatedly
 * and fires that skill when the entity is alive and able to attack, the cooldown is ready, power
 * is enough and no shot is already firing. Dispose pauses the helper and drops every cached
 * reference, so Init must run again before the helper is reused.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class KStandAttackUtil
	{
		private KSkillInfo mSI;
		
		private KLockTargetLogic mLockTargetLogic;
		
		private KernalEntity mAttack;
		
		private KernalEntityModel mAModel;
		
		private KSkillCDLogic mCDLogic;
		
		private KSkillPowerInfo mPower;
		
		public bool Pause;
		
		private bool mCDOK;
		
		private bool mPowerOK;
		
		public LFixed mSkillRange = LFixed.zero;
		
		private LFixed mSPowerConsume = LFixed.zero;
		
		public KStandAttackUtil()
		{
		}

		public void Init(KernalEntity Attacker)
		{
			mAttack = Attacker;
			if (mAttack != null)
			{
				mAModel = mAttack.Model;
				if (mAModel != null)
				{
					mLockTargetLogic = mAModel.LockTargetInfo.TargetLogic;
					// Dispose clears mSI, so a later Init searches again; a repeated Init without
					// Dispose keeps the skill found earlier.
					if (mSI == null)
					{
						mSI = FindAISkill();
					}
					if (mSI != null)
					{
						mCDLogic = mAModel.SkillStatusInfo.GetCD(mSI.SkillID);
						mPower = mAModel.SkillStatusInfo.GetPower(mSI.SkillID);
						mSkillRange = mSI.GetFireRadius();
						mSPowerConsume = mSI.PowerCost;
					}
				}
			}
		}

		public void Dispose()
		{
			Pause = true;
			mSI = null;
			mLockTargetLogic = null;
			mAttack = null;
			mAModel = null;
			mCDLogic = null;
			mPower = null;
		}

		private KSkillInfo FindAISkill()
		{
			// The first match in list order wins. If none matches, Init leaves the cooldown unset,
			// so mCDOK stays false and CheckAndUse always returns early.
			foreach (KSkillInfo mSkillInfo in mAModel.SkillStatusInfo.mSkillInfos)
			{
				if (mSkillInfo != null && mSkillInfo.Record != null && mSkillInfo.Record.skill_style == 1)
				{
					return mSkillInfo;
				}
			}
			return null;
		}

		public void CheckAndUse(bool isRandomFirstAction = false, int randomRange = 0)
		{
			if (!Pause)
			{
				mCDOK = false;
				mPowerOK = false;
				if (mAttack != null && mAModel != null && mLockTargetLogic != null)
				{
					if (mAModel.ResurgenceInfo.IsDead)
					{
						return;
					}
					if (!mAModel.EntityStateInfo.CanAttack)
					{
						return;
					}
					if (mCDLogic != null)
					{
						mCDOK = mCDLogic.Check();
					}
					if (!mCDOK)
					{
						return;
					}
					// A missing power record counts as enough power, while a missing cooldown
					// (above) blocks firing.
					if (mPower != null)
					{
						mPowerOK = mPower.Current >= mSPowerConsume;
					}
					else
					{
						mPowerOK = true;
					}
					if (mPowerOK)
					{
						if (mAModel.AngleInfo.Firing)
						{
							return;
						}
						KTargetResult tr;
                        tr = new KTargetResult();
						// -1 means no target. It stays -1 for any entity type other than 3, 2 or
						// 20, so nothing fires.
						tr.targetID = -1;
						switch (mAttack.EntityType)
						{
						case 3:
							tr = mLockTargetLogic.BastionFindBoss(mAttack, mSkillRange);
							break;
						case 2:
							tr = mLockTargetLogic.BossFindBastion(mAttack, mSkillRange);
							break;
						case 20:
							tr = mLockTargetLogic.Find(mAttack, mSkillRange, true, 1, false);
							break;
						}
						if (tr.targetID >= 0)
						{
							// The target angle becomes a rotation, and rotating Vec3.forward by it
							// gives the fire direction stored in TargetX and TargetZ.
							Rot FireRot = new Rot((int)tr.angle);
							mSI.SetFireDir(tr.angle);
							Vec3 forward = Vec3.forward;
							Vec3 vec = FireRot * forward;
							mSI.TargetX = vec.x;
							mSI.TargetZ = vec.z;
							mSI.CircleRatio = LFixed.one;
							mSI.SkillRot = FireRot;
							mSI.mFiring = true;
							mSI.AddFireCount();
							mSI.CurrentTargetID = tr.targetID;
							if (isRandomFirstAction)
							{
								KBaseAction kBaseAction = mSI.CreateRandomFirst(randomRange);
								mSI.Entry.AddToList(kBaseAction);
								kBaseAction.InvokeStart(null);
							}
							else
							{
								KBaseAction kBaseAction2 = mSI.CreateFirst();
								mSI.Entry.AddToList(kBaseAction2);
								kBaseAction2.InvokeStart(null);
							}
							// The cooldown restarts only after a shot has started, so a frame
							// without a target leaves it ready.
							if (mCDLogic != null)
							{
								mCDLogic.CheckAndReset();
							}
						}
					}
				}
			}
		}
	}
}
