/*
 * Shows the lucky box screen. A row of tab buttons switches between three sub-page objects that
 * Init builds and keys by their buttons, and the logic class passes server results to them through
 * the success and fail methods near the end. Init must run before InitEvent and OnShow, because it
 * finds the buttons and fills mBtnDic and mDicSubPages, which both of those read. OnShow resets to
 * a default tab, marks its button, and refreshes red dots and button visibility from player data
 * and server time. While any sub-page reports IsInDraw, CanClosePanel blocks both closing through
 * the top view and switching tabs. Public helpers also compute screen positions on a ring of draw
 * slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using boolw = System.Boolean;
using proto;

namespace DRALEBEX
{
    public class PanelLuckyBoxView : BasePanel
    {
        PanelStoreActive mActiveView;
        PanelStoreLuckyWheel mLuckyView;
        PanelStoreFreeActiveView mFreeRaffleView;
        BasePanelSubPageView mCurPage;
        /// <summary>
        /// Holds the pressed/normal controller for each of the four tab buttons; SetBtnState walks
        /// it to highlight exactly the clicked one.
        /// </summary>
        XDictionary<GameObject, BtnStateController1> mBtnDic = new XDictionary<GameObject, BtnStateController1>();
        /// <summary>
        /// Only three of the four buttons are keys here. mBtnLimited has no sub-page, and
        /// SetActiveOpen always keeps it hidden.
        /// </summary>
        XDictionary<GameObject, BasePanelSubPageView> mDicSubPages = new XDictionary<GameObject, BasePanelSubPageView>();
        GameObject mBtnLimited;
        GameObject mBtnFreeHero;
        GameObject mBtnLoginAward;
        GameObject mBtnGoldBox;
        /// <summary>
        /// Red-dot children of the free hero, gold box and login award buttons, toggled by
        /// SetRedPoint.
        /// </summary>
        GameObject heroRed;
        GameObject boxRed;
        GameObject newboxRed;

        /// <summary>
        /// Attaches a PanelTopView to this panel and passes CanClosePanel as its close check, so
        /// the top view cannot close the screen while a draw is running. The other numbers are
        /// handed to GetTopViewParam unchanged.
        /// </summary>
        public PanelLuckyBoxView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_LUCKY_BOX);

            AffiliatedPanelParam affiliateParam = new AffiliatedPanelParam();
            affiliateParam.ModelId = 59;
            affiliateParam.PanelName = "PanelTopView";
            OpenTopViewParam param = UIPanelManager.GetTopViewParam(
                30395, 58, 0, 0, CanClosePanel);
            param.localUISibling = int.MaxValue;
            affiliateParam.Params = param;
            param.parentPanel = this;
            AddAffiliatedPanel(affiliateParam);
        }


        /// <summary>
        /// Returns false while any of the three sub-pages is mid-draw. It reads all three fields,
        /// so it relies on Init having built them.
        /// </summary>
        bool CanClosePanel()
        {
            bool ret = true;
            ret = !(mActiveView.IsInDraw || mLuckyView.IsInDraw || mFreeRaffleView.IsInDraw);
            return ret;
        }

        public override void Init()
        {
            mBtnLimited = this.FindChildObj("BtnsGroup/BtnGroups/BtnLimited");
            mBtnFreeHero = this.FindChildObj("BtnsGroup/BtnGroups/BtnFreeHero");
            mBtnLoginAward = this.FindChildObj("BtnsGroup/BtnGroups/BtnLoginAward");
            mBtnGoldBox = this.FindChildObj("BtnsGroup/BtnGroups/BtnGoldBox");

            // The gold box tab is shown only when the GLOD_BOX function is open; OnShow uses the
            // same check to choose the default tab.
            mBtnGoldBox.SetActive2(FuncOpenUtils.IsOpen(E_BlockFuncion.GLOD_BOX));

            // Cleared first so that a repeated Init rebuilds the button map instead of adding to
            // it.
            mBtnDic.Clear();
            mBtnDic.Add(mBtnLimited, mBtnLimited.GetComponent<BtnStateController1>());
            mBtnDic.Add(mBtnFreeHero, mBtnFreeHero.GetComponent<BtnStateController1>());
            mBtnDic.Add(mBtnLoginAward, mBtnLoginAward.GetComponent<BtnStateController1>());
            mBtnDic.Add(mBtnGoldBox, mBtnGoldBox.GetComponent<BtnStateController1>());

            mActiveView = new PanelStoreActive(FindChildObj("ViewContainer/ActiveView"), this);
            mLuckyView = new PanelStoreLuckyWheel(FindChildObj("ViewContainer/LuckyWheelView"), this);
            mFreeRaffleView = new PanelStoreFreeActiveView(FindChildObj("ViewContainer/FreeActiveView"), this);
            // Maps each button to the page it opens: free hero to mActiveView, login award to
            // mFreeRaffleView, gold box to mLuckyView.
            mDicSubPages.Add(mBtnFreeHero, mActiveView);
            mDicSubPages.Add(mBtnLoginAward, mFreeRaffleView);
            mDicSubPages.Add(mBtnGoldBox, mLuckyView);

            mBtnLimited.GetChildUIScript<Text>("Text").SetTextById(30396);
            mBtnFreeHero.GetChildUIScript<Text>("Text").SetTextById(30382);
            mBtnLoginAward.GetChildUIScript<Text>("Text").SetTextById(30398);
            mBtnGoldBox.GetChildUIScript<Text>("Text").SetTextById(30339);

            heroRed = mBtnFreeHero.FindChildObj("Red");
            boxRed =  mBtnGoldBox.FindChildObj("Red");
            newboxRed =  mBtnLoginAward.FindChildObj("Red");

            // On iPhone X the view container is inset by IphonexOffsetX on both sides: offsetMin.x
            // grows and offsetMax.x shrinks by the same amount. With an offset of 60, a container
            // stretched edge to edge ends up 120 units narrower.
            if (GameConfig.IsIphonex)
            {
                RectTransform trformViewContainer = FindChild("ViewContainer") as RectTransform;

                Vector2 pos = trformViewContainer.offsetMin;
                trformViewContainer.offsetMin = new Vector2(pos.x + GameConfig.IphonexOffsetX, pos.y);


                Vector2 pos2 = trformViewContainer.offsetMax;
                trformViewContainer.offsetMax = new Vector2(pos2.x - GameConfig.IphonexOffsetX, pos2.y);
            }

            InitAnimation();

        }

        /// <summary>
        /// Registers a 0.4 s slide of BtnsGroup from x = -278 to x = 0, or to IphonexOffsetX on
        /// iPhone X so the buttons end clear of the same inset. OnShow plays the slide and OnHide
        /// stops it.
        /// </summary>
        private void InitAnimation()
        {

            Vector3 vec3Off = Vector3.zero;
            if (GameConfig.IsIphonex)
            {
                vec3Off = new Vector3(GameConfig.IphonexOffsetX, 0, 0);
            }

            UIPanelAnimationPrama animationPram = new UIPanelAnimationPrama();
            animationPram.Obj = FindChildObj("BtnsGroup").transform;

            animationPram.TRANSPOSITION = true;
            animationPram.TransStartPos = new Vector3(-278.0f, 0.0f, 0.0f);
            animationPram.TransEndPos = vec3Off;
            animationPram.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, animationPram);

        }

        /// <summary>
        /// All four tabs share OnClickBtn, which tells them apart by the clicked GameObject.
        /// Dispose removes these handlers and the PANEL_OPEN_NOTIFY subscription.
        /// </summary>
        public override void InitEvent()
        {

            UGUIClickHandler.Get(mBtnLimited).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnFreeHero).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnLoginAward).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnGoldBox).onPointerClick += OnClickBtn;

            PanelEvents.notifier.Regist("PANEL_OPEN_NOTIFY", OpClosePanel);
        }

        /// <summary>
        /// Re-shows whichever page was current, instead of resetting to the default tab as OnShow
        /// does, and records the lucky box as the current scene panel.
        /// </summary>
        public override void OnBack()
        {
            if(mCurPage != null)
            {

            }
            mCurPage.OnShow();
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.LUCKY_BOX;
        }

        public override void OnDestroy()
        {

        }

        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);

        }

        public override void OnShow()
        {
            // Hides the page left from the previous showing before a new one is chosen, so no two
            // sub-pages are shown at once.
            if (null != mCurPage)
            {
                mCurPage.OnHide();
            }

            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);

            // The default tab is the gold box when GLOD_BOX is open, and otherwise the login award
            // tab. This matches the gold box visibility set in Init.
            GameObject firstClicked = mBtnLoginAward;
            if(FuncOpenUtils.IsOpen(E_BlockFuncion.GLOD_BOX))
            {
                firstClicked = mBtnGoldBox;
            }
            mCurPage = mDicSubPages[firstClicked];
            SetBtnState(firstClicked);
            mCurPage.OnShow();
            // Red dots and button visibility are refreshed on every show, because both depend on
            // player data and server time that may have changed while the panel was hidden.
            SetRedPoint();
            SetActiveOpen();
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.LUCKY_BOX;

        }

        public override void Update()
        {

        }

        /// <summary>
        /// Hides the free hero button once GetIsFreeHeroOver returns true, and shows the login
        /// award button only while GetFreeRaffleIsOpen does. The Limited button is always hidden.
        /// The gold box button's visibility is left as Init set it.
        /// </summary>
        void SetActiveOpen()
        {
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            UInt32 freeTimeTag = playerInfo.GetCurDrawDataByType(4);
            bool isHeroOpen = playerInfo.GetIsFreeHeroOver();
            bool IsFreeOpen = playerInfo.GetFreeRaffleIsOpen();
            mBtnFreeHero.SetActive2(!isHeroOpen);
            mBtnLoginAward.SetActive2(IsFreeOpen);
            mBtnLimited.SetActive2(false);
        }

        /// <summary>
        /// Sets the given button to PRESSED and every other button in mBtnDic to NORMAL, skipping
        /// null keys.
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            var list = mBtnDic.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var kv = list[i];
                if (null == kv.Key) continue;
                if (kv.Key.Equals(obj))
                {
                    mBtnDic[kv.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else
                {
                    mBtnDic[kv.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }
        }

        /// <summary>
        /// Returns false when nothing changed and true after a switch. The old page is hidden
        /// before the new one is shown, and button states are updated last.
        /// </summary>
        private boolw OnClickBtn(UnityEngine.GameObject obj, PointerEventData data)
        {
            BasePanelSubPageView newpage = mDicSubPages.ContainsKey(obj) ? mDicSubPages[obj] : mDicSubPages[obj];
            // Clicking the tab that is already open does nothing. So does any click while a draw
            // is running, because CanClosePanel is false then.
            if (mCurPage == newpage
                || !CanClosePanel())
            {
                return false;
            }

            if (mCurPage != null)
            {
                mCurPage.OnHide();
            }
            mCurPage = newpage;
            mCurPage.OnShow();
            SetBtnState(obj);

            return true;
        }

        /// <summary>
        /// Returns this panel's Canvas sorting order plus 4, so an order of 10 gives 14. When m_go
        /// has no Canvas it returns 0.
        /// </summary>
        public int GetCanvasOrder()
        {
            Canvas canvas = m_go.GetComponent<Canvas>();
            if (canvas != null)
            {
                return canvas.sortingOrder + 4;
            }
            return 0;
        }

        /// <summary>
        /// Walks a rectangular ring of slots clockwise from (-660, 378). Slots 0 to 4 step right by
        /// 327, slots 5 to 7 step down by 243, slots 8 to 11 step left by 327, and slots 12 and up
        /// step up by 243. Slot 4 lands at (648, 378), slot 7 at (648, -351), slot 11 at (-660,
        /// -351) and slot 13 at (-660, 135). A negative index skips the loop and returns the start
        /// point.
        /// </summary>
        public Vector3 GetDrawItemPosition(int index)
        {
            float curtX = -660;
            float curtY = 378;
            float FlotContainY = 327;
            float FlotContainX = 243;
            int curRow = 4;
            int curCol = 7;
            int curEnd = 11;
            bool isHorzionTal = true;

            // The position is rebuilt from slot 0 on every call, so the cost grows with index.
            for (int i = 0; i <= index; i++)
            {
                if (isHorzionTal)
                {
                    // Slot 0 adds no step, so the walk starts exactly at the initial x.
                    float FolwX = i > 0 ? FlotContainY : 0;
                    curtX = curtX + FolwX;
                }
                else
                {
                    curtY = curtY + FlotContainX;
                }

                // Slots 4 and 11 switch between horizontal and vertical movement. x - 2x negates
                // the vertical step, so the walk goes down after slot 4 and up after slot 11.
                if (i == curRow || i == curEnd)
                {
                    isHorzionTal = !isHorzionTal;
                    FlotContainX = FlotContainX - 2 * FlotContainX;
                }

                // Slot 7 switches back to horizontal movement and negates the horizontal step, so
                // the bottom row runs right to left.
                if (i == curCol)
                {
                    isHorzionTal = !isHorzionTal;
                    FlotContainY = FlotContainY - 2 * FlotContainY;
                }

            }

            return new Vector3(curtX, curtY);
        }

        /// <summary>
        /// Offsets the tip from its slot. Slots 0 to 6 and 12 and up move 150 down, and slots 7 to
        /// 11 move 150 up. Slots 4 to 7 move 200 left, and all other slots move 200 right. Slot 5
        /// at (648, 135) gives (448, -15), and slot 9 at (-6, -351) gives (194, -201). Index -1
        /// returns the origin.
        /// </summary>
        public Vector3 GetItemTipViewByIndex(int index)
        {
            //特殊考虑index 等于 -1 
            if (index == -1)
            {
                return new Vector3(0, 0);
            }
            Vector3 pos = GetDrawItemPosition(index);
            if (index <= 6 || index >= 12)
            {
                pos.y -= 150;
            }
            else if (index >= 7 && index <= 11)
            {
                pos.y += 150;
            }
            if (index >= 4 && index <= 7)
            {
                pos.x -= 200;
            }
            else
            {
                pos.x += 200;
            }
            return pos;
        }

        public void SetRedPoint()
        {
            var dataMgr = SimpleSingleton<DataManager>.Instance;
            // The wheel dot shows only when GetLuckyWheelTimes is exactly 1.
            bool isluckyWheel = dataMgr.PlayerInfo.GetLuckyWheelTimes() == 1;
            var nextFreeTIme = dataMgr.PlayerInfo.GetNextFreeTime();
            UInt32 nextrafflTime = dataMgr.PlayerInfo.GetNextRaffleTime();

            UInt32 curTime = dataMgr.GlobalData.CurServerTime;
            // The hero and raffle dots show once the current server time has reached the stored
            // next-free time, for example 1000 >= 1000 shows the dot and 999 does not.
            bool isnextfreetime = curTime >= nextFreeTIme;
            bool isnextrafflTime = curTime >= nextrafflTime;


            // Each red dot is null-checked because Init finds it by child name.
            if (boxRed != null)
            {
                boxRed.SetActive2(isluckyWheel);
            }

            if (heroRed!=null)
            {
                heroRed.SetActive2(isnextfreetime);
            }

            if (newboxRed != null)
            {
                newboxRed.SetActive2(isnextrafflTime);
            }

        }


        /// <summary>
        /// Passes a successful free hero draw to the hero page, which receives the selected index,
        /// the item and the granted list.
        /// </summary>
        public void OnFreeHeroRsp(int darwId, proto.PbItem item, List<PbItem> RealItem)
        {
            if (mActiveView != null)
            {
                mActiveView.OnDrawSuccessRsp(darwId, item, RealItem);
            }
        }

        /// <summary>
        /// Ending IsInDraw here lets CanClosePanel return true again after a failed request.
        /// </summary>
        public void OnFreeHeroFail()
        {
            if (mActiveView != null)
            {
                mActiveView.IsInDraw = false;
            }
        }

        /// <summary>
        /// Passes a successful wheel result to the wheel page, which receives the drawn position
        /// and the granted items.
        /// </summary>
        public void OnLuckyWheelRso(int id, List<PbItem> item)
        {
            if (mLuckyView != null)
            {
                mLuckyView.OnDrawSuccessRsp(id, item);
            }
        }

        public void OnLuckyWeelFail()
        {

            if (mLuckyView != null)
            {
                mLuckyView.IsInDraw = false;
            }
        }

        /// <summary>
        /// Passes a successful raffle result to the raffle page, which receives the selected index,
        /// the drawn item and the granted list.
        /// </summary>
        public void OnFreeRaffleRso(int id, PbItem DrawItem, List<PbItem> item)
        {
            if (mFreeRaffleView != null)
            {
                mFreeRaffleView.OnDrawSuccessRsp(id, DrawItem, item);
            }
        }

        /// <summary>
        /// Clears the raffle page's drawing state after a failed request, so closing and tab
        /// switching are allowed again.
        /// </summary>
        public void OnFreeFail()
        {
                mFreeRaffleView.IsInDraw = false;
        }

        /// <summary>
        /// Handles PANEL_OPEN_NOTIFY, whose param is the panel being opened. Anything that is not a
        /// BasePanel is ignored.
        /// </summary>
        void OpClosePanel(ref EventArguments e)
        {
            BasePanel basePanel = e.param as BasePanel;

            if (basePanel == null)
            {
                return;
            }
            // Only panel ID 6 triggers this; each existing sub-page then gets OnSystemOpen.
            if (basePanel.GetPanelID() == 6)
            {
                if (mActiveView != null)
                {
                    mActiveView.OnSystemOpen();
                }
                if (mLuckyView != null)
                {
                    mLuckyView.OnSystemOpen();
                }
                if (mFreeRaffleView != null)
                {
                    mFreeRaffleView.OnSystemOpen();
                }
            }
        }

        bool mDisposed = false;
        public override void Dispose()
        {
            // The guard makes repeated Dispose calls harmless. The base class is disposed first,
            // then the click handlers and event subscription are removed before the sub-pages and
            // objects are released.
            if (mDisposed)
            {
                return;
            }
            else
            {
                mDisposed = true;
            }
            base.Dispose();
            UGUIClickHandler.Get(mBtnLimited).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnFreeHero).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnLoginAward).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnGoldBox).RemoveAllHandler(true);
            PanelEvents.notifier.Remove("PANEL_OPEN_NOTIFY", OpClosePanel);
            mActiveView = DisposeExt.TryDispose<PanelStoreActive>(mActiveView);
            mLuckyView = DisposeExt.TryDispose<PanelStoreLuckyWheel>(mLuckyView);
            mFreeRaffleView = DisposeExt.TryDispose<PanelStoreFreeActiveView>(mFreeRaffleView);
            mBtnDic = DisposeExt.TryDispose<GameObject, BtnStateController1>(mBtnDic);
            // mDicSubPages is replaced with an empty dictionary rather than disposed; its values
            // are the three sub-pages released through their own fields just above.
            mDicSubPages = new XDictionary<GameObject, BasePanelSubPageView>();
            mCurPage = DisposeExt.TryDispose<BasePanelSubPageView>(mCurPage);
            mBtnLimited = DisposeExt.TryDispose<GameObject>(mBtnLimited);
            mBtnFreeHero = DisposeExt.TryDispose<GameObject>(mBtnFreeHero);
            mBtnLoginAward = DisposeExt.TryDispose<GameObject>(mBtnLoginAward);
            mBtnGoldBox = DisposeExt.TryDispose<GameObject>(mBtnGoldBox);
            heroRed = DisposeExt.TryDispose<GameObject>(heroRed);
            boxRed = DisposeExt.TryDispose<GameObject>(boxRed);
            newboxRed = DisposeExt.TryDispose<GameObject>(newboxRed);
        }

    }

}
