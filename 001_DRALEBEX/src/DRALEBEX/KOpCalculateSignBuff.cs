/*
 * Counts how many instances of a given buff sit on a target and branches on that count against a
 * threshold. Start resolves the target and an optional pass-through entity, then walks every buff
 * list in the target's buff data. It counts buffs whose id equals SignBuffId, either all of them
 * or only those from this action's SkillOrder. It fires one of events 1, 2 or 3 for a count
 * greater than, equal to or less than ReachCondition, then event 4.
 */
namespace DRALEBEX
{
    public class KOpCalculateSignBuff : KInstantAction
    {
        public CalculateSignBuffActionInfo Model;

        public KOpCalculateSignBuff()
        {
            Model = new CalculateSignBuffActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateSignBuff>(ActionType.O_CALCULATE_SIGN_BUFF, "检测标记Buff次数");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CalculateSignBuffActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.DescTarget, out mDescTarget);
            if(StringExt.Filled(Model.TransTarget))
            {
                SetParamValue(parent, Model.TransTarget, out mTransTarget);
            }

            // Reset to zero here, so a missing target leaves the count at 0 and fires none of the
            // events.
            mBuffCount = 0;
            if (mDescTarget != null)
            {
                KBuffData buffData = mDescTarget.Model.AllBuffs;

                for(int i=0, count= buffData.Count; i<count; i++)
                {
                    XFragmentList<KOpBuff> buffList = buffData[i];
                    if (buffList != null)
                    {
                        for (int j = 0; j < buffList.Count; j++)
                        {
                            KOpBuff buff = buffList[j];
                            // Null entries and buffs without info are skipped rather than counted.
                            if (buff==null || buff.mBuffInfo == null)
                            {
                                continue;
                            }
                            if (buff.mBuffInfo.id == Model.SignBuffId)
                            {
                                // NoSkillOrder counts every matching buff. Otherwise only buffs
                                // whose SkillOrder equals this action's SkillOrder are counted.
                                if (Model.NoSkillOrder)
                                {
                                    mBuffCount++;
                                }
                                else if(buff.SkillOrder == SkillOrder)
                                {
                                    mBuffCount++;
                                }
                            }
                        }
                    }
                }

                // Example: ReachCondition 3 with 3 matching buffs fires event 2, then event 4.
                if (mBuffCount > Model.ReachCondition)
                {
                    EventTiming(1);
                }
                if (mBuffCount == Model.ReachCondition)
                {
                    EventTiming(2);
                }
                if (mBuffCount < Model.ReachCondition)
                {
                    EventTiming(3);
                }

                EventTiming(4);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mDescTarget;
                    break;
                case 2:
                    result = mBuffCount;
                    break;
                case 3:
                    // id 3 passes on the optional TransTarget, which stays null when its parameter
                    // is empty.
                    result.O = mTransTarget;
                    break;
            }
            return result;
        }
        private KernalEntity mDescTarget;
        private KernalEntity mTransTarget;
        private int mBuffCount;
        protected override void Reset()
        {
            base.Reset();
            mDescTarget = null;
            mTransTarget = null;
            mBuffCount = 0;
        }
    }
}
