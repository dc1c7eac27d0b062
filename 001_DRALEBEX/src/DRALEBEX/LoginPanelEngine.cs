/*
 * On start, plays sound 300054 on the GameLogic transform and clears the main-view
 * background-music flag. It raises "PANEL_OPEN_LOGIN" only the first time, because the static flag
 * outlives each component instance.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class LoginPanelEngine : MonoBehaviour
    {
        private static bool havaShowAccountPanel = false;

        private void Start()
        {
            MAudioManager.Instance.Play(300054, GameLogic.Instance.transform, null);
            SimpleSingleton<DataManager>.Instance.GlobalData.IsPlayMainViewBgMusic = false;
            if (!havaShowAccountPanel)
            {
                havaShowAccountPanel = true;
                PanelEvents.notifier.DispatchCmd("PANEL_OPEN_LOGIN", null);
            }
        }
    }
}
