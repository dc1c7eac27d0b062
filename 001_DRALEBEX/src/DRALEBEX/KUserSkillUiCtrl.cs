namespace DRALEBEX
{
    /// <summary>
    /// 技能按钮的界面类型（KSkillInfo.mUIType）, apart from the values of eSkillUiType,
    /// SkillUiType, SKILL_UI and SkillStatusUIType.
    /// </summary>
    public static class KUserSkillUiCtrl
    {
        public static class EFunctionType
        {
            public const int Fireable_multientryblend = 7;
            public const int EffectOnTime = 8;
        }
    }
}
