namespace DRALEBEX
{
    /// <summary>
    /// Skill button types (KSkillInfo.mUIType, VSkillInfo.SkillType) of the charged and the
    /// prepared skills, apart from the values of eSkillUiType, SkillUiType, SKILL_UI,
    /// KUserSkillUiCtrl.EFunctionType and SkillStatusUIType.
    /// </summary>
    public enum SkillType
    {
        StrengthSkill = 9,
        PreparationSkill = 10,
    }
}
