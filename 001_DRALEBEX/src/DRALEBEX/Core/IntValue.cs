namespace DRALEBEX
{
    /// <summary>
    /// A boxed int that pools can reuse, as events and shared status carry it.
    /// </summary>
    public class IntValue
    {
        public int value;

        public static implicit operator int(IntValue v)
        {
            return v.value;
        }
    }
}
