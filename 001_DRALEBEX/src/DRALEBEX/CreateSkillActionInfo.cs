/*
 * Editor data that holds a designer-entered sequence id (CreateActionID) for a skill action and
 * declares one timing (id 1: creation finished); saving adds nothing beyond the base save.
 */
using System;

namespace DRALEBEX
{
    /**
     *造技能原子动作（新增时）顺序ID
     */

    [Serializable]
    public class CreateSkillActionInfo : EditorInfoNew
    {
        public CreateSkillActionInfo()
        {
            // mId comes from a numeric literal here rather than from an E_SkillAction member.
            mId = 2079;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explains = { @"时机id：",
                                    @"    id = 1 : 创建完毕时"
                                  };
                return explains;
            }
        }


        [Action("技能原子顺序ID", "designer", "CreateActionID", EditType:E_EditType.INPUT)]
        public int CreateActionID { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
