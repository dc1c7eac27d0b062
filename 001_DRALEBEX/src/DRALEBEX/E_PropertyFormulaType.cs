/*
 * Integer codes 0 to 3 naming property formula kinds, kept as plain int constants.
 */
namespace DRALEBEX
{
    /// <summary>
    /// Used by KBuffData.
    /// </summary>
    public static class E_PropertyFormulaType
    {
        public const int Plus = 0;
        public const int E = 1;
        public const int AddOn = 2;
        public const int L = 3;
    }
}
