/*
 * Has no fields, so its IResetable Reset has nothing to clear.
 */
namespace DRALEBEX
{
    public class BaseListener : IResetable
    {
        public void Reset()
        {
        }
    }
}
