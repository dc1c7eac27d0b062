/*
 * Regenerates health for the skill's owner while it is out of combat, at intervals set by a battle
 * parameter. Start creates the interval timer from the X_Battle_Param row keyed by PARAM_ID and
 * captures the owner's model. UpdateSelf finishes only when the model, its health or its fight
 * status is missing. Otherwise it keeps running, and it heals whenever the timer reports ready and
 * no blocking condition holds.
 */
namespace DRALEBEX
{

    public class KOpRuneHPRecover : KBaseAction
    {
        public const int PARAM_ID = 9;

        public RuneHPRecoverActionInfo Model;

        KCD mCD;

        KernalEntityModel mTargetModel;

        public KOpRuneHPRecover()
        {
            Model = new RuneHPRecoverActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRuneHPRecover>(E_KActionType.KOpRuneHPRecover, "OpRuneHPRecover阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RuneHPRecoverActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            TBL.X_Battle_Param.Data.Values cd;
            if (TBL.X_Battle_Param.Data.map.TryGetValue(PARAM_ID, out cd))
            {
                // A timer that is still held is released before being replaced. Without the table
                // row no new timer is made, and with none held the action keeps running without
                // ever healing.
                if (mCD != null)
                {
                    mCD.Release();
                }
                mCD = KCache.CDTool.CreateCD(Fix.ToFix(cd.param), true);
            }

            mTargetModel = SkillInfo.Parent;
        }


        protected override void Reset()
        {
            base.Reset();
            if (mCD != null)
            {
                mCD.Release();
                mCD = null;
            }
            mTargetModel = null;
        }

        protected override KActionResult UpdateSelf()
        {
            if (mTargetModel == null)
            {
                return KActionResult.FINISHED;
            }
            KHpInfo kHpInfo = mTargetModel.HP;
            if (kHpInfo == null)
            {
                return KActionResult.FINISHED;
            }
            // Being dead, at full health, in a fight or already regenerating through a buff, or
            // having the GuideRecoverOffWar switch set, skips healing for this frame without
            // ending the action.
            if (kHpInfo.IsDead)
            {
                return KActionResult.CONTINUE;
            }
            if (kHpInfo.IsFull)
            {
                return KActionResult.CONTINUE;
            }

            KFightStatusInfo kFightStatus = mTargetModel.FightStatus;
            if (kFightStatus == null)
            {
                return KActionResult.FINISHED;
            }
            if (kFightStatus.IsFighting)
            {
                return KActionResult.CONTINUE;
            }
            if (mTargetModel.AllBuffs.HasBuffType(E_BuffType.BUFF_HP_RECOVERING))
            {
                return KActionResult.CONTINUE;
            }
            if (VMConfig.GuideRecoverOffWar)
            {
                return KActionResult.CONTINUE;
            }

            if (mCD != null && mCD.CheckAndReset())
            {
                KRuneInfo kRuneInfo = mTargetModel.RuneInfo;
                KLevelPorperty kLevelProperty = mTargetModel.LevelPorperty;
                if (kRuneInfo != null && kLevelProperty != null)
                {
                    // Example: total HP 1000, an off-combat rate of 0.02 and a rune ratio of 0.5
                    // give 0.02 × 1.5 = 0.03, so 30 HP; adding a flat RuneTimeRecoverHpValue of 5
                    // gives 35 after rounding. A rune ratio of zero or below leaves the base rate
                    // unchanged.
                    LFixed tRatio = kLevelProperty.mRecoverOffPlay;  // 非战恢复速度
                    if (kRuneInfo.RuneADDRecoverEscapeFightInRatio > LFixed.zero)
                    {
                        tRatio *= LFixed.one + kRuneInfo.RuneADDRecoverEscapeFightInRatio;
                    }
                    LFixed recoverHp = mTargetModel.HP.GetTotal() * tRatio;  // 非战每秒恢复生命
                    int intHp = (kRuneInfo.RuneTimeRecoverHpValue + recoverHp).round;//非战每次恢复生命

                    // A result of zero or less changes nothing and shows no number.
                    if (intHp > 0)
                    {
                        kHpInfo.Current += intHp;
                        int attackId = GetAttackId();

                        // 飘字提示
                        mTargetModel.Entity.KDisplay.ShowBattleAddHP(intHp, attackId);
                    }
                }
            }
            return KActionResult.CONTINUE;
        }


        /// <summary>
        /// Healing is credited to the summoner when the skill's owner is a summon, and otherwise to
        /// the caster; the id is 0 when there is no skill info or no owner.
        /// </summary>
        public int GetAttackId()
        {
            int i32_AttackerId = 0;
            if (SkillInfo != null && SkillInfo.Parent != null)
            {
                if (SkillInfo.Parent.Entity.EntityType == E_KernalEntityType.SUMMON)
                {
                    i32_AttackerId = SkillInfo.Parent.Entity.GetParentEntity().Model.ID;
                }
                else
                {
                    i32_AttackerId = SkillInfo.CasterID;
                }
            }

            return i32_AttackerId;
        }
    }

}
