/*
 * Shows a scrollable list of rune plan pages for the hero selected in the parent view and lets the
 * player choose the page in use. OnShow reads the hero's occupation and has the scroller build a
 * fixed number of rows, each filled by InitItem. InitItem decides whether the page is locked and
 * which page is in use, fills the row's rune texts through UpdateRuneViewByHeroRuneData, then
 * styles the row with SetRunePlanBtnState. Two dictionaries keyed by each row's use button hold
 * the shared state: one keeps the row's index, lock flag and widgets, the other the rune ids shown
 * on that row. A click either sends a page-select command when networked or, offline, saves the
 * index, restyles every row and copies that row's ids into the global PVE rune list.
 */
using proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TBL;
using X_Hero = TBL.X_Hero;

namespace DRALEBEX
{
    public class PanelSelectHeroChangeRuneProgram : BasePanelSubPageView
    {
        /// <summary>
        /// Rune ids shown on one row and the stage tag stored with them; SetPVERuneData pairs each
        /// id with Stage when it fills the offline rune list.
        /// </summary>
        class RunePlanData
        {
            public int Stage;
            public List<int> RuneIds;
        }

        /// <summary>
        /// Per-button record filled in InitItem; SelectRune and UpdateRuneView read it back to get
        /// the row's page index, lock state and widgets. IsLocked defaults to true.
        /// </summary>
        class RuneItemData
        {
            public int Index;
            public bool IsLocked = true;
            public Text RuneItemBtnTip;
            public UIScrollIndex Trans;
            public PanelSelectHeroRuneProgramItemDesc Desc;
        }

        private PanelSelectHeroView mParentView;

        GameObject mBtnClose;
        UIScroller mProgramItemsCreater;
        PbRuneV3HeroInfo mCurHeroRuneInfo;
        Text mTitile;


        /// <summary>
        /// Keyed by each row's use button, so a row object the scroller binds again reuses its
        /// entry instead of adding a second one.
        /// </summary>
        readonly XDictionary<GameObject, RuneItemData> mRuneItemBtn2Index = new XDictionary<GameObject, RuneItemData>();

        /// <summary>
        /// Also keyed by use button; cleared before each full rebuild in OnShow and UpdateRuneView,
        /// then refilled row by row by UpdateRuneViewByHeroRuneData.
        /// </summary>
        readonly XDictionary<GameObject, RunePlanData> mRunePanelDatasList = new XDictionary<GameObject, RunePlanData>();

        int mCurHeroId;
        int mCurOccupationType;

        public PanelSelectHeroChangeRuneProgram(GameObject root, PanelSelectHeroView parentView) : base()
        {
            RootObj = root;
            mParentView = parentView;

        }

        /// <summary>
        /// Looks up the scroller, close button and title under the root, so it has to run before
        /// OnShow or Dispose touch those fields.
        /// </summary>
        public override void Init()
        {
            mProgramItemsCreater = RootObj.GetChildUIScript<UIScroller>("Bg/ItemContainer");
            mBtnClose = RootObj.FindChildObj("Bg/BtnClose");

            mTitile = RootObj.GetChildUIScript<Text>("Bg/root/Title");
            mTitile.SetTextById(9092);

            InitEvent();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += Close;
        }

        private bool Close(GameObject obj, PointerEventData data)
        {
            OnHide();
            return true;
        }


        public override void OnShow()
        {
            base.OnShow();

            // If the hero id is missing from the hero table, nothing is cleared or rebuilt and the
            // rows from the last showing stay as they were.
            mCurHeroId = (int)mParentView.CurSelectedHeroId;
            TBL.X_Hero.Data.Values heroData;
            if (X_Hero.Data.map.TryGetValue(mCurHeroId, out heroData))
            {
                mCurOccupationType = heroData.occupation;
                mRunePanelDatasList.Clear();
                // The row count comes from constant 144 and is passed as both counts to
                // CreateScroll.
                int maxCount = E_ConstantValue.GetIntValue(144);
                mProgramItemsCreater.CreateScroll(maxCount, maxCount, InitItem);
            }
        }

        /// <summary>
        /// Binds one scroller row to page index. Rows without the description component are
        /// skipped.
        /// </summary>
        private void InitItem(UIScrollIndex trans, int index)
        {
            PanelSelectHeroRuneProgramItemDesc desc = trans.GetComponent<PanelSelectHeroRuneProgramItemDesc>();
            if (null != desc)
            {
                bool isLocked = true;
                int usedPageIndex = 0;
                StateEnum.EHeroStype occupation = (StateEnum.EHeroStype)mCurOccupationType;
                bool isAllmaxLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsAllRuneInMaxLevel(occupation);
                // With every rune at max level, a page is locked when its index is past the hero's
                // super pages: with 2 pages, rows 0 and 1 are unlocked and row 2 is locked.
                // Missing hero rune info returns before the row's record and click handler are set
                // up.
                if (isAllmaxLevel)
                {
                    mCurHeroRuneInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroRuneDataById(mCurHeroId);
                    if (null == mCurHeroRuneInfo)
                    {
                        return;
                    }
                    isLocked = mCurHeroRuneInfo.super_rune_page_list.Count <= index;
                    usedPageIndex = (int)mCurHeroRuneInfo.page_in_use;
                    // Offline, the index saved by SelectRune overrides page_in_use; page_in_use is
                    // the fallback when nothing has been saved.
                    if(!VMConfig.NetworkMode)
                    {
                        usedPageIndex = PlayerPrefs.GetInt("RuneProgramUsedIndex", usedPageIndex);
                    }
                }
                else
                {
                    // Below max level only the first row is unlocked, and it is always the page in
                    // use.
                    if (index == 0)
                    {
                        isLocked = false;
                    }
                    usedPageIndex = 0;
                }



                if (!mRuneItemBtn2Index.ContainsKey(desc.BtnUse))
                {
                    mRuneItemBtn2Index.Add(desc.BtnUse, new RuneItemData());
                }

                RuneItemData runeItemData = mRuneItemBtn2Index[desc.BtnUse];
                runeItemData.Index = index;
                runeItemData.IsLocked = isLocked;
                runeItemData.Trans = trans;
                runeItemData.RuneItemBtnTip = desc.Note;
                runeItemData.Desc = desc;
                // Row label uses text 9400 with a 1-based number, so index 0 shows "1".
                desc.Name.SetTextById(9400, (index + 1).ToString());


                //设置通用符文信息
                UpdateRuneViewByHeroRuneData(occupation, index, isLocked, desc);

                SetRunePlanBtnState(desc, index, isLocked, usedPageIndex);

                // Clearing first keeps a rebound row from piling up SelectRune handlers across
                // rebuilds.
                UGUIClickHandler.Get(desc.BtnUse).RemoveAllHandler(true);
                UGUIClickHandler.Get(desc.BtnUse).onPointerClick += SelectRune;
            }
        }

        /// <summary>
        /// Picks one of three looks: locked (text 30411, greyed button), the page in use (text
        /// 6534, pressed look), or any other unlocked page (text 178, normal look).
        /// </summary>
        private void SetRunePlanBtnState(PanelSelectHeroRuneProgramItemDesc desc, int planIndex, bool isLocked, int usedPageIndex)
        {
            desc.LockIcon.SetActive2(isLocked);
            if (isLocked)
            {
                desc.Note.SetTextById(30411);
                SetRuneItemState(BtnStateController.E_BtnState.NORMAL, desc, true);
            }
            else if (planIndex == usedPageIndex)
            {
                desc.Note.SetTextById(6534);
                SetRuneItemState(BtnStateController.E_BtnState.PRESSED, desc, false);

                // Offline, showing the page in use also pushes its runes into the offline setup.
                // This runs after UpdateRuneViewByHeroRuneData has built this row's plan data in
                // InitItem, so the current plan data is used.
                if (!VMConfig.NetworkMode)
                {
                    SetPVERuneData(desc.BtnUse);
                }
            }
            else
            {
                desc.Note.SetTextById(178);
                SetRuneItemState(BtnStateController.E_BtnState.NORMAL, desc, false);
            }
        }

        /// <summary>
        /// The isLocked argument drives the grey mask and the note layout: a locked note is
        /// left-aligned at width 192, any other note is centred at width 243.
        /// </summary>
        private void SetRuneItemState(BtnStateController.E_BtnState state, PanelSelectHeroRuneProgramItemDesc desc, bool isLocked)
        {
            float alpha = 1;
            float bgRedAlpha = 1;
            uint nameColor = 0x00C9EEF2;
            // Only the page in use gets the pressed look: dimmed backgrounds. The use button
            // stays visible on every row.
            if (state == BtnStateController.E_BtnState.PRESSED)
            {
                alpha = 0.6f;
                bgRedAlpha = 0.7f;
                nameColor = 0x82AAAEFF;
            }
            
            desc.Name.SetColor(nameColor);
            desc.ItemBg.SetAlpha(alpha);
            desc.RedBg.SetAlpha(bgRedAlpha);
            desc.BlueBg.SetAlpha(bgRedAlpha);
            desc.GreenBg.SetAlpha(bgRedAlpha);
            desc.BtnUse.SetObjAndChildsGrayForMask(isLocked);
            desc.Note.color = isLocked ? Color.gray : Color.white;
            if (isLocked)
            {
                desc.Note.alignment = TextAnchor.MiddleLeft;
                desc.Note.transform.SetLocalSizeDeltaX(192);
            }
            else
            {
                desc.Note.alignment = TextAnchor.MiddleCenter;
                desc.Note.transform.SetLocalSizeDeltaX(243);
            }
            desc.BtnUse.SetActive2(true);
        }

        private bool SelectRune(GameObject obj, PointerEventData data)
        {
            // Unknown buttons and locked rows are refused with false, and no command is sent.
            if (!mRuneItemBtn2Index.ContainsKey(obj) || mRuneItemBtn2Index[obj].IsLocked)
            {
                return false;
            }

            if (VMConfig.NetworkMode)
            {
                // In network mode only the command is sent; no row is restyled here.
                GameSelectRuneV3Page param = new GameSelectRuneV3Page
                {
                    hero_id = (uint)mCurHeroId,
                    page_index = (uint)mRuneItemBtn2Index[obj].Index
                };
                SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_RUNE_V3_PAGE, param);
            }
            else
            {
                int curIndex = mRuneItemBtn2Index[obj].Index;
                PlayerPrefs.SetInt("RuneProgramUsedIndex", curIndex);
                // Restyles every registered row with curIndex as the page in use, so the row that
                // was in use before goes back to the normal look.
                XList<KeyValuePair<GameObject, RuneItemData>> keys = mRuneItemBtn2Index.GetList();
                if (keys != null)
                {
                    for (int i = 0, imax = keys.Count; i < imax; i++)
                    {
                        RuneItemData runeItemData = keys[i].Value;
                        SetRunePlanBtnState(runeItemData.Desc, runeItemData.Index, runeItemData.IsLocked, curIndex);
                    }
                }
                SetPVERuneData(obj);
            }
            return true;
        }

        /// <summary>
        /// Replaces the global PVE rune list with one (Stage, id) pair per stored id: Stage 1 with
        /// ids 5, 7, 9 gives (1,5), (1,7), (1,9). With no plan data the list is left untouched.
        /// </summary>
        private void SetPVERuneData(GameObject obj)
        {
            if (mRunePanelDatasList == null)
            {
                return;
            }

            RunePlanData runePlanData = mRunePanelDatasList[obj];
            if (runePlanData != null)
            {
                int stage = runePlanData.Stage;
                List<KeyValue<int, int>> globalRuneIds = SimpleSingleton<DataManager>.Instance.GlobalData.RuneIdsForPVE;
                globalRuneIds.Clear();
                for (int i = 0, imax = runePlanData.RuneIds.Count; i < imax; i++)
                {
                    KeyValue<int, int> stageRunePair = new KeyValue<int, int>(stage, runePlanData.RuneIds[i]);
                    globalRuneIds.Add(stageRunePair);
                }
            }
        }

        /// <summary>
        /// Writes the row's rune slot texts and records the ids they show in mRunePanelDatasList
        /// under the row's use button. Max-level heroes take ids from their super page or from the
        /// lock stage; other heroes take colour levels.
        /// </summary>
        private void UpdateRuneViewByHeroRuneData(StateEnum.EHeroStype curOccupation, 
            int index, bool isPageLocked,
            PanelSelectHeroRuneProgramItemDesc desc)
        {
            if (null == desc)
            {
                return;
            }
            List<int> runeIds = new List<int>();
            bool isAllmaxLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsAllRuneInMaxLevel(curOccupation);

            if (isAllmaxLevel)
            {
                // Returning here records no plan data for this row.
                if (null == mCurHeroRuneInfo)
                {
                    return;
                }
                if (isPageLocked)
                {
                    //未解锁
                    uint runeLockStage = (uint)E_ConstantValue.GetIntValue(133);
                    // A locked page shows the lock stage from constant 133 in all three slots,
                    // numbered 1 to 3, and records that value three times.
                    for (int i = 0; i < 3; i++)
                    {
                        UIGlobalFunction.Instance.SetAddValueForLevelUpStage(desc.RuneItem[i], curOccupation, runeLockStage, i + 1);
                        RunItemRebuild(desc.RuneItem[i], desc.BgItem[i]);
                        runeIds.Add((int)runeLockStage);
                    }
                }
                else
                {
                    //已解锁
                    PbSuperRuneV3Page runeInfoPage = mCurHeroRuneInfo.super_rune_page_list[index];
                    // One slot per colour in the page, so RuneItem and BgItem need at least as
                    // many entries as rune_color_list.
                    for (int i = 0, imax = runeInfoPage.rune_color_list.Count; i < imax; i++)
                    {
                        int runeId = (int)runeInfoPage.rune_color_list[i];
                        UIGlobalFunction.Instance.SetAddValueForRefreshStage(desc.RuneItem[i], null, runeId);
                        RunItemRebuild(desc.RuneItem[i], desc.BgItem[i]);
                        runeIds.Add(runeId);
                    }
                }
            }
            else
            {
                // Uses the first three colours' levels, so the occupation's colour list must hold
                // at least three entries; levels are stored where ids are stored on the other
                // path.
                List<PbRuneV3ColorInfo> runeColorList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRuneListByOccupationType(curOccupation);
                for (int i = 0; i < 3; i++)
                {
                    UIGlobalFunction.Instance.SetAddValueForLevelUpStage(desc.RuneItem[i], curOccupation, runeColorList[i].level, i + 1);
                    RunItemRebuild(desc.RuneItem[i], desc.BgItem[i]);
                    runeIds.Add((int)runeColorList[i].level);
                }
            }

            //添加进dic
            if (!mRunePanelDatasList.ContainsKey(desc.BtnUse))
            {
                // Placeholder so the indexer assignment below has a key; it is overwritten a few
                // lines down.
                mRunePanelDatasList.Add(desc.BtnUse, null);
            }

            RunePlanData planData = new RunePlanData();
            planData.RuneIds = new List<int>();
            // Stage 1 marks rune ids taken from a super rune page or the lock stage; stage 0
            // marks the colours' rune levels, for a hero whose runes are not all at max level.
            planData.Stage = isAllmaxLevel? 1 : 0;
            planData.RuneIds.AddRange(runeIds);
            mRunePanelDatasList[desc.BtnUse] = planData;
        }

        /// <summary>
        /// Forces a layout pass so preferredHeight reflects the new text. Text taller than 39 grows
        /// downward: at 51 the bottom offset becomes -12 and the background grows by 5 on top of
        /// its current height, and the method returns 5. Shorter text resets the background to
        /// height 49 and returns 0.
        /// </summary>
        float RunItemRebuild(Text t, Image bg)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(t.rectTransform);
            float preferredHeight = t.preferredHeight;
            float outHeight = 0;
            RectTransform bgRectTrans = bg.rectTransform;
            if (preferredHeight > 39)
            {
                t.rectTransform.offsetMin = new Vector2(0, 39 - preferredHeight);
                t.rectTransform.offsetMax = Vector2.zero;
                outHeight = 5;
                bgRectTrans.sizeDelta = new Vector2(bgRectTrans.sizeDelta.x, bgRectTrans.sizeDelta.y + outHeight);
            }
            else
            {
                t.rectTransform.offsetMin = Vector2.zero;
                t.rectTransform.offsetMax = Vector2.zero;
                bgRectTrans.sizeDelta = new Vector2(bgRectTrans.sizeDelta.x, 49);
            }
            return outHeight;
        }

        /// <summary>
        /// Rebinds every registered row with the page index it last had, rebuilding all plan data
        /// from current player data.
        /// </summary>
        public void UpdateRuneView()
        {
            if (mRuneItemBtn2Index != null)
            {
                XList<KeyValuePair<GameObject, RuneItemData>> datas = mRuneItemBtn2Index.GetList();
                if (datas!= null)
                {
                    mRunePanelDatasList.Clear();
                    for (int i = 0, imax = datas.Count; i < imax; i++)
                    {
                        RuneItemData data = datas[i].Value;
                        InitItem(data.Trans, data.Index);
                    }
                }
            }
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        bool mDisposed = false;
        /// <summary>
        /// The flag makes repeat calls no-ops; click handlers are removed before the close button
        /// is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;

            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
            mBtnClose = mBtnClose.TryDispose();
            mParentView = null;
            mProgramItemsCreater = mProgramItemsCreater.TryDispose();

            RootObj.TryDispose();
        }

        public override void OnDestroy()
        {

        }

        public override void UpdateRedPointer()
        {
        }

        /// <summary>
        /// While the panel is open, every call runs OnShow again, which clears the plan data and
        /// rebuilds the scroller.
        /// </summary>
        public override void Update()
        {
            if(!isOpen)
            {
                return;
            }

            OnShow();
        }
    }
}
