/*
 * Holds one shared controller for the system-settings panel, wrapping a SystemSetLogic that
 * handles storage and server traffic. init must be called before use: it creates the logic and
 * subscribes to the panel-open and UPDATE_SYSTEM_SETTING events. Updates to the music and
 * sound-effect settings are turned into audio volumes and enabled flags. When the panel edits a
 * value, the matching GlobalData field is updated at once, and the change is then passed to the
 * logic to store and send.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using proto;

namespace DRALEBEX
{
    public class SystemSetModel : IDisposable
    {
        private static SystemSetModel mIns;

        public void init()
        {
            // Creating the logic also registers its server and login handlers, so this has to
            // happen before any login or settings reply is expected.
            this.logic = new SystemSetLogic();

            Notifier notifier = PanelEvents.notifier;
            mES.GetNotifier(notifier).Add("PANEL_OPEN_SYSTEM_SETTING", onShowPanel);

            mES.GetNotifier(notifier).Add("UPDATE_SYSTEM_SETTING", onUpdateSetting);
        }

        public void HidePanel()
        {
            view.HidePanel(true);
        }

        /// <summary>
        /// A param that is not a List&lt;PbSetting&gt; is ignored; each entry in the list is
        /// applied in turn.
        /// </summary>
        void onUpdateSetting(ref EventArguments e)
        {
            List<PbSetting> list = e.param as List<PbSetting>;

            if (list == null)
                return;
            for (int i = 0, List_Count = list.Count; i < List_Count; ++i)
            {
                PbSetting setInfo = list[i];
                this.updateChangeControl(setInfo.id, setInfo.value);
            }
        }
        //更新音乐音效设置
        private void updateChangeControl(uint id, uint value)
        {
            switch (id)
            {
                case SystemSetLogic.ESystemSetInfoID.SOUND_EFFECT:
                    SimpleSingleton<MAudioManager>.Instance.EffectVolume = (float)value / 100f;
                    SimpleSingleton<MAudioManager>.Instance.EffectEnabled = value != 0;
                    break;
                case SystemSetLogic.ESystemSetInfoID.MUSIC:
                    SimpleSingleton<MAudioManager>.Instance.BGMVolume = (float)value / 100f;
                    SimpleSingleton<MAudioManager>.Instance.BGMEnabled = value != 0;
                    break;
            }
        }

        void onShowPanel(ref EventArguments e)
        {
            // The panel is kept in view for sendMsgByType and HidePanel.
            this.view = UIPanelManager.ShowPanelByCanvas2("PanelSystemSetting", null) as PanelSystemSetting;
        }

        public PbSetting getSystemSetInfoByID(uint id)
        {
            return this.logic.getSystemSetInfoByID(id);
        }

        /// <summary>
        /// 按页签招服务器发送修改信息
        /// </summary>
        public void sendMsgByType()
        {
            // Uses the open panel's current page as the table type, so the panel must have been
            // opened through onShowPanel first.
            this.logic.reqChangeSetInfoByType((int)this.view.curPage);
        }

        /// <summary>
        /// 设置具体类型时，执行
        /// </summary>
        public void setInfoByID(uint id, uint value)
        {
            switch (id)
            {
                case 5:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.CurSkillMode = (int)value;
                    }
                    break;
                case 8:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.CurSkillSend = (int)value;
                    }
                    break;
                case 11:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.CurIsNearMode = !this.logic.GetSysTemBoolByValue(value);
                    }
                    break;
                case 15:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.CurIsShake = this.logic.GetSysTemBoolByValue(value);
                    }
                    break;
                case 20:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.UseAssistAim = this.logic.GetSysTemBoolByValue(value);
                    }
                    break;
                case 27:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.QuickCasting = this.logic.GetSysTemBoolByValue(value);
                    }
                    break;
                case 28:
                    {
                        SimpleSingleton<DataManager>.Instance.GlobalData.AtkQuickCast = this.logic.GetSysTemBoolByValue(value);
                    }
                    break;
            }
            this.logic.setInfoByID(id, value);
        }

        public void sendChangeMsg(List<Setting> list)
        {
            this.logic.reqChangeSystemSetInfo(list);
        }


        /// <summary>
        /// Creates the shared instance on first call; init is not called here.
        /// </summary>
        public static SystemSetModel ins()
        {
            if (mIns == null)
            {
                mIns = new SystemSetModel();
            }

            return mIns;
        }

        private bool mDisposed;
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // Releases the shared instance, the panel, the logic and the event system in that
            // order, reassigning each field to what TryDispose returns.
            mIns = mIns.TryDispose();
            view = view.TryDispose();
            logic = logic.TryDispose();
            mES = mES.TryDispose();
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public static bool IsSteam
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Owns the subscriptions added in init.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();
        private PanelSystemSetting view;
        private SystemSetLogic logic;
    }
}
