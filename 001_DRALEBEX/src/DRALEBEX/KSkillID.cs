namespace DRALEBEX
{
    /// <summary>
    /// 技能协议ID。The hero skill files only alias it (using PID = KSkillID;) and name no member.
    /// </summary>
    public static class KSkillID
    {
    }
}
