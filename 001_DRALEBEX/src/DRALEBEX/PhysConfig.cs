/*
 * Holds the shared grid cell size used by KGrid.
 */
namespace DRALEBEX
{
    public struct PhysConfig
    {
        public static readonly LFixed CELL_SIZE = Fix.ToFix(5d);//每一格的大小
    }
}
