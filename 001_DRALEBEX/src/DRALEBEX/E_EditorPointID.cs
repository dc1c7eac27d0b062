namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpFindHp, KOpFindNearest, KOpFindTarget ....
    /// </summary>
    public enum E_EditorPointID
    {
        NotFind = 1,
        Start = 2,
        End = 3,
    }
}
