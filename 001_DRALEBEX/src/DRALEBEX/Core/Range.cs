namespace DRALEBEX
{
    /// <summary>
    /// The half-open index range [mFrom, mTo) that Tr.Find bisects: Min and Max are its first
    /// and last index.
    /// </summary>
    public struct Range
    {
        public int mFrom;
        public int mTo;

        public Range(int from, int to)
        {
            mFrom = from;
            mTo = to;
        }

        public int Min
        {
            get { return mFrom; }
        }

        public int Max
        {
            get { return mTo - 1; }
        }

        /// <summary>
        /// The lower half [mFrom, mid) and the upper half [mid, mTo).
        /// </summary>
        public void Split(out Range left, out Range right)
        {
            int mid = (mFrom + mTo) / 2;
            left = new Range(mFrom, mid);
            right = new Range(mid, mTo);
        }
    }
}
