/*
 * Adds a memberwise equality check to any IEncodable, delegating to CoreLib.CheckMemberwiseEquals.
 */
namespace DRALEBEX
{
public static class EncodableExt
{
    public static bool MemberwiseEqualsTo(this IEncodable self, IEncodable other)
    {
        return CoreLib.CheckMemberwiseEquals(self, self, other);
    }
}

}
