/*
 * Panel shown while a match is being found. It displays elapsed matching time and a cancel button
 * that sends a match cancel request. OnShow sets the login scene state to MATCHING_VIEW, which
 * PanelInviteNotifyView.AgreeInvitation checks, records the start time, adds an update handler on
 * GlobalLogic.gTimer and creates two UI effects. OnHide removes the handler, stops those effects
 * and sets the state to MAIN_VIEW. A match notify that arrives while the panel is open strips the
 * cancel button's click handlers, and any newly opened panel causes this one to move to the top.
 */
using System;
using ProtoBuf;
using proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelMatchingView : BasePanelAdapter
    {
        #region 界面上的所有组件

        private GameObject mMatchNoteObj;

        //匹配成功后，倒计时的提示
        private Text mMatchNoteText;

        private Text mMatchCd;
        private GameObject mBtnExit;

        //CD计时
        private DateTime mBeginDateTime;

        #endregion

        public PanelMatchingView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_MATCHING);
            // Registered in the constructor rather than in InitEvent. OnMatchNotify acts only
            // while the panel is open.
            BridgeZone.Instance.Regist(E_NetZoneCmd.CLIENT_FIND_MATCH_NOTIFY, OnMatchNotify);
        }

        /// <summary>
        /// 收到匹配结果
        /// </summary>
        private void OnMatchNotify(IExtensible e)
        {
            if (IsOpen())
            {
                if (null != mBtnExit)
                {
                    // Once a match is found, clicking cancel no longer sends a cancel request.
                    // OnShow re-adds the handler the next time the panel is shown.
                    UGUIClickHandler.Get(mBtnExit).RemoveAllHandler();
                }
            }
        }

        /// <summary>
        /// 设置面板的类型
        /// </summary>
        /// <returns></returns>
        public override int GetPanelID()
        {
            return (int)EPanelType.PanelMatchingView;
        }

        /// <summary>
        /// Empty override, so the base sort-order step does nothing for this panel.
        /// </summary>
        protected override void SetUISenderOrder()
        {
        }

        public override void Init()
        {
            //按钮
            mMatchNoteObj = FindChildObj("MatchNote");
            mBtnExit = FindChildObj("MatchNote/BtnCancel");
            
            
            mMatchNoteText = this.GetChildUIScript<Text>("MatchNote/Text");
            mMatchCd = this.GetChildUIScript<Text>("MatchNote/Cd");
            mMatchNoteText.SetTextById(136);

            //时间转化
            string time = TimeUtil.FormatTime(GameConfig.MATCHING_MAX_CD, 1);
        }

        public override void InitEvent()
        {
            //按钮绑定事件
            UGUIClickHandler.Get(mBtnExit).onPointerClick += ClickExitBtnCallBack;
            // Both the press and release handlers point at ClickBtn, whose body is empty.
            UGUIUpDownHandler.Get(mBtnExit).onPointerDown += ClickBtn;
            UGUIUpDownHandler.Get(mBtnExit).onPointerUp += ClickBtn;
            PanelEvents.notifier.Regist("OPEN_UI_PANEL", OnNewPanelOpened);
        }

        /// <summary>
        /// 有面板打开时，将本面板置于最上层
        /// </summary>
        private void OnNewPanelOpened(ref EventArguments e)
        {
            if (IsOpen())
            {
                // Moving to the last sibling draws this panel above the one just opened.
                m_tran.SetAsLastSibling();
            }
        }

        private bool ClickExitBtnCallBack(GameObject obj, PointerEventData data)
        {
            GlobalFunction.Instance.SendMatchReq((int)EMatchCmd.MATCH_CMD_CANCEL);
            return true;
        }

        private void ClickBtn(GameObject obj, PointerEventData data)
        {
        }

        public override void OnDestroy()
        {
            //按钮绑定事件
            UGUIClickHandler.Get(mBtnExit).RemoveAllHandler();
            UGUIUpDownHandler.Get(mBtnExit).RemoveAllHandler();
            GlobalLogic.gTimer.RemoveUpdateHandler(CDtimerHandler);
            PanelEvents.notifier.Remove("OPEN_UI_PANEL", OnNewPanelOpened);
            mMatchNoteObj = null;
            mMatchCd = null;
            mBtnExit = null;
        }

        public override void OnHide()
        {
            DataManager.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;
            GlobalLogic.gTimer.RemoveUpdateHandler(CDtimerHandler);
            // Stops the same two effect types that OnShow created on the same transform.
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mMatchNoteObj.transform, eUIEffectType.MatchingNoteViewEffect1);
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mMatchNoteObj.transform, eUIEffectType.MatchingNoteViewEffect2);
        }

        public override void OnShow()
        {
            DataManager.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.MATCHING_VIEW;
            // Start time for the elapsed counter, which restarts at zero each time the panel is
            // shown.
            mBeginDateTime = DateTime.Now;
            GlobalLogic.gTimer.AddUpdateHandler(CDtimerHandler);
            //按钮绑定事件
            UGUIClickHandler.Get(mBtnExit).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnExit).onPointerClick += ClickExitBtnCallBack;

            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MatchingNoteViewEffect1, mMatchNoteObj.transform, new UnityEngine.Vector3(75f, -50f, 0f), UnityEngine.Vector3.one);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MatchingNoteViewEffect2, mMatchNoteObj.transform, new UnityEngine.Vector3(86f, -760f, 0f), UnityEngine.Vector3.one * 4.8f);
        }

        /// <summary>
        /// CD计时
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private bool CDtimerHandler(float t)
        {
            if (null != mMatchCd && IsOpen())
            {
                // Elapsed time is truncated to whole seconds; for example, 65.8 s becomes 65 and
                // is passed to TimeUtil.FormatTime with mode 1.
                double seconds = (DateTime.Now - mBeginDateTime).TotalSeconds;
                mMatchCd.text = TimeUtil.FormatTime((int)seconds, 1);
                // Returns false while the text is being updated, and true once the panel is closed
                // or the text field is gone.
                return false;
            }
            return true;
        }

        #region 公共函数

        /// <summary>
        /// 为了能通过战斗开始的界面关闭界面
        /// </summary>
        public static void ForceHidePanel()
        {
            // Only the panel is closed here; the match goes on.
            UIPanelManager.HidePanelByNameFromStack("PanelMatchingView", true);
        }
        #endregion
        #region 清理
        private bool mIsDisposed = false;
        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;     
            
            // Repeats the OnDestroy cleanup; the mIsDisposed guard above makes it run only once.
            base.Dispose();

            //按钮绑定事件
            UGUIClickHandler.Get(mBtnExit).RemoveAllHandler();
            UGUIUpDownHandler.Get(mBtnExit).RemoveAllHandler();
            GlobalLogic.gTimer.RemoveUpdateHandler(CDtimerHandler);
            PanelEvents.notifier.Remove("OPEN_UI_PANEL", OnNewPanelOpened);

            mMatchNoteObj = mMatchNoteObj.TryDispose();
            mMatchCd = mMatchCd.TryDispose();
            mBtnExit = mBtnExit.TryDispose();
            
        }
        #endregion
    }
}
