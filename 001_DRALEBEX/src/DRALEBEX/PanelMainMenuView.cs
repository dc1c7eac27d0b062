/*
 * Runs a three-item menu panel: leave to the main state, close the menu and go back to the game,
 * or leave to hero selection. Init fetches the items and their texts, InitEvent wires the click
 * and press handlers, and OnShow lays the items out for offline or network mode and sets the
 * panel's sibling order. Both leave items share ExitBattleScene, which notifies the match server
 * when connected, clears DataManager and changes scene.
 */
using TBL;
using proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace DRALEBEX
{
    public class PanelMainMenuView : BasePanel
    {
        public PanelMainMenuView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLE_MAINMENU);
        }

        #region 组件
        GameObject menuItem1;
        GameObject menuItem2;
        GameObject menuItem3;
        #endregion


        DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;

        public override int GetPanelID()
        {
            return 7;
        }

        public override void Init()
        {
            this.menuItem1 = FindChildObj("MenuItem1");
            this.menuItem2 = FindChildObj("MenuItem2");
            this.menuItem3 = FindChildObj("MenuItem3");

            this.menuItem1.GetComponentInChildren<Text>().SetTextById( 40);
            this.menuItem2.GetComponentInChildren<Text>().SetTextById(41);
            this.menuItem3.GetComponentInChildren<Text>().SetTextById( 46);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(menuItem1).onPointerClick += this.ClickBackToMainPanelMenuItem;
            UGUIClickHandler.Get(menuItem2).onPointerClick += this.ClickBackToGameMenuItem;
            UGUIClickHandler.Get(menuItem3).onPointerClick += this.ClickBackToSelectHeroItem;

            UGUIUpDownHandler.Get(menuItem1).onPointerDown += this.ClickUpDownBtn;
            UGUIUpDownHandler.Get(menuItem1).onPointerUp += this.ClickUpDownBtn;

            UGUIUpDownHandler.Get(menuItem2).onPointerDown += this.ClickUpDownBtn;
            UGUIUpDownHandler.Get(menuItem2).onPointerUp += this.ClickUpDownBtn;

            UGUIUpDownHandler.Get(menuItem3).onPointerDown += this.ClickUpDownBtn;
            UGUIUpDownHandler.Get(menuItem3).onPointerUp += this.ClickUpDownBtn;
        }

        /// <summary>
        /// Receives both pointer-down and pointer-up from all three items and does nothing with
        /// them.
        /// </summary>
        void ClickUpDownBtn(GameObject obj, PointerEventData data)
        {
        }

        /// <summary>
        /// Records the hero selection view as the login-scene panel, then exits to
        /// GameSelectHeroState.
        /// </summary>
        bool ClickBackToSelectHeroItem(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID =  ECurLoginSceneState.SELECT_HERO_PVE_VIEW;

            ExitBattleScene(EGameStateType.GameSelectHeroState);

            return true;
        }

        bool ClickBackToMainPanelMenuItem(GameObject obj, PointerEventData data)
        {
            ExitBattleScene(EGameStateType.GameMainState);
            return true;
        }

        private void ExitBattleScene(EGameStateType gameState)
        {
            // The force-leave command is sent only while the network is up, and the flush pushes
            // it out right away, before the data clear and the scene change below. Offline, the
            // exit goes straight to clearing data.
            if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
            {
                GameForceLeave forceLeave = new GameForceLeave();
                NetworkManagerMatch.Instance.SendCmd(E_NetMatchCmd.GAME_FORCE_LEAVE, forceLeave);
                NetworkManagerMatch.Instance.ManualFlush();
            }
            // Resets the game id and clears DataManager before switching scene, whatever the
            // network state.
            SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID = 0;
            SimpleSingleton<DataManager>.Instance.Clear();
            GlobalFunction.Instance.GotoMainScene((int)gameState, true, true);
        }

        bool ClickBackToGameMenuItem(GameObject obj, PointerEventData data)
        {

            // Closes this panel and the system settings panel without leaving the current scene.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            SystemSetModel.ins().HidePanel();
            return true;
        }

        public override void OnShow()
        {
            // Offline, all three items show, stacked with item 3 at +162.5, item 1 at 0 and item 2
            // at -162.5. In network mode the hero-selection item is hidden, and items 1 and 2 sit
            // at +80 and -90.
            if (!VMConfig.NetworkMode)
            {
                menuItem1.gameObject.SetActive(true);
                menuItem2.gameObject.SetActive(true);
                menuItem3.gameObject.SetActive(true);

                menuItem1.transform.localPosition = new Vector3(0, 0, 0);
                menuItem2.transform.localPosition = new Vector3(0, -162.5f, 0);
                menuItem3.transform.localPosition = new Vector3(0, 162.5f, 0);
            }
            else
            {
                menuItem1.transform.localPosition = new Vector3(0, 80, 0);
                menuItem2.transform.localPosition = new Vector3(0, -90, 0);
                menuItem3.transform.gameObject.SetActive(false);
            }

            // In a battle scene the panel moves to the end of its parent so it draws above its
            // sibling UI; otherwise it takes index 1.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene())
            {
                this.m_tran.SetAsLastSibling();
            }
            else
            {
                this.m_tran.SetSiblingIndex(1);
            }

            // Showing the menu marks MAIN_MENU as the current login-scene panel; the
            // hero-selection item overwrites this on exit.
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.MAIN_MENU;
        }

        public override void Update()
        {

        }

        public override void OnHide()
        {
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Removes both the click and the press handlers from every item before dropping the
        /// references.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(menuItem1).RemoveAllHandler(true);
            UGUIClickHandler.Get(menuItem2).RemoveAllHandler(true);
            UGUIClickHandler.Get(menuItem3).RemoveAllHandler(true);

            UGUIUpDownHandler.Get(menuItem1).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(menuItem2).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(menuItem3).RemoveAllHandler(true);

            menuItem1 = null;
            menuItem2 = null;
            menuItem3 = null;

            dg = null;
        }
    }
}
