namespace DRALEBEX
{
    /// <summary>
    /// Used by AshBaoLieJiaNongPao, AshDongLiBaoDan, AshGongChengHuDun ....
    /// </summary>
    public static class SKILL_UI
    {
        public const int CONTINUE_SHOOT_WITH_CANCEL_WITHOUT_BUTTON = 0;
        public const int CONTINUE_SHOOT_WITH_CANCEL = 1;
    }
}
