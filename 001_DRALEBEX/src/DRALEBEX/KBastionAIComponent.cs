/*
 * Per-frame AI for a bastion entity. Each frame it runs a standing attack, an anti-hide check and
 * a second skill, then records the boss target found within attack range. It also reports its own
 * death through the battle notifier and plays a voice once at half health. Init caches the entity
 * and its model.
 */
namespace DRALEBEX
{
    public class KBastionAIComponent : KAIComponent
    {
        private KernalEntity mGE;
        private KernalEntityModel mGEM;
        private bool mIsPlayHpHalfVoice = false;

        private KStandAttackUtil mStandAttackUtil = new KStandAttackUtil();
        private KAntiHideUtil mAntiHideUtil = new KAntiHideUtil();
        private KBastionSecondSkill mSecondSkill = new KBastionSecondSkill();

        protected override void OnDispose()
        {
            mGE = mGE.TryDispose();
            mGEM = null;
            mStandAttackUtil = mStandAttackUtil.TryDispose();
            mAntiHideUtil = mAntiHideUtil.TryDispose();
            mSecondSkill = mSecondSkill.TryDispose();

        }

        public override void Init()
        {
            InitComponent();
        }

        void InitComponent()
        {
            mGE = Entity;
            mGEM = mGE.Model;

            mStandAttackUtil.Init(mGE);
            // The anti-hide helper and the model's fire range reuse the standing attack's range,
            // so the attack helper must be initialised first.
            mAntiHideUtil.Init(mGE, mStandAttackUtil.mSkillRange);
            mGEM.BastionInfo.FireRange = mStandAttackUtil.mSkillRange;

            mSecondSkill.Init(mGE);
        }

        protected override bool DoUpdate()
        {
            if (mGEM == null)
            {
                // Init has not run yet, so there is nothing to drive.
                return false;
            }

            mStandAttackUtil.CheckAndUse(false);
            mAntiHideUtil.CheckAndUse();
            mSecondSkill.CheckAndUse();
            mGEM.BastionInfo.AttackTargetID = mGEM.LockTargetInfo.TargetLogic.BastionFindBoss(mGE, mStandAttackUtil.mSkillRange).targetID;
            // 优先处理自身死亡的情况
            if (mGEM.ResurgenceInfo.IsDead)
            {
                KernalCache.Instance.BattleNotifier.DispatchCmdInt("BASTION_DESTROY", mGEM.TeamID);
                // The only path that returns true, and it skips the half-health check.
                return true;
            }

            //50%血以下则播放重伤语音
            if (!mIsPlayHpHalfVoice && mGEM.HP.GetRatio() <= LFixed.half)
            {
                // Set before playing so the voice plays at most once per component.
                mIsPlayHpHalfVoice = true;
                mGE.KDisplay.PlayAudio(3059, 5);
            }

            return false;

        }
    }

}
