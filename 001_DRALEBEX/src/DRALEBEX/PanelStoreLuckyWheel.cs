/*
 * Runs the lucky wheel sub-page of a store panel: it lays out one cell per row of the lucky wheel
 * table, opens a purchase dialog when the draw button is pressed, and animates a highlight around
 * the cells once the server reports a result. OnDrawSuccessRsp stores the reward in RealGetItem
 * and registers a per-frame handler on GlobalLogic.gTimer. That handler steps the highlight, slows
 * it near the won cell and stops it there, and a 3-second timeout then shows the reward. OnHide
 * and OnSystemOpen cancel the handler and the timeout and show any pending reward at once. A
 * second handler counts down each second to the next whole day of server time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// Init runs from the constructor, so RootObj must already hold the full child hierarchy whose
    /// paths Init looks up.
    /// </summary>
    public class PanelStoreLuckyWheel : BasePanelSubPageView
    {
        /// <summary>
        /// Set by OnHide after it adds a Canvas to RootObj, and cleared by OnShow when it destroys
        /// that Canvas, so at most one added Canvas exists at a time.
        /// </summary>
        private bool bAddCanvas = false; 
        private Canvas mCanvas;

        public IconLoader mIconLoader = new IconLoader();
        private PanelLuckyBoxView ParentView;

        private Image mDrawTipImage;

        private GameObject mBtnDraw;
        private Text mDrawText;
        private Image mDrawMoney;

        private GameObject mRotationEffect;
        /// <summary>
        /// Spawns the wheel cells; UpdateDrawItem asks it for one cell per FreeHeroList row.
        /// </summary>
        private MultplyItem mDrawItemMultp;
        private GameObject mItemTipsView;
        private Text mItemName;
        private Text mItemDesc;

        private Text mTimesText;
        private Text mTimesDesc;

        private Text mTipsAllHeroText;
        private Text mTipsFreeText;
        private Text mTipsTimesText;

        /// <summary>
        /// The cell that carries the hit effect after a spin stops, so OnRotationEnd and OnHide can
        /// remove the effect from it.
        /// </summary>
        private GameObject CurHitEffectObj = null;

        /// <summary>
        /// Cells in creation order; StartEffectRotation walks this list by index, so this order is
        /// the order the highlight visits.
        /// </summary>
        private List<GameObject> mDrawItemList = new List<GameObject>();
        private XDictionary<int, GameObject> mDrawItemIdDic = new XDictionary<int, GameObject>();

        /// <summary>
        /// Replaced in Init by the lucky wheel table's list; each index here matches the cell
        /// created with that index.
        /// </summary>
        private List<TBL.X_LuckyWheelItem.Data.Values> FreeHeroList = new List<TBL.X_LuckyWheelItem.Data.Values>();
        /// <summary>
        /// Non-null means a draw result has arrived but has not been shown yet; FinishPendingDraw
        /// uses null as "nothing pending".
        /// </summary>
        private List<proto.PbItem> RealGetItem = null;

        /// <summary>
        /// features_type values that make a click or a reward open hero views instead of an item
        /// tip.
        /// </summary>
        private const int Hero_Type = 18;
        private const int Skin_Type = 11;

        /// <summary>
        /// Table row id of the won entry, compared against each cell's "DrawId" tag while spinning.
        /// </summary>
        private int CurDrawId = 0;
        /// <summary>
        /// Index of the last highlighted cell; it becomes -1 after the last cell so the next step
        /// starts again at index 0.
        /// </summary>
        private int CurEffectIndex = 0;
        /// <summary>
        /// Realtime of the last highlight step, used to space steps by RotationInitTime.
        /// </summary>
        private float CurCdTime = 0f;
        private uint CurNextFreeTime = 0;
        /// <summary>
        /// Index of the won cell, set the first time the highlight reaches it in a spin.
        /// </summary>
        private int CurSuccessIndex = 0;
        /// <summary>
        /// Seconds left in the countdown shown in mTimesText.
        /// </summary>
        private uint CurNextFreeCdTime = 0;

        /// <summary>
        /// Counts how many times the highlight has landed on the won cell in the current spin.
        /// </summary>
        private int RotationTimes = 0;
        /// <summary>
        /// Realtime of the last countdown tick.
        /// </summary>
        private float SecondTime = 0;

        /// <summary>
        /// Background codes from the wheel table; each selects a sprite, name color and effect in
        /// SetDrawItemInfo.
        /// </summary>
        private const int Normal_Type = 103;
        private const int Silver_Type = 102;
        private const int Gold_Type = 101;

        /// <summary>
        /// Seconds between highlight steps; it grows during the slowdown and is reset to 0.03
        /// whenever the spin handler is removed and in OnHide.
        /// </summary>
        private float RotationInitTime = 0.03f;

        private string NormalBg = "BoxNormalBg";
        private string SilverBg = "BoxSpecialBg";
        private string GoldBg = "BoxSpecialBg1";

        private Color NormalColor = new Color(0f, 0.16862746f, 0.2f);
        private Color GoldColor = new Color(0.5921569f, 0.32156864f, 0.003921569f);

        /// <summary>
        /// Blocks new draw clicks while the purchase dialog is open or a spin is running.
        /// </summary>
        private bool isInDraw = false;

		/// <summary>
		/// The delegates are kept in fields so the same instance that was added to gTimer is passed
		/// to its remove calls.
		/// </summary>
		private Action<TimeoutInfo> mOnRotationEnd;
		private Func<float, bool> mUpdateRotationItem;
		private Func<float, bool> mUpdateNextFreeTime;
		
        /// <summary>
        /// Fields must be assigned before Init, since Init reads RootObj and later steps read
        /// ParentView.
        /// </summary>
        public PanelStoreLuckyWheel(GameObject obj, PanelLuckyBoxView view)
        {
            RootObj = obj;
            ParentView = view;
            Init();
        }

        public bool IsInDraw
        {
            get { return isInDraw; }
            set { isInDraw = value; }
        }

        /// <summary>
        /// Resolves every child by path from RootObj; a missing path leaves a field that later
        /// calls use. Cells are not built here but in OnShow.
        /// </summary>
        public override void Init()
        {
            FreeHeroList = TBL.X_LuckyWheelItem.Data.list;

            mDrawTipImage = RootObj.GetChildUIScript<Image>("DrawTipsView");

            mBtnDraw = RootObj.FindChildObj("DrawTipsView/DarwTips/DrawBtn");
            mDrawText = mBtnDraw.GetChildUIScript<Text>("Text");
            mDrawMoney = mBtnDraw.GetChildUIScript<Image>("Money");

            mRotationEffect = RootObj.FindChildObj("DrawItemContains/RotationEffect");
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

            SetText();

            InitEvent();
        }

        public override void InitEvent()
        {
            // The root handler hides the item tip on any click on the page; the draw button hides
            // it too before its own work.
            UGUIClickHandler.Get(mBtnDraw).onPointerClick += OnDrawClick;
            UGUIClickHandler.Get(RootObj).onPointerClick += OnClickNone;
        }

        public override void OnDestroy()
        {

        }

        public override void Update()
        {
           
        }

        /// <summary>
        /// Static captions only; the draw button's price text is set separately in SetDrawBtn.
        /// </summary>
        private void SetText()
        {
            mTipsAllHeroText.SetTextById(30332);
            mTipsTimesText.SetTextById(30381);
            mTimesDesc.SetTextById(30392);
        }

        /// <summary>
        /// A Canvas is added to RootObj once per hide before it is deactivated, and removed again
        /// in OnShow.
        /// </summary>
        public override void OnHide()
        {
            if (!bAddCanvas)
            {
                mCanvas = RootObj.AddComponent<Canvas>();
                bAddCanvas = true;
            }
            
            RootObj.SetActive(false);
            isInDraw = false;
            mRotationEffect.SetActive2(false);
            // The spin handler and the pending result timer are both cancelled. Any granted
            // reward is shown at once, and clicks on PanelTopView are turned back on.
            SetUpdate_mUpdateRotationItem(false);
			GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
            FinishPendingDraw();
            
            // The hit effect lingers on a cell after a spin, so it is cleared here even when no
            // draw is pending.
            if (CurHitEffectObj != null)
            {
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            }

            // Resets spin state so the next draw starts with a fresh pass count and the fastest
            // step interval.
            RotationTimes = 0;
            RotationInitTime = 0.03f;
        }

        /// <summary>
        /// DestroyImmediate removes the Canvas added by OnHide at once rather than at the end of
        /// the frame, before the cells and tips are refreshed.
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
            UpdateActiveState();
            UpdateDrawItem();
            SetTipsUp();
            SetUpdateTime();
        }

        /// <summary>
        /// Same cancellation as OnHide without hiding the page: the spin stops and any result is
        /// shown straight away.
        /// </summary>
        public void OnSystemOpen()
        {
            mRotationEffect.SetActive2(false);
            SetUpdate_mUpdateRotationItem(false);
			GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
            FinishPendingDraw();
        }

        /// <summary>
        /// RealGetItem is cleared before ShowDrawItem, so a second call, or a later OnRotationEnd
        /// path through here, returns early instead of showing the reward twice.
        /// </summary>
        private void FinishPendingDraw()
        {
            if (RealGetItem == null)
            {
                return;
            }
            List<proto.PbItem> items = RealGetItem;
            RealGetItem = null;
            RotationTimes = 0;
            isInDraw = false;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
            ShowDrawItem(CurDrawId, items);
        }

        private void UpdateActiveState()
        {
            SetDrawBtn();
        }

        /// <summary>
        /// The tip draws at the parent canvas order plus 4, above the name canvases of silver and
        /// gold cells, which use the parent order itself.
        /// </summary>
        private void SetTipsUp()
        {
            Canvas textCanvas = mItemTipsView.GetComponent<Canvas>();
            textCanvas.overrideSorting = true;
            textCanvas.sortingOrder = ParentView.GetCanvasOrder() + 4;
        }

        private void HideTipsView()
        {
            mItemTipsView.SetActive2(false);
        }

        /// <summary>
        /// The tip is placed at a position the parent view provides for the cell index.
        /// </summary>
        private void SetItemTipsViewDesc(GameObject obj, TBL.X_Item.Data.Values itemData, TBL.X_LuckyWheelItem.Data.Values boxData, int index)
        {
            Vector3 pos = ParentView.GetItemTipViewByIndex(index);
            mItemTipsView.SetActive2(true);
            mItemName.SetTextById(itemData.name);
            mItemDesc.SetTextById(boxData.description);
            mItemTipsView.transform.SetAnchoridPosition(pos);
        }

       

        /// <summary>
        /// Each call to CreateDrawItem appends to mDrawItemList and mDrawItemIdDic.
        /// </summary>
        private void UpdateDrawItem()
        {
            if (mDrawItemMultp != null)
            {
                mDrawItemMultp.SetAndExeOnInit(FreeHeroList.Count, CreateDrawItem);
            }
        }

        private void CreateDrawItem(Transform trans, int index)
        {
            mDrawItemList.Add(trans.gameObject);
            SetDrawItemInfo(trans, index);
        }

        /// <summary>
        /// Example: background 101 gives GoldBg, GoldColor and the BoxGold effect; 102 gives
        /// SilverBg, NormalColor and BoxSilver; any other code gives NormalBg with no effect.
        /// </summary>
        private void SetDrawItemInfo(Transform trans, int index)
        {
            TBL.X_LuckyWheelItem.Data.Values data = FreeHeroList[index];

            int id = data.item_id;
            int bgType = data.background;
            Vector3 pos = ParentView.GetDrawItemPosition(index);
            StoreDrawItemDesc desc = trans.GetComponent<StoreDrawItemDesc>();

            TBL.X_Item.Data.Values itemData;
            Color color = bgType == Gold_Type ? GoldColor : NormalColor;
            string bgSprite = bgType == Gold_Type ? GoldBg : bgType == Silver_Type ? SilverBg : NormalBg;

            bool isSilverOrGold = (bgType == Gold_Type || bgType == Silver_Type);
            if (isSilverOrGold)
            {
                eUIEffectType effectTpe = bgType == Gold_Type ? eUIEffectType.BoxGold : eUIEffectType.BoxSilver;
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(effectTpe, trans, new Vector3(0, 25f),default(Vector3), default(Vector3), string.Empty);

                // Silver and gold cells keep a separate canvas for the name so it sorts at the
                // parent order, alongside the effect created above.
                Canvas textCanvas = desc.mCanvasItem.gameObject.GetComponent<Canvas>();
                textCanvas.overrideSorting = true;
                textCanvas.sortingOrder = ParentView.GetCanvasOrder();
            } else
            {
                // Normal cells lose the name's own canvas; the GraphicRaycaster is destroyed ahead
                // of the Canvas it depends on.
                GameObject.Destroy(desc.mCanvasItem.gameObject.GetComponent<GraphicRaycaster>());
                GameObject.Destroy(desc.mCanvasItem.gameObject.GetComponent<Canvas>());
            }

           

            desc.ItemName.color = color;
            Sprite bgSpriteObj = UIGlobalFunction.Instance.GetResourceCommonSpriteByName(bgSprite);
            desc.ItemLeftBg.sprite = bgSpriteObj;
            desc.ItemRightBg.sprite = bgSpriteObj;

            desc.BlackBg.SetActive2(false);
            desc.RemoveTag.SetActive2(false);

            desc.mNumberView.SetActive2(false);
            // The count badge appears only for counts above 1, so a single item shows no number.
            if (data.item_count > 1)
            {
                desc.mNumberView.SetActive2(true);
                desc.NumText.SetText(data.item_count.ToString());
            }
            if (TBL.X_Item.Data.map.TryGetValue(id, out itemData))
            {
                // Any special_icon other than the string "0" names a sprite that replaces the
                // item's own icon.
                if (data.special_icon!="0")
                {
                    desc.ItemIcon.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName(data.special_icon);
                } else
                {
                    desc.ItemIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(id);
                }

                desc.ItemName.SetTextById(itemData.name);
            }

            mDrawItemIdDic.Add(data.id, trans.gameObject);

            // These tags are read back by the click handler and by StartEffectRotation to link a
            // cell to its table row, item and position.
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawId", data.id);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawItemId", id);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "Index", index);
            

            // Existing handlers are cleared first so a reused cell does not end up with two click
            // handlers.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += ShowPreViewHeroOrSkin;
            trans.SetAnchoridPosition(pos);
        }

        private bool OnClickNone(GameObject obj, PointerEventData data)
        {
            HideTipsView();
            return true;
        }

        /// <summary>
        /// Returns false without opening anything when FuncOpenUtils reports the item locked.
        /// Heroes and skins open the hero detail panel, where a skin resolves to its hero id. Any
        /// other item shows the tip with the wheel row's description.
        /// </summary>
        private bool ShowPreViewHeroOrSkin(GameObject obj, PointerEventData data)
        {
            UIGlobalFunction instance = UIGlobalFunction.Instance;
            int itemId = instance.GetDataByObj(obj, "DrawItemId");
            int drawId = instance.GetDataByObj(obj, "DrawId");
            int index = instance.GetDataByObj(obj, "Index");

            IntXY openParm = new IntXY(7, itemId);
            if (!FuncOpenUtils.IsOpen(openParm))
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }

            TBL.X_Item.Data.Values values;
            if (TBL.X_Item.Data.map.TryGetValue(itemId, out values))
            {
                if (values.features_type == Hero_Type || values.features_type == Skin_Type)
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = values.features_type == Skin_Type ? instance.GetSkinInfoById(itemId).heroId : itemId;
                    ParentView.HidePanel(true);
                    PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN",null);
                }
                else
                {
                    TBL.X_LuckyWheelItem.Data.Values boxValues;
                    if (TBL.X_LuckyWheelItem.Data.map.TryGetValue(drawId, out boxValues))
                    {
                        SetItemTipsViewDesc(obj, values,boxValues, index);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Clicks on PanelTopView stay off until the reward is shown. The spin resumes from the
        /// current CurEffectIndex rather than from cell 0.
        /// </summary>
        public void OnDrawSuccessRsp(int DrawId, List<proto.PbItem> RealId)
        {
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", false);
            RealGetItem = RealId;
            CurDrawId = DrawId;
            SetUpdate_mUpdateRotationItem(true);
            ParentView.SetRedPoint();
            UpdateActiveState();
        }

        /// <summary>
        /// Removing the handler also resets RotationInitTime, so every stop, whether natural or
        /// cancelled, leaves the next spin starting fast.
        /// </summary>
        private void SetUpdate_mUpdateRotationItem(bool add)
		{
			if ( add )
			{
				if ( mUpdateRotationItem == null )
				{
					mUpdateRotationItem = UpdateRotationItem;
				}
				GlobalLogic.gTimer.AddUpdateHandler(mUpdateRotationItem);
			}
			else if ( mUpdateRotationItem != null )
			{
                RotationInitTime = 0.03f;
				GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateRotationItem);
			}
		}

        /// <summary>
        /// A step happens only when at least RotationInitTime of real time has passed since the
        /// last one, so a longer interval slows the highlight.
        /// </summary>
        private bool UpdateRotationItem(float t)
        {
            float deltaTime = Time.realtimeSinceStartup - CurCdTime;
            if (deltaTime >= RotationInitTime)
            {
                StartEffectRotation();
                CurCdTime = Time.realtimeSinceStartup;
            }
            return false;
        }

        /// <summary>
        /// The loop body runs at most once because of the break; it moves the highlight one cell
        /// forward, and does nothing if the next index is past the list end.
        /// </summary>
        private void StartEffectRotation()
        {
            int index = CurEffectIndex + 1;
            int length = mDrawItemList.Count;

            while (index < length)
            {
                GameObject item = mDrawItemList[index];
                int drawId = UIGlobalFunction.Instance.GetDataByObj(item, "DrawId");
                int itemId = UIGlobalFunction.Instance.GetDataByObj(item, "DrawItemId");
                CurEffectIndex = index;

                // When the last cell is reached, -1 is stored so the following step computes index
                // 0.
                if (CurEffectIndex  == (length - 1))
                {
                    CurEffectIndex = -1;
                }

                // Each arrival on the won cell counts as one pass and records its index.
                if (drawId == CurDrawId)
                {
                    CurSuccessIndex = index;
                    RotationTimes++;
                }

                //计算反向应停在的位置
                int leftIndex = CurSuccessIndex - CurEffectIndex;
                // Example: won cell 10, current 6 gives 4 steps ahead; won cell 2, current 12
                // gives -10 + 14 = 4. Distance 0 means the highlight is on the won cell.
                leftIndex = leftIndex < 0 ? leftIndex + 14 : leftIndex;

                // From the third pass on, each of the last six steps lengthens the interval, and
                // the increments add up: 4 steps left adds (6 - 4) * 0.02 = 0.04 s.
                if (RotationTimes >= 3 && leftIndex <= 6 && leftIndex > 0)
                {
                    RotationInitTime += (6 - leftIndex) * 0.02f;
                }

                mRotationEffect.transform.SetParent(item.transform);
                mRotationEffect.transform.SetLocalPositionX(0);
                mRotationEffect.transform.SetLocalPositionY(0);
                mRotationEffect.SetActive2(true);

                // The spin stops on the fourth arrival at the won cell. Any earlier timeout is
                // removed first so only one OnRotationEnd is pending, and it fires 3 s later.
                if (RotationTimes >= 4 && drawId == CurDrawId)
                {
                    SetUpdate_mUpdateRotationItem(false);
                    mRotationEffect.SetActive2(false);

                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxDrawItemEffect, item.transform, default(Vector3), default(Vector3), default(Vector3), string.Empty);
                    CurHitEffectObj = item;
                    GlobalLogic.gTimer.RemoveTimeout(mOnRotationEnd);
					mOnRotationEnd = OnRotationEnd;
					GlobalLogic.gTimer.SetTimeout(mOnRotationEnd, 3f);
                }

                break;
            }
        }

        /// <summary>
        /// Mirrors FinishPendingDraw and also removes the hit effect; RealGetItem is cleared after
        /// the reward is shown.
        /// </summary>
        private void OnRotationEnd(TimeoutInfo t)
        {
            RotationTimes = 0;
            isInDraw = false;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
			SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            ShowDrawItem(CurDrawId, RealGetItem);
            RealGetItem = null;
        }

        /// <summary>
        /// Only the first item of the result is shown. Heroes and skins open the trial hero view;
        /// other items get a tip with a note and the item count.
        /// </summary>
        private void ShowDrawItem(int drawId, List<proto.PbItem> realItem)
        {
            TBL.X_Item.Data.Values values;
            proto.PbItem item = realItem[0];
            if (TBL.X_Item.Data.map.TryGetValue((int)item.id, out values))
            {
                int type = values.features_type;
                if (type == Hero_Type || type == Skin_Type)
                {
                    List<int> mShowTrialHeroList = new List<int>();
                    mShowTrialHeroList.Add((int)item.id);
                    object[] parms = new object[] { mShowTrialHeroList,0,0 };
                    PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW",parms);
                }
                else
                {
                    PanelTipsWithBtn.TipParams tipsParm = new PanelTipsWithBtn.TipParams();
                    ItemdataInfo titem = new ItemdataInfo();
                    titem.ItemId = item.id;
                    titem.ItemCnt = item.count;
                    tipsParm.Items = new List<ItemdataInfo>();
                    tipsParm.Items.Add(titem);
                    tipsParm.NoteContent = ExtensionMethods.GetStringById(30216);
                    tipsParm.PanelType = PanelTipsWithBtn.TipWithBtnPanelType.ITEMS_TYPE_WITH_NOTE;
                    PanelTipsWithBtn view = UIPanelManager.ShowTipsWithBtnInTopCanvas(tipsParm);
                }
            }
        }

        private void SetDrawItemBlack(int ItemId)
        {
            XList<KeyValuePair<int,GameObject>> itemList = mDrawItemIdDic.GetList();
            for (int i = 0, length = itemList.Count; i < length; i++)
            {
                KeyValuePair<int, GameObject> pair = itemList[i];
                if (pair.Key == ItemId)
                {
                    GameObject item = pair.Value;
                    StoreDrawItemDesc desc = item.GetComponent<StoreDrawItemDesc>();
                    desc.BlackBg.SetActive2(true);
                    desc.RemoveTag.SetActive2(true);
                }
            }

            UpdateActiveState();
        }

        /// <summary>
        /// The price row is keyed by the player's lucky wheel count. A consume count of 0 shows
        /// string 30342 in place of a number, and no price row leaves the button unchanged.
        /// </summary>
        private void SetDrawBtn()
        {
            DataPlayerInfo dpi = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            bool isFreeHero = dpi.IsFreeHeroOver;
            int time = dpi.GetLuckyWheelTimes();

            TBL.X_LuckyWheelPrice.Data.Values values;
            if ( TBL.X_LuckyWheelPrice.Data.map.TryGetValue(time,out values))
            {
                string itemStr = values.consume_item_count == 0 ? ExtensionMethods.GetStringById(30342) : values.consume_item_count.ToString();
                mDrawText.SetText(itemStr);
                mDrawMoney.sprite = UIGlobalFunction.Instance.GetIconByItemId(values.consume_item_id);
            }
            
        }

        /// <summary>
        /// The dialog's close callback clears isInDraw, so a dialog closed without buying
        /// re-enables the button. With no price row for the current count, nothing opens and
        /// isInDraw stays false.
        /// </summary>
        private bool OnDrawClick(GameObject obj, PointerEventData data)
        {
            HideTipsView();
            if (!isInDraw)
            {
                // When the request is still on cooldown, isInDraw stays false and no dialog opens.
                if (!ReqCDTool.Instance.CheckCDTime(131392))
                {
                    int time = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetLuckyWheelTimes();
                    TBL.X_LuckyWheelPrice.Data.Values values;
                    if ( TBL.X_LuckyWheelPrice.Data.map.TryGetValue(time,out values))
                    {
                        BuyItemTipsParm parm = BuyItemTipsParm.Get();
                        parm.BuyType = values.consume_item_id;
                        parm.Price = values.consume_item_count;
                        parm.ItemType = PanelBuyItemTipsView.ItemType.LUCKYWHEEL;
                        parm.CloseCallBack = SetIsInDraw;
                        isInDraw = true;
                        PanelBuyItemTipsView view = UIPanelManager.ShowBuyItemTips(parm);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Used as the purchase dialog's close callback; it also turns PanelTopView clicks back on.
        /// </summary>
        private void SetIsInDraw()
        {
            isInDraw = false;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView",true);
        }

        /// <summary>
        /// Example: server time 100000 gives 100000 / 86400 + 1 = 2, so the next boundary is 172800
        /// and the countdown starts at 72800 seconds.
        /// </summary>
        private void SetUpdateTime()
        {
            uint nowTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            uint secondTime = 24 * 3600;
            uint coefficient = (nowTime / secondTime) + 1;
            uint nextFreeTime = coefficient * secondTime;

            if ( nextFreeTime > nowTime)
            {
                CurNextFreeCdTime = nextFreeTime - nowTime;
                SetUpdate_mUpdateNextFreeTime(true);
            }
        }

        /// <summary>
        /// SecondTime starts at 0, so the first frame ticks at once. The value is unsigned, so the
        /// check fires on reaching exactly 0, after which the next day's countdown is computed.
        /// </summary>
        private bool UpdateNextFreeCd(float t)
        {
            float deltaTime = Time.realtimeSinceStartup - SecondTime;
            if (deltaTime >= 1)
            {
                CurNextFreeCdTime--;
                mTimesText.SetText(TimeUtil.FormatTime(CurNextFreeCdTime, 3));
                SecondTime = Time.realtimeSinceStartup;

                if (CurNextFreeCdTime <= 0)
                {
                    SetUpdate_mUpdateNextFreeTime(false);
                    SetUpdateTime();
                }
            }
            return false;
        }

        /// <summary>
        /// Same add and remove pattern as the spin handler, using the cached delegate so removal
        /// matches what was added.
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
            else if (mUpdateNextFreeTime != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateNextFreeTime);
            }
        }
		
		/// <summary>
		/// Guards Dispose so a second call returns before touching fields that are already
		/// released.
		/// </summary>
		private bool mIsDisposed;
		public override void Dispose()
		{
			if (mIsDisposed)
			{
				return;
			}
			// Base cleanup runs first. Each field is then reassigned with whatever TryDispose
			// returns, and both timer handlers and the pending timeout are removed so none fires
			// after disposal.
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
			mTipsFreeText = mTipsFreeText.TryDispose();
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
