namespace DRALEBEX
{
    /// <summary>
    /// Used by KPromotion.
    /// </summary>
    public enum GameSceneComponentType
    {
        KPromotion = 0,
    }
}
