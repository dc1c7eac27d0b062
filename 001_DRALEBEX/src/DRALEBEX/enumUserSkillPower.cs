namespace DRALEBEX
{
    /// <summary>
    /// 技能能量的种类
    /// </summary>
    public enum enumUserSkillPower
    {
        ReloadSkill = 0,
    }
}
