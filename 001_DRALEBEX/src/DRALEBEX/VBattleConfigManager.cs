using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The loading screen's battle config: the kernel's skill sequences, read one skill at a time
    /// so that VLoadResources can gather each skill's effect and voice paths before the battle.
    /// </summary>
    public class VBattleConfigManager : KBattleConfigManager
    {
        private List<int> mOne = new List<int>(1);

        public void LoadSkillSequence(int skillId)
        {
            mOne.Clear();
            mOne.Add(skillId);
            LoadSkillSequence(mOne);
        }
    }
}
