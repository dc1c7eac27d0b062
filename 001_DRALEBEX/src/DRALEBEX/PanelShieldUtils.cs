/*
 * Hides a panel's listed child objects when the global shield flag is on. Panels implementing
 * IPanelShielding supply child names and each child found is deactivated; names with no match,
 * panels without the interface, and a null or empty list are skipped.
 */
using System.Collections.Generic; 
using UnityEngine; 

namespace DRALEBEX
{
    public class PanelShieldUtils
    {
        public static void DoShield(BasePanel panel)
        {
            if (GameConfig.IsShieldSystem)
            {
                IPanelShielding ips = panel as IPanelShielding;
                if (ips != null)
                {
                    List<string> objList = ips.GetShieldList();
                    if (objList != null && objList.Count > 0)
                    {
                        foreach (string item in objList)
                        {
                            GameObject go = panel.FindChildObj(item);
                            if (go != null)
                            {
                                go.SetActive2(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
