/*
 * Drives an automatic skill for a bastion entity. Init picks the attacker's first skill whose
 * record style is skill_style_magia and caches its cooldown, power pool, fire radius and power
 * cost. CheckAndUse, called repeatedly, fires the skill once every gate passes: not paused, a
 * skill found, attacker alive and able to attack, cooldown ready, enough power, and not already
 * firing. Firing aims at the angle returned by the bastion target search, starts the skill's first
 * action and then resets the cooldown.
 */
namespace DRALEBEX
{
    public class KBastionSecondSkill {

        KSkillInfo mSI;
        KLockTargetLogic mLockTargetLogic;
        public LFixed mSkillRange = LFixed.zero;
        LFixed mSPowerConsume = LFixed.zero;
        KernalEntity mAttack;
        KernalEntityModel mAModel;
        KSkillCDLogic mCDLogic;
        KSkillPowerInfo mPower;
        /// <summary>
        /// Dispose sets this and Init leaves it unchanged, so a disposed instance stays idle until
        /// Pause is cleared.
        /// </summary>
        public bool Pause;
        bool IsFirstTime;
        bool mCDOK;
        bool mPowerOK;

        public KBastionSecondSkill()
        {

        }

        public void Init( KernalEntity Attacker)
        {
            mAttack = Attacker;
            IsFirstTime = false;
            if( mAttack != null )
            {
                mAModel = mAttack.Model;
                if( mAModel != null )
                {
                    mLockTargetLogic = mAModel.LockTargetInfo.TargetLogic;
                    // A skill found earlier is kept, so calling Init again without Dispose keeps
                    // the first choice.
                    if( mSI == null )
                    {
                        mSI = FindAISkill();
                    }
                    if( mSI != null )
                    {
                        mCDLogic = mAModel.SkillStatusInfo.GetCD( mSI.SkillID );
                        mPower = mAModel.SkillStatusInfo.GetPower( mSI.SkillID );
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
            IsFirstTime = false;
        }

        KSkillInfo FindAISkill()
        {
            foreach( KSkillInfo info in mAModel.SkillStatusInfo.mSkillInfos )
            {
                if( info != null && info.Record != null )
                {
                    if( info.Record.skill_style == (int)ENUM_SKILL_TYPE.skill_style_magia )
                        return info;
                }
            }
            return null;
        }

        public void CheckAndUse()
        {
            if( Pause )
            {
                return;
            }

            // The first call after Init that has a cooldown invokes CheckAndReset once; the flag
            // stops later calls from repeating it.
            if( !IsFirstTime && mCDLogic != null )
            {
                IsFirstTime = true;
                mCDLogic.CheckAndReset();
            }

            if( mSI == null )
                return;

            mCDOK = false;
            mPowerOK = false;
            if( mAttack != null && mAModel != null && mLockTargetLogic != null )
            {
                if( mAModel.ResurgenceInfo.IsDead )
                {
                    return;
                }
                if( !mAModel.EntityStateInfo.CanAttack )
                {
                    return;
                }
                
                if( mCDLogic != null )
                {
                    mCDOK = mCDLogic.Check();
                }

                if( !mCDOK )
                    return;


                if( mPower != null )
                {
                    // A skill with no power pool counts as always affordable.
                    mPowerOK = mPower.Current >= mSPowerConsume;
                }
                else
                {
                    mPowerOK = true;
                }

                if(!mPowerOK)
                    return;


                if( mAModel.AngleInfo.Firing )
                {
                    return;
                }

                KTargetResult result;
                result = new KTargetResult();
                result.targetID = -1;

                // Only BASTION attackers search for a target. Any other type keeps targetID at -1,
                // so nothing fires.
                switch( mAttack.EntityType )
                {
                    case E_KernalEntityType.BASTION:
                        result = mLockTargetLogic.BastionFindBastion(mAttack,mSkillRange);
                        break;
                }
                if( result.targetID >= 0 ) //如果有效的目标
                {
                    // The rotation uses the angle truncated to an integer, while SetFireDir gets
                    // the unrounded value. TargetX and TargetZ come from the forward vector
                    // rotated by that angle, so they are a direction, not a world position.
                    Rot rot = new Rot((int)result.angle);
                    mSI.SetFireDir(result.angle);
                    Vec3 dir = Vec3.forward;
                    Vec3 tun = rot * dir;
                    mSI.TargetX = tun.x;
                    mSI.TargetZ = tun.z;
                    mSI.CircleRatio = LFixed.one;
                    mSI.SkillRot = rot;
                    mSI.mFiring = true;
                    mSI.AddFireCount();
                    mSI.CurrentTargetID = result.targetID;
                    // The first action is queued on the skill entry and started at once; only
                    // after that is the cooldown reset.
                    KBaseAction firstAct = mSI.CreateFirst();
                    mSI.Entry.AddToList(firstAct);
                    firstAct.InvokeStart();

                    if (mCDLogic != null)
                    {
                        mCDLogic.CheckAndReset();
                    }
                }
            }
        }
    }
}
