/*
 * Holds a skill effect's trigger time and duration as LFixed values, which are zero by default or
 * converted from a TBL.X_SkillResConfig.Data.Values entry.
 */
using TBL;

[System.Serializable]
public class SkillEffectConfig
{
    /// <summary>
    /// 技能效果触发时间
    /// </summary>
    public DRALEBEX.LFixed TriggerTime = DRALEBEX.LFixed.zero;

    /// <summary>
    /// 技能效果持续时间
    /// </summary>
    public DRALEBEX.LFixed Duration = DRALEBEX.LFixed.zero;

    public SkillEffectConfig()
    {
    }

    /// <summary>
    /// Overwrites both zero defaults with the entry's values.
    /// </summary>
    public SkillEffectConfig(TBL.X_SkillResConfig.Data.Values config)
    {
        TriggerTime = DRALEBEX.Fix.ToFix(config.trigger_time);
        Duration = DRALEBEX.Fix.ToFix(config.during);
    }
}
