/*
 * Loads the battle report panel prefab and finds its text component. It then redraws the report on
 * every timer tick through an update handler. Init adds that handler after the first redraw, and
 * both OnDestroy and Dispose remove it. Each redraw resets a reusable StringBuilder.
 */
using System.Collections.Generic;

using System.Text;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    /*
     * 战报界面
    */
    public class BattleReportPanel : BasePanelAdapter
    {
        Func<float, bool> mOnUpdate;

        Text msgTxt;
        public BattleReportPanel()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.BATTLE_REPORT_PANEL_PATH);

            // The delegate is created once and kept, so the same instance is passed to
            // AddUpdateHandler and to both RemoveUpdateHandler calls.
            mOnUpdate = OnUpdate;
        }

        public override void Init()
        {
            msgTxt = m_go.GetChildUIScript<Text>("Content/ScrollView/List/Text");
            UpdateInfo();
            GlobalLogic.gTimer.AddUpdateHandler(mOnUpdate);
        }

        public override void OnDestroy()
        {
            GlobalLogic.gTimer.RemoveUpdateHandler(mOnUpdate);
        }

        bool OnUpdate(float t)
        {
            UpdateInfo();
            return false;
        }

        StringBuilder sb = new StringBuilder(1024);
        void UpdateInfo()
        {
            // Setting Length to 0 empties the builder but keeps its 1024-character capacity, so
            // the per-tick calls reuse one buffer.
            sb.Length = 0;
        }

        private bool mDisposed = false;

        public override void Dispose()
        {
            // This flag turns a second Dispose call into a no-op.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();

            // The timer is checked for null because Dispose can run when no global timer exists.
            if (GlobalLogic.gTimer != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mOnUpdate);
            }

            mOnUpdate = mOnUpdate.TryDispose();
            msgTxt = msgTxt.TryDispose();

            sb = sb.TryDispose();
        }
    }
}
