namespace DRALEBEX
{
    /// <summary>
    /// Index into a card's card_effect_id list: its own effect, the rune's, the added one and the
    /// level's.
    /// </summary>
    public enum ECardValueIndex
    {
        ORIGIN = 0,
        RUNE,
        ADD,
        LEVEL,
    }
}
