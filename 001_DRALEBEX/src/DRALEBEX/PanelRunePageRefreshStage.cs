using System;
using System.Collections.Generic;
using proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoBuf;
using ProtoBuf.Meta;
using TBL.X_Hero;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// Sub-page that lists the current occupation's heroes and shows the selected hero's rune pages
    /// and the three coloured attributes of the selected page. It keeps the hero, page and
    /// occupation that the refresh view acts on.
    /// </summary>
    public class PanelRunePageRefreshStage : BasePanelSubPageView
    {
        StateEnum.EHeroStype mCurOccupation;                                // The current occupation type of the showing rune page (The occupation of rune page is corresponding to hero's them each other)
        UIScroller mHerosItemCreater;                                       // The scroller to show heros
        XDictionary<UnityEngine.GameObject, int> mDicItem2HeroId = new XDictionary<UnityEngine.GameObject, int>();    // The dictionary used to get hero by the object of scroller show it
        List<TBL.X_Hero.Data.Values> mHeroIdList = new List<TBL.X_Hero.Data.Values>();            // The hero list of total heros for the current occupation
        GameObject mBtnLeftHero;                                            // The left switch button of show hero
        GameObject mBtnRightHero;                                           // The Right switch button of show hero
        GameObject mSelectedTagEffect;                                      // The tag object to show current hero item is selected
        int mCurHeroId;                                                     // The current show hero id of rune page
        int mCurPageIndex;                                                  // The current show page index of rune page
        UIScroller mRunePageBtnsGrounp;                                     // The rune page buttons GROUNP

        private Image mRedBigRuneIcon, mBlueBigRuneIcon, mGreenBigRuneIcon;         // The 3 icon to show the rune type attribute of rune page
        private GameObject mRedBigRuneBtn, mBlueBigRuneBtn, mGreenBigRuneBtn;       // The 3 btn to show the refresh result for the rune
        private Text mRedBigRuneNote, mBlueBigRuneNote, mGreenBigRuneNote;          // The 3 Text to show rune attribute value
        private Text mRedName, mGreenName, mBlueName;

        PbRuneV3HeroInfo mCurHeroRuneData;                                  // The rune data of current hero
        PanelRunePageView mParentView;                                      // The parent title view will used to get the object reference from, and show panel view to
        PanelRuneRefreshView mRefreshView;                                  // The refresh result view
        DataPlayerInfo mPlayerInfo;                                         // The instance to get player's info
        bool mDisposed;

        XDictionary<UnityEngine.GameObject, PageBtnData> mBtnStateController = new XDictionary<UnityEngine.GameObject, PageBtnData>();  // The btn controller of rune current page

        /// <summary>
        /// The PageBtnData used to management rune page group button data
        /// </summary>
        private class PageBtnData
        {
            public BtnStateController1 BtnStater;                              // The staute controller of rune page group btn
            public GameObject Obj;                                             // The gameObject of btn
            public int Index;                                                  // The current index of the button

            public PageBtnData(BtnStateController1 stater, GameObject obj, int index)
            {
                BtnStater = stater;
                Obj = obj;
                Index = index;
            }
        }

        /// <summary>
        /// Initialize the subpage of the refresh state of rune page
        /// </summary>
        /// <param name="root">The object of root to find module child from</param>
        public PanelRunePageRefreshStage(GameObject root, PanelRunePageView parent, BasePanel rootPanelClass)
            : base (rootPanelClass)
        {
            RootObj = root;
            mParentView = parent;
        }

        /// <summary>
        /// Init this module
        /// </summary>
        public override void Init()
        {
            mRefreshView = new PanelRuneRefreshView(mParentView.GetRefreshViewContainerObj(), this);
            mRefreshView.Init();

            mHerosItemCreater = RootObj.GetChildUIScript<UIScroller>("Heros/HerosContainer");
            mBtnLeftHero = RootObj.FindChildObj("Heros/LeftArrow");
            mBtnRightHero = RootObj.FindChildObj("Heros/RightArrow");
            mSelectedTagEffect = RootObj.FindChildObj("Heros/SelectTag");

            mRedBigRuneIcon = RootObj.GetChildUIScript<Image>("Refresh/RedIcon");
            mBlueBigRuneIcon = RootObj.GetChildUIScript<Image>("Refresh/BlueIcon");
            mGreenBigRuneIcon = RootObj.GetChildUIScript<Image>("Refresh/GreenIcon");
            mRedBigRuneBtn = RootObj.FindChildObj("Refresh/BtnRed");
            mBlueBigRuneBtn = RootObj.FindChildObj("Refresh/BtnBlue");
            mGreenBigRuneBtn = RootObj.FindChildObj("Refresh/BtnGreen");
            mRedBigRuneNote = RootObj.GetChildUIScript<Text>("Refresh/ValueRed");
            mBlueBigRuneNote = RootObj.GetChildUIScript<Text>("Refresh/ValueBlue");
            mGreenBigRuneNote = RootObj.GetChildUIScript<Text>("Refresh/ValueGreen");
            mRedName = RootObj.GetChildUIScript<Text>("Refresh/RedName");
            mGreenName = RootObj.GetChildUIScript<Text>("Refresh/GreenName");
            mBlueName = RootObj.GetChildUIScript<Text>("Refresh/BlueName");
            mRunePageBtnsGrounp = RootObj.GetChildUIScript<UIScroller>("Refresh/BtnGrounp");
            mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;                 // Get player info class instance

            mRedBigRuneBtn.GetChildUIScript<Text>("Text").SetTextById(9397);
            mBlueBigRuneBtn.GetChildUIScript<Text>("Text").SetTextById(9397);
            mGreenBigRuneBtn.GetChildUIScript<Text>("Text").SetTextById(9397);
            InitEvent();
        }

        /// <summary>
        /// Init all the module's events
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mRedBigRuneBtn).onPointerClick += ShowRefreshRedRuneAttributeView;
            UGUIClickHandler.Get(mBlueBigRuneBtn).onPointerClick += ShowRefreshBlueRuneAttributeView;
            UGUIClickHandler.Get(mGreenBigRuneBtn).onPointerClick += ShowRefreshGreenRuneAttributeView;
        }

        /// <summary>
        /// Show the rune attribute refresh view
        /// </summary>
        /// <param name="obj">The object clicked</param>
        /// <param name="data">The event data</param>
        /// <returns></returns>
        private bool ShowRefreshRedRuneAttributeView(GameObject obj, PointerEventData data)
        {
            // Rune colour type 1 is red; green is 2 and blue is 3, matching list positions 0, 1
            // and 2 plus one.
            ShowRefreshRuneAttributeView(1);
            return true;
        }

        private bool ShowRefreshBlueRuneAttributeView(GameObject obj, PointerEventData data)
        {
            ShowRefreshRuneAttributeView(3);
            return true;
        }

        private bool ShowRefreshGreenRuneAttributeView(GameObject obj, PointerEventData data)
        {
            ShowRefreshRuneAttributeView(2);
            return true;
        }

        private void ShowRefreshRuneAttributeView(int runeType)
        {
            // Rerolling is only allowed for owned heroes; a hero that is not owned only shows a
            // tip.
            if (!mPlayerInfo.IsHeroGet((uint)mCurHeroId))
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(30311));
                return;
            }

            // A fresh parameter object is handed over each time, so the refresh view sees the
            // hero, page and occupation as they were at click time.
            PanelRuneRefreshView.RefreshParam param = new PanelRuneRefreshView.RefreshParam();
            param.Heroid = mCurHeroId;
            param.PageIndex = mCurPageIndex;
            param.RuneColorType = runeType;
            param.OccupationType = mCurOccupation; 
            mRefreshView.RuneParam = param;
            mRefreshView.OnShow();
        }

        /// <summary>
        /// Init the widget of visual part in module
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            // The occupation must be read before CreateHeros, because the hero list filter uses
            // it.
            mCurOccupation = mParentView.GetCurPageType();                          // Get the current type of occupation for rune page
            CreateHeros();                  // Build Heros items and show them
            PanelEvents.notifier.DispatchCmd("OPEN_UI_PANEL", RootPanelClass);
        }

        /// <summary>
        /// Create heros items and show them
        /// </summary>
        private void CreateHeros()
        {
            GetCurPageHeroList();
            mHerosItemCreater.CreateScroll(mHeroIdList.Count, 10, InitHeroItem);
        }

        /// <summary>
        /// Create rune page buttons, show them and used as the view level controller
        /// </summary>
        private void CreatePageBtns()
        {
            int btnCount = E_ConstantValue.GetIntValue(144);
            // btnCount is passed as both arguments, so every page button is created in one pass
            // rather than scrolled in.
            mRunePageBtnsGrounp.CreateScroll(btnCount, btnCount, InitPageBtn);
        }

        /// <summary>
        /// Init the grounp btn for rune page
        /// </summary>
        private void InitPageBtn(UIScrollIndex trans, int index)
        {
            UIDescInfo descScript = trans.gameObject.GetComponent<UIDescInfo>();                          // Get the description component for primary show
            if (null == descScript)                                                                                     // If the desc component is null, return
                return;
            // Scroller items are reused, so a key may already exist. Adding only when missing,
            // then assigning, leaves one entry per button object.
            if (!mBtnStateController.ContainsKey(trans.gameObject))
                mBtnStateController.Add(trans.gameObject, null);

            PageBtnData btnData = new PageBtnData(trans.GetComponent<BtnStateController1>(), trans.gameObject, index);
            mBtnStateController[trans.gameObject] = btnData;

            // Set the current item describing
            descScript.Name.SetTextById(9400, new string[] { (index + 1).ToString() });
            // Pages past the owned count show as locked. For example, with 2 owned pages and 4
            // buttons, indices 2 and 3 show the locked tag.
            descScript.UnActiveTag.SetActive2(mCurHeroRuneData.super_rune_page_list.Count <= index);

            // Items are rebuilt each frame by Update and reused by the scroller, so old handlers
            // are cleared first. Without this, each rebuild would add another click handler to the
            // same button.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += (GameObject obj, PointerEventData data) =>
                {
                    // Decide if display the tip view to ask player to buy rune page, only the rune page not opened
                    if (mCurHeroRuneData.super_rune_page_list.Count <= index)
                    {
                        PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
                        param.PanelType = 0;
                        int buyRunePageItemId = E_ConstantValue.GetIntValue(401);
                        TBL.X_Item.Data.Values itemtblData;
                        // If the purchase item has no table row, no prompt is shown and the click
                        // does nothing visible.
                        if (TBL.X_Item.Data.map.TryGetValue(buyRunePageItemId, out itemtblData))
                        {
                            string tipContent = ExtensionMethods.GetStringById(9386, new string[3] { E_ConstantValue.GetValue(400), ExtensionMethods.GetStringById(itemtblData.name), (index + 1).ToString() });
                            param.NoteContent = tipContent;
                            param.ShowCancelBtn = true;
                            param.ShowCloseBtn = false;
                            PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtn(param);
                            // The prompt's confirm button opens the buy flow for the current
                            // hero's rune page.
                            panel.BtnCallback = BuyRunePage;
                        }

                        // A locked page never changes the selection or the rune view. It only
                        // offers the purchase prompt, and only when the item row for the purchase
                        // item exists.
                        return false;
                    }

                    return  ChangeHeroRunePage(obj, index);
                };
        }

        private void BuyRunePage()
        {
            BuyItemTipsParm param = BuyItemTipsParm.Get();
            param.ItemType = PanelBuyItemTipsView.ItemType.RUNEPAGE;
            // For this item type the hero id, not an item id, identifies what is bought.
            param.ItemId = mCurHeroId;
            UIPanelManager.ShowBuyItemTips(param);
        }

        /// <summary>
        /// Change the hero's rune page
        /// </summary>
        /// <param name="btn">The obj as the param used to controll the status change</param>
        /// <param name="pageIndex">The index of the rune page to show</param>
        /// <returns></returns>
        private bool ChangeHeroRunePage(GameObject btn, int pageIndex)
        {
            ChangRuneGrounpBtnState(btn);                                               // Change the grounp btn state
            UpdateRuneViewByGounpIndex(pageIndex);                                      // Update the rune show view to the selected state
            return true;
        }

        /// <summary>
        /// Update the rune view by the grounp index of rune page
        /// </summary>
        /// <param name="grounpIndex">The grounp index for gounp btns list</param>
        private void UpdateRuneViewByGounpIndex(int grounpIndex)
        {
            if (mCurHeroId <= 0 || grounpIndex < 0)                                                                     // The hero id or index is invalid, return
                return;
            PbRuneV3HeroInfo heroInfo = mPlayerInfo.GetHeroRuneDataById(mCurHeroId);                                    // Get the hero's rune data by hero id
            if (heroInfo == null)
                return;
            // Recorded before the view update so that a later refresh view opens on this page.
            mCurPageIndex = grounpIndex;                                                                                    // Record the current page's index
            // The page comes from the recorded hero data, so grounpIndex must be below
            // super_rune_page_list.Count or the indexer throws. Locked indices are filtered out by
            // the click handler before this point.
            PbSuperRuneV3Page runePageData = mCurHeroRuneData.super_rune_page_list[grounpIndex];      // Get the data of current selecting rune page by index
            UpdateRuneViewByHeroRuneData(runePageData);                                                                 // Update the rune view by the data
        }

        /// <summary>
        /// Update the rune view by the data of the hero's rune page
        /// </summary>
        /// <param name="pageRuneData">The data of the hero's rune page info</param>
        private void UpdateRuneViewByHeroRuneData(PbSuperRuneV3Page pageRuneData)
        {
            if (pageRuneData == null)                                                                           // The data is null, return
                return;
            for (int i = 0, imax = pageRuneData.rune_color_list.Count; i < imax; i++)
            {
                int runeColor = (int)pageRuneData.rune_color_list[i];               // Get one of the pb data

                // Server list order is red, green, blue for i = 0, 1, 2, and any further entries
                // write to the blue widgets. This matches the refresh types red=1, green=2,
                // blue=3.
                Text runeNote = i == 0 ? mRedBigRuneNote : i == 1 ? mGreenBigRuneNote : mBlueBigRuneNote;
                Text runeName = i == 0 ? mRedName : i == 1 ? mGreenName : mBlueName;
                UIGlobalFunction.Instance.SetAddValueForRefreshStage(runeNote, runeName, runeColor);

                Image runeIcon = i == 0 ? mRedBigRuneIcon : i == 1 ? mGreenBigRuneIcon : mBlueBigRuneIcon;
                runeIcon.sprite = UIGlobalFunction.Instance.GetRuneRefreshBigIcon(runeColor);
                // Icons differ in size per colour, so the image is resized to the new sprite each
                // time.
                runeIcon.SetNativeSize();
            }
        }

        /// <summary>
        /// Change the selected state of the rune page grounp btns
        /// </summary>
        /// <param name="obj">The object clicked</param>
        /// <returns></returns>
        private bool ChangRuneGrounpBtnState(GameObject obj)
        {
            // All buttons are reset first so that exactly one button ends up pressed.
            XList<KeyValuePair<GameObject, PageBtnData>> gounpList = mBtnStateController.GetList();                  // Get the grounp btn list
            for (int i = 0, imax = gounpList.Count; i < imax; i++)                                                              // Traversal the btn data set to reset the state
            {
                gounpList[i].Value.BtnStater.SetState(BtnStateController1.E_BtnState.NORMAL);                    // Reset the state to normal
            }
            // obj must be a key of mBtnStateController, which holds only when InitPageBtn ran for
            // that button.
            mBtnStateController[obj].BtnStater.SetState(BtnStateController1.E_BtnState.PRESSED);                     // Change the selected btn state to pressed

            return true;
        }

        /// <summary>
        /// This will be called back when item created
        /// </summary>
        /// <param name="trans">The transform to put item components in</param>
        /// <param name="index">The index of rendering item in scroller</param>
        private void InitHeroItem(UIScrollIndex trans, int index)
        {   
            UIDescInfo descScript = trans.gameObject.GetComponent<UIDescInfo>();                    // Get each element's description component
            if (null != descScript)
            {
                TBL.X_Hero.Data.Values heroData = mHeroIdList[index];                                    // Get current hero's TBL data
                int heroId = heroData.id;                                                           // Get current hero's id for list
                int heroSkinid = UIGlobalFunction.Instance.GetHeroDefaultSkinId(heroId);        // Get current hero's default skin's id
                mParentView.mIconLoader.AddLoadSkin(descScript.Icon, heroId, heroSkinid, 4);           // Load the icon to the display component;
                descScript.Icon.sprite = UIGlobalFunction.Instance.GetHeroHeadIcon(heroData.icon);  // Get the sprite for hero's default head icon

                // Locked heroes can still be selected and their pages viewed. Reroll checks
                // ownership separately through IsHeroGet.
                bool isUnActive = !mPlayerInfo.IsHeroActive((uint)heroId);                      // Get the flag for current hero wether is active
                descScript.UnActiveTag.SetActive2(isUnActive);                                  // Show or hide the lock
                descScript.Frame.gameObject.SetActive2(isUnActive);                                     // Show or hide the frame

                // Scroller items are reused for different heroes, so the old handler is removed
                // before the new one captures this item's heroId.
                UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);                          // Get the object's event handler component
                UGUIClickHandler.Get(trans.gameObject).onPointerClick += (GameObject obj, PointerEventData data) =>
                    {
                        SelectHero(heroId);
                        return true;
                    };
                if (!mDicItem2HeroId.ContainsKey(trans.gameObject))
                    mDicItem2HeroId.Add(trans.gameObject, heroId);
                mDicItem2HeroId[trans.gameObject] = heroId;    // Put the object and hero id to dictionary for index

                if (index == mHerosItemCreater.CurSelectedIndex)
                {          
                    // Show rune page buttons in refresh panel view
                    SelectHero(heroId);
                }
            }
        }

        private void SelectHero(int heroId)
        {
            XList<KeyValuePair<GameObject, int>> list = mDicItem2HeroId.GetList();              // Get the key value pair of GameObject-int list
            // If no item maps to heroId, the key of the found pair is null and the check below
            // stops the selection.
            KeyValuePair<GameObject, int> pair = list.Find((item) => { return item.Value == heroId; });      // Find the pair by hero id
            GameObject obj = pair.Key;                                                          // The key of the pair is GameObject, it's the one hero id mapped to
            if (null == obj)
                return;
            SetSelectedHeroItemState(obj);
            mCurHeroId = heroId;     
            // Switching hero always restarts at the first page.
            mCurPageIndex = 0;                                         // Record the selected hero's Id
            UpdateRuneInfo(heroId);
        }

        /// <summary>
        /// Update the showing infomation of rune page
        /// </summary>
        private void UpdateRuneInfo(int heroId)
        {
            PbRuneV3HeroInfo info = mPlayerInfo.GetHeroRuneDataById(heroId);                    // Get the data of rune page by the hero id
            if (info == null)
            {
                // With no rune data, only the value texts are cleared. Icons, names and the
                // previous page buttons stay as they were, and mCurHeroRuneData keeps the previous
                // hero's data.
                mRedBigRuneNote.SetText(string.Empty);
                mBlueBigRuneNote.SetText(string.Empty);
                mGreenBigRuneNote.SetText(string.Empty);
                return;
            }
            // Handle the guide note
            TBL.X_Hero.Data.Values tblData;
            if (TBL.X_Hero.Data.map.TryGetValue(heroId, out tblData))
            {
                string heroName = ExtensionMethods.GetStringById(tblData.hero_name_e);
                mParentView.SetGuideNoteParam(heroName);
            }

            // This must be set before CreatePageBtns, because InitPageBtn reads the owned page
            // count from it.
            mCurHeroRuneData = info;                                                            // Record the current hero's rune page data
            CreatePageBtns();                                                                   // Create the page buttons belongs to what show hero's rune page
            // Auto change if the rune page is valid
            XList<KeyValuePair<GameObject, PageBtnData>> list = mBtnStateController.GetList();
            // This finds the rebuilt button for the recorded page, so the selected page survives
            // the per-frame rebuild. It relies on a button with that index existing.
            KeyValuePair<GameObject, PageBtnData> pair = list.Find((item) => { return item.Value.Index == mCurPageIndex; });
            ChangeHeroRunePage(pair.Value.Obj, mCurPageIndex);
        }

        /// <summary>
        /// Set the selected hero item object to the scroller
        /// </summary>
        /// <param name="obj">The hero icon clicked object</param>
        private void SetSelectedHeroItemState(GameObject obj)
        {
            UIScrollIndex scriptOld = null;
            Transform parentOld = mSelectedTagEffect.transform.parent;                              // Get the current parent transform for selected tag for hero                                          
            // The tag is detached from the previous item's child list before moving, so a reused
            // item does not keep a tag that now belongs to another hero.
            if (null != parentOld && parentOld != obj)
            {
                scriptOld = parentOld.GetComponent<UIScrollIndex>();
                if (null != scriptOld)
                    scriptOld.RemoveChildObj(mSelectedTagEffect);
            }
            scriptOld = obj.GetComponent<UIScrollIndex>();                                          // Get the new one froma clicked hero icon
            if (null != scriptOld)
                scriptOld.AddChildObj(mSelectedTagEffect);                                          // Add the object to the scroller

            Transform newTransform = mSelectedTagEffect.transform;
            // The single tag object is reparented onto the selected item and centred, so only one
            // hero ever shows as selected.
            newTransform.SetParent(obj.transform);                                                  // Move the selected tag to the clicked newly hero icon
            newTransform.SetAnchoridPosition(Vector3.zero);
            newTransform.gameObject.SetActive2(true);                                               // Show the tag
        }

        /// <summary>
        /// Get current occupation's heros list
        /// </summary>
        private void GetCurPageHeroList()
        {
            mHeroIdList.Clear();                                                  // Clear the hero list cache
            // The full hero table is filtered down to the current occupation. An occupation with
            // no heroes yields an empty list and an empty scroller.
            List<TBL.X_Hero.Data.Values> itemList = HeroUtils.GetHeroList(false);
            for (int i = 0, imax = itemList.Count; i < imax; i++)
            {
                TBL.X_Hero.Data.Values data = itemList[i];
                bool isFind = data.occupation == (int)mCurOccupation ? true : false;
                if (isFind)
                    mHeroIdList.Add(data);
            }
        }

        /// <summary>
        /// Show pre hero's rune view
        /// </summary>
        /// <param name="obj">The left arrow btn object</param>
        /// <param name="data">The pointer event data</param>
        /// <returns></returns>
        private bool ShowPreHeroRuneView(GameObject obj, PointerEventData data)
        {
            // Set the hero view to pre one
            if (mHerosItemCreater.CurSelectedIndex >= 0)
            {
                mCurHeroId = mHeroIdList[mHerosItemCreater.CurSelectedIndex].id;
                SelectHero(mCurHeroId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Show next hero's rune view
        /// </summary>
        /// <param name="obj">The right arrow button object</param>
        /// <param name="data">The pointer event data</param>
        /// <returns></returns>
        private bool ShowNextHeroRuneView(GameObject obj, PointerEventData data)
        {
            // Set the hero view to next one
            if (mHerosItemCreater.CurSelectedIndex <= mHeroIdList.Count - 1)
            {
                mCurHeroId = mHeroIdList[mHerosItemCreater.CurSelectedIndex].id;
                SelectHero(mCurHeroId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change the rune page show in view according to the occupation every time the panel will be shown
        /// </summary>
        public void ChangeOccupationType()
        {
            // Reusing OnShow rereads the occupation and rebuilds the hero list and the selection
            // from scratch.
            OnShow();
        }

        /// <summary>
        /// Handle the rune refresh rsp
        /// </summary>
        /// <param name="Rsp"></param>
        public void RefreshSuccess(RuneV3RefreshSuperRuneRsp Rsp)
        {
            // A response that arrives after the refresh view closed is ignored.
            if (mRefreshView != null && mRefreshView.isOpen)
            {
                mRefreshView.RefreshSuccess(Rsp);
            }
        }

        /// <summary>
        /// Dispose the new rune attribute rsp
        /// </summary>
        /// <param name="Rsp"></param>
        public void DisposeNewRuneAttributeRsp(RuneV3UseOrDiscardNewSuperRuneRsp Rsp)
        {
            // Only a zero return code is treated as success. A failed or null response leaves the
            // view and the refresh view untouched.
            if (Rsp != null && Rsp.ret.ret == 0)
            {
                // Rune data is only reloaded when the new attributes were applied. Discarding only
                // closes the refresh view.
                if (Rsp.use_or_discard_new)
                {
                    UpdateRuneInfo(mCurHeroId);
                }

                if (mRefreshView != null && mRefreshView.isOpen)
                {
                    mRefreshView.OnHide();
                }
            }
        }

        /// <summary>
        /// Hide all the view about this subpage
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            if (mRefreshView != null)
            {
                mRefreshView.OnHide();
            }
        }

        /// <summary>
        /// Dispose this class
        /// </summary>
        public override void Dispose()
        {
            // This guard makes a second Dispose call a no-op, so handlers and views are not
            // released twice.
            if (!mDisposed)
                mDisposed = true;
            else
                return;
            UGUIClickHandler.Get(mBtnLeftHero).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnRightHero).RemoveAllHandler(true);
            mPlayerInfo = null;
            // TryDispose's result is stored so that the field no longer refers to the disposed
            // view.
            mRefreshView = mRefreshView.TryDispose();
            RootObj.TryDispose();
        }

        public override void OnDestroy()
        {
        }

        public override void UpdateRedPointer()
        {
        }

        public override void Update()
        {
            if (isOpen == false)
                return;
            // This runs every frame while open, so the page buttons are rebuilt and the current
            // page reselected each frame. Rune data that changes elsewhere therefore shows up
            // without an explicit refresh call.
            UpdateRuneInfo(mCurHeroId);

            // mRefreshView is created in Init, so Update assumes Init ran before the page was
            // opened.
            if (mRefreshView.isOpen)
            {
                mRefreshView.Update();
            }
        }

        public bool IsRefreshViewOpen()
        {
            return (mRefreshView != null && mRefreshView.isOpen);
        }
    }
}
