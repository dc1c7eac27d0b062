/*
 * Declares an empty store shower class with no members or behaviour.
 */
namespace DRALEBEX
{
    public class PanelStoreHotShower
    {
    }
}
