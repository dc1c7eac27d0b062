namespace DRALEBEX
{
    /// <summary>
    /// Three values with settable fields, for results that carry more than one part.
    /// </summary>
    public class XTuple<T1, T2, T3>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
    }
}
