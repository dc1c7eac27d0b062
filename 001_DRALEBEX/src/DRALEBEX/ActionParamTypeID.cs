namespace DRALEBEX
{
    /// <summary>
    /// 参数ID，名字后的数字即ID；RESULT_POS为DragActionInfo的参数3
    /// </summary>
    public enum ActionParamTypeID
    {
        POSITION_1 = 1,
        POSITION_2 = 2,
        /// <summary>
        /// INT_NUM_2 shares 2 with POSITION_2, and RESULT_POS shares 3 with FLOT_3. ToString may
        /// return either name.
        /// </summary>
        INT_NUM_2 = 2,
        FLOT_3 = 3,
        RESULT_POS = 3,
        ENTITY_4 = 4,
        POSITION_7 = 7,
        TARGET_12 = 12,
    }
}
