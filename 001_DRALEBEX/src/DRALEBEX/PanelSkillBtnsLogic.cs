/*
 * Logic for the skill button panel. It subscribes to PANEL_OPEN_SKILL_BTNS in its constructor and
 * shows the panel on that event. In eSteamUI mode it loads a panel by literal name instead of a
 * UI_PANEL_NAME constant.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelSkillBtnsLogic : BasePanelLogic
    {
        private bool mDispose;

        /// <summary>
        /// The subscription starts as soon as the object is built.
        /// </summary>
        public PanelSkillBtnsLogic()
        {
            InitEvent();
        }

        public override void Active()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mView = UIPanelManager.ShowPanel("PanelSkillBtnsSteam");
            }
            else
            {
                mView = UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_SKILL_BTNS_VIEW);
            }
            
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_OPEN_SKILL_BTNS, OnOpen);
        }

        private void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_OPEN_SKILL_BTNS, OnOpen);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Runs once; base cleanup happens before the open subscription is removed.
        /// </summary>
        public override void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            RemoveEvent();
        }
    }
}
