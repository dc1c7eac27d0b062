namespace PBGame
{
    /// <summary>
    /// The battle's line-drawing implementation: one per run, made the first time Current is read
    /// (VMCache reads it while it builds its pools, so that it exists before the match runs).
    /// </summary>
    public class VDrawLineImpl
    {
        private static VDrawLineImpl sCurrent;

        public static VDrawLineImpl Current
        {
            get
            {
                if (sCurrent == null)
                {
                    sCurrent = new VDrawLineImpl();
                }
                return sCurrent;
            }
        }
    }
}
