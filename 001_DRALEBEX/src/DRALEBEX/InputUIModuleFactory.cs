/*
 * Chooses the input UI module for the platform: the PC module when the cached UI mode is Steam,
 * otherwise the mobile module, which also covers an unresolved mode.
 */
using UnityEngine;

namespace DRALEBEX
{
    public static class InputUIModuleFactory
    {
        public static IInputUIModule Create()
        {
            //Steam PC
            IInputUIModule mModule = null;
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mModule = new InputUIModulePC();
            }
            else
            {
                mModule = new InputUIModuleMobile();
            }

            return mModule;
        }
    }

   
}
