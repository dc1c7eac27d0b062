/*
 * Computes a one-shot damage value for a target handed over by the parent action. The value is the
 * buff table's instant value plus a charge bonus, where the bonus is Model.HurtParam scaled by how
 * long the press was held, capped at the skill's storage capacity time. An extra multiplier
 * applies when the owner holds Model.CardID and carries the mark buff. The next actions read the
 * damage through id 1 and the target through id 2. Event 1 fires after the damage is computed, and
 * event 2 fires when the charge was full.
 */
using DRALEBEX;

namespace DRALEBEX
{
    public class KOpKinessaSinpeHurt : KInstantAction
    {
        public KinessaSinpeHurtActionInfo Model;
        KernalEntity mTarget;
        /// <summary>
        /// 教化的真实伤害值
        /// </summary>
        private int mHurt;

        public KOpKinessaSinpeHurt()
            : base()
        {
            Model = new KinessaSinpeHurtActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpKinessaSinpeHurt>(E_KActionType.KOpKinessaSinpeHurt, "凯妮莎伤害计算（独立原子）");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as KinessaSinpeHurtActionInfo;    
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //伤害值 = 基础伤害值 + 蓄力时间占最大蓄力时间的比例 * 伤害系数

            //先从parent里面到这个参数的引用
            this.SetParamValue<KernalEntity>(parent, Model.Target, out mTarget);
            KSkillInfo info = parent.SkillInfo;

            //如果上一个原子操作出来的目标存在，那么才开始计算伤害
            //如果目标不存在，就不放Buff了
            if (Model.BuffID != 0 && mTarget != null && info != null)
            {
                TBL.X_Buff.Data.Values bData = null;
                if (TBL.X_Buff.Data.map.TryGetValue(Model.BuffID, out bData))
                {
                    LFixed baseHurt = Fix.ToFix(BuffInstantValueHelper.GetBuffTableInstantValue(bData, SkillInfo == null ? null : SkillInfo.CasterEntity, SkillInfo, null));

                    //判断，如果在教化的时间内pointUpFrame没有大于StorageCapacityTime那么这里就可以计算伤害了
                    LFixed spendFrameTime = (info.PointUpFrame - info.PointDownFrame)*GameConfig.FTime;
                    LFixed storageCapacityTime = Fix.ToFix(info.Record.storage_capacity__time);
                    if(spendFrameTime > storageCapacityTime)
                    {
                        spendFrameTime = storageCapacityTime;
                    }

                    // Equality holds only when the hold reached or passed the cap, so event 2
                    // marks a full charge.
                    if (storageCapacityTime == spendFrameTime)
                    {
                        EventTiming(2);
                    }

                    // The cast truncates the fixed-point sum toward an integer.
                    mHurt = (int)(baseHurt + spendFrameTime/storageCapacityTime*Model.HurtParam);//强制转换1
                    //有卡，按比例计算卡牌伤害
                    if (SkillInfo.Parent != null)
                    {
                        //现在首先确定自己有没有这张卡牌
                        KernalEntityModel model = SkillInfo.Parent;
                        // Both the card and the mark buff are required, and the ratio scales the
                        // damage after the charge bonus is added.
                        if (Model.CardID > 0 && model.CardInfo.CheckHasCardByCardID(Model.CardID)
                            && model.AllBuffs != null && model.AllBuffs.HasBuff(Model.SnipHitMarkBuffID)) //狙击马克
                        {
                            mHurt = (int)(mHurt * Model.CardHurtRatio);
                        }
                    }
                    EventTiming(1);
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            // Id 1 gives the damage, id 2 the target, and any other id an empty param.
            switch (id)
            {
                case 1:
                    result = (CommonActionParam)mHurt;
                    break;
                case 2:
                    result.O = mTarget;
                    break;
            }
            return result;
        }
    }
}
