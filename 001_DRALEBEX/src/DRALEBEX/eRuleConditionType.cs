namespace DRALEBEX
{
    /// <summary>
    /// Block types of the FunctionBlock table that GlobalFunction.IsUnBlocked takes; 2 is the card
    /// block, as the rune card list passes it.
    /// </summary>
    public enum eRuleConditionType
    {
        Card = 2,
    }
}
