namespace DRALEBEX
{
    /// <summary>
    /// A boxed LFixed that pools can reuse, as shared status carries it.
    /// </summary>
    public class FixedValue
    {
        public LFixed value;
    }
}
