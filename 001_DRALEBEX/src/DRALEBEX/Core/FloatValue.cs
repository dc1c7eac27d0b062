namespace DRALEBEX
{
    /// <summary>
    /// A boxed float that events carry.
    /// </summary>
    public class FloatValue
    {
        public float value;

        public static implicit operator float(FloatValue v)
        {
            return v.value;
        }
    }
}
