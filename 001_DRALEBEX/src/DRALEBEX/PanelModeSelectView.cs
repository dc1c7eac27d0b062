/*
 * Shows a panel of game-mode entrance buttons and turns the player's choice into settings on the
 * global data, which then lead to offline training, a direct match request or the group-creation
 * panel. The constructor attaches a top-view panel. Init builds the two entrance buttons and
 * locates the help button, and InitEvent wires the help click. OnShow refreshes the entrances,
 * staggers their animations and subscribes to the server's mode-change event, and OnHide
 * unsubscribes. Selection maps a game-mode table id to its mode value, and Dispose is guarded by
 * mDisposed so it runs once and leaves the button list null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TBL;
using UnityEngine.EventSystems;
using X_GameMode = TBL.X_GameMode;

namespace DRALEBEX
{
    public class PanelModeSelectView : BasePanel
    {
        /// <summary>
        /// 模式选择过场动画关闭的地方只用到了PLAY_ENDHTTIS,如果其他地方也出现问题可以参考过场动画ShowTimeView
        /// </summary>
        DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;
                #region 变量定义
        UnityEngine.GameObject mBtnHelp;
        /// <summary>
        /// 用于记录点击进入模式时的模式ID
        /// </summary>
        int mCurMode;

        #endregion

        #region 框架方法

        public PanelModeSelectView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MODESELECT);
            {
                // The top view is attached as an affiliated panel named PanelTopView, whose
                // parameters point back to this panel as parent.
                int topviewID = 59;
                AffiliatedPanelParam param = new AffiliatedPanelParam();
                param.ModelId = topviewID;
                param.PanelName = "PanelTopView";
               var topViewParam = UIPanelManager.GetTopViewParam(15003, 3, 0, 0);
               topViewParam.parentPanel = this;
               topViewParam.localUISibling = int.MaxValue;

               param.Params = topViewParam;
                topViewParam.parentPanel = this;
                topViewParam.localUISibling = int.MaxValue;
                AddAffiliatedPanel(param);
            }
        }

        public override int GetPanelID()
        {
            // The same value, 3, is passed as the second argument to GetTopViewParam in the
            // constructor.
            return 3;
        }


        public override void Init()
        {

            // Init can run on a list left by an earlier Init; the guard avoids replacing it, and
            // the earlier buttons are disposed and removed before the Add calls below.
            if (entranceButtonList == null)
            {
                // The initial capacity is 3, and the two Add calls below fill it.
                entranceButtonList = new List<GameModeEntranceButton>(3);
            }
            else
            {
                for (int i = 0; i < entranceButtonList.Count; i++)
                {
                    entranceButtonList[i].Dispose();
                }
                entranceButtonList.Clear();
            }

            //按钮入口组
            entranceButtonRootObject = this.FindChildObj("EntranceButtons");

            // Each button receives its child transform, an index (1 or 2) and OnSelectGameMode as
            // the callback, which takes a game-mode id and a player count.
            entranceButtonList.Add(new GameModeEntranceButton(entranceButtonRootObject.FindChildObj("Entrance1").transform, 1, OnSelectGameMode));
            entranceButtonList.Add(new GameModeEntranceButton(entranceButtonRootObject.FindChildObj("Entrance2").transform, 2, OnSelectGameMode));

            mBtnHelp = FindChildObj("BtnHelp");
            // On iPhone X layouts the help button moves left by IphonexOffsetX; for example, an
            // anchored x of 100 with an offset of 40 becomes 60.
            if (GameConfig.IsIphonex)
            {
                var btnHelpRt = mBtnHelp.transform as RectTransform;
                btnHelpRt.SetAnchoredPosX(btnHelpRt.anchoredPosition.x - GameConfig.IphonexOffsetX);
            }
            InitGameModeTest();
        }

        void InitAnimation()
        {

        }

        /// <summary>
        /// 更新入口的信息
        /// </summary>
        public void UpdateEntrance()
        {
            // Until the server's mode config has arrived, the buttons keep their current state;
            // the SERVER_GAME_MODE_FINISH_FLOW handler calls this again later.
            if (!GameModeHelper.HaveGotGameModeConfigFromServer)
            {
                return;
            }

            for (int i = 0; i < entranceButtonList.Count; i++)
            {
                entranceButtonList[i].UpdateEntranceState();
            }
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnHelp).onPointerClick += ShowHelpView;
        }

        public override void OnShow()
        {
            // Each show resets the select type to FIGHT_MODE, and ShowHelpView reads this value to
            // choose its help text.
            dg.CurModeSelectType = ModeViewType.FIGHT_MODE;
            UpdateEntrance();
            PlayEntranceButtonAnimation();
            ShowView();
            // Registration happens on every show and is paired with the Remove in OnHide, so
            // OnBack calling OnShow again does not need a separate subscribe.
            E_GameEvent.sNotifier.Regist("SERVER_GAME_MODE_FINISH_FLOW", OnServerInformGameModeChange);
        }

        /// <summary>
        /// 收到服务器推送值后更新
        /// </summary>
        void OnServerInformGameModeChange(ref EventArguments e)
        {
            // Events can arrive after Dispose has set entranceButtonList to null, so handling
            // stops here.
            if (mDisposed)
            {
                return;
            }
            UpdateEntrance();
        }

        void ShowView()
        {
            //添加开场白动画
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);

            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(proto.EUserAction.E_USER_ACTION_MAIN_PANEL);
            dg.CurLoginScenePanelID = ECurLoginSceneState.MODE_MATCH_VIEW;
        }

        void PlayEntranceButtonAnimation()
        {
            for (int i = 0; i < entranceButtonList.Count; i++)
            {
                // The delays are staggered by index: the first button starts at 0 s and the second
                // at 0.1 s.
                entranceButtonList[i].PlayAnimation(i * 0.1f);
            }
        }

        public override void OnHide()
        {
            // Hiding stops the panel animation, drops the network-state update and unsubscribes
            // from the server event.
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            E_GameEvent.sNotifier.Remove("SERVER_GAME_MODE_FINISH_FLOW", OnServerInformGameModeChange);
        }


        //通知显示
        public override void OnBack()
        {
            OnShow(); //用于战报回来重新开启(因为隐藏时会自动隐藏子面板所以要重新显示)
        }

        public override void OnDestroy()
        {
            // OnHide runs first so the server event handler is removed before the help button and
            // data reference are released.
            OnHide();
            RemoveEvents();
            mBtnHelp = mBtnHelp.TryDispose();
            dg = null;
        }

        #endregion

        #region 事件处理方法
        public override void Update()
        {
        }


        void OnSelectGameMode(int gameModeId, int versusNum)
        {
            // While matching, tip string 139 is shown and no global data is changed.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return;
            }

            // An id missing from the table yields -1, which takes the else branch and sets
            // CurSceneModeType to -1.
            int mode = GetModeByGameModeId(gameModeId);
            // Mode 1 is the training path: network mode off, training mode and map, a fixed
            // friendly count, then hero selection, with no network check.
            if (mode == 1)
            {
                VMConfig.NetworkMode = false;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType = GameConfig.TRAIN_MODE;
                SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = (uint)GameConfig.TRAIN_MODE;
                SimpleSingleton<DataManager>.Instance.GlobalData.SetMapName(GameConfig.TRAIN_MAP);
                SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount = GameConfig.TEAM_B_COUNT;
                PanelEvents.notifier.DispatchCmd("PANLE_OPEN_SELECT_HERO", null);
            }
            else
            {
                mCurMode = mode;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType = mode;
                // With no network, only mCurMode and CurSceneModeType change; no request is sent
                // and no panel opens.
                if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.TeamerMaxCount = versusNum;
                    SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = (uint)gameModeId;
                    // A player count of 1 sends a match request at once; any other count hides
                    // this panel and opens group creation.
                    if (versusNum == 1)
                    {
                        SimpleSingleton<GlobalFunction>.Instance.SendMatchReq();
                    }
                    else
                    {
                        HidePanel(true);
                        PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
                    }
                }
            }
        }
        /// <summary>
        /// Works like OnSelectGameMode, but takes a mode value and finds the game-mode id by
        /// scanning the table instead of receiving it.
        /// </summary>
        void OnTestSelectGameMode(int mode, int versusNum = 5, bool isRankMode = false)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return;
            }

            if (mode == 1)
            {
                VMConfig.NetworkMode = false;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType = GameConfig.TRAIN_MODE;
                SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = (uint)GameConfig.TRAIN_MODE;
                SimpleSingleton<DataManager>.Instance.GlobalData.SetMapName(GameConfig.TRAIN_MAP);
                SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount = GameConfig.TEAM_B_COUNT;
                PanelEvents.notifier.DispatchCmd("PANLE_OPEN_SELECT_HERO", null);
            }
            else
            {
                mCurMode = mode;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType = mode;

                // If no row matches, gameModeId stays -1, which the uint cast further down turns
                // into 4294967295.
                int gameModeId = -1;
                var dataArr = X_GameMode.Data.list;
                for (int i = 0; i < dataArr.Count; i++)
                {
                    var item = dataArr[i];
                    if (item.mode == mode && item.palyer_num == versusNum)
                    {
                        // In rank mode only rows with type 1 match, otherwise any other type does,
                        // and the first match in list order wins. For example, mode 4, 5 players
                        // and no rank mode picks the first row with mode 4, palyer_num 5 and a
                        // type other than 1.
                        if ((isRankMode && item.type == 1) || (!isRankMode && item.type != 1))
                        {
                            gameModeId = item.id;
                            break;
                        }
                    }
                }

                if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.TeamerMaxCount = versusNum;
                    SimpleSingleton<DataManager>.Instance.GlobalData.GameMode = (uint)gameModeId;
                    if (versusNum == 1)
                    {
                        SimpleSingleton<GlobalFunction>.Instance.SendMatchReq();
                    }
                    else
                    {
                        HidePanel(true);
                        PanelEvents.notifier.DispatchCmd("PANEL_CREATE_GROUNP_OPEN", null);
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the table map by id and returns that row's mode, or -1 when the id is absent.
        /// </summary>
        int GetModeByGameModeId(int gameModeId)
        {
            X_GameMode.Data.Values value;
            if (X_GameMode.Data.map.TryGetValue(gameModeId, out value))
            {
                return value.mode;
            }
            return -1;
        }

        bool ShowHelpView(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            int id = 0;
            int title = 0;
            var g = SimpleSingleton<DataManager>.Instance.GlobalData;
            // TRAIN_MODE uses string ids 93001 and 93501, and FIGHT_MODE uses 93000 and 93500. Any
            // other value leaves both at 0, so string id 0 is fetched. Line breaks are added to
            // the body only, and the handler always returns true.
            if (g.CurModeSelectType == ModeViewType.TRAIN_MODE)
            {
                id = 93001;
                title = 93501;
            }
            else if (g.CurModeSelectType == ModeViewType.FIGHT_MODE)
            {
                id = 93000;
                title = 93500;
            }

            string str = ExtensionMethods.GetStringById(id);
            string titleStr = ExtensionMethods.GetStringById(title);
            str = UIGlobalFunction.Instance.AddLineBreaks(str);
            UIPanelManager.ShowTipsWithScrollText(str, titleStr);
            return true;
        }

        #endregion

        #region 自定义方法

        /// <summary>
        /// 移除事件
        /// </summary>
        private void RemoveEvents()
        {
            // Called from both OnDestroy and Dispose to detach the help-click handler.
            UGUIClickHandler.Get(mBtnHelp).onPointerClick -= ShowHelpView;
        }
        private void InitGameModeTest()
        {
        }

        #endregion

        #region 类成员方法未分类

        /// <summary>
        /// The first call sets mDisposed, so any later call returns at once. After base.Dispose the
        /// buttons are disposed and the list is set to null.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            else
            {
                mDisposed = true;
            }

            base.Dispose();

            for (int i = 0; i < entranceButtonList.Count; i++)
            {
                entranceButtonList[i].Dispose();
            }
            entranceButtonList.Clear();
            entranceButtonList = null;

            RemoveEvents();
            mBtnHelp = mBtnHelp.TryDispose();
            dg = null;
        }

        /// <summary>
        /// Click handler pattern shared by the four below: refuse while matching (tip 139), refuse
        /// when IsModeOpened reports the function closed (tip 100001), otherwise select a fixed
        /// game-mode id with 5 players. A refusal returns false.
        /// </summary>
        private bool ClickKingModeBtn(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return false;
            }
            // Function 104 gates game-mode id 13.
            StateEnum.CheckResult funcOpenState = UIGlobalFunction.Instance.IsModeOpened(104);
            if (!funcOpenState.isOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            OnSelectGameMode(13, 5);
            return true;
        }
        /// <summary>
        /// Function 102 gates game-mode id 2; with 5 players and the network up, this reaches the
        /// group-creation path unless the table maps id 2 to mode 1.
        /// </summary>
        private bool ClickRandomFightBtn(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return false;
            }
            StateEnum.CheckResult funcOpenState = UIGlobalFunction.Instance.IsModeOpened(102);
            if (!funcOpenState.isOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            OnSelectGameMode(2, 5);
            return true;
        }

        /// <summary>
        /// Function 100 gates game-mode id 4, with the same 5-player route.
        /// </summary>
        bool ClickOccupyBtn(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return false;
            }
            StateEnum.CheckResult funcOpenState = UIGlobalFunction.Instance.IsModeOpened(100);
            if (!funcOpenState.isOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            OnSelectGameMode(4, 5);
            return true;

        }
        /// <summary>
        /// Function 101 gates game-mode id 6, with the same 5-player route.
        /// </summary>
        private bool ClickThreeTowerMode(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsInMatching)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(139)); //匹配中请等待匹配结束
                return false;
            }
            StateEnum.CheckResult funcOpenState = UIGlobalFunction.Instance.IsModeOpened(101);
            if (!funcOpenState.isOpen)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            OnSelectGameMode(6, 5);
            return true;
        }

        #endregion
        #region 属性及字段

        /// <summary>
        /// Set only in Dispose; OnServerInformGameModeChange also reads it to skip updates after
        /// disposal.
        /// </summary>
        bool mDisposed;

        bool mCanSelectMode = true;

        /// <summary>
        /// 入口按钮的根物体
        /// </summary>
        UnityEngine.GameObject entranceButtonRootObject;

        /// <summary>
        /// 入口按钮列表
        /// </summary>
        List<GameModeEntranceButton> entranceButtonList;
        #endregion

        /// <summary>
        /// Mutable static ints, not constants, compared against the global CurModeSelectType by
        /// OnShow and ShowHelpView.
        /// </summary>
        public class ModeViewType
        {
            public static int FIGHT_MODE = 1;
            public static int TRAIN_MODE = 2;
        }
    }
}
