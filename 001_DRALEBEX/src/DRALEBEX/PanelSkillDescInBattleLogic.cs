/*
 * Shows the in-battle skill description panel. The parameter of the
 * PANEL_SKILL_DESC_PANEL_IN_BATTLE event is kept in msg and passed to the panel as the single
 * element of its argument array.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PanelSkillDescInBattleLogic : BasePanelLogic
    {
        private bool mDispose;

        private StateEnum.TalentDescInfoTipPanelParam msg;

        public PanelSkillDescInBattleLogic()
        {
            InitEvent();
        }

        public override void Active()
        {
            var objects = new object[] {msg};
            mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_SKILL_DESC_IN_BATTLE_VIEW, objects);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_SKILL_DESC_PANEL_IN_BATTLE, OnOpen);
        }

        private void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_SKILL_DESC_PANEL_IN_BATTLE, OnOpen);
        }

        private void OnOpen(ref EventArguments e)
        {
            // A parameter of any other type becomes null and the panel still opens with a null
            // argument. msg keeps the last value between events.
            msg = e.param as StateEnum.TalentDescInfoTipPanelParam;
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
        /// Runs once; later calls return before base cleanup.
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
