namespace DRALEBEX
{
    /// <summary>
    /// Adds nothing to XPool. Without mCreator, FixedValue is built through its parameterless
    /// constructor.
    /// </summary>
    public class FixedValuePool : XPool<FixedValue>
    {
    }
}
