/*
 * Integer codes for preloaded resource kinds: prefab is 0, audio is 1.
 */
namespace DRALEBEX
{
    public class E_PRELOAD_RES_TYPE
    {
        public const int PREFAB = 0;
        public const int AUDIO = 1;
    }
}
