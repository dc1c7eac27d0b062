/*
 * Splits a total damage value evenly across a list of targets. Start resolves the list and the
 * total, computes each target's share in fixed-point, then fires timing 1 once per target. Before
 * each firing the current target is stored, so GetParentActionParam returns the share under id 1
 * and that target under id 2 at that moment. Reset zeroes the counters and clears the entity
 * fields.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpSpreadDamage : KBaseAction
    {
        public SpreadDamageActionInfo Model;//action的数据结构
        KernalEntity mTargetEntity; // 施法者
        int mEnemyCount; // 敌人数量
        int mHurtTotalValue;  // 总伤害
        int mDamageValue; //被平摊的伤害
        KernalEntity mTargetDesc; // 被平摊的伤害对象

        public KOpSpreadDamage()
        {
            Model = new SpreadDamageActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSpreadDamage>(E_KActionType.KOpSpreadDamage, "平摊免伤值");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SpreadDamageActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam(); // 返回参数
            switch (id)
            {
                case 1: // 被平摊的伤害值
                    param = mDamageValue;
                    break;
                case 2: // 被平摊的对象
                    param.O = mTargetDesc;
                    break;
            }
            return param;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // 取值
            if (StringExt.Filled2(Model.TargetDesc))
            {
                SetParamValue(parent,Model.TargetDesc,out mTargetEntity);
            }
            else
            {
                mTargetEntity = SkillInfo.Entity;
            }

            List<KernalEntity> EnemyList;
            SetParamValue(parent, Model.TargetList, out EnemyList); // 敌人列表
            SetParamValue_Int(parent, Model.HurtTotalValue, out mHurtTotalValue);  // 总伤害值
            // A null list returns before any share is computed or any timing fires.
            if (EnemyList == null)
            {
                return;
            }
            mEnemyCount = EnemyList.Count; // 敌人数量
            // 算平摊伤害值
            if (mEnemyCount > 0)
            {
                // Divides in fixed-point and rounds: 100 over 3 targets gives 33.33, stored as 33.
                // With 0 targets this step is skipped and the share keeps its earlier value, which
                // is 0 after Reset.
                mDamageValue = (Fix.ToFix(mHurtTotalValue)/Fix.ToFix(mEnemyCount)).round;
            }

            // 遍历敌人
            for (int i = 0, imax = mEnemyCount; i < imax; ++i)
            {
                // Overwritten on each pass, so id 2 reflects only the target whose timing 1 is
                // being fired.
                mTargetDesc = EnemyList[i];
                EventTiming(1, null);
            }

        }


        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }


        protected override void Reset()
        {
            base.Reset();
            if(mTargetDesc != null)
            {
                mTargetDesc = null;
            }
            if(mTargetEntity != null)
            {
                mTargetEntity = null;
            }
            mDamageValue = 0;
            mHurtTotalValue = 0;
            mEnemyCount = 0;
        }

        protected override void OnBeforeReset()
        {
        }
    }
}
