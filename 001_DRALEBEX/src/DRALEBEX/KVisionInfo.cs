/*
 * Stores an entity's base vision range as a plain settable value.
 */
namespace DRALEBEX
{
    public class KVisionInfo : KProperty
    {
        public int BaseVisionRange;
        
        public void SetBaseVisionRange(int val)
        {
            BaseVisionRange = val;
        }
    }
}
