/*
 * Shows the panel that announces a newly opened mode. Init looks up the note, name and icon
 * children. OnShow reads an int key from the first parameter and picks a per-mode method by
 * matching it against ENUM_FuncBtnType values; keys with no case do nothing. Dispose releases the
 * three references once.
 */
using UnityEngine;
using TBLDataContract;
using UnityEngine.UI;
using dataconfig;
using TBL;

namespace DRALEBEX
{
    public class PanelNewModeOpenView : BasePanel
    {
        private Image mModeIcon;
        private Text mModeName;
        private Text mNote;

        private bool mDisposed;

        public PanelNewModeOpenView()
        {
             SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_NEW_MODE_OPEN_NOTIFIER_PATH);
        }

        public override void Init()
        {
            mNote = GetChildUIScript<Text>("UnLockNote");
            mModeName = GetChildUIScript<Text>("ModeName");
            mModeIcon = GetChildUIScript<Image>("ModeIcon");
        }

        public override void InitEvent() { }

        public override void OnShow()
        {
            // m_params[0] must be a boxed int, which is how PanelNewModeOpenLogic passes its mode
            // id.
            int key = (int)m_params[0];
            switch(key)
            {
                case (int)ENUM_FuncBtnType.FRIEND_VIEW:
                    RankBattleOpen();
                    break;
                case (int)ENUM_FuncBtnType.STORE_VIEW:
                    RuneOpen();
                    break;
                case (int)ENUM_FuncBtnType.YUANXIAO:
                    DailyAttendace();
                    break;
                default:break;
            }
        }

        private void RankBattleOpen()
        {
        }
        private void RuneOpen()
        {
        }
        private void DailyAttendace()
        {
        }

        public override void OnBack() { }

        public override void OnDestroy() { }

        public override void OnHide() { }

        public override void Update() { }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            base.Dispose();

            mModeIcon = mModeIcon.TryDispose();
            mModeName = mModeName.TryDispose();
            mNote = mNote.TryDispose();
        }
    }
}
