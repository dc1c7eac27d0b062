/*
 * Returns obj, or a new T() when obj is null.
 */
namespace DRALEBEX
{
    public static  class InsExt
    {
        public static T CreateWhenNull<T>(this T obj) where T : class, new()
        {
            return obj == null ? new T() : obj;
        }

    }
}
