/*
 * Runs a rune sub-page with four occupation tabs (attack, radical, help, tank), each showing
 * either a level-up stage or a refresh stage. Which stage appears depends on whether every rune of
 * that occupation is at max level. Init builds one data entry per tab, creates both stages and
 * then wires the tab clicks; OnShow reselects the current tab, or the first one. Server responses
 * are forwarded to whichever stage is open. After a level-up, red dots and icons are refreshed,
 * and if the occupation has just maxed out a note panel appears whose OK button switches to the
 * refresh stage.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelRunePageView : BasePanelSubPageView
    {
        /// <summary>
        /// 副页子界面，每一个职业页下也是一个玩家可以切换的界面层级结构
        /// </summary>
        PanelRunePageLevelUpStage mLevelUpSubView;
        /// <summary>
        /// Refresh stage, used in place of the level-up stage once the selected occupation has
        /// every rune at max level.
        /// </summary>
        PanelRunePageRefreshStage mRefreshSubView;
        /// <summary>
        /// Note panel handed in by the constructor; it is shown only by ShowAllRuneToMaxLevelNote
        /// and hidden again by ShowRefreshView.
        /// </summary>
        GameObject mAllRuneToMaxLevelNoteSubPanel;
        Text mNoteSubPanelContentText;
        GameObject mBtnNoteSubPanelOk;

        /// <summary>
        /// 主界面引用
        /// </summary>
        PanelRuneMainView mParentView;
        /// <summary>
        /// 整个界面展示的界面还有去职业的按钮显示当前状态的类
        /// </summary>
        SubPageBtnData mCurPageBtnData;
        /// <summary>
        /// 当前的是属性为“攻击”、“暴走”、“辅助”、“防御”的职业界面
        /// </summary>
        GameObject mCurPageBtn;
        /// <summary>
        /// 职业页面按钮的父物体节点
        /// </summary>
        GameObject mPageBtnsContainer;
        /// <summary>
        /// 弃置，抄记忆碎片的副界面结构
        /// </summary>
        BasePanelSubPageView mCurPage;
        /// <summary>
        /// Set on the first Dispose so that later calls return early.
        /// </summary>
        bool mDisposed;
        /// <summary>
        /// 玩家数据
        /// </summary>
        DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
        /// <summary>
        /// Only stores references; child lookups and the tab dictionary are built in Init, which
        /// must run before OnShow because OnShow reads the dictionary's first entry.
        /// </summary>
        public PanelRunePageView(GameObject viewObj, GameObject noteSubPanelObj, GameObject PageBtnsContainer, PanelRuneMainView parent)
        {
            RootObj = viewObj;
            mParentView = parent;
            mPageBtnsContainer = PageBtnsContainer;
            mAllRuneToMaxLevelNoteSubPanel = noteSubPanelObj;
        }

        /// <summary>
        /// 额外添加的属性效果str
        /// </summary>
        string mAddtitionalDesc = string.Empty;
        /// <summary>
        /// 属性按钮所有属性按钮的mObj、mBtnStater的数据类
        /// </summary>
        XDictionary<GameObject, SubPageBtnData> mBtnPage2BtnStater = new XDictionary<GameObject, SubPageBtnData>();

        /// <summary>
        /// Read from the constant table on every access.
        /// </summary>
        int RuneMaxlevel { get { return E_ConstantValue.GetIntValue(133); } }

        public override void OnShow()
        {
            base.OnShow();
            // mCurPageBtn is null after OnHide, which clicks with null, so reopening falls back to
            // the first entry of the tab list.
            if (null == mCurPageBtn)
            {
                var allBtnPairList = mBtnPage2BtnStater.GetList();
                mCurPageBtn = allBtnPairList[0].Key;
            }
            // Reselecting the tab rebuilds the stage view and the pressed state; the event data is
            // passed as null because the handler does not read it.
            OnClickOccupatonBtn(mCurPageBtn, null);
            SetPageBtnIconState();
            UpdateOccupationBtnReds();
        }

        /// <summary>
        /// 判断是否指定类型的所有卡牌的槽位都到达迷宫卡牌对应的最大等级
        /// </summary>
        /// <param name="occupationType">职业类型</param>
        bool IsRuneAllSlotMaxLevelByOccupationType(StateEnum.EHeroStype occupationType)
        {
            return mPlayerInfo.IsAllRuneInMaxLevel(occupationType);
        }

        public override void Init()
        {
            base.Init();
            // Tab buttons are found by fixed child names under the container, and each label is
            // set from a text id.
            var attackButton = mPageBtnsContainer.FindChildObj("ButtonOccupationAttack");
            attackButton.GetChildUIScript<Text>("Text").SetTextById(104);    // 攻击型文本
            var radicalButton = mPageBtnsContainer.FindChildObj("ButtonOccupationRadical");
            radicalButton.GetChildUIScript<Text>("Text").SetTextById(105);   // 暴走型文本
            var helpButton = mPageBtnsContainer.FindChildObj("ButtonOccupationHelp");
            helpButton.GetChildUIScript<Text>("Text").SetTextById(106);  // 辅助型文本
            var tankButton = mPageBtnsContainer.FindChildObj("ButtonOccupationTank");
            tankButton.GetChildUIScript<Text>("Text").SetTextById(107);  // 防御型文本
            // Attack is the default selection until a tab is clicked.
            mCurPageBtn = attackButton;
            // Each entry bundles a tab's press-state controller, occupation type, red dot and icon
            // controller, keyed by the button object.
            var attackBtnStater = new SubPageBtnData
            {
                mObj = attackButton,
                mBtnStater = attackButton.GetComponent<BtnStateController1>(),
                mOccupaionType = StateEnum.EHeroStype.ATTACK,
                mRedPointer = attackButton.FindChildObj("Red"),
                mIconStater = attackButton.GetChildUIScript<BtnStateController>("Icon")
            };
            mBtnPage2BtnStater.Add(attackButton, attackBtnStater);
            var radicalBtnStater = new SubPageBtnData
            {
                mObj = radicalButton,
                mBtnStater = radicalButton.GetComponent<BtnStateController1>(),
                mOccupaionType = StateEnum.EHeroStype.RADICAL,
                mRedPointer = radicalButton.FindChildObj("Red"),
                mIconStater = radicalButton.GetChildUIScript<BtnStateController>("Icon")
            };
            mBtnPage2BtnStater.Add(radicalButton, radicalBtnStater);
            var helpBtnStater = new SubPageBtnData
            {
                mObj = helpButton,
                mBtnStater = helpButton.GetComponent<BtnStateController1>(),
                mOccupaionType = StateEnum.EHeroStype.HELP,
                mRedPointer = helpButton.FindChildObj("Red"),
                mIconStater = helpButton.GetChildUIScript<BtnStateController>("Icon")
            };
            mBtnPage2BtnStater.Add(helpButton, helpBtnStater);
            var tankBtnStater = new SubPageBtnData
            {
                mObj = tankButton,
                mBtnStater = tankButton.GetComponent<BtnStateController1>(),
                mOccupaionType = StateEnum.EHeroStype.TANK,
                mRedPointer = tankButton.FindChildObj("Red"),
                mIconStater = tankButton.GetChildUIScript<BtnStateController>("Icon")
            };
            mBtnPage2BtnStater.Add(tankButton, tankBtnStater);
            // Both stages receive this view as their owner and are initialized here, before any
            // click handler exists.
            var levelUpView = RootObj.FindChildObj("PageView/LevelUpView");
            mLevelUpSubView = new PanelRunePageLevelUpStage(levelUpView, this);
            mLevelUpSubView.Init();
            mNoteSubPanelContentText = mAllRuneToMaxLevelNoteSubPanel.GetChildUIScript<Text>("Text");
            mBtnNoteSubPanelOk = mAllRuneToMaxLevelNoteSubPanel.FindChildObj("Btn");
            // Sets the note panel's OK button label.
            mBtnNoteSubPanelOk.GetChildUIScript<Text>("Text").SetTextById(9387);
            var refreshView = RootObj.FindChildObj("PageView/RefreshView");
            mRefreshSubView = new PanelRunePageRefreshStage(refreshView, this, mParentView);
            mRefreshSubView.Init();
            // Runs last, so click handlers attach only after all four entries are in the
            // dictionary.
            InitEvent();
        }

        public override void InitEvent()
        {
            var btnStates = mBtnPage2BtnStater.GetList();
            for (int i = 0, count = btnStates.Count; i < count; i++)
            {
                var pair = btnStates[i];
                var btnObj = pair.Key;
                // Each call adds another subscription to the same button.
                UGUIClickHandler.Get(btnObj).onPointerClick += OnClickOccupatonBtn;
            }
        }

        /// <summary>
        /// 点击某个属性页展示对应属性的卡牌界面
        /// </summary>
        bool OnClickOccupatonBtn(GameObject obj, PointerEventData data)
        {
            // Null is stored as well; OnHide relies on this to clear the selection.
            mCurPageBtn = obj;
            if (mParentView != null)
            {
                mParentView.SetCurPageRuneSubPage();
            }
            var btnStates = mBtnPage2BtnStater.GetList();
            // Every tab is reset to NORMAL first, so a null or unknown object leaves no tab
            // pressed.
            for (int i = 0, count = btnStates.Count; i < count; i++)
            {
                mBtnPage2BtnStater[btnStates[i].Key].mBtnStater.SetState(BtnStateController1.E_BtnState.NORMAL);
            }
            // Only a button that is in the dictionary goes on to select a page.
            if (null != mCurPageBtn && mBtnPage2BtnStater.ContainsKey(obj))
            {
                // Calls the base OnShow instead of this class's OnShow, which would call this
                // handler again.
                if (!isOpen)
                {
                    base.OnShow();
                }
                mBtnPage2BtnStater[obj].mBtnStater.SetState(BtnStateController1.E_BtnState.PRESSED);
                mCurPageBtnData = mBtnPage2BtnStater[obj];
                ChangeOccupationRuneView();
                // Broadcasts the newly selected occupation type to panel listeners.
                PanelEvents.notifier.DispatchCmd("ON_RUNEPANEL_CHANGEHERO", mCurPageBtnData.mOccupaionType);
                mParentView.ShowRuneSubPageView();
            }
            // Always reports the click as handled.
            return true;
        }

        private void SetPageBtnIconState()
        {
            var btnStates = mBtnPage2BtnStater.GetList();
            for (int i = 0, count = btnStates.Count; i < count; i++)
            {
                // Checks enum value i + 1 rather than the entry's own type, so list position i
                // must pair with that value; for example, the third entry checks type 3.
                if (IsRuneAllSlotMaxLevelByOccupationType((StateEnum.EHeroStype)(i + 1)))
                {
                    // A PRESSED icon marks an occupation whose runes are all at max level.
                    btnStates[i].Value.mIconStater.SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    btnStates[i].Value.mIconStater.SetState(BtnStateController.E_BtnState.NORMAL);
                }
            }
        }

        /// <summary>
        /// 转换
        /// </summary>
        private void ChangeOccupationRuneView()
        {
            // A maxed occupation hides the level-up stage and switches to refresh with the help
            // button hidden; otherwise refresh is hidden, level-up is updated and help is shown.
            if (IsRuneAllSlotMaxLevelByOccupationType(mCurPageBtnData.mOccupaionType))
            {
                if (mLevelUpSubView.isOpen)
                {
                    mLevelUpSubView.OnHide();
                }
                mRefreshSubView.ChangeOccupationType();
                mParentView.SetBtnHelp(false);
            }
            else
            {
                if (mRefreshSubView.isOpen)
                {
                    mRefreshSubView.OnHide();
                }
                mLevelUpSubView.UpdateRuneView();
                mParentView.SetBtnHelp(true);
            }
        }

        /// <summary>
        /// 获得当前选中的页面的类型
        /// </summary>
        public StateEnum.EHeroStype GetCurPageType()
        {
            // Returns ALL when nothing has been selected yet.
            if (null != mCurPageBtnData)
            {
                return mCurPageBtnData.mOccupaionType;
            }
            return StateEnum.EHeroStype.ALL;

        }

        /// <summary>
        /// 获得指定卡牌的当前选定等级所加的值
        /// </summary>
        public float GetRuneAddValueByRuneId(int runeId)
        {
            // Yields 0 when no hero config exists for the id; otherwise it is the config's
            // attr_value, independent of any level.
            var tempValue = 0f;
            var data = RuneConfigExt.GetRuneHeroConfig(runeId);
            if (null != data)
            {
                tempValue = data.attr_value;
            }
            return tempValue;
        }

        /// <summary>
        /// 获得刷新卡牌的ScrollView界面
        /// </summary>
        public GameObject GetRefreshViewContainerObj()
        {
            return mParentView.GetRefreshViewObj();
        }

        /// <summary>
        /// The response is forwarded only while the refresh stage is open; otherwise it is dropped.
        /// </summary>
        public void RefreshSuccess(proto.RuneV3RefreshSuperRuneRsp Rsp)
        {
            if (null != mRefreshSubView && mRefreshSubView.isOpen)
            {
                mRefreshSubView.RefreshSuccess(Rsp);
            }
        }

        /// <summary>
        /// The stage updates first, then red dots and icons; the max-level check reads
        /// mCurPageBtnData, so a tab must already be selected.
        /// </summary>
        public void OnLevelUpSuccess(proto.RuneV3LevelUpRsp Rsp)
        {
            if (null != mLevelUpSubView && mLevelUpSubView.isOpen)
            {
                mLevelUpSubView.OnLevelUpSuccess(Rsp);
            }
            UpdateOccupationBtnReds();
            SetPageBtnIconState();
            if (mPlayerInfo.IsAllRuneInMaxLevel(mCurPageBtnData.mOccupaionType))
            {
                ShowAllRuneToMaxLevelNote();
            }
        }

        /// <summary>
        /// 所有槽位的卡牌
        /// </summary>
        void ShowAllRuneToMaxLevelNote()
        {
            mAllRuneToMaxLevelNoteSubPanel.SetActive2(true);
            // The name text id is 9387 plus the occupation's enum value; for example, value 2
            // gives 9389.
            var typeName = 9387 + (int)mCurPageBtnData.mOccupaionType;
            var str = typeName.GetStringById();
            // The occupation name fills both format arguments of the note text.
            mNoteSubPanelContentText.SetTextById(9396, str, str);
            // A further click subscription is added each time the note is shown.
            UGUIClickHandler.Get(mBtnNoteSubPanelOk).onPointerClick += ShowRefreshView;
            // The bottom buttons stay hidden until ShowRefreshView dispatches the reopen command.
            UIPanelManager.HidePanelByName("PanelMainSceneBottomBtnsView", true);
        }

        /// <summary>
        /// 展示刷新卡牌的界面
        /// </summary>
        bool ShowRefreshView(GameObject obj, PointerEventData data)
        {
            mAllRuneToMaxLevelNoteSubPanel.SetActive2(false);
            // By now the occupation is maxed, so the refresh stage is chosen.
            ChangeOccupationRuneView();
            PanelEvents.notifier.DispatchCmdInt("PANEL_MAIN_SCENE_BOTTOM_OPEN", 2);
            return true;
        }

        /// <summary>
        /// 更新有没有等级提升的界面红点
        /// </summary>
        void UpdateOccupationBtnReds()
        {
            var btnStates = mBtnPage2BtnStater.GetList();
            for (int i = 0, count = btnStates.Count; i < count; i++)
            {
                var pair = btnStates[i];
                var info = pair.Value;
                // Each tab's red dot shows whether any rune of its occupation can level up.
                var couldUpgrade = UIGlobalFunction.Instance.CanLevelUpByOccupationType(info.mOccupaionType);
                info.mRedPointer.SetActive2(couldUpgrade);
            }
        }

        /// <summary>
        /// 处置刷新的新属性
        /// </summary>
        public void DisposeNewRuneAttributeRsp(proto.RuneV3UseOrDiscardNewSuperRuneRsp Rsp)
        {
            // Forwarded only while the refresh stage is open.
            if (null != mRefreshSubView && mRefreshSubView.isOpen)
            {
                mRefreshSubView.DisposeNewRuneAttributeRsp(Rsp);
            }
        }

        /// <summary>
        /// 传递英雄的名字
        /// </summary>
        public void SetGuideNoteParam(string heroName)
        {
            mParentView.SetGuideNoteParam(heroName);
        }

        /// <summary>
        /// 关闭界面时
        /// </summary>
        public override void OnHide()
        {
            // The null click clears the selection, sets every tab to NORMAL and notifies the
            // parent before the open stages are hidden.
            base.OnHide();
            OnClickOccupatonBtn(null, null);
            if (null != mLevelUpSubView && mLevelUpSubView.isOpen)
            {
                mLevelUpSubView.OnHide();
            }
            if (null != mRefreshSubView && mRefreshSubView.isOpen)
            {
                mRefreshSubView.OnHide();
            }
        }

        /// <summary>
        /// 刷魔图鉴界面是否打开
        /// </summary>
        public bool IsRefreshViewOpen()
        {
            // False when the refresh stage was never created.
            return null != mRefreshSubView && mRefreshSubView.IsRefreshViewOpen();
        }

        public override void Dispose()
        {
            // Once mDisposed is set, repeat calls return before touching any field.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            mPlayerInfo = null;
            // Each field takes the value TryDispose returns; RootObj is disposed but not
            // reassigned.
            mBtnPage2BtnStater = mBtnPage2BtnStater.TryDispose();
            mCurPageBtnData = mCurPageBtnData.TryDispose();
            mLevelUpSubView = mLevelUpSubView.TryDispose();
            mRefreshSubView = mRefreshSubView.TryDispose();
            mCurPage = mCurPage.TryDispose();
            RootObj.TryDispose();
        }

        public override void OnDestroy()
        {

        }

        /// <summary>
        /// Only the tab red dots are refreshed here; the icons are left as they are.
        /// </summary>
        public override void UpdateRedPointer()
        {
            UpdateOccupationBtnReds();
        }

        /// <summary>
        /// Refreshes the max-level icons first, then the red dots.
        /// </summary>
        public void UpdatePageBtnState()
        {
            SetPageBtnIconState();
            UpdateOccupationBtnReds();
        }

        public override void Update()
        {
            // Does nothing while the page is closed.
            if (!isOpen)
            {
                return;
            }
            UpdateOccupationBtnReds();
            // Only one stage is ticked, and refresh takes priority if both report open.
            if (null != mRefreshSubView && mRefreshSubView.isOpen)
            {
                mRefreshSubView.Update();
            }
            else if (null != mLevelUpSubView && mLevelUpSubView.isOpen)
            {
                mLevelUpSubView.Update();
            }
        }
        /// <summary>
        /// Per-tab data holder, stored as a value in mBtnPage2BtnStater under its button object.
        /// </summary>
        class SubPageBtnData
        {
            public GameObject mObj;
            public BtnStateController1 mBtnStater;
            public StateEnum.EHeroStype mOccupaionType;
            public GameObject mRedPointer;
            public BtnStateController mIconStater;
            public SubPageBtnData() { }
        }
    }
}
