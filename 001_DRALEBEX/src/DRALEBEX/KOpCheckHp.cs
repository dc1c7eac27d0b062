/*
 * Compares an entity's HP ratio with HpPercent and fires events when each comparison changes.
 * greatStatus tracks "above" and lessStatus tracks "below"; each fires one event on entering its
 * state and another on leaving it, so the same state is never reported twice in a row. In passive
 * mode the caster is checked from the first update onward, on every update. Otherwise the parent's
 * target is checked once in Start.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 检测血量
    /// </summary>
    public class KOpCheckHp : KBaseAction
    {
        public CheckHpActionInfo Model;

        private KernalEntity mDescTarget;
        private KernalEntityModel mEntityModel;

        /// <summary>
        /// Empty means not yet checked, so the first check always fires one event from each pair.
        /// </summary>
        BoolStatus greatStatus = BoolStatus.Empty;
        BoolStatus lessStatus = BoolStatus.Empty;
        public KOpCheckHp()
        {
            Model = new CheckHpActionInfo();
            SetEditorInfo(Model as EditorInfoNew);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckHp>(E_KActionType.KOpCheckHp, "检测血量");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //被动检测时优先检测自身，否则检测目标entity。
            if (Model.IsPassive)
            {
                // Passive mode ignores TargetEntity and does not set mDescTarget.
                mEntityModel = SkillInfo.Entity.Model;
            }
            else if (Model.TargetEntity.Filled())
            {
                SetParamValue(parent, Model.TargetEntity, out mDescTarget);
                if(mDescTarget != null)
                {
                    mEntityModel = mDescTarget.Model;
                    if (!Model.IsPassive)
                    {
                        CheckHp();
                    }
                }
                

            }
        }

        /// <summary>
        /// Id 1 is the target read in Start and id 2 its position.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mDescTarget;
                    break;
                case 2:
                    result = mDescTarget.Transform.position;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 检测血量触发
        /// </summary>
        private void CheckHp()
        {
            if (mEntityModel != null)
            {
                // Example with HpPercent 0.5: a first ratio of 0.8 fires FINISH_KERNAL_EVENT and
                // NODE4; dropping to 0.3 then fires NODE3 and ACTION_KERNAL_EVENT; at exactly 0.5
                // both comparisons fail, so the states settle on NODE3 and NODE4.
                LFixed hpPercent = mEntityModel.HP.GetRatio();
                //血量大于触发
                if (hpPercent > Model.HpPercent)
                {
                    if(greatStatus != BoolStatus.Enable)
                    {
                        greatStatus = BoolStatus.Enable;
                        EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT, null);
                    }
                }
                else
                {
                    if (greatStatus != BoolStatus.Disable)
                    {
                        greatStatus = BoolStatus.Disable;
                        EventTiming((int)E_TimingFrame.NODE3, null);
                    }
                }

                if (hpPercent < Model.HpPercent)
                {
                    if (lessStatus != BoolStatus.Enable)
                    {
                        lessStatus = BoolStatus.Enable;
                        EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);
                    }
                }
                else
                {
                    if (lessStatus != BoolStatus.Disable)
                    {
                        lessStatus = BoolStatus.Disable;
                        EventTiming((int)E_TimingFrame.NODE4, null);
                    }
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
            // Statuses go back to Empty so that the next run reports its first state again.
            greatStatus = BoolStatus.Empty;
            lessStatus = BoolStatus.Empty;
            mDescTarget = null;
            mEntityModel = null;
        }

        protected override KActionResult UpdateSelf()
        {
            // Non-passive mode checked once in Start.
            if (!Model.IsPassive)
                return KActionResult.FINISHED;

            CheckHp();
            return KActionResult.CONTINUE;
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CheckHpActionInfo;
        }

        //三种状态标志
        enum BoolStatus
        {
            Empty,//未设置,默认值。
            Enable,//开启
            Disable,//关闭
        }
    }
}
