namespace DRALEBEX
{
    /// <summary>
    /// A CommonActionParam carried as an event's argument, as FixedValue carries an LFixed.
    /// </summary>
    public class CommonActionParamValue
    {
        public CommonActionParam value;
    }
}
