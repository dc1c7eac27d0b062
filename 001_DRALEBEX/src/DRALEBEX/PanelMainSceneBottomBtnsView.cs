/*
 * Runs the main scene's bottom bar of seven buttons: store, hero, rune, backpack, achievement,
 * mail and friend, with indices 0 to 6 in that order. btnTipsId, mBtnNotes, GetPanelNameByIndex
 * and the click handlers all use this order. Init finds the child objects and builds per-button
 * state, and InitEvent wires the clicks. OnShow reads the selected index from the panel
 * parameters, then lays out the buttons, refreshes red points and checks mode unlocks. A click on
 * an unselected button asks UIGlobalFunction to open the matching system and passes ClosePrePanel,
 * so the panel named in mCurPanelName is hidden from the stack.
 */
using DG.Tweening;
using proto;
using TBL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using X_NewGuide = TBL.X_NewGuide;

namespace DRALEBEX
{
    public class PanelMainSceneBottomBtnsView : BasePanel
    {
        private GameObject mBtnAchievement;
        private GameObject mRedPointBtnAchi;
        private GameObject mBtnArticle;
        private GameObject mBtnHero;
        private GameObject mBtnRune;
        private GameObject mRedPointBtnRune;
        private GameObject mBtnStore;
        private GameObject mRedPointBtnStore;
        private GameObject mBtnMail;
        private GameObject mBtnFriend;//AKA.Social System
        private GameObject mClickEffect;
        private GameObject mRedPointMail;
        private GameObject mRedPointFriends;
        private GameObject mRedPointBtnHero;
        private GameObject mRedPointBackPack;
        private Text mTextBtnAchievement;
        private Text mTextBtnArticle;
        private Text mTextBtnHero;
        private Text mTextRune;
        private Text mTextStore;
        private Text mTextMail;
        private Text mTextFriend;
        /// <summary>
        /// Label Text for each button index, filled in Init in the same 0-6 order as the state
        /// entries. Only the selected button's label is enabled.
        /// </summary>
        private Text[] mBtnNotes = new Text[7];
        private GameObject mRoot;
        private RectTransform mItemsRect;
        /// <summary>
        /// -1 means no button is selected. Other values follow the button index order used by the
        /// click handlers.
        /// </summary>
        private int selectedBtnIndex = -1;
        /// <summary>
        /// Name of the panel last opened from this bar. ClosePrePanel hides that panel and clears
        /// this field.
        /// </summary>
        private string mCurPanelName;
        /// <summary>
        /// Holds a controller and a RectTransform for each button, keyed by the button object.
        /// SetBtnsSelectedState and ShowEffect read entries by position from GetList and treat
        /// position i as button index i.
        /// </summary>
        private XDictionary<GameObject, BtnState> mModelBtn2Stater = new XDictionary<GameObject, BtnState>();
        /// <summary>
        /// Maps a mode id to the image child of that mode's button, for the mode-open checker.
        /// </summary>
        private XDictionary<int, GameObject> mDicModeId2BtnObj = new XDictionary<int, GameObject>();
        /// <summary>
        /// Text id for each button label by index. Entry 0 is 0, and InitComponentText starts at 1,
        /// so this table never sets the store label.
        /// </summary>
        private int[] btnTipsId = new int[] { 0, 81, 30401, 135, 134, 4008, 3001 };
        private BottomBtnsModeOpenChecker mNewModeOpenChecker;
        /// <summary>
        /// Guards InitEvent and RemoveEvents, so handlers are added at most once and removed only
        /// if they were added.
        /// </summary>
        bool mAddedEvents = false;

        bool mDisposed = false;

        public PanelMainSceneBottomBtnsView() 
        {
            panelType = EPanelType.Component;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MAINVIEW_BOTTOM_BTNS);
        }


        public override void Init()
        {
            // The checker is built with mDicModeId2BtnObj while the dictionary is still empty. The
            // entries are added below.
            mNewModeOpenChecker = new BottomBtnsModeOpenChecker(this, m_go, mDicModeId2BtnObj);
            mItemsRect = FindChild("Items") as RectTransform;
            mBtnHero = FindChildObj("Items/BtnHero");
            mRedPointBtnHero = FindChildObj("Items/BtnHero/RedPointer");
            mBtnRune = FindChildObj("Items/BtnRune");
            mRedPointBtnRune = FindChildObj("Items/BtnRune/RedPointer");
            mBtnStore = FindChildObj("Items/BtnStore");
            mRedPointBtnStore = FindChildObj("Items/BtnStore/RedPointer");
            mBtnMail = FindChildObj("Items/BtnMail");
            mBtnFriend = FindChildObj("Items/BtnFriend");
            mBtnAchievement = FindChildObj("Items/Btnachievement");
            mRedPointBtnAchi = FindChildObj("Items/Btnachievement/RedPointer");
            mBtnArticle = FindChildObj("Items/BtnArticle");
            mClickEffect = FindChildObj("ClickEffect");

            GameObject go = mBtnHero.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(12, go); // hero system

            go = mBtnRune.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(25, go); // rune system

            go = mBtnArticle.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(16, go); // equipment system

            go = mBtnAchievement.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(21, go); // achievement

            go = mBtnMail.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(14, go); // mail system

            go = mBtnFriend.FindChildObj("Text/Image");
            mDicModeId2BtnObj.Add(11, go); // friend system

            // The store button's image sits directly under the button, not under Text as it does
            // for the other buttons.
            go = mBtnStore.FindChildObj("Image");
            mDicModeId2BtnObj.Add(22, go); // store



            mTextBtnAchievement = GetChildUIScript<Text>("Items/Btnachievement/Text");
            mTextBtnArticle = GetChildUIScript<Text>("Items/BtnArticle/Text");
            mTextBtnHero = GetChildUIScript<Text>("Items/BtnHero/Text");
            mTextRune = GetChildUIScript<Text>("Items/BtnRune/Text");
            mTextStore = GetChildUIScript<Text>("Items/BtnStore/Text");
            mTextMail = GetChildUIScript<Text>("Items/BtnMail/Text");
            mTextFriend = GetChildUIScript<Text>("Items/BtnFriend/Text");
            mRedPointMail = FindChildObj("Items/BtnMail/RedPointer");
            mRedPointFriends = FindChildObj("Items/BtnFriend/RedPointer");
            mRedPointBackPack = FindChildObj("Items/BtnArticle/RedPointer");

            {
                // One BtnState per button, each taking that button's BtnStateController and
                // RectTransform for selection and layout.
                BtnState state = new BtnState();
                state.mDicBtnStateController = mBtnStore.GetComponent<BtnStateController>();
                state.mDicBtnRects = mBtnStore.GetRectTransform();

                BtnState state1 = new BtnState();
                state1.mDicBtnStateController = mBtnHero.GetComponent<BtnStateController>();
                state1.mDicBtnRects = mBtnHero.GetRectTransform();

                BtnState state2 = new BtnState();
                state2.mDicBtnStateController = mBtnRune.GetComponent<BtnStateController>();
                state2.mDicBtnRects = mBtnRune.GetRectTransform();

                BtnState state3 = new BtnState();
                state3.mDicBtnStateController = mBtnArticle.GetComponent<BtnStateController>();
                state3.mDicBtnRects = mBtnArticle.GetRectTransform();

                BtnState state4 = new BtnState();
                state4.mDicBtnStateController = mBtnAchievement.GetComponent<BtnStateController>();
                state4.mDicBtnRects = mBtnAchievement.GetRectTransform();

                BtnState state5 = new BtnState();
                state5.mDicBtnStateController = mBtnMail.GetComponent<BtnStateController>();
                state5.mDicBtnRects = mBtnMail.GetRectTransform();

                BtnState state6 = new BtnState();
                state6.mDicBtnStateController = mBtnFriend.GetComponent<BtnStateController>();
                state6.mDicBtnRects = mBtnFriend.GetRectTransform();

                // This Add order puts store at 0 through friend at 6. It matches mBtnNotes below
                // and GetPanelNameByIndex, because the layout and effect code pair GetList
                // position i with index i.
                mModelBtn2Stater.Add(mBtnStore, state);
                mModelBtn2Stater.Add(mBtnHero, state1);
                mModelBtn2Stater.Add(mBtnRune, state2);
                mModelBtn2Stater.Add(mBtnArticle, state3);
                mModelBtn2Stater.Add(mBtnAchievement, state4);
                mModelBtn2Stater.Add(mBtnMail, state5);
                mModelBtn2Stater.Add(mBtnFriend, state6);

            }

            mBtnNotes[0] = mTextStore;
            mBtnNotes[1] = mTextBtnHero;
            mBtnNotes[2] = mTextRune;
            mBtnNotes[3] = mTextBtnArticle;
            mBtnNotes[4] = mTextBtnAchievement;
            mBtnNotes[5] = mTextMail;
            mBtnNotes[6] = mTextFriend;

            InitComponentText();
        }

        private void InitComponentText()
        {
            // Starts at 1, so mBtnNotes[0] (store) gets no language listener.
            for (int i = 1; i < btnTipsId.Length; i++)
            {
                InitComponentText(mBtnNotes[i], btnTipsId[i]);
            }
        }

        private void InitComponentText(Text text, int textId)
        {
            // The registered callback reads textId's string through GetStringById and sets it with
            // SetTextByUpperChar, so the label follows the current language.
            text.AddLansChangeListenerAndInvoke(txt =>
            {
                var txtValue = textId.GetStringById();
                txt.SetTextByUpperChar(txtValue);
            });
        }

        public override void InitEvent()
        {
            // A second call returns here, so each click handler is subscribed at most once.
            if(mAddedEvents)
            {
                return;
            }

            mAddedEvents = true;

            UGUIClickHandler.Get(mBtnAchievement).onPointerClick += OpenAchievement;
            UGUIClickHandler.Get(mBtnArticle).onPointerClick += OpenArticle;
            UGUIClickHandler.Get(mBtnHero).onPointerClick += OnClickHeroBtn;
            UGUIClickHandler.Get(mBtnRune).onPointerClick += OpenRuneView;
            UGUIClickHandler.Get(mBtnStore).onPointerClick += OpenStoreView;
            UGUIClickHandler.Get(mBtnMail).onPointerClick += OpenMailView;
            UGUIClickHandler.Get(mBtnFriend).onPointerClick += OpenFriendView;
        }

        /// <summary>
        /// Unsubscribes the same seven handlers that InitEvent added. Dispose calls this before it
        /// releases the button fields.
        /// </summary>
        private void RemoveEvents()
        {
            if(!mAddedEvents)
            {
                return;
            }

            mAddedEvents = false;

            UGUIClickHandler.Get(mBtnAchievement).onPointerClick -= OpenAchievement;
            UGUIClickHandler.Get(mBtnArticle).onPointerClick -= OpenArticle;
            UGUIClickHandler.Get(mBtnHero).onPointerClick -= OnClickHeroBtn;
            UGUIClickHandler.Get(mBtnRune).onPointerClick -= OpenRuneView;
            UGUIClickHandler.Get(mBtnStore).onPointerClick -= OpenStoreView;
            UGUIClickHandler.Get(mBtnMail).onPointerClick -= OpenMailView;
            UGUIClickHandler.Get(mBtnFriend).onPointerClick -= OpenFriendView;
        }

        public void RecordModeState()
        {
            
        }

        /// <summary>
        /// Clicking the button that is already selected (4) returns true and reopens nothing;
        /// otherwise the index goes to OpenViewByMainViewBottonBtns. The other six handlers follow
        /// the same pattern, each with its own index.
        /// </summary>
        private bool OpenAchievement(GameObject obj, PointerEventData data)
        {
            if (selectedBtnIndex == 4)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(4);
        }

        private bool OpenArticle(GameObject obj, PointerEventData data)
        {
            if (selectedBtnIndex == 3)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(3);
        }

        private bool OnClickHeroBtn(GameObject go, PointerEventData data)
        {
            if (selectedBtnIndex == 1)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(1);
        }

        private bool OpenRuneView(GameObject go, PointerEventData data)
        {
            if (selectedBtnIndex == 2)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(2);
        }

        private bool OpenStoreView(GameObject go, PointerEventData data)
        {
            if (selectedBtnIndex == 0)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(0);
        }

        private bool OpenMailView(GameObject go, PointerEventData data)
        {
            if (selectedBtnIndex == 5)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(5);
        }

        private bool OpenFriendView(GameObject go, PointerEventData data)
        {
            if (selectedBtnIndex == 6)
            {
                return true;
            }

            return OpenViewByMainViewBottonBtns(6);
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.MainSceneBottomBtnsView;
        }

        /// <summary>
        /// Applies the selection layout for btnIndex, then refreshes all red points.
        /// </summary>
        public void UpdateView(int btnIndex)
        {
            SetBtnsSelectedState(btnIndex);
            ShowRedPointer();
        }

        /// <summary>
        /// Lays out buttons 1-6 along negative x. Each one gets width 123, or 380 if selected, and
        /// anchored x of -htmp, and then htmp grows by that width. For btnIndex 2: hero 123 at
        /// -237, rune 380 at -360, backpack at -740, achievement at -863, mail at -986, friend at
        /// -1109. Position 0 (store) is never resized or moved here.
        /// </summary>
        public void SetBtnsSelectedState(int btnIndex)
        {
            selectedBtnIndex = btnIndex;
            var states = mModelBtn2Stater.GetList();
            // ShowEffect runs after selectedBtnIndex is set, because it reads that field.
            ShowEffect();
            // Records the panel for this index as the one ClosePrePanel hides next. If no index
            // matches, the name is PanelMainView.
            mCurPanelName = GetPanelNameByIndex(btnIndex);
            float htmp = 237.0f;
            for (int i = 1; i < states.Count; i++)
            {
                GameObject btnObj = states[i].Key;
                if (btnObj == null)
                {
                    continue;
                }

                if (!mModelBtn2Stater.ContainsKey(btnObj))
                {
                    continue;
                }

                // Skips state entries that have no matching label slot.
                if (mBtnNotes.Length <= i)
                {
                    continue;
                }

                var state = mModelBtn2Stater[btnObj];
                Text note = mBtnNotes[i];
                float width = 123;
                bool enableNote = false;
                BtnStateController.E_BtnState btnState = BtnStateController.E_BtnState.NORMAL;
                // Only the selected index gets the wide size, a visible label and the PRESSED
                // state. Every other button is reset to 123, a hidden label and NORMAL, so
                // deselecting needs no separate step.
                if (i == btnIndex)
                {
                    width = 380.0f;
                    enableNote = true;
                    btnState = BtnStateController.E_BtnState.PRESSED;
                }

                note.enabled = enableNote;
                state.mDicBtnStateController.SetState(btnState);
                var size = state.mDicBtnRects.sizeDelta;

                state.mDicBtnRects.sizeDelta = new Vector2(width, size.y);
                state.mDicBtnRects.SetAnchoredPosX(-htmp);

                htmp += width;
            }
        }

        /// <summary>
        /// Maps a button index to the panel name that ClosePrePanel hides. -1 and any value outside
        /// 0-6 give PanelMainView.
        /// </summary>
        private string GetPanelNameByIndex(int index)
        {
            string panelName = "PanelMainView";
            switch (index)
            {
                case 0:
                    panelName = "PanelStoreView";
                    break;
                case 1:
                    panelName = "PanelHerosView";
                    break;
                case 2:
                    panelName = "PanelRuneMainView";
                    break;
                case 3:
                    panelName = "PanelBackpackView";
                    break;
                case 4:
                    panelName = "PanelAchievementView";
                    break;
                case 5:
                    panelName = "PanelMail";
                    break;
                case 6:
                    panelName = "PanelFriendsView";
                    break;
                default:
                    break;
            }
            return panelName;
        }

        private void ClickBtnUp(GameObject ojb, PointerEventData data)
        {
            mClickEffect.SetActive2(false);
        }

        /// <summary>
        /// Hides the effect when nothing is selected or the store (0) is selected. Otherwise it
        /// moves the effect under the button object at GetList position selectedBtnIndex.
        /// </summary>
        private void ShowEffect()
        {
            if (selectedBtnIndex == -1 || selectedBtnIndex == 0)
            {
                mClickEffect.SetActive2(false);
                return;
            }

            var states = mModelBtn2Stater.GetList();
            GameObject ojbParent = states[selectedBtnIndex].Key;
            if (null == ojbParent)
            {
                return;
            }

            mClickEffect.SetActive2(true);
            mClickEffect.transform.SetParent(ojbParent.transform);
            // Zeroes the anchored position, then raises it to y 8. SetAsFirstSibling makes UGUI
            // draw the effect before the button's other children, so it sits behind them.
            mClickEffect.transform.SetAnchoridPosition(Vector3.zero);
            mClickEffect.transform.SetAnchoridPositionY(8);
            mClickEffect.transform.SetAsFirstSibling();
        }

        private void ClickBtn(GameObject obj, PointerEventData data)
        {
        }

        /// <summary>
        /// Recomputes every red point from current data. Hero and achievement come from PlayerInfo.
        /// Rune shows only when the rune mode is open and a rune can level up. Friend, mail and
        /// backpack use their own refresh methods.
        /// </summary>
        public void ShowRedPointer()
        {
            // show red pointer by system condition
            bool show = false;
            //hero system
            show = DataManager.Instance.PlayerInfo.ShowHeroSystemRedPoint();
            mRedPointBtnHero.SetActive2(show);

            //achievement
            show = DataManager.Instance.PlayerInfo.HaveNewAchievementRewardToRedeem();
            mRedPointBtnAchi.SetActive2(show);

            //rune
            {
                var mode = UIGlobalFunction.Instance.IsModeOpened((int)SystemModeEnum.SYSTEM_ID_RUNE);
                show = mode.isOpen && UIGlobalFunction.Instance.CanLevelUpRune();
                mRedPointBtnRune.SetActive2(show);
            }

            //friend system
            SetSocailInfoRedPoint();

            //mail system
            OnMailDataChanged();

            //backpack system
            OnBackPackItemsChanged();
        }

        /// <summary>
        /// Clears all click handlers on the rune, achievement, article, hero and store buttons. It
        /// then drops the references each BtnState holds and nulls the fields. The mode checker
        /// gets its own OnDestroy call before its field is cleared.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnRune).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAchievement).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnArticle).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHero).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnStore).RemoveAllHandler(true);

            var list = mModelBtn2Stater.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var pair = list[i];
                if (null != pair.Value)
                {
                    pair.Value.mDicBtnStateController = null;
                    pair.Value.mDicBtnRects = null;
                }
            }
            mModelBtn2Stater = null;

            mBtnAchievement = null;
            mRedPointBtnAchi = null;
            mBtnArticle = null;
            mBtnHero = null;
            mBtnRune = null;
            mRedPointBtnRune = null;
            mBtnStore = null;
            mBtnMail = null;
            mBtnFriend = null;
            mClickEffect = null;
            mRedPointMail = null;
            mRedPointFriends = null;
            mRedPointBtnHero = null;
            mRedPointBackPack = null;
            mTextBtnAchievement = null;
            mTextBtnArticle = null;
            mTextBtnHero = null;
            mTextRune = null;
            mTextStore = null;
            mTextMail = null;
            mTextFriend = null;
            mRoot = null;
            mCurPanelName = null;
            mNewModeOpenChecker.OnDestroy();
            mNewModeOpenChecker = null;
        }

        /// <summary>
        /// The first panel parameter, cast as IntValue, is the button to show as selected. With no
        /// parameters nothing is selected, and all six buttons in the layout get width 123.
        /// </summary>
        public override void OnShow()
        {
            if (m_params == null || m_params.Length == 0)
            {
                selectedBtnIndex = -1;
            }
            else
            {
                selectedBtnIndex = (m_params[0] as IntValue).value;
            }

            // Runs in order: the layout first, which also sets mCurPanelName, then red points,
            // then the mode-unlock check that may hide rune and store.
            SetBtnsState();
            ShowRedPointer();
            CheckModeOpenState();

            // Dispatches the command to show the chat menu. OnHide hides the MenuChat panel by
            // name.
            PanelEvents.notifier.DispatchCmd("PANEL_SHOW_MENU_CHAT");

            if(GameConfig.IsIphonex)
            {
                // On iPhone X the right edge of the Items rect is pulled in by
                // GameConfig.IphonexOffsetX, and its top offset stays the same.
                mItemsRect.offsetMax = new Vector2(-GameConfig.IphonexOffsetX, mItemsRect.offsetMax.y);
            }
        }

        public void SetBtnsState()
        {
            SetBtnsSelectedState(selectedBtnIndex);
        }

        /// <summary>
        /// True when the rune chest has been bought up to its buy limit, when PanelMatchingView is
        /// not open, or when the player level is above the rune chest guide's maximum. A missing
        /// mall config leaves only the last two conditions.
        /// </summary>
        private bool IsRuneGuideOver()
        {
            bool bMatchingPanelOpen = false;
            int limitNum = DataManager.Instance.PlayerInfo.GetLimitGoodsNum((int)GoodsTypeEnum.MALL_GOODS_TYPE_RUNE_CHEST);
            var mallCfg = UIGlobalFunction.Instance.GetMallItemById((int)GoodsTypeEnum.MALL_GOODS_TYPE_RUNE_CHEST);
            if (null != mallCfg)
            {
                if (mallCfg.buy_limit_num == limitNum)
                {
                    bMatchingPanelOpen = true;
                }
            }

            bool isLevelGTMaxGuideRuneChestLevel = IsLevelGreatRuneChestGuideMaxLevel();
            return bMatchingPanelOpen || !UIPanelManager.IsOpen("PanelMatchingView")
                || isLevelGTMaxGuideRuneChestLevel;
        }

        private bool IsLevelGreatRuneChestGuideMaxLevel()
        {
            // Takes the first guide row of type 48. If there is no such row, the result is false.
            var config = X_NewGuide.Data.list.Find(item => item.type == 48);
            int level = DataManager.Instance.PlayerInfo.GetPlayerCurLevel();
            return config != null ? level > config.level_max : false;
        }

        /// <summary>
        /// Opens the system whose PanelMainViewBottomBtnEnum value equals index, through
        /// OpenModelByCheckCondition with ClosePrePanel as the callback, and returns that result.
        /// An index that matches no case returns false and opens nothing.
        /// </summary>
        public bool OpenViewByMainViewBottonBtns(int index)
        {
            bool ret = false;
            switch (index)
            {
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Hero:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_HERO, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Rune:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_RUNE, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Backpack:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_EQUIP, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Achievement:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_ACHIEVEMENT, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Mail:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_MAIL, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Friend:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_FRIEND, ClosePrePanel);
                    }
                    break;
                case (int)PanelMainViewBottomBtnEnum.ButtomBtn_Store:
                    {
                        ret = UIGlobalFunction.Instance.OpenModelByCheckCondition((int)SystemModeEnum.SYSTEM_ID_STORE, ClosePrePanel);
                    }
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// This method and the Open methods below share one pattern: set selectedBtnIndex, hide the
        /// previous panel, then record the new panel name for the next ClosePrePanel. The name must
        /// be recorded after ClosePrePanel, because ClosePrePanel clears mCurPanelName.
        /// </summary>
        private void OpenMail()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Mail;
            ClosePrePanel();
            mCurPanelName = "PanelMail";
        }

        private void OpenMall()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Store;
            ClosePrePanel();
            mCurPanelName = "PanelStoreView";
        }

        private void OpenAchievementView()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Achievement;
            ClosePrePanel();
            mCurPanelName = "PanelAchievementView";
        }

        /// <summary>
        /// Unlike the other Open methods, this one also sends a social info request and names the
        /// response command for the reply.
        /// </summary>
        private void OpenFriendView()
        {
            ClosePrePanel();
            mCurPanelName = "PanelFriendsView";
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Friend;
            GetSocialInfoReq req = new GetSocialInfoReq();
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.GET_SOCIAL_INFO_REQ, E_NetZoneCmd.GET_SOCIAL_INFO_RSP, req);
        }

        /// <summary>
        /// Hides the recorded panel from the UI stack and clears the name. A second call then does
        /// nothing until another panel is recorded.
        /// </summary>
        private void ClosePrePanel()
        {
            // 上一次界面处理
            if (!string.IsNullOrEmpty(mCurPanelName))
            {
                UIPanelManager.HidePanelByNameFromStack(mCurPanelName);
                mCurPanelName = null;
            }
        }

        private void OpenHeroView()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Hero;
            ClosePrePanel();
            mCurPanelName = "PanelHerosView";
        }

        private void OpenRuneView()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Rune;
            ClosePrePanel();
            mCurPanelName = "PanelRuneMainView";
        }

        private void OpenBackPackView()
        {
            selectedBtnIndex = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Backpack;
            ClosePrePanel();
            mCurPanelName = "PanelBackpackView";
        }

        /// <summary>
        /// Refreshes red points and mode unlocks without touching the selection layout, unlike
        /// UpdateView(int).
        /// </summary>
        public void UpdateView()
        {
            ShowRedPointer();
            CheckModeOpenState();
        }

        /// <summary>
        /// Skips the checker once it has been released. Rune and store visibility then comes from
        /// the ModelActiveConfig flags.
        /// </summary>
        private void CheckModeOpenState()
        {
            if (null != mNewModeOpenChecker)
            {
                mNewModeOpenChecker.CheckNewModeOpenCondition();
            }

            mBtnRune.SetActive2(ModelActiveConfig.IsRuneOpen); // 符文系统开关
            mBtnStore.SetActive2(ModelActiveConfig.IsStoreOpen); // 商城系统开关
        }

        /// <summary>
        /// Shows the friend red point when there are unread group chat messages or a pending
        /// invitation.
        /// </summary>
        public void SetSocailInfoRedPoint()
        {
            uint msgCount = ChatModel.Instance.GetUnReadMsgCnt(EChatType.E_CHAT_TYPE_GROUP, 0);
            var haveInvitation = DataManager.Instance.PlayerInfo.HaveInvitation();
            var showReddot = msgCount > 0 || haveInvitation;
            mRedPointFriends.SetActive2(showReddot);
        }

        public void OnMailDataChanged()
        {
            mRedPointMail.SetActive2(MailModel.Instance.HasNewMail());
        }

        public void OnBackPackItemsChanged()
        {
            mRedPointBackPack.SetActive2(PanelBackpackLogic.isUpdata);
        }

        public override void OnHide()
        {
            UIPanelManager.HidePanelByName("MenuChat");
        }

        public override void OnBack()
        {
        }

        public override void Update()
        {
        }

        /// <summary>
        /// mDisposed makes this run only once. RemoveEvents runs before the button fields are
        /// replaced, because it needs those objects to unsubscribe. Each field then takes the value
        /// TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            base.Dispose();

            RemoveEvents();

            mBtnAchievement = mBtnAchievement.TryDispose();
            mRedPointBtnAchi = mRedPointBtnAchi.TryDispose();
            mBtnArticle = mBtnArticle.TryDispose();
            mBtnHero = mBtnHero.TryDispose();
            mBtnRune = mBtnRune.TryDispose();
            mRedPointBtnRune = mRedPointBtnRune.TryDispose();
            mBtnStore = mBtnStore.TryDispose();
            mBtnMail = mBtnMail.TryDispose();
            mRedPointBtnStore = mRedPointBtnStore.TryDispose();
            mBtnFriend = mBtnFriend.TryDispose();
            mClickEffect = mClickEffect.TryDispose();
            mRedPointMail = mRedPointMail.TryDispose();
            mRedPointFriends = mRedPointFriends.TryDispose();
            mRedPointBtnHero = mRedPointBtnHero.TryDispose();
            mRedPointBackPack = mRedPointBackPack.TryDispose();
            mBtnNotes = mBtnNotes.TryDispose();
            mTextBtnAchievement = mTextBtnAchievement.TryDispose();
            mTextBtnArticle = mTextBtnArticle.TryDispose();
            mTextBtnHero = mTextBtnHero.TryDispose();
            mTextRune = mTextRune.TryDispose();
            mTextStore = mTextStore.TryDispose();
            mTextMail = mTextMail.TryDispose();
            mTextFriend = mTextFriend.TryDispose();
            mRoot = mRoot.TryDispose();
            mCurPanelName = null;
            mNewModeOpenChecker = mNewModeOpenChecker.TryDispose();
        }

        /// <summary>
        /// Per-button data, keyed by the button object in mModelBtn2Stater.
        /// </summary>
        private class BtnState
        {
            public BtnStateController mDicBtnStateController;
            public RectTransform mDicBtnRects;
            public Vector2 mAnchoridPos;
        }
    }
}
