namespace DRALEBEX
{
    /// <summary>
    /// 三个定点数值（事件参数），例如施法者ID、受作用者ID和数值。Pooled; Reset clears it before it
    /// goes back to the pool.
    /// </summary>
    public class ThreeValue
    {
        public LFixed a;
        public LFixed b;
        public LFixed c;

        public void Reset()
        {
            a.L = 0;
            b.L = 0;
            c.L = 0;
        }
    }
}
