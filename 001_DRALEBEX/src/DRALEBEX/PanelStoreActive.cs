/*
 * Runs the free hero draw sub-page of the lucky box panel. Init finds the UI children and reads
 * which draws the player has already taken, and OnShow refreshes the button and count and rebuilds
 * one slot per free-hero entry. A click sends a draw request and blocks the top panel.
 * OnDrawSuccessRsp stores the result and starts a per-frame handler that moves a highlight around
 * the untaken slots, slows it near the winner and stops on it. Three seconds later, OnRotationEnd
 * restores clicks and shows the reward. OnHide cancels a running spin and defers an already
 * received reward to the next OnShow.
 */
using System;
using System.Collections.Generic;
using proto;
using TBL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using X_FreeHero = TBL.X_FreeHero;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    /// <summary>
    /// Sub-page view with IDisposable; the two update handlers and the OnRotationEnd timeout are
    /// registered on the global timer, so OnHide, OnSystemOpen and Dispose each remove them.
    /// </summary>
    public class PanelStoreActive : BasePanelSubPageView, IDisposable
    {
        public IconLoader mIconLoader = new IconLoader();
        private PanelLuckyBoxView ParentView;
        private Image mDrawTipImage;
        private GameObject mBtnDraw;
        private Text mDrawText;
        private GameObject mRotationEffect;
        private MultplyItem mDrawItemMultp;

        /// <summary>
        /// Slot objects in build order; an index into this list is the same index into
        /// FreeHeroList, which StartEffectRotation relies on.
        /// </summary>
        private List<GameObject> mDrawItemList = new List<GameObject>();
        /// <summary>
        /// Slot objects keyed by free-hero config id, used to find the won slot in
        /// SetDrawItemBlack.
        /// </summary>
        XDictionary<int, GameObject> mDrawItemIdDic = new XDictionary<int, GameObject>();

        private GameObject mItemTipsView;

        private Text mItemName;
        private Text mItemDesc;

        private Text mTimesText;
        private Text mTimesDesc;

        private Text mTipsAllHeroText;
        private Text mTipsFreeText;
        private Text mTipsTimesText;

        private GameObject CurHitEffectObj;

        /// <summary>
        /// The two fields below are filled by OnDrawSuccessRsp and read when the reward is shown;
        /// RealGetItem is set back to null on each click so OnHide can tell whether a response has
        /// arrived.
        /// </summary>
        private PbItem CurDrawItem;

        private List<PbItem> RealGetItem;

        /// <summary>
        /// Config ids the player has already drawn, re-read from PlayerInfo on Init and on each
        /// UpdateActiveState.
        /// </summary>
        private List<uint> AlredyDrawItemIdList = new List<uint>();
        private List<X_FreeHero.Data.Values> FreeHeroList = new List<X_FreeHero.Data.Values>();

        private bool mIsInDraw = false;
        public bool IsInDraw
        {
            get { return mIsInDraw; } 
            set { mIsInDraw = value; }
        }

        /// <summary>
        /// Item features_type values treated as hero and skin; items of these types open hero views
        /// instead of a generic tip.
        /// </summary>
        private const int Hero_Type = 18;
        private const int Skin_Type = 11;

        private int CurDrawId;
        /// <summary>
        /// Index of the slot the highlight is on, or -1 after the last slot so the next step scans
        /// from slot 0.
        /// </summary>
        private int CurEffectIndex;
        private float CurCdTime;
        /// <summary>
        /// Seconds between highlight steps; it grows during the final approach and is put back to
        /// 0.03 only in OnHide.
        /// </summary>
        private float RotationInitTime = 0.03f;
        /// <summary>
        /// Seconds left until the next free draw, counted down once per second by UpdateNextFreeCd.
        /// </summary>
        private uint CurNextFreeTime;
        private int CurSuccessId;
        private int CurSuccessIndex;
        private float CurNextFreeCdTime;
        /// <summary>
        /// How many times the highlight has reached the winning slot during the current spin; the
        /// spin stops on the fourth.
        /// </summary>
        private int RotationTimes;

        private Func<float, bool> mUpdateRotationItem;
        private Func<float, bool> mUpdateNextFreeTime;

        private bool mIsDisposed = false;
        /// <summary>
        /// Set when the panel is hidden mid-spin after the response arrived, so OnShow can still
        /// show the reward.
        /// </summary>
        private bool mRewardPending = false;

        public PanelStoreActive(GameObject obj, PanelLuckyBoxView view)
        {
            RootObj = obj;
            ParentView = view;
            Init();
        }


        public override void Init()
        {
            // FreeHeroList is the shared config list itself, so its order fixes the slot order and
            // the count shown as the total.
            FreeHeroList = X_FreeHero.Data.list;
            mDrawTipImage = RootObj.GetChildUIScript<Image>("DrawTipsView");
            mBtnDraw = RootObj.FindChildObj("DrawTipsView/DarwTips/DrawBtn");
            mDrawText = mBtnDraw.GetChildUIScript<Text>("Text");
            mRotationEffect = RootObj.FindChildObj("DrawItemContains/RotationEffect");
            // The highlight starts hidden; StartEffectRotation re-parents and shows it.
            mRotationEffect.SetActive2(false);

            mDrawItemMultp = RootObj.GetChildUIScript<MultplyItem>("DrawItemContains");

            mTimesText = RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/Times");
            mTimesDesc = RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/TimesText");
            mTipsAllHeroText = RootObj.GetChildUIScript<Text>("DrawTipsView/DarwTips/TipsText");
            mTipsFreeText = RootObj.GetChildUIScript<Text>("DrawTipsView/DarwTips/TipsText/FreeText");
            mTipsTimesText = mBtnDraw.GetChildUIScript<Text>("RemoveTips");

            mItemName = RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemName");
            mItemDesc = RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemDesc");
            mItemTipsView = RootObj.FindChildObj("DrawItemContains/ItemClick");

            // Must run before SetTimesText, which shows the count of this list.
            AlredyDrawItemIdList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFreeHeroList();

            SetText();
            SetTimesText();
        }

        public override void InitEvent()
        {
            
        }

        public override void OnDestroy()
        {

        }

        private void SetText()
        {
            mTipsAllHeroText.SetTextById(30379);
            mTipsFreeText.SetTextById(30380);
            mTipsTimesText.SetTextById(30381);
            mTimesDesc.SetTextById(30378);
        }

        private void SetTimesText()
        {
            int curNum = AlredyDrawItemIdList.Count;
            int allNum = FreeHeroList.Count;
            // Shows taken/total, e.g. 3 of 14 entries drawn gives "3/14".
            mTimesText.SetText(curNum + "/" + allNum);
        }

        public override void OnHide()
        {
            if (mIsInDraw)
            {
                // The spin is cut short, so clicks go back to the top panel and the reward is
                // shown on the next show.
                UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
                // True only if the server reply came before the hide; a hide while still waiting
                // leaves nothing pending.
                mRewardPending = RealGetItem != null;
            }
            mIsInDraw = false;
            RootObj.SetActive(false);
            mRotationEffect.SetActive2(false);
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            // Cancel the end-of-spin callback so it cannot show the reward a second time.
            GlobalLogic.gTimer.RemoveTimeout(OnRotationEnd);
            if (CurHitEffectObj != null)
            {
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(CurHitEffectObj.transform,
                    eUIEffectType.BoxDrawItemEffect);
            }
            RotationTimes = 0;
            // Resets the step interval that the slowdown in StartEffectRotation increased.
            RotationInitTime = 0.03f;

        }

        public override void OnShow()
        {
            RootObj.SetActive(true);
            // Refresh the drawn list and button before building slots, because SetDrawItemInfo
            // greys slots from that list.
            UpdateActiveState();
            UpdateDrawItem();
            if (mRewardPending)
            {
                mRewardPending = false;
                ShowDrawItem(CurDrawItem, RealGetItem);
            }
        }

        public void OnSystemOpen()
        {
            // Stops the spin visuals and handlers; unlike OnHide it leaves mIsInDraw and the
            // top-panel click block unchanged.
            mRotationEffect.SetActive2(false);
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(OnRotationEnd);
        }

        private void UpdateActiveState()
        {
            AlredyDrawItemIdList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFreeHeroList();

            SetDrawBtn();
            SetTimesText();
        }

        public override void Update()
        {

        }
        
        private void SetTipsUp()
        {
            Canvas canvas = mItemTipsView.GetComponent<Canvas>();
            canvas.overrideSorting = true;
            // Raises the item tip's canvas four sorting orders above the parent panel so it draws
            // over the slots.
            canvas.sortingOrder = ParentView.GetCanvasOrder() + 4;
        }

        private void SetItemTipsViewDesc(GameObject obj, X_Item.Data.Values itemData, X_FreeHero.Data.Values boxData, int index)
        {
            // The tip's anchored position comes from the parent view by slot index.
            Vector3 itemPos = ParentView.GetItemTipViewByIndex(index);
            mItemTipsView.SetActive2(true);
            mItemName.SetTextById(itemData.name);
            mItemDesc.SetTextById(0);
            mItemTipsView.transform.SetAnchoridPosition(itemPos);
        }

        private void UpdateDrawItem()
        {
            if (mDrawItemMultp != null)
            {
                mDrawItemList.Clear();
                // Clears the slot list and has MultplyItem build FreeHeroList.Count children,
                // calling CreateDrawItem for each.
                mDrawItemMultp.SetAndExeOnInit(FreeHeroList.Count, CreateDrawItem);
            }
        }

        private void CreateDrawItem(Transform trans, int index)
        {
            mDrawItemList.Add(trans.gameObject);
            SetDrawItemInfo(trans, index);
        }

        private void SetDrawItemInfo(Transform trans, int index)
        {
            Vector3 position = ParentView.GetDrawItemPosition(index);
            trans.SetAnchoridPosition(position);

            X_FreeHero.Data.Values boxData = FreeHeroList[index];

            mDrawItemIdDic.Add(boxData.id, trans.gameObject);

            StoreDrawItemDesc desc = trans.GetComponent<StoreDrawItemDesc>();

            // tag is true for an entry not drawn yet; drawn entries get the dark background and
            // the removed tag.
            bool tag = !AlredyDrawItemIdList.Contains((uint) boxData.id);

            desc.BlackBg.SetActive2(!tag);
            desc.RemoveTag.SetActive2(!tag);
            desc.mNumberView.SetActive2(false);

            X_Item.Data.Values itemData;
            // Icon and name are set only when the entry's hero_id exists in the item table;
            // otherwise the slot keeps its previous visuals.
            if (X_Item.Data.map.TryGetValue(boxData.hero_id, out itemData))
            {

                int iSkinID = UIGlobalFunction.Instance.GetHeroDefaultSkinId(itemData.id);
                mIconLoader.AddLoadSkin(desc.ItemIcon,itemData.id,iSkinID, 5);
                desc.ItemName.SetTextById(itemData.name);
            }
            // Stores the config id, slot index and item id on the object; the click handler and
            // the rotation read them back by these keys.
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject,"DrawId",boxData.id);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "Index", index);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawItemId", boxData.hero_id);
            // Clears old handlers first so a rebuilt slot has exactly one click handler.
            UGUIClickHandler.Get(trans).RemoveAllHandler();
            UGUIClickHandler.Get(trans).onPointerClick += ShowPreViewHeroOrSkin;
        }

        private bool ShowPreViewHeroOrSkin(GameObject obj, PointerEventData data)
        {
            int hero_ID = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawItemId");
            int drawID = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
            int index = UIGlobalFunction.Instance.GetDataByObj(obj, "Index");
            // Checks feature-open state for this item id; when closed, a tip is shown and the
            // click returns false.
            IntXY xy = new IntXY(7, hero_ID);
            if (!FuncOpenUtils.IsOpen(xy))
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }
            X_Item.Data.Values item;
            if (X_Item.Data.map.TryGetValue(hero_ID, out item))
            {
                // Hero and skin items open the hero detail panel with this id selected and hide
                // the lucky box panel; other items show the in-place tip.
                if (item.features_type == Hero_Type || item.features_type == Skin_Type)
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = hero_ID;
                    ParentView.HidePanel(true);
                    PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);
                }
                else
                {
                    X_FreeHero.Data.Values box;
                    if (X_FreeHero.Data.map.TryGetValue(drawID, out box))
                    {
                        SetItemTipsViewDesc(obj, item, box, index);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the server's draw reply: stores the shown item, the real reward list and the
        /// winning config id, picks where the highlight starts, blocks further draw clicks and
        /// starts the spin.
        /// </summary>
        public void OnDrawSuccessRsp(int drawId, PbItem DrawId, List<PbItem> RealId)
        {
            CurDrawItem = DrawId;
            RealGetItem = RealId;
            CurSuccessId = drawId;
            SetBeginIdAndBeginIndex();
            // Removing the button's handlers keeps a second draw from being sent during the spin;
            // SetDrawBtn adds the handler back later.
            UGUIClickHandler.Get(mBtnDraw).RemoveAllHandler();
            SetUpdate_mUpdateRotationItem(true);
            ParentView.SetRedPoint();
        }

        /// <summary>
        /// Finds the config id whose hero_id equals CurDrawId, taking the first match in the config
        /// list.
        /// </summary>
        private void SetSucessId()
        {
            List<X_FreeHero.Data.Values> list = X_FreeHero.Data.list;
            for (int i = 0, max_i = list.Count; i < max_i; i++)
            {
                X_FreeHero.Data.Values data = list[i];
                if (data.hero_id == CurDrawId)
                {
                    CurSuccessId = data.id;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets CurEffectIndex to the first untaken entry, or -1 if that entry is last; the first
        /// step then scans from the slot after it. Example: entries 0 and 1 taken gives 2, so the
        /// highlight first lands on slot 3 or later.
        /// </summary>
        private void SetBeginIdAndBeginIndex()
        {
            for (int i = 0; i < FreeHeroList.Count; i++)
            {
                X_FreeHero.Data.Values freeData = FreeHeroList[i];
                if (AlredyDrawItemIdList.Contains((uint)freeData.id))
                {
                    continue;
                }
                CurEffectIndex = ( i == FreeHeroList.Count - 1 ? -1: i );
                break;
            }
        }

        /// <summary>
        /// Caches the delegate once so the same instance is passed to both AddUpdateHandler and
        /// RemoveUpdateHandler.
        /// </summary>
        private void SetUpdate_mUpdateRotationItem(bool add)
        {
            if (add)
            {
                if (mUpdateRotationItem == null)
                {
                    mUpdateRotationItem = UpdateRotationItem;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateRotationItem);
            }
            else
            {
                if (mUpdateRotationItem != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateRotationItem);
                }
            }
        }

        /// <summary>
        /// Runs each frame but advances the highlight only when RotationInitTime seconds of real
        /// time have passed since the last step.
        /// </summary>
        private bool UpdateRotationItem(float t)
        {
            float time = Time.realtimeSinceStartup - CurCdTime;
            if (time >= RotationInitTime)
            {
                StartEffectRotation();
                CurCdTime = Time.realtimeSinceStartup;
            }
            return false;
        }

        /// <summary>
        /// Advances the highlight to the next untaken slot after CurEffectIndex, one slot per call
        /// because of the break. If every remaining slot is taken, CurEffectIndex wraps to -1 and
        /// nothing moves until the next call, which scans from slot 0.
        /// </summary>
        private void StartEffectRotation()
        {
            for (int i = CurEffectIndex + 1, count = mDrawItemList.Count; i < count; i++)
            {
                GameObject obj = mDrawItemList[i];
                int drawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
                int drawItemId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawItemId");
                // CurEffectIndex is updated before the taken check so skipped slots still advance
                // the scan; reaching the last slot wraps it to -1.
                CurEffectIndex = i;
                if (CurEffectIndex == count - 1)
                {
                    CurEffectIndex = -1;
                }
                if (AlredyDrawItemIdList.Contains((uint)drawId))
                {
                    continue;
                }
                // Each arrival at the winning slot records its index and counts one pass.
                if (drawId == CurSuccessId)
                {
                    CurSuccessIndex = i;
                    RotationTimes++;
                }
                // diff is how many slots the highlight is behind the winner, taken modulo 14.
                // Example: winner at 2, highlight at 11 gives -9+14 = 5.
                int diff = CurSuccessIndex - CurEffectIndex;
                diff = diff < 0 ? diff+14 : diff;
                // From the third pass on, each step within six slots before the winner lengthens
                // the interval by (6 - diff) * 0.02 s, e.g. diff 2 adds 0.08 s; the growth adds up
                // step by step, so the spin slows to a stop.
                if (RotationTimes >= 3 && diff <= 6 && diff > 0)
                {
                    RotationInitTime = RotationInitTime + (6 - diff) * 0.02f;
                }
                
                // The highlight is parented to the slot and centred at local 0,0.
                mRotationEffect.transform.SetParent(obj.transform);
                mRotationEffect.transform.SetLocalPositionX(0);
                mRotationEffect.transform.SetLocalPositionY(0);
                mRotationEffect.SetActive2(true);
                // On the fourth arrival at the winner the spin stops, the hit effect plays on that
                // slot, and OnRotationEnd runs after 3 seconds.
                if (RotationTimes >= 4 && drawId == CurSuccessId)
                {
                    SetUpdate_mUpdateRotationItem(false);
                    mRotationEffect.SetActive2(false);
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxDrawItemEffect, obj.transform);
                    CurHitEffectObj = obj;
                    GlobalLogic.gTimer.SetTimeout(OnRotationEnd, 3.0f);
                }

                break;
            }
        }

        /// <summary>
        /// Ends a completed spin: clears the pass count and draw flag, re-enables top-panel clicks,
        /// removes the hit effect and shows the reward.
        /// </summary>
        private void OnRotationEnd(TimeoutInfo t)
        {
            RotationTimes = 0;
            mIsInDraw = false;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            ShowDrawItem(CurDrawItem, RealGetItem);
        }

        /// <summary>
        /// Marks the won slot as taken, then shows only the first entry of the real reward list:
        /// heroes and skins open the trial hero view, other items open a tip panel with the item
        /// and its count.
        /// </summary>
        private void ShowDrawItem(PbItem itemId, List<PbItem> realList)
        {
            SetDrawItemBlack(CurSuccessId);
            X_Item.Data.Values item;
            // Reads index 0, so the list must hold at least one entry.
            PbItem realItem = realList[0];
            if (X_Item.Data.map.TryGetValue((int) realItem.id, out item))
            {
                int type = item.features_type;
                if (type == Hero_Type || type == Skin_Type)
                {
                    List<int> list = new List<int>();
                    list.Add((int)realItem.id);
                    object[] param = { list, 0, 0 };
                    PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", param);
                }
                else
                {
                    PanelTipsWithBtn.TipParams tips = new PanelTipsWithBtn.TipParams();

                    ItemdataInfo info = new ItemdataInfo();
                    info.ItemId = realItem.id;
                    info.ItemCnt = realItem.count;

                    tips.Items = new List<ItemdataInfo>();
                    tips.Items.Add(info);
                    tips.NoteContent = ExtensionMethods.GetStringById(30216);
                    tips.PanelType = 2;
                    PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtnInTopCanvas(tips);
                }
            }
        }

        private void SetDrawItemBlack(int ItemId)
        {
            // Scans every key/value pair for the matching config id, then refreshes the drawn
            // list, button and count.
            XList<KeyValuePair<int, GameObject>> list = mDrawItemIdDic.GetList();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                KeyValuePair<int, GameObject> pair = list[i];
                if (pair.Key == ItemId)
                {
                    GameObject obj = pair.Value;
                    StoreDrawItemDesc desc = obj.GetComponent<StoreDrawItemDesc>();
                    desc.BlackBg.SetActive2(true);
                    desc.RemoveTag.SetActive2(true);
                }
            }
            UpdateActiveState();
        }

        /// <summary>
        /// Sets the draw button from server time: enabled when the next free time has come, hidden
        /// when all free heroes are drawn, otherwise greyed with a countdown.
        /// </summary>
        private void SetDrawBtn()
        {
            DataManager data = SimpleSingleton<DataManager>.Instance;
            bool fourTag = data.PlayerInfo.IsFreeHeroOver;

            uint nextFreeTime = data.PlayerInfo.GetNextFreeTime();
            uint curTime = data.GlobalData.CurServerTime;
            uint needTime = nextFreeTime - curTime;

            // Handlers are cleared first so each call leaves at most the one click handler added
            // below.
            UGUIClickHandler.Get(mBtnDraw).RemoveAllHandler();
            // Time is checked before IsFreeHeroOver, so an available draw enables the button even
            // when that flag is set.
            if (curTime >= nextFreeTime)
            {
                mDrawText.SetTextById(30376);
                GrayUtils.SetObjAndChildsGray(mBtnDraw, false);
                UGUIClickHandler.Get(mBtnDraw).onPointerClick += OnDrawClick;
            }
            else
            {
                if (fourTag)
                {
                    mBtnDraw.SetActive2(false);
                    return;
                }
                else
                {
                    // Only reached when nextFreeTime is later than curTime, so the unsigned
                    // difference is positive.
                    CurNextFreeTime = (nextFreeTime - curTime);
                    GrayUtils.SetObjAndChildsGray(mBtnDraw, true);
                    SetUpdate_mUpdateNextFreeTime(true);
                }
            }
        }

        private bool OnDrawClick(GameObject obj, PointerEventData data)
        {
            uint ReqCmdId = 131208u;
            // The request goes out only when CheckCDTime returns false for this command id;
            // AddCDTime then starts a 3 second window in which further clicks send nothing.
            if (!ReqCDTool.Instance.CheckCDTime(ReqCmdId))
            {
                mIsInDraw = true;
                RealGetItem = null;
                // Top-panel clicks stay off until OnRotationEnd or OnHide turns them back on.
                UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", false);
                DrawFreeHeroReq req = new DrawFreeHeroReq();
                SimpleSingleton<NetworkManager>.Instance.SendCmd(ReqCmdId, req);
                ReqCDTool.Instance.AddCDTime(ReqCmdId, 3f);                
            }

            return true;
        }

        /// <summary>
        /// Once per real-time second, takes one from the remaining seconds and rewrites the button
        /// text. Example: 65 left shows the formatted 64 after a second.
        /// </summary>
        private bool UpdateNextFreeCd(float t)
        {
            float time = Time.realtimeSinceStartup - CurNextFreeCdTime;
            if (time >= 1.0f)
            {
                CurNextFreeTime--;
                mDrawText.SetText(string.Format(ExtensionMethods.GetStringById(30377), TimeUtil.FormatTime(CurNextFreeTime, 3u)));
                CurNextFreeCdTime = Time.realtimeSinceStartup;
                // CurNextFreeTime is unsigned, so this means it reached zero; SetDrawBtn then
                // re-reads server time to enable the button.
                if (CurNextFreeTime <= 0)
                {
                    SetUpdate_mUpdateNextFreeTime(false);
                    SetDrawBtn();
                }
            }
            return false;
        }

        private void SetUpdate_mUpdateNextFreeTime(bool add)
        {
            if (add)
            {
                if (mUpdateNextFreeTime == null)
                {
                    mUpdateNextFreeTime = UpdateNextFreeCd;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateNextFreeTime);
            }
            else
            {
                if (mUpdateNextFreeTime != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateNextFreeTime);
                }
            }
        }

        public override void Dispose()
        {
            // Guards against a second Dispose, whose TryDispose calls would run on fields already
            // set to the results of the first.
            if (mIsDisposed)
            {
                return;
            }
            base.Dispose();

            mIsDisposed = true;
            ParentView = null;
            mDrawTipImage = mDrawTipImage.TryDispose();
            mBtnDraw = mBtnDraw.TryDispose();
            mDrawText = mDrawText.TryDispose();
            mRotationEffect = mRotationEffect.TryDispose();
            mDrawItemMultp = mDrawItemMultp.TryDispose();
            mTimesText = mTimesText.TryDispose();
            mTimesDesc = mTimesDesc.TryDispose();
            mTipsAllHeroText = mTipsAllHeroText.TryDispose();
            mTipsFreeText = mTipsFreeText.TryDispose();
            mTipsTimesText = mTipsTimesText.TryDispose();
            CurHitEffectObj = CurHitEffectObj.TryDispose();
            mDrawItemList = mDrawItemList.TryDispose();
            mDrawItemIdDic = mDrawItemIdDic.TryDispose();
            // The timer handlers and timeout are removed as well, so no callback runs on this
            // disposed view.
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(OnRotationEnd);
        }
    }
}
