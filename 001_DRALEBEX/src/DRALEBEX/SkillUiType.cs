namespace DRALEBEX
{
    /// <summary>
    /// Used by MaeveDaoShan, MaeveFeiPu, MaeveJiuMingLingMao ....
    /// </summary>
    public enum SkillUiType
    {
        UiFreeShoot = 0,
        UiSkPanelAndDrag = 1,
    }
}
