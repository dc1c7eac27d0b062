/*
 * Hosts the player info panel, which has three tabs: basic info, match history and battle display
 * config. Each tab is a sub page keyed by its tab button. Init finds the children, builds the sub
 * pages and fills the button-to-page and button-to-state maps. OnShow reads player info from the
 * logic, opens the basic tab and shows the battle config tab only for the player's own profile. A
 * tab click hides the current page, shows the mapped one and highlights the clicked button. Update
 * refreshes the current page and the red dot while player info exists.
 */
#region

using System.Collections.Generic;
using proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace DRALEBEX
{
    /// <summary>
    /// 玩家信息页面。
    /// </summary>
    public class PanelPlayerInfoView : BasePanel
    {
        private PlayerInfoData mPlayerInfo;

        private PanelPlayerInfoLogic mPlayerLogic;

        //玩家基础信息页面
        private PanelPlayerInfoBasicView mBasicView;

        //玩家历史对战界面
        private PanelPlayerInfoHistoryView mHistoryView;

        // 玩家战斗展示配置界面
        private PanelPlayerBattleConfig mBattleConfig;

        //当前页面
        private BasePanelSubPageView mCurPage;

        //基础信息对象
        private GameObject mBasicObj;

        //玩家历史对战对象
        private GameObject mHistoryObj;

        //基础信息按钮
        private GameObject mBasicBtn;

        //历史对战按钮
        private GameObject mHistoryBtn;

        // 战斗展示配置按钮
        private GameObject mBattleConfigBtn;

        //关闭按钮
        private GameObject mCloseBtn;

        // 战斗展示按钮红点
        private GameObject mRedPointerBattleConfig;

        private bool mDisposed = false;

        /// <summary>
        /// Button state controllers keyed by tab button. SetBtnState presses the clicked one and
        /// resets the rest to normal.
        /// </summary>
        XDictionary<GameObject, BtnStateController1> mDicBtnStateController =
            new XDictionary<GameObject, BtnStateController1>();

        /// <summary>
        /// Sub page for each tab button. OnClickBtn falls back to the basic page for a button not
        /// in this map.
        /// </summary>
        XDictionary<GameObject, BasePanelSubPageView> mDicSubPages = new XDictionary<GameObject, BasePanelSubPageView>();

        public PanelPlayerInfoView()
        {
            // Constructor settings for how UIPanelManager treats this panel and which prefab it
            // loads.
            NeedShowPrePanel = true;
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PLAYERINFO_PANEL);
        }

        public override void Init()
        {
            mBasicObj = FindChildObj("PlayerInfoView");
            mHistoryObj = FindChildObj("PlayerHistoryBattle");
            mBasicBtn = FindChildObj("BtnContains/BtnPlayerInfo");
            mBattleConfigBtn = FindChildObj("BtnContains/BtnBattleShow");
            // The red dot is a child of the battle config button, so that button must be found
            // first.
            mRedPointerBattleConfig = mBattleConfigBtn.FindChildObj("RedPointer");
            mHistoryBtn = FindChildObj("BtnContains/BtnHistoryBattle");
            mCloseBtn = FindChildObj("CloseBtn");
            mDicBtnStateController.Add(mBasicBtn, mBasicBtn.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mHistoryBtn, mHistoryBtn.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBattleConfigBtn, mBattleConfigBtn.GetComponent<BtnStateController1>());


            mBasicView = new PanelPlayerInfoBasicView(mBasicObj, this);
            mHistoryView = new PanelPlayerInfoHistoryView(mHistoryObj, this);
            mBattleConfig = new PanelPlayerBattleConfig(this);

            mDicSubPages.Add(mBasicBtn, mBasicView);
            mDicSubPages.Add(mHistoryBtn, mHistoryView);
            mDicSubPages.Add(mBattleConfigBtn, mBattleConfig);

            // The logic comes from the GameLogic singleton; OnShow and Update call it without a
            // null check.
            mPlayerLogic = GameLogic.Instance.mUILogic.mPlayerInfoLogic;
            InitText();
        }

        private void InitText()
        {
            mBasicBtn.GetChildUIScript<Text>("Text").SetTextByUpperChar(30105);
            mHistoryBtn.GetChildUIScript<Text>("Text").SetTextByUpperChar(30106);
            mBattleConfigBtn.GetChildUIScript<Text>("Text").SetTextByUpperChar(30127);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBasicBtn).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mHistoryBtn).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mCloseBtn).onPointerClick += OnClickClosePanel;
            UGUIClickHandler.Get(mBattleConfigBtn).onPointerClick += OnClickBtn;
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            //清除按钮事件。
            UGUIClickHandler.Get(mBasicBtn).RemoveAllHandler();
            UGUIClickHandler.Get(mHistoryBtn).RemoveAllHandler();
            UGUIClickHandler.Get(mCloseBtn).RemoveAllHandler();
            // Each non-null state controller is disposed before the map is cleared below.
            XList<KeyValuePair<GameObject, BtnStateController1>> list = mDicBtnStateController.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> item = list[i];
                if (null != item.Value)
                {
                    item.Value.Dispose();
                }
            }

            mPlayerInfo = null;
            mPlayerLogic = null;
            mBasicView.OnDestroy();
            mHistoryView.OnDestroy();

            mCurPage = null;
            mBasicView = null;
            mHistoryView = null;
            mBasicObj = null;
            mHistoryObj = null;
            mBasicBtn = null;
            mHistoryBtn = null;
            mCloseBtn = null;
            mDicBtnStateController.Clear();
            mDicBtnStateController = null;
            mDicSubPages.Clear();
            mDicSubPages = null;
        }

        public override void OnHide()
        {
            mHistoryView.OnPanelHide();
        }

        public override void OnShow()
        {
            // With no player info, OnShow returns before touching pages, so the tab shown last
            // stays as it was.
            mPlayerInfo = mPlayerLogic.GetPlayerInfo();

            if (mPlayerInfo == null)
            {
                return;
            }

            // The previous page is hidden before switching, so only one sub page is active at a
            // time.
            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }

            // Every show opens the basic tab, whichever tab was open before.
            mCurPage = mDicSubPages[mBasicBtn];
            mCurPage.OnShow();

            // The battle config tab appears only for the player's own profile.
            mBattleConfigBtn.SetActive2(mPlayerInfo.IsPlayerSelf);
            SetBtnState(mBasicBtn);
            SetRedPointerState();
        }

        public override void Update()
        {
            // Player info is re-read each Update; the page update and red-dot refresh run only
            // while it is non-null.
            mPlayerInfo = mPlayerLogic.GetPlayerInfo();
            if (mPlayerInfo == null)
            {
                return;
            }

            mCurPage.Update();
            SetRedPointerState();
        }

        public PlayerInfoData GetPlayerInfo()
        {
            return mPlayerInfo;
        }

        public List<PbGameRecord> GetHistoryList()
        {
            // Returns null without player info; the history view turns that into an empty list.
            if (mPlayerInfo != null)
            {
                return mPlayerInfo.PlayerGameRecord;
            }

            return null;
        }

        bool OnClickBtn(GameObject obj, PointerEventData data)
        {
            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }

            // Any button not in the page map opens the basic page.
            mCurPage = mDicSubPages.ContainsKey(obj) ? mDicSubPages[obj] : mDicSubPages[mBasicBtn];
            mCurPage.OnShow();
            SetBtnState(obj);

            return true;
        }

        void SetBtnState(GameObject obj)
        {
            // Walks every controller, so exactly the clicked button ends up pressed and the others
            // normal.
            XList<KeyValuePair<GameObject, BtnStateController1>> controllers = mDicBtnStateController.GetList();
            for (int i = 0; i < controllers.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> item = controllers[i];
                if (item.Key == obj)
                {
                    item.Value.SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else
                {
                    item.Value.SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }
        }

        /// <summary>
        /// 设置红点的状态
        /// </summary>
        public void SetRedPointerState()
        {
            // 战斗展示
            mRedPointerBattleConfig.SetActive2(SimpleSingleton<DataManager>.Instance.PlayerInfo.IsBattleEffectsHaveRedPointer());
        }

        /// <summary>
        /// 设置成功回调
        /// </summary>
        public void OnSetNameSuccess()
        {
            mBasicView.OnSetNameSuccess();
        }

        /// <summary>
        /// 使用战斗展示回调
        /// </summary>
        public void OnUseBattleEffectRsp()
        {
            // The response refreshes the battle config page only while it still exists.
            if (mBattleConfig != null)
            {
                mBattleConfig.Update();
            }
        }

        bool OnClickClosePanel(GameObject obj, PointerEventData data)
        {
            // Closing goes through the panel stack rather than hiding this panel directly.
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }


        public override void Dispose()
        {
            // The guard makes the teardown below run once.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            base.Dispose();

            //清除按钮事件。
            UGUIClickHandler.Get(mBasicBtn).RemoveAllHandler();
            UGUIClickHandler.Get(mHistoryBtn).RemoveAllHandler();
            UGUIClickHandler.Get(mCloseBtn).RemoveAllHandler();
            
            mPlayerInfo = mPlayerInfo.TryDispose();
            mPlayerLogic = null;
            mBattleConfig = mBattleConfig.TryDispose();
            mBasicView = mBasicView.TryDispose();
            mHistoryView = mHistoryView.TryDispose();
            mCurPage = mCurPage.TryDispose();
            mBasicObj = mBasicObj.TryDispose();
            mHistoryObj = mHistoryObj.TryDispose();
            mBasicBtn = mBasicBtn.TryDispose();
            mHistoryBtn = mHistoryBtn.TryDispose();
            mCloseBtn = mCloseBtn.TryDispose();
            mDicBtnStateController = mDicBtnStateController.TryDispose();
            mDicSubPages = mDicSubPages.TryDispose();
        }
    }
}
