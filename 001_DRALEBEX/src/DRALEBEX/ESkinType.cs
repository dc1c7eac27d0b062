namespace DRALEBEX
{
    /// <summary>
    /// X_Skin's auto_get: 1 for the hero's default skin (100100, 100200...), got with the hero.
    /// </summary>
    public enum ESkinType
    {
        ESKIN_TYPE_DEFAULT = 1,
    }
}
