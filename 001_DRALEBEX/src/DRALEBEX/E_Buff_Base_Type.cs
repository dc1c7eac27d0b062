namespace DRALEBEX
{
    /// <summary>
    /// Used by KBuffData.
    /// </summary>
    public enum E_Buff_Base_Type
    {
        /// <summary>
        /// Immune is 0, the value of an unset field.
        /// </summary>
        E_Buff_Base_Immune = 0,
        E_Buff_Base_BeHurt_Rate = 1,
        E_Buff_Base_AD_Scan_Proof = 2,
        E_Buff_Base_Flash_Bang = 3,
        E_Buff_Base_Red_Effect = 4,
        E_Buff_Base_Hide_For_Seris = 5,
    }
}
