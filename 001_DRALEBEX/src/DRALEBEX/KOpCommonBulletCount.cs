/*
 * Compares the caster's current power, treated as a bullet count, with the configured BulletCount
 * and fires the LESS, EQUAL or GREATER event timing so that later nodes can branch on the result;
 * the node keeps no state between runs.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpCommonBulletCount : KInstantAction
    {
        public CommonBulletCountActionInfo Model = null;
        public KOpCommonBulletCount()
        {
            Model = new CommonBulletCountActionInfo();
            SetEditorInfo(Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonBulletCount>(E_KActionType.KOpCommonBulletCount, "检测子弹数量");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonBulletCountActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // Example: with BulletCount 3, a current value of 2 fires LESS, 3 fires EQUAL and 5
            // fires GREATER.
            if (SkillInfo.Power.Current < Model.BulletCount)
            {
                EventTiming((int)CommonBulletMargazine.LESS);
            }
            else if (SkillInfo.Power.Current == Model.BulletCount)
            {
                EventTiming((int)CommonBulletMargazine.EQUAL);
            }
            else if(SkillInfo.Power.Current > Model.BulletCount)
            {
                EventTiming((int)CommonBulletMargazine.GREATER);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();
            return ret;
        }

    }
}
