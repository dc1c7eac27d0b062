/*
 * Editor options for an action that compares a bullet count with the integer threshold
 * BulletCount, with three triggers: below, equal to and above it. The constructor leaves
 * BulletCount at int's default, so until it is set the triggers compare against 0.
 */
using System;
using TBL;

namespace DRALEBEX
{
    [Serializable]
    //识别子弹数量并触发技能动作
    public class CommonBulletCountActionInfo : EditorInfoNew
    {
        public CommonBulletCountActionInfo()
        {
            // Action-type id 2040, different from the other classes in this document.
            mId = 2040;
        }

        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
                {
                    "时机id:",
                    " id 1 : 子弹低于阈值时",
                    " id 2 : 子弹等于阈值时",
                    " id 3 : 子弹高于阈值时"
                };

                return explains;
            }
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("子弹阈值", "designer", "BulletCount", E_EditType.INPUT)]
        public int BulletCount
        {
            get;
            set;
        }
    }

}
