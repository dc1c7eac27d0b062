namespace DRALEBEX
{
    /// <summary>
    /// The designers' formulas for damage and control time that change with distance. Used by
    /// KOpCalculateHurtValue, KOpVertigoByDistance.
    /// </summary>
    public static class HurtFomula
    {
        /// <summary>
        /// Damage by distance: paramRelevant up to distance valC, falling in a straight line to
        /// the floor dirMode at distance valD and staying there; enmWhat is the distance, taken
        /// no further than paramWhat, and the result never exceeds valE.
        /// </summary>
        public static LFixed F_1(LFixed paramRelevant, LFixed enmWhat, LFixed paramWhat, LFixed valC, LFixed valD, LFixed valE, LFixed dirMode)
        {
            LFixed dis = LFixed.Min(enmWhat, paramWhat);
            LFixed value;
            if (dis <= valC)
            {
                value = paramRelevant;
            }
            else if (dis >= valD || valD <= valC)
            {
                value = dirMode;
            }
            else
            {
                value = paramRelevant - (paramRelevant - dirMode) * (dis - valC) / (valD - valC);
            }
            return LFixed.Min(LFixed.Max(value, dirMode), valE);
        }

        /// <summary>
        /// Control time by distance: the base time e plus ratio for each unit of the distance t,
        /// at most max.
        /// </summary>
        public static LFixed F_2(LFixed t, LFixed e, LFixed ratio, LFixed max)
        {
            return LFixed.Min(e + t * ratio, max);
        }
    }
}
