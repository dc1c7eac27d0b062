namespace SGF.Physics
{
    /// <summary>
    /// Named by the `using Vec3 = SGF.Physics.LFloat3;` aliases of some action infos; inside
    /// namespace DRALEBEX their Vec3 is DRALEBEX.Vec3, so nothing uses this type's members.
    /// </summary>
    public struct LFloat3
    {
    }
}
