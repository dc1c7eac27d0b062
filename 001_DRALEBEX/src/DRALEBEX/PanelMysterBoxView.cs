/*
 * Drives a mystery-box draw panel: the current pool's items sit on up to fourteen surfaces of a
 * rotating group, and each draw spins the group until the won item reaches the front, then shows
 * the reward. Init gathers surfaces, widgets and pool data from the player info, and OnShow builds
 * or refreshes the item objects and the draw button. A button click opens a purchase tip whose
 * callbacks clear the in-draw flag. OnDrawSuccuss then runs RotateMysterGroup, a three-second
 * tween, a one-second timeout into OnRotationEnd, a bounce tween and finally ShowDrawItem.
 * CurFirstItemIndex and CurFiestAngle carry the wheel's position from one draw to the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;
using TBL;
using dataconfig;
using UnityEngine.EventSystems;
using DG.Tweening;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    public class PanelMysterBoxView : BasePanelAdapter
    {
        #region UI

        /// <summary>
        /// Filled by Init from polySurface0 to polySurface13, skipping names that are not found, so
        /// it holds at most fourteen entries in surface order.
        /// </summary>
        private List<GameObject> mDrawItemPosition;//8个摆放位置
        private GameObject mDrawBtn;//抽卡按钮
        private Image mPriceImage;//抽卡消耗图标
        private Text mPriceText;//抽卡消耗花费
        private Text mTimeLimitDesc;//抽卡道具限时描述
        private Text mLimitTime;//限时
        private Transform mMysterGroup;//抽卡道具组
        /// <summary>
        /// One instantiated prefab per entry of CurMysteryBoxList, in the same order, so index i of
        /// this list, of the config list and of mDrawItemPosition all refer to the same slot.
        /// </summary>
        private List<GameObject> mDrawItemObj;//抽卡道具
        private GameObject mLight;
        #endregion

        private int CurGroupId;//当前池子ID boxId;
        private uint CurDrawType; //消耗货币类型
        /// <summary>
        /// Guards OnDrawBtnClick against a second purchase tip. It is cleared by either tip
        /// callback, by ShowDrawItem and by OnHide.
        /// </summary>
        private bool isInDarw = false;//是否在抽卡中
        private bool isInShowItem = false;//是否显示抽到的道具
        private const int Hero_Type = 18;
        private const int Skin_Type = 11;
        private const int Normal_Type = 103;
        private const int Silver_Type = 102;
        private const int Gold_Type = 101;
        private List<dataconfig.x_mysterybox_conf> CurMysteryBoxList = new List<x_mysterybox_conf>();//当前池子数据
        private List<uint> mUnUseDrawItemList = new List<uint>();//当前池子未抽过道具的ID
        /// <summary>
        /// Maps the config id of each pool entry to its prefab instance. RotateMysterGroup,
        /// OnRotationEnd and SetDrawItemBlack use it to find the drawn item's object.
        /// </summary>
        private XDictionary<int, GameObject> mItemIdObjDic = new XDictionary<int, GameObject>();//ItemId-GameObject 字典
        /// <summary>
        /// Close to 360/14, so fourteen steps add up to 359.8 degrees, just under a full turn of
        /// the group.
        /// </summary>
        private float SpacingAngle = 25.7f;                     //物品相差的角度
        /// <summary>
        /// Slot index the group was last turned to. GetAngleByIndex measures the next turn from
        /// here and overwrites it, and SetOverlayItemsOnRotationEnd picks the two front items
        /// relative to it.
        /// </summary>
        private int CurFirstItemIndex = 8;                      //第一个物品Prefab索引
        /// <summary>
        /// Accumulated target angle of the last turn, kept in the range 0 to 360 by
        /// GetAngleByIndex, so successive draws turn relative to where the wheel already stands.
        /// </summary>
        private float CurFiestAngle = 0;                        //第一个物品旋转到的角度
        private float AdjustAngle = 0f;                         //校正一下，确保一个item转到两个item之间
        private float LastFirstAngle = 0;                       //记录上一个转到的Item
        private int curRotateTimes = 0;
        private const int RotateTimes = 3;                      //自转次数
        private int curMysterId = 0;                            //当前抽到的item的ID  战斗中道具和
        private float acceleration = -0.5f;                     //自转到一定程度进入减速，计算出来的加速度
        private float speed = 3f;                               //自转到一定程度进入减速，初始速度

        private GameObject mScene = null;
        /// <summary>
        /// Taken from the canvas manager when the panel object is constructed. Items are turned to
        /// face this camera's position both when placed and on every throttled update.
        /// </summary>
        private UnityEngine.Camera camera = UICanvasManager.Instance.CameraMyster;
        #region UI_EFFECT
        private GameObject mLastUpObj = null;
        private GameObject mLastDownObj = null;
        private GameObject mGrowEffectObj = null;
        private Transform GrowEffect = null;
        private Transform ObEffect = null;
        private Transform PickEffect = null;
        /// <summary>
        /// Kept so OnHide can kill the spin if the panel closes while a draw animation is still
        /// running.
        /// </summary>
        private Tweener RotationTween = null;
        private Tweener GetTween = null;
        #endregion
        private Text mTipsText = null;
        private GameObject mBg = null;
        private int lastUpIndex = 0;
        private int lastDownIndex = 0;
        private bool mIsDisposed = false;
        private MysterBoxItemDesc lastDesc = null;
        private bool isFirstTimes = true;

        /// <summary>
        /// Registers the top bar as an affiliated panel and builds its parameters from fixed ids,
        /// so the top view opens together with this panel.
        /// </summary>
        public PanelMysterBoxView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MYSTERBOX_PATH);

            AffiliatedPanelParam affparam = new AffiliatedPanelParam();

            affparam.ModelId = 59;      //Tip:前端看模块借来显示金币钻石的模块的ID，后台并不关心
            affparam.PanelName = "PanelTopView";
            OpenTopViewParam opTopViewParam = UIPanelManager.GetTopViewParam(30396, 61, 0);
            affparam.Params = opTopViewParam;

            AddAffiliatedPanel(affparam);
        }

        /// <summary>
        /// Has to run before OnShow, because CreateMysterItem and UpdateMysterItem index
        /// mDrawItemPosition and read CurMysteryBoxList and mUnUseDrawItemList, all of which are
        /// set here.
        /// </summary>
        public override void Init()
        {
            //初始化8个摆放位置
            if (mDrawItemPosition == null)
            {
                mDrawItemPosition = new List<GameObject>();
            }
            mDrawItemPosition.Clear();
            string path = "MysteryBox/group2/polySurface";
            // Only the surfaces that exist are added, so a missing polySurface name shifts every
            // later surface down by one index.
            for (int i = 0; i < 14; i++)
            {
                string ObjPath = path + i;
                GameObject obj = FindChildObj(ObjPath);
                if (obj != null)
                {
                    mDrawItemPosition.Add(obj);
                }
            }

            //初始化界面上的内容等
            mBg = FindChildObj("Bg");
            mGrowEffectObj = FindChildObj("MysteryBox/GrowEffect");
            mDrawBtn = FindChildObj("ButtonView/DrawButton");
            mPriceImage = mDrawBtn.GetChildUIScript<Image>("PriceImage");
            mPriceText = mDrawBtn.GetChildUIScript<Text>("Text");
            mTimeLimitDesc = GetChildUIScript<Text>("ButtonView/TimesTips/TimesText");
            mLimitTime = GetChildUIScript<Text>("ButtonView/TimesTips/Times");
            mTipsText = GetChildUIScript<Text>("ButtonView/TipsText");
            mTipsText.SetTextById(30397);
            UIGlobalFunction.Instance.SetTextAttrByLine(mTipsText, 3);
            mMysterGroup = GetChildUIScript<Transform>("MysteryBox/group2");

            //初始化灯光和背景
            mLight = UICanvasManager.Instance.MysterLight.gameObject;

            //获取池子信息
            DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
            mScene = DataManager.Instance.mCurScene;
            // Type codes 4 and 3 are read from the player's current draw data and stored as the
            // currency type and the pool id.
            CurDrawType = playerInfo.GetCurDrawDataByType(4);
            CurGroupId = (int)playerInfo.GetCurDrawDataByType(3);
            mUnUseDrawItemList = playerInfo.GetUnDrawItemList();
            // The pool's config entries fix how many items are created and which slot each one
            // takes.
            CurMysteryBoxList = MysteryBoxConfigExt.GetMysterBoxByGroupId(CurGroupId);


        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mDrawBtn).onPointerClick += OnDrawBtnClick;
            UGUIClickHandler.Get(mBg).onPointerClick += OnClickOther;
        }

        /// <summary>
        /// Clicking the background only closes any open item tip. Returning true is what the click
        /// handler gets back from this delegate.
        /// </summary>
        bool OnClickOther(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelMysterItemTipsView");
            return true;
        }

        /// <summary>
        /// Reverses what OnHide does to the scene and the light: the main scene stays hidden while
        /// this panel is visible and the mystery light stays on.
        /// </summary>
        public override void OnBack()
        {
            mScene.SetActive2(false);
            mLight.SetActive2(true);
        }

        public override void OnDestroy()
        {

        }

        /// <summary>
        /// Stops every part of a running draw: the billboard update, the pending OnRotationEnd
        /// timeout, all three effects and both tweens. Without this, a callback could fire after
        /// the panel is hidden. Clearing isInDarw lets a reopened panel accept clicks again.
        /// </summary>
        public override void OnHide()
        {
            SetCDtimerHandler(false);
            mScene.SetActive2(true);
            mLight.SetActive2(false);
            isInDarw = false;
            GlobalLogic.gTimer.RemoveTimeout(OnRotationEnd);
            if (GrowEffect != null)
            {
                GrowEffect.gameObject.SetActive2(false);
            }
            if (ObEffect != null)
            {
                ObEffect.gameObject.SetActive2(false);
            }
            if (PickEffect != null)
            {
                PickEffect.gameObject.SetActive2(false);
            }
            if (RotationTween != null && RotationTween.IsPlaying())
            {
                RotationTween.Kill();
            }
            if (GetTween != null && GetTween.IsPlaying())
            {
                GetTween.Kill();
            }
            UIPanelManager.HidePanelByNameFromStack("PanelMysterItemTipsView");
        }

        /// <summary>
        /// Turns on the dedicated mystery camera, builds or refreshes the items, refreshes the
        /// price and end time, and sets the draw-order layering for the current front slot.
        /// </summary>
        public override void OnShow()
        {
            UICanvasManager.Instance.EnableMysterCamera(true);
            CreateMysterItem();
            UpdateDrawBtn();
            SetEndTimeText();
            mScene.SetActive2(false);
            mLight.SetActive2(true);
            SetOverlayItemsOnRotationEnd();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// The mIsDisposed flag makes a second call return at once, so base.Dispose and the
        /// TryDispose calls run only once.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.Dispose();
            mDrawItemPosition = mDrawItemPosition.TryDispose();
            mDrawBtn = mDrawBtn.TryDispose();
            mPriceImage = mPriceImage.TryDispose();
            mPriceText = mPriceText.TryDispose();
            mTimeLimitDesc = mTimeLimitDesc.TryDispose();
            mLimitTime = mLimitTime.TryDispose();
            mMysterGroup = mMysterGroup.TryDispose();
            mDrawItemObj = mDrawItemObj.TryDispose();
            mItemIdObjDic = mItemIdObjDic.TryDispose();
            mLastUpObj = mLastUpObj.TryDispose();
            mLastDownObj = mLastDownObj.TryDispose();
            mGrowEffectObj = mGrowEffectObj.TryDispose();
            GrowEffect = GrowEffect.TryDispose();
            ObEffect = ObEffect.TryDispose();
            PickEffect = PickEffect.TryDispose();
            RotationTween = RotationTween.TryDispose();
            mScene = mScene.TryDispose();
            mLight = mLight.TryDispose();
            mBg = mBg.TryDispose();
        }

        /// <summary>
        /// Value type 8 of the draw data is turned into a UTC date by TimeUtil and written into
        /// text 30345 in the form year-month-day hour:minute:second.
        /// </summary>
        private void SetEndTimeText()
        {
            DateTime EndTime = TimeUtil.GetUtcDate(DataManager.Instance.PlayerInfo.GetCurDrawDataByType(8));
            string timeStr = EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            mTimeLimitDesc.SetTextById(30345, timeStr);
        }

        //抽卡按钮事件 检测道具类型  确定是否弹出二级确认框
        bool OnDrawBtnClick(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelMysterItemTipsView");
            // A click while a tip is already pending is ignored, apart from closing the item tip
            // above.
            if (!isInDarw)
            {
                isInDarw = true;
                DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
                // Type codes 1 and 2 of the draw data give the price and its currency.
                // UpdateDrawBtn reads the same codes, so the tip and the button show the same
                // cost.
                int costNum = (int)playerInfo.GetCurDrawDataByType(1);
                int groupId = CurGroupId;
                int costType = (int)playerInfo.GetCurDrawDataByType(2);

                //是钻石一定要二次确认
                BuyItemTipsParm param = BuyItemTipsParm.Get();

                param.BuyNum = 1;
                param.BuyType = costType;
                param.Price = costNum;
                param.MallId = 0;
                param.GroupId = groupId;
                param.ItemType = PanelBuyItemTipsView.ItemType.DRAWBOX;

                PanelBuyItemTipsView panelBuy = UIPanelManager.ShowBuyItemTips(param);
                // Both the close and the confirm callbacks only clear isInDarw, so either outcome
                // makes the button usable again.
                panelBuy.CloseBtnCallBack = OnCancelRecharge;
                panelBuy.SureBtnCallBack = OnCancelRecharge;

            }
            return true;
        }

        /// <summary>
        /// Gives each item canvas a sorting order equal to its list index plus one (1 to 14), so
        /// later slots draw over earlier ones before the two front items are raised above them.
        /// </summary>
        private void SetCanvasIndex()
        {
            if (mDrawItemObj == null)
            {
                return;
            }
            for (int i = 0; i < mDrawItemObj.Count; i++)
            {
                GameObject obj = mDrawItemObj[i];
                Canvas itemSurface = obj.GetComponent<Canvas>();
                if (itemSurface != null)
                {
                    itemSurface.sortingOrder = i + 1;
                }
            }
        }

        /// <summary>
        /// Uses the slots two and three after CurFirstItemIndex, wrapped at 14, as the front pair
        /// and lifts them to orders 17 and 16, above every order from SetCanvasIndex. Example:
        /// index 8 gives 10 and 11, index 12 gives 14 and 15, which wrap to 0 and 1.
        /// </summary>
        private void SetOverlayItemsOnRotationEnd()
        {
            SetCanvasIndex();
            int upIndex = CurFirstItemIndex + 2;
            int downIndex = CurFirstItemIndex + 3;
            upIndex = upIndex >= 14 ? upIndex - 14 : upIndex;
            downIndex = downIndex >= 14 ? downIndex - 14 : downIndex;
            // The wrapped indexes can be as high as 13, and the list is read at them directly.
            if (mDrawItemObj != null)
            {
                GameObject upObj = mDrawItemObj[upIndex];
                GameObject downObj = mDrawItemObj[downIndex];
                Canvas upItemSurface = upObj.GetComponent<Canvas>();
                if (upItemSurface != null)
                {
                    upItemSurface.sortingOrder = 17;//选中的恒放最前
                }
                Canvas downItemSurface = downObj.GetComponent<Canvas>();
                if (downItemSurface != null)
                {
                    downItemSurface.sortingOrder = 16;
                }
            }
        }

        //钻石取消充值时
        private void OnCancelRecharge()
        {
            isInDarw = false;
        }

        /// <summary>
        /// On the first show, creates one prefab instance per config entry and registers it in
        /// mItemIdObjDic. Later shows keep the objects and only refresh their visuals, placement
        /// and click hook, so drawn items turn grey without rebuilding.
        /// </summary>
        private void CreateMysterItem()
        {
            if (CurMysteryBoxList != null)
            {
                if (mDrawItemObj == null||mDrawItemObj.Count == 0)
                {
                    mDrawItemObj = new List<GameObject>();
                    mDrawItemObj.Clear();
                    string path = UIPanelPrefabPathConfig.UI_MYSTERBOX_DRAWITEM_PATH;
                    GameObject resObj = Resources.Load(path) as GameObject;
                    int CurMysteryBoxListCount = CurMysteryBoxList.Count;
                    for (int i = 0; i < CurMysteryBoxListCount; i++)
                    {
                        GameObject obj = GameObject.Instantiate(resObj) as GameObject;
                        UpdateMysterItem(obj, i);
                        mDrawItemObj.Add(obj);
                        // The dictionary key is the config id, so two entries with the same id
                        // would make Add throw here.
                        mItemIdObjDic.Add(CurMysteryBoxList[i].id, obj);
                    }
                }
                else
                {
                    for (int i = 0,imax=mDrawItemObj.Count; i < imax; ++i)
                    {
                        GameObject obj = mDrawItemObj[i];
                        UpdateMysterItem(obj, i);
                    }
                }
            }
        }

        private void SetMysterInfo()
        {

        }

        /// <summary>
        /// Index is the shared slot index: it selects the config entry and the surface. The item is
        /// styled by background type and by whether it is still undrawn, then placed on its surface
        /// and turned toward the camera.
        /// </summary>
        private void UpdateMysterItem(GameObject obj, int index)
        {
            UIGlobalFunction funcInstance = UIGlobalFunction.Instance;
            if (CurMysteryBoxList != null && CurMysteryBoxList.Count > 0)
            {
                dataconfig.x_mysterybox_conf CurMyster = CurMysteryBoxList[index];
                GameObject Item = obj;
                Transform SurFace = mDrawItemPosition[index].transform;
                MysterBoxItemDesc itemDesc = Item.GetComponent<MysterBoxItemDesc>();

                // An entry counts as undrawn while its id is in mUnUseDrawItemList, and only
                // undrawn items keep the glow effects.
                bool IsCanUse = mUnUseDrawItemList.Contains((uint)CurMyster.id);
                bool IsGold = CurMyster.background == Gold_Type;
                // Background 101 selects the high frame and 102 the middle frame. Any other value
                // falls back to the low frame.
                bool IsSilver = CurMyster.background == Silver_Type;

                itemDesc.mHighBg.SetActive2(IsGold);
                itemDesc.mMiddleBg.SetActive2(IsSilver);
                itemDesc.mLowBg.SetActive2(!IsGold && !IsSilver);

                if (IsCanUse)
                {
                    if (IsGold)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGold, Item.transform);
                    }
                    if (IsSilver)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxSilver, Item.transform);
                    }
                }
                else
                {
                    if (IsGold)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(Item.transform, eUIEffectType.MysterBoxGold);
                    }
                    if (IsSilver)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(Item.transform, eUIEffectType.MysterBoxSilver);
                    }
                }

                itemDesc.mItemImage.sprite = funcInstance.GetIconByItemId(CurMyster.item_id1);
                // Stores the config id on the object, and OnMysteryItemClick reads it back to
                // choose which tip to show.
                funcInstance.AddObj2IdData(Item, "MysteryId", CurMyster.id);

                int itemNum = CurMyster.item_count1;
                // The count badge appears only for stacks of two or more. The greyed badge overlay
                // follows the same rule once the item is drawn.
                bool is2Num = itemNum > 1;
                itemDesc.mNumView.SetActive2(is2Num);
                itemDesc.mNumText.SetText(itemNum);
                itemDesc.mAlredyBg.SetActive2(!IsCanUse);
                itemDesc.mNumAlredyBg.SetActive2(!IsCanUse && is2Num);

                Transform objTransform = Item.transform;

                // Positioned against its surface with a vertical offset of 23, so each item hovers
                // above its slot.
                objTransform.SetLocation(SurFace, 0f, 23f, 0f);

                // Takes the surface's layer so the item is rendered by the same camera as the
                // wheel.
                Item.layer = SurFace.gameObject.layer;
                objTransform.LookAt(camera.transform.position);


                UGUIClickHandler.Get(Item).onPointerClick += OnMysteryItemClick;
            }
        }

        /// <summary>
        /// Opens the tip for the clicked item at the pointer's screen position, closing any open
        /// tip first.
        /// </summary>
        bool OnMysteryItemClick(GameObject obj, PointerEventData data)
        {
            int mysterId = UIGlobalFunction.Instance.GetDataByObj(obj,"MysteryId");
            UIPanelManager.HidePanelByNameFromStack("PanelMysterItemTipsView");
            UIPanelManager.ShowMysterItemTips(new MysterItemTipsParam() { MysterId = mysterId, ScreenPos = data.position });
            return false;
        }

        //旋转Item Canvas始终对着摄像机
        private bool mCDtimerHandlerAdded = false;
        private Func<float, bool> mCDtimerHandler;
        /// <summary>
        /// Adds or removes the billboard handler on the global timer. The added flag makes repeated
        /// calls with the same argument do nothing, so the handler is never registered twice.
        /// </summary>
        void SetCDtimerHandler(bool add)
        {
            if (add)
            {
                if (!mCDtimerHandlerAdded)
                {
                    if (mCDtimerHandler == null)
                    {
                        mCDtimerHandler = UpdateDrawItemPosition;
                    }
                    mCDtimerHandlerAdded = true;
                    GlobalLogic.gTimer.AddUpdateHandler(mCDtimerHandler);
                }
            }
            else
            {
                if (mCDtimerHandlerAdded)
                {
                    mCDtimerHandlerAdded = false;
                    GlobalLogic.gTimer.RemoveUpdateHandler(mCDtimerHandler);
                }
            }
        }
        float tempt = 0f;
        float mCurCdTime = 0f;
        /// <summary>
        /// Runs on every timer update but acts at most once per 0.1 s of real time: it turns every
        /// item toward the camera so the faces stay readable while the group rotates.
        /// </summary>
        private bool UpdateDrawItemPosition(float t)
        {
            tempt = Time.realtimeSinceStartup - mCurCdTime;
            if (tempt > 0.1f)
            {
                mCurCdTime = Time.realtimeSinceStartup;
                if (mDrawItemObj != null && mDrawItemObj.Count > 0)
                {
                    for (int i = 0, imax = mDrawItemObj.Count; i < imax; ++i)
                    {
                        GameObject Item = mDrawItemObj[i];

                        Item.transform.LookAt(camera.transform.position);
                    }
                }
            }
            return false;
        }

        //================================抽卡旋转==============================

        private void SetCheckMysterAngleHandler(bool add)
        {
            if (add)
            {
                if (!mCheckMysterAngleAdded)
                {
                    if (mCheckMysterAngleHandler == null)
                    {
                        mCheckMysterAngleHandler = CheckMysterAngle;
                    }
                    mCheckMysterAngleAdded = true;
                    GlobalLogic.gTimer.AddUpdateHandler(mCheckMysterAngleHandler);
                }
            }
            else
            {
                if (mCheckMysterAngleAdded)
                {
                    mCheckMysterAngleAdded = false;
                    GlobalLogic.gTimer.RemoveUpdateHandler(mCheckMysterAngleHandler);
                }
            }
        }

        private bool mCheckMysterAngleAdded = false;
        private Func<float, bool> mCheckMysterAngleHandler;
        /// <summary>
        /// Set once the angle passes 300 degrees in the current turn and cleared below 50, so each
        /// full turn is counted once.
        /// </summary>
        private bool isRotationTimesAdd = false;
        private bool isFanalRotations = false;
        private bool isInAdjust = false;
        private bool isFirstAdjust = false;
        private bool isSecondAdjust = false;
        private bool isThreeAdjust = false;

        /// <summary>
        /// Each call moves the group 14% of the remaining way toward TotalAngle around the vertical
        /// axis, so repeated calls ease in without overshooting.
        /// </summary>
        private void AdjustFanalAngle()
        {
            Quaternion newQuaternion = Quaternion.Euler(0f, TotalAngle, 0f);
            mMysterGroup.transform.rotation = Quaternion.Slerp(mMysterGroup.transform.rotation, newQuaternion, 0.14f);
        }

        private float TotalAngle = 0f;
        /// <summary>
        /// A frame-driven spin run as a state machine. It spins up to RotateTimes counted turns,
        /// then decelerates. Once past TotalAngle on the final turn it enters adjust mode: back 10
        /// degrees, forward 10 degrees past the target, then back until within 2 degrees, where it
        /// unregisters itself and resets the turn count.
        /// </summary>
        private bool CheckMysterAngle(float t)
        {
            float CurAngle = mMysterGroup.rotation.eulerAngles.y;

            if (isInAdjust)
            {
                if (isFanalRotations)
                {
                    // Overshoot phase: turns back 0.8 degrees per call until the angle reaches
                    // TotalAngle minus 10.
                    mMysterGroup.Rotate(Vector3.down * 0.8f);
                    //TotalAngle -10
                    float stopAngle = TotalAngle - 10f;
                    // When the stop point falls below zero it wraps to the top of the range.
                    // Example: TotalAngle 5 gives -5, which becomes 355, and the angle must then
                    // lie between 5 and 355 to count as passed.
                    bool wrapped = stopAngle < 0;

                    stopAngle = wrapped ? stopAngle + 360f : stopAngle;
                    if (wrapped)
                    {
                        if (CurAngle <= stopAngle && CurAngle > TotalAngle)
                        {
                            isFirstAdjust = true;
                            isFanalRotations = false;
                        }
                    }
                    else
                    {
                        if (CurAngle <= stopAngle)
                        {
                            isFirstAdjust = true;
                            isFanalRotations = false;
                        }
                    }
                }
                else if (isFirstAdjust)
                {
                    // First correction: turns forward 0.3 degrees per call until TotalAngle plus
                    // 10, wrapping above 360 in the same way as the phase before.
                    mMysterGroup.Rotate(Vector3.up * 0.3f);
                    //TotalAngle +10
                    float stopAngle = TotalAngle + 10f;
                    bool wrapped = stopAngle > 360f;
                    stopAngle = wrapped ? stopAngle - 360f : stopAngle;
                    if (wrapped)
                    {
                        if (CurAngle >= stopAngle && CurAngle < TotalAngle)
                        {
                            isSecondAdjust = true;
                            isFirstAdjust = false;
                        }
                    }
                    else
                    {
                        if (CurAngle >= stopAngle)
                        {
                            isSecondAdjust = true;
                            isFirstAdjust = false;
                        }
                    }
                }
                else if (isSecondAdjust)
                {
                    // Final correction: creeps back 0.2 degrees per call until the tolerance check
                    // below stops it.
                    mMysterGroup.Rotate(Vector3.down * 0.2f);
                }

                //偏移两度接受为到达位置
                
                if (CurAngle <= TotalAngle + 2f && CurAngle >= TotalAngle - 2f && isSecondAdjust)
                {
                    SetCheckMysterAngleHandler(false);
                    curRotateTimes = 0;
                    isInAdjust = false;
                    isSecondAdjust = false;
                }
            }
            else
            {
                // This branch needs all three conditions: the angle has passed TotalAngle, the
                // turn count has reached RotateTimes and the final-turn flag is set. Only then
                // does the spin hand over to adjust mode.
                if (CurAngle >= TotalAngle && curRotateTimes >= RotateTimes && isFanalRotations)
                {
                    float temp = speed + acceleration * Time.deltaTime;
                    mMysterGroup.Rotate(Vector3.down * 0.8f);
                    isInAdjust = true;

                }
                else
                {
                    if (curRotateTimes >= RotateTimes)
                    {
                        //计算加速度
                        float stepAngle = speed + acceleration * Time.deltaTime;
                        mMysterGroup.Rotate(Vector3.up * stepAngle);
                    }
                    else
                    {
                        mMysterGroup.Rotate(Vector3.up * speed);
                    }

                    // A turn is counted when the angle first reaches 300. Falling back below 50
                    // re-arms the counter and sets the final-turn flag once the count exceeds
                    // RotateTimes.
                    if (CurAngle >= 300 && !isRotationTimesAdd)
                    {
                        isRotationTimesAdd = true;
                        curRotateTimes += 1;
                    }
                    else if (isRotationTimesAdd && CurAngle < 50)
                    {
                        isRotationTimesAdd = false;
                        isFanalRotations = curRotateTimes > RotateTimes;
                    }
                }
            }
            return false;
        }

        private int curRealId = 0;//获得的物品的实际ID
        private int curCount = 0;
        //旋转完成
        private void OnRotationEnd(TimeoutInfo f)
        {
            PickEffect.gameObject.SetActive2(false);
            //道具Prefab进行上升和下降
            if (mItemIdObjDic.ContainsKey(curMysterId))
            {
                GameObject obj = mItemIdObjDic[curMysterId];
                float initY = obj.transform.localPosition.y;
                Vector3 pos = new Vector3(obj.transform.localPosition.x, initY + 60f);

                GetTween = obj.transform.DOLocalMove(pos, 0.3f).OnComplete(delegate()
                {
                    pos = new Vector3(obj.transform.localPosition.x, initY + 17f);
                    obj.transform.DOLocalMove(pos, 0.1f).OnComplete(
                    delegate()
                    {
                        pos = new Vector3(obj.transform.localPosition.x, initY);
                        obj.transform.localPosition = pos;
                        ShowDrawItem(curRealId, curMysterId, curCount);
                    });
                    if (ObEffect != null)
                    {
                        ObEffect.gameObject.SetActive2(false);
                    }
                    ObEffect.gameObject.SetActive2(false);
                });
            }

            // CurFirstItemIndex already points at the drawn slot at this point, so the re-layering
            // brings the slots next to it to the front.
            SetOverlayItemsOnRotationEnd();
        }

        /// <summary>
        /// Only the first entry of each list is used, so empty lists make this throw. The unused
        /// list is refreshed from the player info right after the spin starts.
        /// </summary>
        public void OnDrawSuccuss(List<PbItem> IdList, List<PbItem> RealIdList, bool isSpecial, List<int> configIdList)
        {
            curMysterId = configIdList[0];
            curRealId = (int)RealIdList[0].id;
            curCount = RealIdList[0].count;
            RotateMysterGroup(curMysterId);
            UpdateDateOnDrawSuccess();
        }

        private void UpdateDateOnDrawSuccess()
        {
            mUnUseDrawItemList = DataManager.Instance.PlayerInfo.GetUnDrawItemList();
        }

        /// <summary>
        /// Ends the draw: clears the in-draw flag, greys the drawn item, refreshes the price, drops
        /// the entry from the unused list, then opens either the hero trial panel or the generic
        /// reward view.
        /// </summary>
        private void ShowDrawItem(int RealId, int mysterId, int Count = 1)
        {
            isInDarw = false;

            //设置当前道具变灰
            SetDrawItemBlack(mysterId);
            
            //更新抽卡按钮状态
            UpdateDrawBtn();

            //未抽中道具组中去除抽中的道具
            dataconfig.x_mysterybox_conf conf = MysteryBoxConfigExt.GetMysteryBoxDataByItemId(mysterId);
            if (conf != null)
            {
                mUnUseDrawItemList.Remove((uint)conf.id);
            }

            
            X_Item.Data.Values itemInfo;

            if (X_Item.Data.map.TryGetValue(RealId, out itemInfo))
            {
                int itemType = itemInfo.features_type;
                // Feature types 18 and 11 open the trial panel with the real item id and two zero
                // arguments. Every other known item opens the reward view with its count, and an
                // id missing from the item table shows nothing.
                if (itemType == Hero_Type || itemType == Skin_Type)
                {
                    //英雄皮肤弹试玩界面
                    isInShowItem = true;
                    List<int> lstHeroId = new List<int>();

                    lstHeroId.Add(RealId);
                    object[] param = new object[] { lstHeroId, 0, 0 };
                    PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", param);
                }
                else
                {
                    //显示获得道具界面
                    UIPanelManager.ShowMysterItemView(RealId, Count);
                }
            }
        }

        //置灰抽过的道具
        private void SetDrawItemBlack(int mysterId)
        {
            x_mysterybox_conf CurMyster = MysteryBoxConfigExt.GetMysterBoxData(mysterId);
            var list = mItemIdObjDic.GetList();

            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var kvp = list[i];
                if (kvp.Key == mysterId)
                {
                    GameObject action = kvp.Value;

                    MysterBoxItemDesc mysterBoxItemDesc = action.GetComponent<MysterBoxItemDesc>();

                    bool hasCountNum = CurMyster.item_count1 > 0;
                    mysterBoxItemDesc.mAlredyBg.SetActive2(true);//设置背景
                    mysterBoxItemDesc.mNumAlredyBg.SetActive2(hasCountNum);
                    bool IsGold = CurMyster.background == Gold_Type;
                    bool IsSilver = CurMyster.background == Silver_Type;
                    if (IsGold)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(action.transform, eUIEffectType.MysterBoxGold);
                    }
                    if (IsSilver)
                    {
                        SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(action.transform, eUIEffectType.MysterBoxSilver);
                    }
                }
            }

        }

        /// <summary>
        /// Finds the slot of the drawn id and turns the group three full turns plus the target
        /// angle in 3 s. It then places the pick and highlight effects and schedules OnRotationEnd
        /// one second later. An id that is not in the pool does nothing here.
        /// </summary>
        private void RotateMysterGroup(int CurMysterId)
        {
            int angleIndex = GetMysterIdIndex(CurMysterId);
            if (angleIndex >= 0)
            {
                float curTotalAngle = GetAngleByIndex(angleIndex);
                // GetAngleByIndex returns at most 360, and the value is capped at 359 before it
                // becomes the tween target.
                TotalAngle = curTotalAngle > 359 ? 359 : curTotalAngle;

                if (GrowEffect == null)
                {
                    GrowEffect = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGetGlow, mGrowEffectObj.transform);
                }
                else
                {
                    GrowEffect.gameObject.SetActive2(true);
                }
                // FastBeyond360 lets the 1080-degree component produce three real extra turns
                // instead of being reduced to the shortest path.
                RotationTween = mMysterGroup.DOLocalRotate(new Vector3(0f, 1080f + TotalAngle, 0f), 3, RotateMode.FastBeyond360)
                    .OnComplete(() =>
                    {
                        //3秒转动至结束，播放领取道具特效
                        GrowEffect.gameObject.SetActive2(false);
                        // GetAngleByIndex has already set CurFirstItemIndex to the drawn slot, so
                        // the pick effect lands on the drawn item's surface.
                        GameObject Prefab = mDrawItemPosition[CurFirstItemIndex];
                        if (PickEffect == null)
                        {
                            PickEffect = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGetPick, Prefab.transform);
                        }
                        else
                        {
                            PickEffect.SetLocation(Prefab.transform, 0f, 0f, 0f);
                            PickEffect.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            // Turning a reused effect off and on again restarts it from the
                            // beginning instead of leaving it in its previous state.
                            PickEffect.gameObject.SetActive2(false);
                            PickEffect.gameObject.SetActive2(true);
                        }

                        GameObject Action = mItemIdObjDic[curMysterId];
                        Prefab = Action.FindChildObj("Image");
                        if (ObEffect == null)
                        {
                            ObEffect = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGetOb, Prefab.transform);
                        }
                        else
                        {
                            ObEffect.SetLocation(Prefab.transform, 0f, 0f, 0f);
                            PickEffect.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            ObEffect.gameObject.SetActive2(false);
                            ObEffect.gameObject.SetActive2(true);
                        }
                        GlobalLogic.gTimer.SetTimeout(OnRotationEnd, 1.0f);
                    });

                // Starts the billboard update so items keep facing the camera during the spin.
                // OnHide is the place where it is removed.
                SetCDtimerHandler(true);
            }
        }

        //获得奖池中的索引
        private int GetMysterIdIndex(int mysterId)
        {
            for (int i = 0, imax = CurMysteryBoxList.Count; i < imax; ++i)
            {
                x_mysterybox_conf tempItem = CurMysteryBoxList[i];
                if (tempItem.id == mysterId)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts the slots from the previous front index to the new one, wrapping at 14, and adds
        /// their angle to the stored angle. Example: starting at index 8 and angle 0, index 3 gives
        /// 5 steps and 128.5 degrees. Index 10 next gives 7 steps, which adds 179.9 to make 308.4.
        /// It updates the stored index and angle, so each call depends on the previous one.
        /// </summary>
        private float GetAngleByIndex(int index)
        {
            int steps = CurFirstItemIndex - index;
            steps = steps < 0 ? steps + 14 : steps;

            float angle = steps * SpacingAngle + CurFiestAngle;

            // A single subtraction is enough, because 13 steps add at most 334.1 degrees to an
            // angle that is already no more than 360.
            angle = angle > 360 ? angle - 360f : angle;
            AdjustAngle = 360f - CurFiestAngle;
            CurFirstItemIndex = index;
            CurFiestAngle = angle;

            return angle;
        }

        //更新按钮
        private void UpdateDrawBtn()
        {
            DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
            int costNum = (int)playerInfo.GetCurDrawDataByType(1);
            int costType = (int)playerInfo.GetCurDrawDataByType(2);

            // A cost of zero shows text 30342 in place of a number. The icon always follows the
            // currency type.
            string priceStr = costNum == 0 ? 30342.GetStringById() : costNum.ToString();

            mPriceText.SetText(priceStr);
            mPriceImage.sprite = UIGlobalFunction.Instance.GetWealthSpriteById(costType);

        }

    }
}
