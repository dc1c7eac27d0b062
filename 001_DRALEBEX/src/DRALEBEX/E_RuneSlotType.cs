namespace DRALEBEX
{
    /// <summary>
    /// The rune page's slot colours; same values as StateEnum.RuneColorType.
    /// </summary>
    public enum E_RuneSlotType
    {
        Red = 1,
        Green = 2,
        Blue = 3,
    }
}
