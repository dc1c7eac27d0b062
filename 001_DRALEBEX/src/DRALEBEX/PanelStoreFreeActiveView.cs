/*
 * Drives the free lucky-draw page inside the lucky-box panel: it builds one tile per raffle row of
 * the current time group, marks tiles already drawn, and runs the draw animation. A draw click
 * sends a network request; the response arrives through OnDrawSuccessRsp, which starts a per-frame
 * handler that steps a highlight over the undrawn tiles, slows it near the winning tile and stops
 * it on the fourth landing there. Three seconds later a timeout shows the reward and refreshes the
 * drawn list, button and counter. When no draw is available, a second per-frame handler counts the
 * wait down once per second and re-enables the button at zero. OnHide, OnSystemOpen and Dispose
 * unregister both handlers and the pending timeout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TBL;
using proto;
using X_Item = TBL.X_Item;
using X_RaffleGroup = TBL.X_RaffleGroup;
using X_RaffleItem = TBL.X_RaffleItem;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    public class PanelStoreFreeActiveView : BasePanelSubPageView
    {
        public IconLoader mIconLoader = new IconLoader();
        /// <summary>
        /// True from the draw click until the reward timeout fires or the page is hidden; while
        /// true, clicks on PanelTopView are turned off.
        /// </summary>
        private bool mIsInDraw;
        /// <summary>
        /// Set when OnHide adds a Canvas to the root; OnShow destroys that Canvas and clears the
        /// flag, so at most one added Canvas exists at a time.
        /// </summary>
        private bool bAddCanvas = false;
        private Canvas mCanvas;
        // 父类Panel的引用
        private PanelLuckyBoxView ParentView;
        private Image mDrawTipImage;
        private GameObject mBtnDraw;
        private Text mDrawText;
        private GameObject mRotationEffect;
        private MultplyItem mDrawItemMultp;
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
        /// Tiles in creation order; the rotation steps through this list by index, so its order
        /// must match FreeHeroList.
        /// </summary>
        private List<GameObject> mDrawItemList = new List<GameObject>();
        /// <summary>
        /// Maps a raffle row id to its tile, used to find the winning tile when it is greyed out.
        /// </summary>
        private XDictionary<int, GameObject> mDrawItemIdDic = new XDictionary<int, GameObject>();

        /// <summary>
        /// Raffle row ids the player has already drawn in the current group; compared against
        /// X_RaffleItem ids cast to uint.
        /// </summary>
        private List<uint> AlredyDrawItemIdList;
        private PbItem CurDrawItem = null;
        private List<PbItem> RealGetItem = null;
        //int:英雄/皮肤类型
        private const int Hero_Type = 18;
        private const int Skin_Type = 11;
        /// <summary>
        /// Values of the raffle row's background field; 101 and 102 get a special background sprite
        /// and a looping effect.
        /// </summary>
        private const int Normal_Type = 103;
        private const int Silver_Type = 102;
        private const int Gold_Type = 101;
        private int CurDrawId = 0;
        /// <summary>
        /// Index of the tile the highlight sits on; -1 means the next step starts again at index 0.
        /// </summary>
        private int CurEffectIndex = 0;
        private float CurCdTime = 0;
        private uint CurNextFreeTime = 0;
        private int CurSuccessId = 0;     //抽得Id
        /// <summary>
        /// Index in mDrawItemList where the highlight last landed on the winning tile; the slowdown
        /// distance is measured against it.
        /// </summary>
        private int CurSuccessIndex = 0; //中奖后开始轮转的Index
        private float CurNextFreeCdTime = 0;
        /// <summary>
        /// Counts how many times the highlight has landed on the winning tile; the slowdown starts
        /// at 3 and the stop comes at 4.
        /// </summary>
        private int RotationTimes = 0;
        private string NormalBg = "BoxNormalBg";
        private string SilverBg = "BoxSpecialBg";
        private string GoldBg = "BoxSpecialBg1";
        private Color NormalColor = new Color(0, 0.16862746f, 0.2f);
        private Color GoldColor = new Color(0.5921569f, 0.32156864f, 0.003921569f);
        /// <summary>
        /// Seconds between highlight steps. It starts at 0.03, grows during the slowdown and is set
        /// back to 0.03 in OnHide.
        /// </summary>
        private float RotationInitTime = 0.03f;
        /// <summary>
        /// Raffle rows whose group_id equals CurGroupId, in table order; tile index i shows
        /// FreeHeroList[i].
        /// </summary>
        private List<TBL.X_RaffleItem.Data.Values> FreeHeroList = new List<X_RaffleItem.Data.Values>();
        /// <summary>
        /// Group used for the draw request; refilled on every OnShow, and 0 leaves the tile list
        /// empty.
        /// </summary>
        private int CurGroupId = 0;

        /// <summary>
        /// Delegates are stored in fields so that the same instance can be passed both to the
        /// timer's add call and to its remove call.
        /// </summary>
        private Action<TimeoutInfo> mOnRotationEnd;
        private Func<float, bool> mUpdateRotationItem;
        private Func<float, bool> mUpdateNextFreeTime;

        /// <summary>
        /// Init runs in the constructor, so the root object must already contain every child path
        /// that Init looks up.
        /// </summary>
        public PanelStoreFreeActiveView(GameObject obj, PanelLuckyBoxView view)
        {
            RootObj = obj;
            ParentView = view;
            Init();
        }

        public bool IsInDraw
        {
            get
            {
                return mIsInDraw;
            }
            set
            {
                mIsInDraw = value;
            }
        }

        /// <summary>
        /// Finds every child widget by path, then loads the drawn list before SetTimesText reads
        /// its count. FreeHeroList is still empty at this point, so the counter shows a total of 0
        /// until OnShow fills it.
        /// </summary>
        public override void Init()
        {
            mDrawTipImage = RootObj.GetChildUIScript<Image>("DrawTipsView");
            mBtnDraw = RootObj.FindChildObj("DrawTipsView/DarwTips/DrawBtn");
            mDrawText = mBtnDraw.GetChildUIScript<Text>("Text");
            mRotationEffect = RootObj.FindChildObj("DrawItemContains/RotationEffect");
            mRotationEffect.SetActive2(false);
            mDrawItemMultp = RootObj.GetChildUIScript<MultplyItem>("DrawItemContains");
            mTimesText = RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/Times");
            mTimesDesc = RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/TimesText");
            mTipsAllHeroText = RootObj.GetChildUIScript<Text>("DrawTipsView/DarwTips/TipsText");
            mTipsTimesText = mBtnDraw.GetChildUIScript<Text>("RemoveTips");
            mItemName = RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemName");
            mItemDesc = RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemDesc");
            mItemTipsView = RootObj.FindChildObj("DrawItemContains/ItemClick");
            AlredyDrawItemIdList = new List<uint>();
            SetDrawList();
            SetText();
            SetTimesText();
            InitEvent();
        }

        public override void InitEvent()
        {
            // A click anywhere on the page root closes the item tip.
            UGUIClickHandler.Get(RootObj).onPointerClick += OnClickNone;
        }

        public override void OnDestroy()
        {

        }

        private void SetText()
        {
            mTipsAllHeroText.SetTextById(30399);
            mTipsTimesText.SetTextById(30381);
            mTimesDesc.SetTextById(30378);
        }


        private bool OnClickNone(GameObject obj, PointerEventData data)
        {
            HideTipsView();
            return true;
        }
        private void HideTipsView()
        {
            mItemTipsView.SetActive2(false);
        }

        /// <summary>
        /// Shows "drawn/total". The drawn count is replaced by 0 when the group found from the
        /// clock differs from the server's current_group_id, for example 5/14 becomes 0/14 after
        /// the group changes.
        /// </summary>
        private void SetTimesText()
        {
            if (AlredyDrawItemIdList != null)
            {
                int Times = AlredyDrawItemIdList.Count;
                int TimeGroupId = GetGroupIdByTime();
                int CurGroupId = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.mall_info.raffle_item_info.current_group_id;
                Times = TimeGroupId == CurGroupId ? Times : 0;
                int models = FreeHeroList.Count;
                mTimesText.SetText(Times + "/" + models);
            }
        }


        /// <summary>
        /// Gets the drawn list from the player data, but only while the group found from the clock
        /// matches the server's current group. On a mismatch the list is cleared and the player
        /// data is not read.
        /// </summary>
        private void SetDrawList()
        {

            int GroupId = GetGroupIdByTime();
            int CurGroupId = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.mall_info.raffle_item_info.current_group_id;
            //如果这个id和服务器发来的不一样，直接清空已抽数据
            if (GroupId != CurGroupId)
            {
                AlredyDrawItemIdList.Clear();
                return;
            }
            AlredyDrawItemIdList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetFreeHRaffleList();
        }

        /// <summary>
        /// The Canvas is added only on the first hide after a show. Leaving mid-draw gives clicks
        /// back to PanelTopView, then both per-frame handlers and the reward timeout are removed,
        /// the hit effect is cleared and the rotation counters are reset, so the next show starts
        /// with no animation running.
        /// </summary>
        public override void OnHide()
        {
            if (!bAddCanvas)
            {
                mCanvas = RootObj.AddComponent<Canvas>();
                bAddCanvas = true;
            }
            if (mIsInDraw)
            {
                UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
            }
            mIsInDraw = false;
            RootObj.SetActive(false);
            mRotationEffect.SetActive2(false);
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
            if (CurHitEffectObj != null)
            {
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            }
            HideTipsView();
            RotationTimes = 0;
            RotationInitTime = 0.03f;
        }

        /// <summary>
        /// The order matters: UpdateDateList must fill FreeHeroList before UpdateActiveState counts
        /// it and UpdateDrawItem builds one tile per entry.
        /// </summary>
        public override void OnShow()
        {
            if (bAddCanvas)
            {
                if (mCanvas != null)
                {
                    GameObject.DestroyImmediate(mCanvas);
                }
                bAddCanvas = false;
            }
            RootObj.SetActive(true);
            UpdateDateList();
            UpdateActiveState();
            UpdateDrawItem();
            SetTipsUp();
        }

        /// <summary>
        /// Stops the rotation, the countdown and the pending reward timeout without hiding the page
        /// or resetting the rotation counters.
        /// </summary>
        public void OnSystemOpen()
        {
            mRotationEffect.SetActive2(false);
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
        }

        //刷新活动状态
        private void UpdateActiveState()
        {
            SetDrawList();
            SetDrawBtn();
            SetTimesText();
        }

        public override void Update()
        {

        }
        //根据本地时间找到对应的GroupId
        private int GetGroupIdByTime()
        {
            uint CurTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            List<X_RaffleGroup.Data.Values> Models = X_RaffleGroup.Data.list;
            for (int i = 0; i < Models.Count; i++)
            {
                X_RaffleGroup.Data.Values Key = Models[i];
                uint StartTime = TimeUtil.GetUTCTimeStampByDate(Key.start_time_dt);
                uint EndTime = TimeUtil.GetUTCTimeStampByDate(Key.end_time_dt);
                if (StartTime <= CurTime && CurTime < EndTime)
                {
                    return Key.group_id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes the group from the player data's own GetGroupIdByTime, not from the local method
        /// of the same name. A group of 0 leaves FreeHeroList empty.
        /// </summary>
        private void UpdateDateList()
        {
            CurGroupId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGroupIdByTime();
            FreeHeroList.Clear();
            if (CurGroupId != 0)
            {

                List<X_RaffleItem.Data.Values> Models = X_RaffleItem.Data.list;
                for (int i = 0, Count = Models.Count; i < Count; i++)
                {
                    X_RaffleItem.Data.Values Key = Models[i];
                    if (Key.group_id == CurGroupId)
                    {
                        FreeHeroList.Add(Key);
                    }
                }

            }

        }

        //设置提示框分辨率更高
        private void SetTipsUp()
        {
            Canvas mcanvas = mItemTipsView.GetComponent<Canvas>();
            mcanvas.overrideSorting = true;
            mcanvas.sortingOrder = ParentView.GetCanvasOrder() + 4;
        }

        /// <summary>
        /// Places the tip at the position the parent panel gives for this tile index and fills it
        /// with the item's name and description text ids.
        /// </summary>
        private void SetItemTipsViewDesc(GameObject obj, X_Item.Data.Values itemData, X_RaffleItem.Data.Values boxData, int index)
        {
            Vector3 TipsPosition = ParentView.GetItemTipViewByIndex(index);
            mItemTipsView.SetActive2(true);
            mItemName.SetTextById(itemData.name);
            mItemDesc.SetTextById(itemData.description);
            mItemTipsView.transform.SetAnchoridPosition(TipsPosition);
        }
        private void UpdateDrawItem()
        {
            if (mDrawItemMultp != null)
            {
                // The callback runs once per entry with that entry's index, which is how tile
                // index and FreeHeroList index line up.
                mDrawItemMultp.SetAndExeOnInit(FreeHeroList.Count, CreateDrawItem);
            }
        }

        private void CreateDrawItem(Transform trans, int index)
        {
            mDrawItemList.Add(trans.gameObject);
            SetDrawItemInfo(trans, index);
        }

        /// <summary>
        /// Sets up one tile from FreeHeroList[index]: position, drawn mark, background colour,
        /// effect, icon, name, count, and the stored ids that the click and rotation code read
        /// back.
        /// </summary>
        private void SetDrawItemInfo(Transform trans, int index)
        {
            Vector3 ItemPosition = ParentView.GetDrawItemPosition(index);
            trans.SetAnchoridPosition(ItemPosition);
            X_RaffleItem.Data.Values Model = FreeHeroList[index];
            mDrawItemIdDic.Add(Model.id, trans.gameObject);
            StoreDrawItemDesc Desc = trans.GetComponent<StoreDrawItemDesc>();
            // Despite its name, this is true when the row id is NOT in the drawn list, so the
            // black cover and the removed tag below show only for drawn rows.
            bool IsAlreadyDrawed = !AlredyDrawItemIdList.Contains((uint)Model.id);
            //变化对应Effect

            Desc.BlackBg.SetActive2(!IsAlreadyDrawed);
            Desc.RemoveTag.SetActive2(!IsAlreadyDrawed);
            Desc.mNumberView.SetActive2(false);


            int Type = Model.background;
            // Gold rows get the gold text colour; silver and normal rows share the normal colour.
            // The background sprite has three cases: 101, 102 or anything else.
            Color TextColor = Type == Gold_Type ? GoldColor : NormalColor;
            string BackGround = Type == Gold_Type ? GoldBg : (Type == Silver_Type ? SilverBg : NormalBg);
            bool IsUp = Type == Gold_Type || Type == Silver_Type;
            // Gold and silver rows get a looping effect while undrawn; drawn ones have any effect
            // on the tile removed.
            if (IsUp)
            {
                eUIEffectType mType = Type == Gold_Type ? eUIEffectType.BoxDrawItemEffect01 : eUIEffectType.BoxDrawItemEffect02;
                if (IsAlreadyDrawed)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(mType, trans, new Vector3(0, 25), new Vector3());
                }
                else
                {
                    SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(trans);
                }
            }

            Sprite BackGroundSprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName(BackGround);
            Desc.ItemLeftBg.sprite = BackGroundSprite;
            Desc.ItemRightBg.sprite = BackGroundSprite;
            Desc.ItemName.color = TextColor;
            // The count badge is shown only for counts above 1, so a single item shows no number.
            Desc.mNumberView.SetActive2(Model.item_count > 1);
            Desc.NumText.SetText(Model.item_count);

            X_Item.Data.Values ItemData;
            // When the item id is missing from X_Item, the icon and name are left as they were.
            if (X_Item.Data.map.TryGetValue(Model.item_id, out ItemData))
            {
                int Id = 0;
                string sName = ItemData.name.GetStringById();
                Desc.NormalIcon.gameObject.SetActive2(false);
                Desc.ItemIcon.gameObject.SetActive2(true);
                // Hero items load the hero's default-skin image; skin items look up the owning
                // hero for the skin. Both add a suffix text in brackets on a second line of the
                // name. Any other type shows the plain item icon instead.
                if (ItemData.features_type == Hero_Type)
                {
                    Id = UIGlobalFunction.Instance.GetHeroDefaultSkinId(ItemData.id);
                    mIconLoader.AddLoadSkin(Desc.ItemIcon, ItemData.id, Id, 5);

                    sName = sName + "\n(" + 30302.GetStringById() + ")";
                }
                else if (ItemData.features_type == Skin_Type)
                {
                    X_Skin.Data.Values SkinData = UIGlobalFunction.Instance.GetSkinInfoById(Model.item_id);
                    mIconLoader.AddLoadSkin(Desc.ItemIcon, SkinData.heroId, Model.item_id, 5);
                    sName = sName + "\n(" + 30303.GetStringById() + ")";
                }
                else
                {
                    Desc.NormalIcon.gameObject.SetActive2(true);
                    Desc.ItemIcon.gameObject.SetActive2(false);
                    Desc.NormalIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(Model.item_id);
                }
                Desc.ItemName.SetText(sName);
            }
            // These three values are the only link from a tile back to its data; the click handler
            // and StartEffectRotation read them by the same keys.
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawId", Model.id);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "Index", index);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawItemId", Model.item_id);
            // Clearing the handlers first keeps a rebuilt tile from calling the preview twice.
            UGUIClickHandler.Get(trans).RemoveAllHandler();
            UGUIClickHandler.Get(trans).onPointerClick += ShowPreViewHeroOrSkin;
        }

        /// <summary>
        /// Blocks the preview with a tip when the feature check for (7, item id) fails. Hero or
        /// skin items set the selected hero (the owning hero for a skin), hide the parent panel and
        /// open hero details. Other items show the tip next to their tile.
        /// </summary>
        private bool ShowPreViewHeroOrSkin(GameObject obj, PointerEventData data)
        {

            int ObjId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawItemId");
            int DrawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
            int Index = UIGlobalFunction.Instance.GetDataByObj(obj, "Index");
            IntXY LockObj = new IntXY(7,ObjId);
            if (!FuncOpenUtils.IsOpen(LockObj))
            {
                UIPanelManager.ShowTipsWithText(100001.GetStringById());
                return false;
            }

            X_Item.Data.Values Model;
            if (X_Item.Data.map.TryGetValue(ObjId, out Model))
            {
                if (Model.features_type == Hero_Type || Model.features_type == Skin_Type)
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = Model.features_type == Skin_Type ? UIGlobalFunction.Instance.GetSkinInfoById(ObjId).heroId : ObjId;
                    ParentView.HidePanel(true);
                    PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_HERO_DETAILINFO_OPEN, null);
                }
                else
                {
                    X_RaffleItem.Data.Values TMP_Model;
                    if (X_RaffleItem.Data.map.TryGetValue(DrawId, out TMP_Model))
                    {
                        SetItemTipsViewDesc(obj, Model, TMP_Model, Index);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Called with the server's draw result. The winning raffle row id drives the rotation
        /// stop, and the item list is shown after the animation. Removing the draw button's
        /// handlers blocks further draws until SetDrawBtn runs again after the reward.
        /// </summary>
        public void OnDrawSuccessRsp(int drawId, PbItem DrawId, List<PbItem> RealId)
        {
            CurDrawItem = DrawId;
            RealGetItem = RealId;
            CurSuccessId = drawId;
            SetBeginIdAndBeginIndex();
            UGUIClickHandler.Get(mBtnDraw).RemoveAllHandler();
            SetUpdate_mUpdateRotationItem(true);
            ParentView.SetRedPoint();
        }
        /// <summary>
        /// Finds the first raffle row whose item_id equals CurDrawId and keeps its id as the
        /// winner.
        /// </summary>
        private void SetSucessId()
        {
            List<X_RaffleItem.Data.Values> Models = X_RaffleItem.Data.list;
            for (int i = 0, Count = Models.Count; i < Count; i++)
            {
                X_RaffleItem.Data.Values Key = Models[i];
                if (Key.item_id == CurDrawId)
                {
                    CurSuccessId = Key.id;
                    break;
                }
            }
        }
        /// <summary>
        /// Sets the starting index to the first undrawn tile, or to -1 when that tile is the last
        /// one, so that StartEffectRotation, which begins at CurEffectIndex + 1, wraps to index 0.
        /// Example: with tiles 0 and 1 drawn, it sets 2 and the first step lands on the next
        /// undrawn tile after it. With every tile drawn, the index is left unchanged.
        /// </summary>
        private void SetBeginIdAndBeginIndex()
        {
            for (int i = 0; i < FreeHeroList.Count; i++)
            {
                X_RaffleItem.Data.Values Model = FreeHeroList[i];
                if (AlredyDrawItemIdList.Contains((uint)Model.id))
                {
                    continue;
                }
                CurEffectIndex = i == FreeHeroList.Count - 1 ? -1 : i;      //减1是为了从0开始计算
                break;
            }
        }
        /// <summary>
        /// Registers or removes the per-frame rotation step. Removal is skipped when the delegate
        /// was never created.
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
        /// Uses real time since startup, so the step rate does not depend on frame rate or time
        /// scale; one step happens each time RotationInitTime seconds have passed since the last
        /// one. Returns false in every case.
        /// </summary>
        private bool UpdateRotationItem(float t)
        {
            float TimeDeltas = Time.realtimeSinceStartup - CurCdTime;
            if (TimeDeltas >= RotationInitTime)
            {
                StartEffectRotation();
                CurCdTime = Time.realtimeSinceStartup;
            }

            return false;
        }

        /// <summary>
        /// Moves the highlight forward to the next undrawn tile, skipping drawn ones and wrapping
        /// after the last tile by setting the index to -1. Each landing on the winning tile adds
        /// one to RotationTimes. When no undrawn tile remains before the end, the loop ends with
        /// the index at -1 and the next call starts at 0.
        /// </summary>
        private void StartEffectRotation()
        {
            for (int i = CurEffectIndex + 1, Count = mDrawItemList.Count; i < Count; i++)
            {
                GameObject obj = mDrawItemList[i];
                int DrawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
                int DrawItemId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawItemId");
                CurEffectIndex = i;
                //到末尾后从头开始
                if (CurEffectIndex == Count - 1)
                {
                    CurEffectIndex = -1;
                }
                //如果抽过
                if (AlredyDrawItemIdList.Contains((uint)DrawId))
                {
                    continue;
                }
                //计算已转的次数
                if (DrawId == CurSuccessId) //如果有中奖
                {
                    CurSuccessIndex = i;
                    RotationTimes++;
                }
                //如果抽中了，后面的物品转动会变慢
                int OffSet = CurSuccessIndex - CurEffectIndex;
                OffSet = OffSet < 0 ? OffSet + 14 : OffSet;
                if (RotationTimes >= 3 && OffSet <= 6 && OffSet > 0)
                {
                    RotationInitTime = RotationInitTime + (6 - OffSet) * 0.02f;
                }

                // Reparents the single highlight object onto the current tile and centres it.
                mRotationEffect.transform.SetParent(obj.transform);
                mRotationEffect.transform.SetLocalPositionX(0);
                mRotationEffect.transform.SetLocalPositionY(0);
                mRotationEffect.SetActive2(true);
                // On the fourth landing the stepping stops, the highlight is swapped for the hit
                // effect, and the reward is shown after 3 seconds. Any earlier timeout is removed
                // first so that only one is pending.
                if (RotationTimes >= 4 && DrawId == CurSuccessId)//如果第四次转到中奖物品
                {
                    SetUpdate_mUpdateRotationItem(false);
                    mRotationEffect.SetActive2(false);
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxDrawItemEffect, obj.transform, new Vector3(), new Vector3());
                    CurHitEffectObj = obj;
                    GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
                    mOnRotationEnd = OnRotationEnd;
                    GlobalLogic.gTimer.SetTimeout(mOnRotationEnd, 3);
                }
                break;
            }
        }

        /// <summary>
        /// Ends the draw: turns PanelTopView clicks back on, removes the hit effect and shows the
        /// stored reward. It depends on CurHitEffectObj having been set when the rotation stopped.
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
        /// Only the first entry of the real item list is shown. Hero and skin rewards open the hero
        /// show panel with that id; any other item opens a tip panel with its id and count. The
        /// itemId argument is not read.
        /// </summary>
        private void ShowDrawItem(PbItem itemId, List<PbItem> realList)
        {
            SetDrawItemBlack(CurSuccessId);
            X_Item.Data.Values ItemData;
            PbItem tmp_itemm = realList[0];
            if (X_Item.Data.map.TryGetValue((int)tmp_itemm.id, out ItemData))
            {
                int iType = ItemData.features_type;
                if (iType == Hero_Type || iType == Skin_Type)
                {
                    //这里是英雄皮肤的界面
                    List<int> NumList = new List<int>();
                    NumList.Add((int)tmp_itemm.id);
                    object[] param = { NumList, 0, 0 };
                    PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_TRIAL_HERO_SHOW, param);
                }
                else
                {
                    PanelTipsWithBtn.TipParams Param = new PanelTipsWithBtn.TipParams();
                    ItemdataInfo mItemdataInfo = new ItemdataInfo();
                    mItemdataInfo.ItemId = tmp_itemm.id;
                    mItemdataInfo.ItemCnt = tmp_itemm.count;
                    Param.Items = new List<ItemdataInfo>();
                    Param.Items.Add(mItemdataInfo);
                    Param.NoteContent = (30216).GetStringById();
                    Param.PanelType = 2;
                    PanelTipsWithBtn AwardPanel = UIPanelManager.ShowTipsWithBtnInTopCanvas(Param);
                }
            }
        }

        /// <summary>
        /// Covers the winning tile, matched by raffle row id, stops its gold or silver effect, and
        /// then refreshes the drawn list, button and counter. The refresh runs even when the row is
        /// missing from the table.
        /// </summary>
        private void SetDrawItemBlack(int ItemId)
        {
            XList<KeyValuePair<int, GameObject>> list = mDrawItemIdDic.GetList();
            X_RaffleItem.Data.Values Model;
            bool mIsUp = false;
            if (X_RaffleItem.Data.map.TryGetValue(ItemId, out Model))
            {
                for (int i = 0, Count = list.Count; i < Count; i++)
                {
                    KeyValuePair<int, GameObject> Key = list[i];
                    if (Key.Key == ItemId)
                    {
                        mIsUp = Model.background == Gold_Type || Model.background == Silver_Type;
                        eUIEffectType mType = Model.background == Gold_Type ? eUIEffectType.BoxDrawItemEffect01 : eUIEffectType.BoxDrawItemEffect02;
                        GameObject mObj = Key.Value;
                        StoreDrawItemDesc Desc = mObj.GetComponent<StoreDrawItemDesc>();
                        Desc.BlackBg.SetActive2(true);
                        Desc.RemoveTag.SetActive2(true);
                        if (mIsUp)
                        {
                            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mObj.transform, mType);
                        }
                    }
                }
            }
            UpdateActiveState();
        }

        /// <summary>
        /// Gives three button states. When server time has reached the next free time, the button
        /// is live. Otherwise it is hidden once 14 or more rows are drawn; if fewer are drawn it is
        /// greyed out with a countdown of the remaining seconds. Handlers are cleared first, so
        /// only the live state can be clicked.
        /// </summary>
        private void SetDrawBtn()
        {
            DataManager DMInst = SimpleSingleton<DataManager>.Instance;
            //这里得到下次普通免费抽卡时间
            uint NextRaffleTime = DMInst.PlayerInfo.GetNextRaffleTime();
            uint CurTime = DMInst.GlobalData.CurServerTime;
            uint TimeSpace = (NextRaffleTime - CurTime);
            UGUIClickHandler.Get(mBtnDraw).RemoveAllHandler();
            if (CurTime >= NextRaffleTime)  //允许抽取
            {
                mDrawText.SetTextById(30376);
                mBtnDraw.SetActive2(true);
                GrayUtils.SetObjAndChildsGray(mBtnDraw, false);

                UGUIClickHandler.Get(mBtnDraw).onPointerClick += OnDrawClick;
            }
            else
            {
                if (AlredyDrawItemIdList.Count >= 14)
                {
                    mBtnDraw.SetActive2(false);
                    return;
                }

                CurNextFreeTime = NextRaffleTime - CurTime;
                GrayUtils.SetObjAndChildsGray(mBtnDraw, true);
                SetUpdate_mUpdateNextFreeTime(true);
            }
        }


        private bool OnDrawClick(GameObject obj, PointerEventData data)
        {
            //每次抽的时候都清空物品预览信息
            HideTipsView();
            //发送抽卡消息
            if (!ReqCDTool.Instance.CheckCDTime(131212u))
            {
                mIsInDraw = true;
                UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", false);
                DrawRaffleItemReq req = new DrawRaffleItemReq();
                req.group_id = CurGroupId;
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_DRAW_RAFFLE_ITEM_REQ, req);
                ReqCDTool.Instance.AddCDTime(131212u, 3f);
            }
            return true;
        }

        /// <summary>
        /// Counts down one whole second for each second of real time and shows the formatted
        /// remaining time. Because the value is unsigned, the zero check is true only at exactly
        /// zero; at that point the countdown unregisters itself and SetDrawBtn chooses the button
        /// state again.
        /// </summary>
        private bool UpdateNextFreeCd(float t)
        {
            float TimeDeltas = Time.realtimeSinceStartup - CurNextFreeCdTime;
            if (TimeDeltas >= 1f)
            {
                CurNextFreeTime--;
                mDrawText.SetText(string.Format(30377.GetStringById(), TimeUtil.FormatTime(CurNextFreeTime, 3)));
                CurNextFreeCdTime = Time.realtimeSinceStartup;
                if (CurNextFreeTime <= 0)
                {
                    SetUpdate_mUpdateNextFreeTime(false);
                    SetDrawBtn();
                }
            }
            return false;
        }

        /// <summary>
        /// Registers or removes the countdown handler. The delegate is made once and reused so that
        /// removal passes the same instance that was added.
        /// </summary>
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


        private bool mIsDisposed = false;
        /// <summary>
        /// The flag makes a second call return at once. Widget references are released through
        /// TryDispose, and the per-frame handlers and the timeout are removed so that the timer no
        /// longer calls back into this object.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            base.Dispose();
            mIsDisposed = true;
            mDrawTipImage = mDrawTipImage.TryDispose();
            mBtnDraw = mBtnDraw.TryDispose();
            mDrawText = mDrawText.TryDispose();
            mRotationEffect = mRotationEffect.TryDispose();
            mDrawItemMultp = mDrawItemMultp.TryDispose();
            mTimesText = mTimesText.TryDispose();
            mTimesDesc = mTimesDesc.TryDispose();
            mTipsAllHeroText = mTipsAllHeroText.TryDispose();
            mTipsTimesText = mTipsTimesText.TryDispose();
            CurHitEffectObj = CurHitEffectObj.TryDispose();
            mDrawItemList = mDrawItemList.TryDispose();
            mDrawItemIdDic = mDrawItemIdDic.TryDispose();
            mCanvas = mCanvas.TryDispose();
            SetUpdate_mUpdateNextFreeTime(false);
            SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
        }
    }
}
