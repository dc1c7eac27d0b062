/*
 * Adds buff 9004 to a target found near an attacker. Init caches the attacker, its model, the
 * model's lock-target logic and the search range. CheckAndUse needs Init first. It does nothing
 * before Init, after Dispose, or while the attacker is dead.
 */
namespace DRALEBEX
{
    public class KAntiHideUtil
    {

        KLockTargetLogic mLockTargetLogic;
        public LFixed mSkillRange = LFixed.zero;
        KernalEntity mAttack;
        KernalEntityModel mAModel;
        KSkillCDLogic mCDLogic;
        KSkillPowerInfo mPower;

        public KAntiHideUtil()
        {

        }

        public void Init( KernalEntity Attacker , LFixed SkillRange)
        {
            mAttack = Attacker;
            if( mAttack != null )
            {
                mAModel = mAttack.Model;
                if( mAModel != null )
                {
                    // The range is stored only when the model exists, so a null attacker or model
                    // leaves it at zero and CheckAndUse skips.
                    mLockTargetLogic = mAModel.LockTargetInfo.TargetLogic;
                    mSkillRange = SkillRange;
                }
            }
        }
        public void Dispose()
        {

            mLockTargetLogic = null;
            mAttack = null;
            mAModel = null;
            mSkillRange = LFixed.zero;
        }

        public void CheckAndUse()
        {
            if( mAttack != null && mAModel != null && mLockTargetLogic != null )
            {
                if( mAModel.ResurgenceInfo.IsDead )
                {
                    return;
                }
                KTargetResult result = mLockTargetLogic.Find(mAttack, mSkillRange, false,1 ,true);
                // A negative target ID means the search found nothing, so no buff is added.
                if( result.targetID >= 0 ) //如果有效的目标
                {
                    KernalCache.Instance.ActionRoot.AddBuffWithoutSkillInfo(9004, result.GM.Entity, null );
                }
            }
        }
    }
}
