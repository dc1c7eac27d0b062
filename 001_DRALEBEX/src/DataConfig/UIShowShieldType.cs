namespace DataConfig
{
    /// <summary>
    /// How a skill's shield or energy bar shows over the life bar (the skill table's
    /// show_shield_ui; 0 shows none).
    /// </summary>
    public enum UIShowShieldType
    {
        Energy = 1,
        OnRuning = 2,
        OnShield = 3,
    }
}
