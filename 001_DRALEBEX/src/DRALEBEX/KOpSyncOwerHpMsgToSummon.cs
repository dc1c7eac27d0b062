/*
 * Copies the owner's HP state onto a summon. Start hands the parent action to InitParam. InitParam
 * resolves the target and returns early unless it is a summon with a parent entity, a model and an
 * HP info. It then raises the summon's total toward the owner's and copies the owner's current HP.
 * The action finishes on its first update and returns an empty param for every id.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 同步主身血量信息到召唤物
    /// </summary>
    public class KOpSyncOwerHpMsgToSummon : KBaseAction
    {

        public SyncOwerHpMsgToSummonActionInfo Model;

        public KOpSyncOwerHpMsgToSummon()
        {

            Model = new SyncOwerHpMsgToSummonActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSyncOwerHpMsgToSummon>(ActionIndex.SYNC_OWER_HP_MSG_ADD_TO_SUMMON, "瞬间指向弹道");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SyncOwerHpMsgToSummonActionInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
        }

        private void InitParam(KBaseAction parent)
        {
            KernalEntity target;
            this.SetParamValue(parent, Model.Target, out target);
            if (target == null)
            {
                return;
            }
            if (target.EntityType != SummonType.SUMMON)
            {
                return;
            }

            KernalEntity bullet = target;
            if (bullet == null)
                return;
            if (bullet.ParentEntity == null || bullet.Model == null)
                return;

            if (bullet.Model.HP == null)
                return;

            KHpInfo info = bullet.Model.HP;

            KernalEntity parent1 = bullet.ParentEntity.Lock();
            KHpInfo skillInfo = parent1.Model.HP;
            // The additive element is the gap between the owner's total and the summon's base
            // total. For example, an owner total of 1000 and a summon base of 400 adds 600.
            info.AddHpRatioElement(skillInfo.GetTotal() - info.GetBaseTotal(), KPropertyValue.ADDITIVE_VALUE_TYPE_A);
            // Current is assigned directly from the owner's current HP, unscaled, after the total
            // has been adjusted.
            info.Current = skillInfo.Current;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            return param;
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
