/*
 * Tells selected summons of the caster's parent to use a skill, in one step. It parses
 * Model.SummonID as comma-separated ids and fetches the summons for each id. For every summon not
 * marked by the hiding buff, it sets the behaviour-tree variable named by SummonSkillID to true,
 * raising event 1 before and event 2 after. Handled summons are also removed from an optional list
 * stored in the parent's skill status under RemoveSummonFromList, and event 3 closes the run.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpSendSummonSkillMsg : KInstantAction
    {
        public SendSummonSkillMsgActionInfo Model;
        private int mSendCount;
        private KernalEntity mCurrent;
        private KernalEntity mDesc;

        public KOpSendSummonSkillMsg()
        {
            Model = new SendSummonSkillMsgActionInfo();
            this.SetEditorInfo(Model);
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSendSummonSkillMsg>(E_KActionType.KOpSendSummonSkillMsg, "通知召唤物使用技能"); }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SendSummonSkillMsgActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            List<KernalEntity> collapseList = null;
            // The list is read by key from the parent's skill status; an empty key means no list
            // is updated.
            if (StringExt.Filled(Model.RemoveSummonFromList))
            {
                collapseList = this.SkillInfo.Parent.SkillStatusInfo.GetVO()[Model.RemoveSummonFromList]
                    as List<KernalEntity>;
            }

            // 获取英雄拥有所有的召唤物
            List<int> summonIds = KernalCache.Instance.SplitManager.GetListInt(Model.SummonID, ',');
            for (int cnt = 0, m = summonIds.Count; cnt < m; cnt++)
            {
                var uniqueSummonID = summonIds[cnt];

                List<KernalEntity> listItem = SkillInfo.Parent.SummonInfo.GetSummonsByID(uniqueSummonID);
                mSendCount = 0;
                if (null != listItem)
                {
                    for (int i = 0, imax = listItem.Count; i < imax; i++)
                    {
                        // The hiding-buff skip applies only when HidingSignBuffId is positive.
                        KernalEntity item = listItem[i];

                        // 召唤物中有隐藏标识的就不用计算
                        if (item != null
                           && item.Model != null
                           && item.Model.AllBuffs != null
                           && Model.HidingSignBuffId > 0
                           && item.Model.AllBuffs.HasBuff(Model.HidingSignBuffId))
                            continue;

                        // Removal happens before the AI check, so summons without AI still leave
                        // the list, while summons skipped for the hiding buff stay in it.
                        if (null != collapseList)
                        {
                            collapseList.Remove(item);
                        }

                        if (null == item.KAI)
                        { continue; }

                        EventTiming(1, null);

                        var aiCom = item.KAI as KBehaviourTreeAIComponent;
                        aiCom.SetConsignVarible(Model.SummonSkillID, true);

                        EventTiming(2, null);
                    }
                }
            }

            mDesc = null;
            mCurrent = null;

            // Event 3 fires once after all ids are processed, even when no summon was found.
            EventTiming(3, null);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                case 1:
                    ret.O = mCurrent;
                    break;
                case 2:
                    ret.O = mDesc;
                    break;
                case 3:
                    ret = mSendCount;
                    break;
                default:
                    break;
            }

            return ret;
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }
}
