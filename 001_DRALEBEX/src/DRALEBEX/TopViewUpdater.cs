/*
 * Builds and drives the top bar of a UI panel. It finds child objects under one root GameObject by
 * path, wires click and small-tip handlers, and on every show decides which groups are visible
 * from the panel id in an OpenTopViewParam. It then refills the currency, rune, chest key and
 * player texts from DataManager's player data. The call order is: the constructor with the root,
 * Init once (which ends in InitEvent), OnShow each time the panel appears, and OnHide or Dispose
 * to stop the battery and ping update handlers kept on the GlobalLogic timers. mIsOpen is set by
 * OnShow and cleared by Close, OnDestroy and Dispose. It gates SetViewData, the ping click and
 * both timer callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;
using dataconfig;
using static DRALEBEX.StateEnum;

namespace DRALEBEX
{
    /// <summary>
    /// Holds references into the panel's hierarchy plus two timer delegates. Its lifetime is driven
    /// entirely by the owner calling Init, OnShow, OnHide and Dispose in that order.
    /// </summary>
    public class TopViewUpdater: IDisposable
    {
        //----------------
        //回退按钮
        private GameObject mBtnBack;
        //回退icon按钮
        private GameObject mBtnIconBack;

        /// <summary>
        /// Read when the instance is constructed. UpdateMatchserverData uses it for
        /// CurSelectedMatchServerPing, and Dispose sets it to null.
        /// </summary>
        private DataGlobal dg = DataManager.Instance.GlobalData;
        //-----------

        //背景
        //----------------
        //火车图标
        private GameObject mObjBattleCard;
        //背景账号
        //----------------
        private GameObject mRoot;

        //----------------
        //上半部分 英雄信息区域
        private GameObject mHeroInfoObj ;
        /// <summary>
        /// These hero-info fields are looked up only when the root has a HeroInfo child, so without
        /// one they stay null and UpdatePlayerInfo skips its work.
        /// </summary>
        private Image mHeroIcon ;
        /// <summary>
        /// UpdatePlayerInfo sets the width of this bar to 214 times the experience progress and
        /// keeps its height unchanged.
        /// </summary>
        private RectTransform mLevelProcess ;
        private Text mLevel ;
        private Text mHeroName ;
        private Text mProcessNote;
        /// <summary>
        /// SetPlayerInfoRedPoint shows this object when the player data reports a pending
        /// player-info red point.
        /// </summary>
        private GameObject mPlayerInfoRedPoint;

        //--------------
        //上半部分 资源区
        //--------------
        //主界面背景
        private GameObject mMainViewTopBg ;
        //非主界面背景
        private GameObject mUnMainViewTopBg ;

        //----------------
        //上半部分--显示基础信息 如设置 充值 体力 钻石 金币 hero碎片
        private GameObject mCurrencyObj;
        //----------------
        //优惠卷
        private Text mReelText ;
        //体力
        private Text mEnergyText ;
        //精灵碎片
        private Text mHeroDebrisText ;
        //神格
        private Text mEssenceText ;

        /// <summary>
        /// Init tags this button with ItemId 123, and LinkToStoreGiftPage reads that tag back from
        /// whichever object was clicked.
        /// </summary>
        private GameObject mBtnBuyEnergy;
        //网络
        private Image mNetImage ;
        /// <summary>
        /// This is the wifi group. ResetView shows it on every SetViewData, and only the
        /// MYSTERYSHOPN and net-and-battery layouts refer to it again.
        /// </summary>
        private GameObject mNet;
        //电量
        private Image mBatteryImg ;
        /// <summary>
        /// ResetView turns this on for every panel. mBatteryImg inside it is refreshed by
        /// OnUpdateBattery.
        /// </summary>
        private GameObject mBattery;
        //优惠卷图片
        private Image mReelIcon ;
        //精灵碎片图片
        private Image mHeroDebristIcon ;
        //体力图片
        private Image mEnergyIcon ;
        //神格图片
        private Image mEssenceIcon ;

        //设置按钮
        private GameObject mBtnSetting ;
        //充值按钮
        private GameObject mBtnRecharge ;
        //精灵碎片
        private GameObject mHeroDebristObj ;
        //优惠卷
        private GameObject mBtnReel ;
        //体力
        private GameObject mBtnEnergy ;
        //神格
        private GameObject mBtnEssence ;
        //上下边界图片
        private GameObject mImage01 ;

        //神域法阵
        private GameObject mRuneViewObj;
        /// <summary>
        /// The red, blue and green slots show rune tokens for mOccupationType with second arguments
        /// 1, 3 and 2 respectively. The all-rune slot text comes from UpdateWealthView.
        /// </summary>
        private GameObject mRedRuneObj;
        private GameObject mBlueRuneObj;
        private GameObject mGreenRuneObj;
        private GameObject mAllRuneObj;

        //宝箱
        private GameObject mChestViewObj;
        /// <summary>
        /// Chest key group children. Their texts are filled by OnHeroUpdate only while
        /// mChestViewObj is active, which SetViewData arranges only for the TreasureKey panel.
        /// </summary>
        private GameObject mSliverKeyObj;
        private GameObject mGoldKeyObj;
        private GameObject mReelKeyObj;
        private GameObject mEnergyKeyObj;
        /// <summary>
        /// Clicking this opens the recharge view, the same handler as mBtnRecharge.
        /// </summary>
        private GameObject mBtnReelBuy;
        /// <summary>
        /// Init tags this button with ItemId 123, the same as mBtnBuyEnergy, so both open the same
        /// mall item.
        /// </summary>
        private GameObject mBtnEnergyBuy;

        private Text mSliverNumText;
        private Text mGoldNumText;
        private Text mEnergyNumText;
        private Text mReelNumText;
        /// <summary>
        /// These four chest images feed the small-tip registrations. mEnergyImg also gets its
        /// sprite set in Init.
        /// </summary>
        private Image mSliverImg;
        private Image mGoldImg;
        private Image mReelImg;
        private Image mEnergyImg;

        /// <summary>
        /// Set only by OnChangeHero while the red rune slot is active. OnHeroUpdate reuses it, so
        /// until the first such call it holds the enum's default value.
        /// </summary>
        private EHeroStype mOccupationType;

        private Text mRedRuneText;
        private Text mBlueRuneText;
        private Text mGreenRuneText;
        private Text mAllRuneText;

        /// <summary>
        /// Their current sprites are copied into the rune tip parameters each time OnChangeHero
        /// registers tips.
        /// </summary>
        private Image mRedRuneImage;
        private Image mBlueRuneImage;
        private Image mGreenRuneImage;
        private Image mAllRuneImage;

        /// <summary>
        /// This is the "Top/GameObject" container. ShowNothing hides it, and ResetView and
        /// ShowNetAndBattery show it again.
        /// </summary>
        private GameObject mPartContainer ;
        /// <summary>
        /// This button is hidden in Init and again on every ResetView.
        /// </summary>
        private GameObject mBtnHelp ;
        private Text mTitle ;
        //----------------

        private RectTransform mTopRect;

        /// <summary>
        /// Called by Close after PreCallbackBeforClose allows the close. OnHide and Dispose clear
        /// both delegates, so the owner must assign them again after each hide.
        /// </summary>
        public Action HidePanelCallBack;
        /// <summary>
        /// Returning false from this delegate cancels a back-button close. When it is null, the
        /// close always proceeds.
        /// </summary>
        public Func<bool> PreCallbackBeforClose;

        /// <summary>
        /// This is true between OnShow and Close. While it is false, SetViewData stops after
        /// ResetView, ping clicks do nothing and both timer callbacks skip their refresh.
        /// </summary>
        private bool mIsOpen;
        /// <summary>
        /// Copied from the last non-null OpenTopViewParam. ShowHelpView uses it with mTitleId to
        /// look up the help text and its title.
        /// </summary>
        private int mHelpContentId;
        private int mTitleId;
        private int mCurPanelId;
        /// <summary>
        /// Guards InitEvent so handlers and tips are added once. RemoveEvents clears it, so a later
        /// InitEvent can register again.
        /// </summary>
        private bool mAddedEvents;
        /// <summary>
        /// Makes Dispose run its teardown a single time.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// This ping popup is toggled by clicking the network image. ResetView hides it on every
        /// SetViewData.
        /// </summary>
        private GameObject mNetPingShower;
        private Text mNetPingValue;
        /// <summary>
        /// UpdateMatchserverData copies the current network icon into this image so the popup
        /// matches the bar icon.
        /// </summary>
        private Image mNetPingShoerSater;
        private E_NetDelayState mTmpNetState;

        /// <summary>
        /// Only stores the root. No child is looked up until Init runs.
        /// </summary>
        public TopViewUpdater( GameObject panelObj )
        {
            mRoot = panelObj;
        }

        /// <summary>
        /// Looks every element up by path under mRoot, applies the iPhone X inset, sets fixed item
        /// icons, and then registers events. Init must run before OnShow, because ResetView and
        /// SetViewData use these fields directly.
        /// </summary>
        public void Init()
        {
            UIGlobalFunction tUiglobal = UIGlobalFunction.Instance;
            // The hero-info block is optional: its children are looked up only when this object is
            // found.
            mHeroInfoObj = mRoot.FindChildObj( "HeroInfo" );
            if ( null != mHeroInfoObj )
            {
                mHeroIcon  = mRoot.GetChildUIScript<Image>( "HeroInfo/HeroIcon" );
                mHeroName = mRoot.GetChildUIScript<Text>( "HeroInfo/HeroName" );
                mLevel =  mRoot.GetChildUIScript<Text>( "HeroInfo/Level" );
                mLevelProcess = mRoot.GetChildUIScript<RectTransform>( "HeroInfo/LeveProcess/Process" );
                mProcessNote = mRoot.GetChildUIScript<Text>("HeroInfo/ProcessNote");
                mPlayerInfoRedPoint = mRoot.FindChildObj("HeroInfo/RedPoint");
            }

            // "Top" must exist, since its transform is read immediately.
            mTopRect = mRoot.FindChildObj("Top").transform as RectTransform;
            mPartContainer = mRoot.FindChildObj("Top/GameObject");
            // The inset is applied once here, not on every show. With IphonexOffsetX at 40,
            // offsetMin.x becomes 40 and offsetMax.x becomes -40, pulling both edges 40 units
            // inward while keeping the vertical offsets.
            if ( GameConfig.IsIphonex )
            {
                mTopRect.offsetMin = new Vector2(GameConfig.IphonexOffsetX, mTopRect.offsetMin.y);
                mTopRect.offsetMax = new Vector2(-GameConfig.IphonexOffsetX, mTopRect.offsetMax.y);
            }

            mMainViewTopBg = mRoot.FindChildObj("Top/MainSceneBg");
            mUnMainViewTopBg = mRoot.FindChildObj("Top/Bg");

            mCurrencyObj = mRoot.FindChildObj("Top/GameObject/Currency");
            mBtnBuyEnergy = mRoot.FindChildObj("Top/GameObject/Currency/Energy/AddIcon");
            // The tag lets one shared click handler serve several buy buttons: LinkToStoreGiftPage
            // reads "ItemId" back from the clicked object.
            tUiglobal.AddObj2IdData( mBtnBuyEnergy , "ItemId" , 123 );
            mEnergyText = mRoot.GetChildUIScript<Text>("Top/GameObject/Currency/Energy/Energy");

            //优惠卷
            mReelText = mRoot.GetChildUIScript<Text>("Top/GameObject/Currency/Reel/Reel");

            //精灵碎片
            mReelIcon = mRoot.GetChildUIScript<Image>("Top/GameObject/Currency/Reel/ImgReel");
            mHeroDebristIcon = mRoot.GetChildUIScript<Image>("Top/GameObject/Currency/HeroDebrist/ImgGold");


            mEssenceText = mRoot.GetChildUIScript<Text>("Top/GameObject/Currency/Essence/Essence") ;
            //体力
            mEnergyIcon = mRoot.GetChildUIScript<Image>("Top/GameObject/Currency/Energy/ImgEnergy") ;
            
            mEssenceIcon = mRoot.GetChildUIScript<Image>("Top/GameObject/Currency/Essence/ImgEssence") ;

            // These sprites must be assigned before InitEvent runs, because
            // RegistShowSmallTipHandler copies each icon's current sprite into its tip.
            if (mEnergyIcon != null)
            {
                mEnergyIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(9043);
            }
            if (mEssenceIcon != null)
            {
                mEssenceIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(9044);
            }

            //显示图片
            mObjBattleCard = mRoot.FindChildObj("Top/ImgBattleCard");
            mTitle = mRoot.GetChildUIScript<Text>("Top/Title");

            mHeroDebrisText = mRoot.GetChildUIScript<Text>("Top/GameObject/Currency/HeroDebrist/Gold");
            mBtnHelp = mRoot.FindChildObj("Top/BtnHelp");
            // The help button starts hidden. No click handler is attached to it in InitEvent.
            mBtnHelp.SetActive2(false);
            mBtnBack = mRoot.FindChildObj("Top/BtnBack");
            mBtnIconBack = mRoot.FindChildObj("Top/BtnBack/Back");

            mBtnSetting = mRoot.FindChildObj("Top/GameObject/Setting");
            mBtnRecharge = mRoot.FindChildObj("Top/GameObject/Currency/Buy");
            mBtnReel = mRoot.FindChildObj("Top/GameObject/Currency/Reel");
            mBtnEnergy = mRoot.FindChildObj("Top/GameObject/Currency/Energy");
            mBtnEssence = mRoot.FindChildObj("Top/GameObject/Currency/Essence");
            mHeroDebristObj = mRoot.FindChildObj("Top/GameObject/Currency/HeroDebrist");

            mRuneViewObj = mRoot.FindChildObj("Top/GameObject/Rune");
            mRedRuneObj = mRoot.FindChildObj("Top/GameObject/Rune/RedRune");
            mBlueRuneObj = mRoot.FindChildObj("Top/GameObject/Rune/BlueRune");
            mGreenRuneObj = mRoot.FindChildObj("Top/GameObject/Rune/GreenRune");
            mAllRuneObj = mRoot.FindChildObj("Top/GameObject/Rune/AllRune");

            mChestViewObj = mRoot.FindChildObj("Top/GameObject/TreasurChest");
            mSliverKeyObj = mRoot.FindChildObj("Top/GameObject/TreasurChest/SliverKey");
            mGoldKeyObj = mRoot.FindChildObj("Top/GameObject/TreasurChest/GoldKey");
            mEnergyKeyObj = mRoot.FindChildObj("Top/GameObject/TreasurChest/EnergyKey");

            mReelKeyObj = mRoot.FindChildObj("Top/GameObject/TreasurChest/ReelKey");
            mBtnReelBuy =  mRoot.FindChildObj("Top/GameObject/TreasurChest/ReelKey/Buy");
            mBtnEnergyBuy = mRoot.FindChildObj("Top/GameObject/TreasurChest/EnergyKey/AddIcon");
            tUiglobal.AddObj2IdData(mBtnEnergyBuy, "ItemId", 123);

            // The rune texts and images are looked up relative to their slot objects, so the four
            // slot lookups above must come first.
            mRedRuneText = mRedRuneObj.GetChildUIScript<Text>("RedRune");
            mBlueRuneText = mBlueRuneObj.GetChildUIScript<Text>("BlueRune");
            mGreenRuneText = mGreenRuneObj.GetChildUIScript<Text>("GreenRune");
            mAllRuneText = mAllRuneObj.GetChildUIScript<Text>("AllRune");
            mRedRuneImage = mRedRuneObj.GetChildUIScript<Image>("ImgRedRune");
            mBlueRuneImage = mBlueRuneObj.GetChildUIScript<Image>("ImgBlueRune");
            mGreenRuneImage = mGreenRuneObj.GetChildUIScript<Image>("ImgGreenRune");
            mAllRuneImage = mAllRuneObj.GetChildUIScript<Image>("ImgAllRune");

            // The key counts are looked up relative to their key objects. The key images below are
            // looked up by full path from the root instead.
            mSliverNumText = mSliverKeyObj.GetChildUIScript<Text>("SliverNum");
            mGoldNumText = mGoldKeyObj.GetChildUIScript<Text>("GoldNum");
            mEnergyNumText = mEnergyKeyObj.GetChildUIScript<Text>("EnergyNum");
            mReelNumText = mReelKeyObj.GetChildUIScript<Text>("ReelNum");

            mSliverImg= mRoot.GetChildUIScript<Image>("Top/GameObject/TreasurChest/SliverKey/SliverImg");
            mGoldImg = mRoot.GetChildUIScript<Image>("Top/GameObject/TreasurChest/GoldKey/GoldImg");
            mReelImg = mRoot.GetChildUIScript<Image>("Top/GameObject/TreasurChest/ReelKey/ReelImg");
            mEnergyImg = mRoot.GetChildUIScript<Image>("Top/GameObject/TreasurChest/EnergyKey/ImgEnergy");
            // Unity's implicit bool conversion is false for a missing or destroyed Image, so the
            // sprite is set only when the image exists.
            if (mEnergyImg)
            {
                mEnergyImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(9043);
            }

            mImage01 = mRoot.FindChildObj("Top/Image");
            //网络
            mNetImage = mRoot.GetChildUIScript<Image>("Top/GameObject/wifi/Image") ;
            mNet = mRoot.FindChildObj("Top/GameObject/wifi");
            mNetPingShower = mRoot.FindChildObj("Top/GameObject/wifi/NetPingShower");
            mNetPingValue = mRoot.GetChildUIScript<Text>("Top/GameObject/wifi/NetPingShower/Ping");
            mNetPingShoerSater = mRoot.GetChildUIScript<Image>("Top/GameObject/wifi/NetPingShower/Net");
            //电量
            mBatteryImg = mRoot.GetChildUIScript<Image>("Top/GameObject/Battery/Image") ;
            mBattery = mRoot.FindChildObj("Top/GameObject/Battery");

            // InitEvent is called last so that the tip registrations see the sprites assigned
            // above.
            InitEvent();
        }

        //仅仅第一次进来的时候调用
        public void InitEvent()
        {
            // This guard makes repeated calls do nothing until RemoveEvents resets mAddedEvents.
            if(!mAddedEvents)
            {
                mAddedEvents = true;
            }
            else
            {
                return;
            }

            // Each handler is attached only when its object was found, so a prefab without one of
            // these children simply has no such button.
            if ( null != mBtnSetting )
            {
                UGUIClickHandler.Get(mBtnSetting).onPointerClick += OpenSettingView;
            }
            if ( null != mBtnRecharge )
            {
                UGUIClickHandler.Get(mBtnRecharge).onPointerClick += OpenReChargeView;
            }
            if ( null != mBtnBack )
            {
                UGUIClickHandler.Get(mBtnBack).onPointerClick += Close;
            }

            if ( null != mHeroInfoObj )
            {
                UGUIClickHandler.Get(mHeroInfoObj).onPointerClick += OnClickHeroHead;
            }

            if (null != mNetImage)
            {
                UGUIClickHandler.Get(mNetImage.gameObject).onPointerClick += ShowNetPing;
            }

            // The chest's reel buy button reuses the recharge handler, so it obeys the same
            // recharge feature switch.
            if (null != mBtnReelBuy)
            {
                UGUIClickHandler.Get(mBtnReelBuy).onPointerClick += OpenReChargeView;
            }
            // Both energy buy buttons share LinkToStoreGiftPage, which reads the item id from the
            // clicked object rather than from a field.
            if (null != mBtnBuyEnergy)
            {
                UGUIClickHandler.Get(mBtnBuyEnergy).onPointerClick += LinkToStoreGiftPage;
            }

            if (null != mBtnEnergyBuy)
            {
                UGUIClickHandler.Get(mBtnEnergyBuy).onPointerClick += LinkToStoreGiftPage;
            }
            // The tips are registered inside the once-only guard, so they are not duplicated on
            // later InitEvent calls.
            RegistShowSmallTipHandler();
        }

        /// <summary>
        /// Called from Dispose. It returns at once when no events were registered, and otherwise
        /// clears the click handlers on the objects that are present and stops both timer handlers.
        /// </summary>
        private void RemoveEvents()
        {
            if(mAddedEvents == false)
            {
                return;
            }

            mAddedEvents = false;


            if ( null != mBtnSetting )
            {
                UGUIClickHandler.Get(mBtnSetting).RemoveAllHandler();
            }
            if ( null != mBtnRecharge )
            {
                UGUIClickHandler.Get(mBtnRecharge).RemoveAllHandler();
            }
            if ( null != mBtnBack )
            {
                UGUIClickHandler.Get(mBtnBack).RemoveAllHandler();
            }

            if ( null != mHeroInfoObj )
            {
                UGUIClickHandler.Get(mHeroInfoObj).RemoveAllHandler();
            }

            if (null != mNetImage)
            {
                UGUIClickHandler.Get(mNetImage.gameObject).RemoveAllHandler();
            }

            if (null != mBtnBuyEnergy)
            {
                UGUIClickHandler.Get(mBtnBuyEnergy).RemoveAllHandler();
            }

            if (null != mBtnEnergyBuy)
            {
                UGUIClickHandler.Get(mBtnEnergyBuy).RemoveAllHandler();
            }

            SetUpdate_OnUpdateBattery(false);
            SetUpdateCurMatchServerPingHandler(false);
        }

        //注册tip
        private void RegistShowSmallTipHandler()
        {
            //体力TIP
            if (null != mEnergyIcon)
            {
                // Each block binds a clickable object to an item id and the sprite currently on
                // its icon, and registers it only when that icon was found. The reel id is used by
                // both the top bar and the chest reel, and the energy id by both energy objects.
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mBtnEnergy;
                tparam.ItemId = 9043;
                tparam.IconSprite = mEnergyIcon.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //优惠卷TIP
            if (null != mReelIcon)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mBtnReel;
                tparam.ItemId = 9002;
                tparam.IconSprite = mReelIcon.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //精灵碎片TIP
            if (null != mHeroDebristIcon)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mHeroDebristObj;
                tparam.ItemId = 9005;
                tparam.IconSprite = mHeroDebristIcon.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //金钥匙TIP
            if (null != mGoldImg)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mGoldKeyObj;
                tparam.ItemId = 9042;
                tparam.IconSprite = mGoldImg.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //银钥匙TIP
            if (null != mSliverImg)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mSliverKeyObj;
                tparam.ItemId = 9041;
                tparam.IconSprite = mSliverImg.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //宝箱优惠卷TIP
            if (null != mReelImg)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mReelKeyObj;
                tparam.ItemId = 9002;
                tparam.IconSprite = mReelImg.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
            //神格TIP
            if (null != mEssenceIcon)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mBtnEssence;
                tparam.ItemId = 9044;
                tparam.IconSprite = mEssenceIcon.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }  
            //宝箱体力TIP
            if (null != mEnergyImg)
            {
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mEnergyKeyObj;
                tparam.ItemId = 9043;
                tparam.IconSprite = mEnergyImg.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
        }

        //每次显示的时候调用
        public void OnShow(OpenTopViewParam param)
        {
            // mIsOpen must be set before SetViewData, which stops right after ResetView when it is
            // false. The timer setters ignore repeated adds, so showing twice without a hide
            // registers each handler once.
            mIsOpen = true;
            // Starts the network-state updates on mNetImage. OnHide stops them with
            // RemoveUpdateNetState.
            UIGlobalFunction.Instance.UpdateNetState( mNetImage );
            SetViewData(param);
            SetUpdate_OnUpdateBattery(true);
            SetUpdateCurMatchServerPingHandler(true);

        }

        /// <summary>
        /// 设置上方的提示ID
        /// </summary>
        /// <param name="id"></param>
        private void SetTopTitle( int id )
        {
            // With an id of 0 or less, the title is hidden. A positive id shows the text looked up
            // from that id in upper-case form.
            if ( null == mTitle )
            {
                return;
            }
            if ( id <= 0 )
            {
                mTitle.gameObject.SetActive2( false );
            }
            else
            {
                mTitle.gameObject.SetActive2( true );
                mTitle.SetTextByUpperChar( id );
            }
        }

        /// <summary>
        /// Bound to the back button. If PreCallbackBeforClose returns false, it returns false and
        /// nothing changes. Otherwise it runs HidePanelCallBack, clears mIsOpen and then goes back
        /// one panel.
        /// </summary>
        private bool Close( GameObject go, PointerEventData data )
        {
            bool isClose = true;
            if ( null != PreCallbackBeforClose )
            {
                isClose = PreCallbackBeforClose();
            }
            if ( !isClose )
            {
                return false;
            }
            if ( null != HidePanelCallBack )
            {
                HidePanelCallBack();
            }
            mIsOpen = false;
            UIPanelManager.BackPanel();
            return true;
        }

        //更新基础玩家信息
        private void UpdateWealthView()
        {
            // These texts are written without null checks, and the all-rune total is written here
            // whether or not the rune group is visible.
            DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
            mReelText.SetText( dataPlayerInfo.GetCouponStr() );
            mEnergyText.SetText( dataPlayerInfo.GetEnergyStr() );
            mEssenceText.SetText(dataPlayerInfo.GetEssenceStr());
            mHeroDebrisText.SetText(dataPlayerInfo.GetHeroDebristCount());
            mAllRuneText.SetText(dataPlayerInfo.GetUniverseToken());
        }

        /// <summary>
        /// The order matters: hero info and currency first, then OnHeroUpdate, which fills rune and
        /// chest texts only for groups that SetViewData left visible.
        /// </summary>
        public void UpdatePlayerInfoView()
        {
            UpdatePlayerInfo();
            UpdateWealthView();
            OnHeroUpdate();
        }

        /// <summary>
        /// 设置内部显示场景
        /// </summary>
        public void SetViewData(OpenTopViewParam param)
        {
            // ResetView always runs first, so each panel starts from the same default layout and
            // the cases below only change it. If the bar is closed or param is null, the reset
            // layout stays and no data is refreshed.
            ResetView();
            //检查是否已经关闭
            if (mIsOpen == false)
            {
               return;
            }
            int panelId = 0;
            if (param != null)
            {
                int panelTitleTextId = param.panelTitleTextId;
                mHelpContentId = param.panelHelpContentId;
                mTitleId = param.panelHelpTitleId;
                panelId = param.panelId;
                mCurPanelId = panelId;

                SetTopTitle(panelTitleTextId);
                // These three groups are hidden for every panel. Only the cases below that need
                // one of them turn it back on.
                mRuneViewObj.SetActive2(false);
                mObjBattleCard.SetActive2(false);
                mChestViewObj.SetActive2(false);

                switch (panelId)
                {
                    // param.param selects currency or runes. A value of 1 shows the currency and
                    // essence and hides the runes; any other value, such as 0, hides the currency
                    // and shows the rune slots.
                    case (int)EPanelType.ExploreCrit:
                        {
                            mHeroDebristObj.SetActive(false);
                            bool isShowCurrency = param.param == 1;
                            mCurrencyObj.SetActive2(isShowCurrency);
                            mRuneViewObj.SetActive2(!isShowCurrency);
                            mBtnEssence.SetActive2(isShowCurrency);
                            break;
                        }
                    // The chest key view replaces the currency, recharge, rune and setting
                    // elements on this panel.
                    case (int)EPanelType.TreasureKey:
                        {
                            mHeroDebristObj.SetActive(false);
                            mCurrencyObj.SetActive2(false);
                            mBtnRecharge.SetActive2(false);
                            mRuneViewObj.SetActive2(false);
                            mBtnSetting.SetActive2(false);
                            mChestViewObj.SetActive2(true);
                        }
                        break;
                    //主城
                    case (int)EPanelType.MainCity:
                        {
                            mBtnSetting.SetActive2(false);
                        }
                        break;
                    // Only the main menu uses the main-scene background and the hero info block.
                    case (int)EPanelType.MainMenu:
                        {
                            ShowMainPanelTopView();
                        }
                        break;
                    case (int)EPanelType.CommonFightView:
                        {
                            mBtnHelp.SetActive2(false);
                            mBtnRecharge.SetActive2(false);
                            mCurrencyObj.SetActive2(false);
                        }
                        break;
                    case (int)EPanelType.FightSelect:
                        {
                            mBtnRecharge.SetActive2(false);
                        }
                        break;
                    case (int)EPanelType.ManualRank:
                        {
                        }
                        break;
                    // This panel shows the net and battery layout instead of currency.
                    case (int)EPanelType.PVPSelectFriend:
                        {
                            ShowNetAndBattery();
                        }
                        break;
                    case (int)EPanelType.RedemptionCodes:
                        {
                            mBtnSetting.SetActive2(false);

                            // The net and battery layout replaces the currency only while in a
                            // battle scene. Otherwise the reset layout stays, without the setting
                            // button.
                            if (DataManager.Instance.GlobalData.IsInBattleScene())
                            {
                                ShowNetAndBattery();
                            }
                        }
                        break;
                    // Hides the whole container and the battle card. The backgrounds and back
                    // button keep their reset state.
                    case (int)EPanelType.EventArena:
                        {
                            ShowNothing();
                        }
                        break;
                    case (int)EPanelType.EmailView:
                    {
                        mHeroDebristObj.SetActive2(true);
                    }
                    break;
                    case (int)EPanelType.RuneSectionView:
                    {
                        mHeroDebristObj.SetActive2(true);
                        // Only this panel moves the currency group to X -290. ResetView puts it
                        // back at 1000 on every call, so every other panel uses 1000.
                        mCurrencyObj.transform.SetAnchoridPositionX(-290);
                    }
                    break;
                    // Shows only the battle card and network icon from the content groups.
                    case (int)EPanelType.MYSTERYSHOPN:
                    {
                        mHeroDebristObj.SetActive2(false);
                        mCurrencyObj.SetActive2(false);
                        mBtnRecharge.SetActive2(false);
                        mRuneViewObj.SetActive2(false);
                        mChestViewObj.SetActive2(false);
                        mBtnSetting.SetActive2(false);
                        mObjBattleCard.SetActive2(true);
                        mNet.SetActive2(true);
                    }
                    break;
                    // Any panel id not listed here, like ManualRank, keeps the reset layout apart
                    // from the title and the three groups hidden above.
                    default:
                        break;

                }
                //调用一下一次性刷新所有UI接口
                UpdatePlayerInfoView();
            }
        }

        /// <summary>
        /// 暂时用于buff一级界面
        /// </summary>
        private void ShowMainPanelTopView()
        {
            // Swaps to the main-scene background, removes the back button and title, and shows the
            // hero info, including its red point.
            mMainViewTopBg.SetActive2(true);
            mUnMainViewTopBg.SetActive2(false);
            mBtnBack.SetActive2(false);
            mHeroInfoObj.SetActive2(true);
            if (null != mTitle)
            {
                mTitle.gameObject.SetActive2(false);
            }
            DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;

            SetPlayerInfoRedPoint();
        }
        //设置玩家信息红点
        public void SetPlayerInfoRedPoint()
        {
            // This is public so other code can refresh the red point without a full SetViewData.
            DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
            mPlayerInfoRedPoint.SetActive(dataPlayerInfo.IsPlayerInfoRedPoint());
        }

        //buff界面二级界面用于显示网络部分
        private void ShowNetAndBattery()
        {
            // Keeps the container but replaces currency, recharge and setting with the net and
            // battery indicators.
            mPartContainer.SetActive2(true);
            mCurrencyObj.SetActive2(false);
            mBtnRecharge.SetActive2(false);
            mNet.SetActive2(true);
            mBattery.SetActive2(true);
            mBtnSetting.SetActive2(false);
        }

        /// <summary>
        /// Hides the container and the battle card. The backgrounds, back button, title and help
        /// button keep whatever state they had.
        /// </summary>
        private void ShowNothing()
        {
            mPartContainer.SetActive2(false);
            mObjBattleCard.SetActive2(false);
        }
        //点击设置按钮
        private bool OpenSettingView( GameObject go , PointerEventData data )
        {
            // When the setting feature is switched off, it shows the tip text with id 100001 and
            // returns false. Otherwise it dispatches the setting-open command.
            if ( !ModelActiveConfig.IsSettingOpen )
            {
                UIPanelManager.ShowTipsWithText( ExtensionMethods.GetStringById( 100001 ) );
                return false ;
            }
            PanelEvents.notifier.DispatchCmd( PanelEvents.PANEL_OPEN_SYSTEM_SETTING , null );
            return true ;
        }

        //点击首次通关按钮
        private bool OpenFirstVicotry( GameObject go , PointerEventData data )
        {
            return true;
        }

        //点击充值
        private bool OpenReChargeView( GameObject go , PointerEventData data )
        {
            // Gated by the recharge feature switch in the same way as settings. When allowed, it
            // calls HideAllPanelInCanvas(false) before dispatching the recharge command.
            if (ModelActiveConfig.IsRechargeOpen == false)
            {
                UIPanelManager.ShowTipsWithText( ExtensionMethods.GetStringById( 100001 ) );
                return false ;
            }
            UIPanelManager.HideAllPanelInCanvas( false ) ;
            PanelEvents.notifier.DispatchCmd( PanelEvents.PANEL_RECHARGE_OPEN , null ) ;
            return true ;
        }

        /// <summary>
        /// The ping data is refreshed before the toggle, so the popup shows current values when it
        /// opens. The click is ignored while the bar is closed, and true is returned in every case.
        /// </summary>
        private bool ShowNetPing(GameObject obj, PointerEventData data)
        {
            if (mIsOpen)
            {
                UpdateMatchserverData();
                if (mNetPingShower.activeSelf)
                {
                    mNetPingShower.SetActive2(false);
                }
                else
                {
                    mNetPingShower.SetActive2(true);
                }
            }
            return true;
        }

        //连接到商店礼包
        private bool LinkToStoreGiftPage(GameObject obj, PointerEventData data)
        {
            // The item id comes from the clicked object's tag, set in Init. It returns without
            // opening anything when no mall config exists, when the config's active is not 1, or
            // when IsMallDataInLimiteTime reports true. Otherwise it sends the id in a one-element
            // array to the buy panel.
            UIGlobalFunction tUiglobal = UIGlobalFunction.Instance;
            int ItemId = tUiglobal.GetDataByObj(obj, "ItemId");
            x_mall_conf mallcfg = tUiglobal.GetMallItemById(ItemId);
            if (null == mallcfg || mallcfg.active != 1)
            {
                return true;
            }
            if (tUiglobal.IsMallDataInLimiteTime(mallcfg, false))
            {
                return true;
            }
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_BUY_ITEM_OPEN, new int[] { ItemId });
            return true;   
        }

        /// <summary>
        /// A non-null mUpdateMatchServerPing means the handler is registered. Adding twice or
        /// removing twice does nothing, and removal passes the same delegate instance that was
        /// added.
        /// </summary>
        void SetUpdateCurMatchServerPingHandler(bool add)
        {
            if(add)
            {
                if(mUpdateMatchServerPing == null)
                {
                    mUpdateMatchServerPing = UpdateMatchServerPing;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateMatchServerPing);
                }
                
            }
            else
            {
                if(mUpdateMatchServerPing != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateMatchServerPing);
                    mUpdateMatchServerPing = null;
                }
            }
        }

        /// <summary>
        /// The timer starts at the interval, so the first tick passes the check and refreshes at
        /// once. With an interval of 2 and a frame time of 0.016, the first tick reaches 2.016,
        /// refreshes and resets to 0; after that it refreshes once the accumulated time exceeds 2.
        /// </summary>
        float mUpdateMatchServerPingTimer = GameConfig.UPDATE_NET_STATE_INTERVAL_TIME;
        System.Func<float, bool> mUpdateMatchServerPing;
        /// <summary>
        /// Returns true when the bar is closed or the popup icon is missing. Otherwise it advances
        /// the timer and returns false.
        /// </summary>
        bool UpdateMatchServerPing(float t)
        {
            if(mIsOpen == false)
            {
                return true;
            }
            if(mNetPingShoerSater == null)
            {
                return true;
            }
            mUpdateMatchServerPingTimer += t;
            if(mUpdateMatchServerPingTimer > GameConfig.UPDATE_NET_STATE_INTERVAL_TIME)
            {
                mUpdateMatchServerPingTimer = 0;
                UpdateMatchserverData();
            }
            return false;
        }

        /// <summary>
        /// The rune texts are refreshed only when the red rune slot is active both itself and in
        /// the hierarchy, and they use the stored mOccupationType. The chest texts need only
        /// mChestViewObj.activeSelf and come from basic_info and the coupon and energy strings.
        /// </summary>
        public void OnHeroUpdate()
        {

            if ( null != mRedRuneObj && mRedRuneObj.activeSelf && mRedRuneObj.activeInHierarchy)
            {
                DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
                mRedRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(mOccupationType, 1));
                mBlueRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(mOccupationType, 3));
                mGreenRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(mOccupationType, 2));

            }

            if (null != mChestViewObj && mChestViewObj.activeSelf)
            {
                mSliverNumText.SetText(DataManager.Instance.PlayerInfo.RoleInfo.basic_info.silver_key);
                mGoldNumText.SetText(DataManager.Instance.PlayerInfo.RoleInfo.basic_info.gold_key);
                mReelNumText.SetText(DataManager.Instance.PlayerInfo.GetCouponStr());
                mEnergyNumText.SetText(DataManager.Instance.PlayerInfo.GetEnergyStr());
            }
        }

        /// <summary>
        /// Does nothing while the red rune slot is inactive, and mOccupationType keeps its old
        /// value in that case. When the slot is active, it stores the type, refreshes the three
        /// rune texts and re-registers the rune tips with item ids for this type.
        /// </summary>
        public void OnChangeHero(EHeroStype occupationType)
        {
            if (null != mRedRuneObj && mRedRuneObj.activeSelf)
            {
                mOccupationType = occupationType;
                DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
                mRedRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(occupationType, 1));
                mBlueRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(occupationType, 3));
                mGreenRuneText.SetText(dataPlayerInfo.GerRuneTokenByOccupationType(occupationType, 2));

                // The tips for the coloured slots take their item ids from
                // GetRuneTokenIdByOccupationTypeAndColor with 1, 3 and 2, matching the text
                // arguments above. The all-rune slot uses fixed id 9033.
                UIGlobalFunction tUiglobal = UIGlobalFunction.Instance;
                SmallTipsPanelParam tparam = new SmallTipsPanelParam();
                tparam.obj = mRedRuneObj;
                tparam.ItemId = tUiglobal.GetRuneTokenIdByOccupationTypeAndColor(occupationType, 1);
                tparam.IconSprite = mRedRuneImage.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);

                tparam.obj = mBlueRuneObj;
                tparam.ItemId = tUiglobal.GetRuneTokenIdByOccupationTypeAndColor(occupationType, 3);
                tparam.IconSprite = mBlueRuneImage.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);

                tparam.obj = mGreenRuneObj;
                tparam.ItemId = tUiglobal.GetRuneTokenIdByOccupationTypeAndColor(occupationType, 2);
                tparam.IconSprite = mGreenRuneImage.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);

                tparam.obj = mAllRuneObj;
                tparam.ItemId = 9033;
                tparam.IconSprite = mAllRuneImage.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(tparam);
            }
        }

        /// <summary>
        /// Writes the selected match server's ping into the popup text, then copies the bar's
        /// network sprite so both icons show the same state.
        /// </summary>
        private void UpdateMatchserverData()
        {
            UIGlobalFunction.Instance.ShowMatchServerPing(mNetPingValue, dg.CurSelectedMatchServerPing);
            mNetPingShoerSater.sprite = mNetImage.sprite;
        }

        /// <summary>
        /// The thresholds are inclusive. A ping of 50 is green, 75 and 100 are yellow, and 100.5 is
        /// red.
        /// </summary>
        private void SetTextColorByNetLevel( Text mtext , float ping )
        {
            if ( ping <= 50f )
            {
                mtext.color = Color.green;
            }
            else if ( ping <= 100.0f )
            {
                mtext.color = Color.yellow;
            }
            else
            {
                mtext.color = Color.red;
            }
        }
        //点击帮助
        private bool ShowHelpView( GameObject go , PointerEventData data )
        {
            // Uses the help content and title ids stored by the last non-null SetViewData. Line
            // breaks are added to the content only, not the title.
            string HelpContent = ExtensionMethods.GetStringById(mHelpContentId);
            string HelpTitile = ExtensionMethods.GetStringById(mTitleId);
            HelpContent = UIGlobalFunction.Instance.AddLineBreaks(HelpContent);
            UIPanelManager.ShowTipsWithScrollText(HelpContent, HelpTitile);
            return true;
        }

        //更新玩家信息，头像，等级，名称
        private void UpdatePlayerInfo()
        {
            // Runs only while the hero info block is active. An empty name falls back to
            // GameConfig.uid.
            if ( null != mHeroInfoObj && mHeroInfoObj.activeSelf )
            {
                PbRoleInfo tRoleInfo = DataManager.Instance.PlayerInfo.RoleInfo ;
                string name = DataManager.Instance.PlayerInfo.GetMySelfName();
                if (string.IsNullOrEmpty(name))
                {
                    name = GameConfig.uid.ToString();
                }
                mHeroName.SetText( UIGlobalFunction.Instance.GetEffectiveStr( mHeroName , name) ) ;
                mHeroIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId( (int)tRoleInfo.desc_info.image_id ) ;
                int tCurLevel = DataManager.Instance.PlayerInfo.GetPlayerCurLevel() ;
                mLevel.SetText( tCurLevel.ToString() ) ;
                SetPlayerInfoRedPoint();

                TBL.X_Level.Data.Values tDataXLevel;
                // If the current level has no X_Level row, the bar and note keep their previous
                // values.
                if (TBL.X_Level.Data.map.TryGetValue(tCurLevel, out tDataXLevel))
                {
                    float tPlayerCurExp = DataManager.Instance.PlayerInfo.RoleInfo.basic_info.exp;
                    float tCurLevelMaxExp = tDataXLevel.exp;
                    // With exp 50 and a level max of 200, progress is 0.25, the bar is 53.5 wide
                    // and the note reads "50/200". A max of 0 leaves progress at 0, and values
                    // above 1 are clamped, so exp 250 of 200 gives a 214-wide bar.
                    float progress = 0.0f ;
                    if ( tCurLevelMaxExp > 0.0f )
                    {
                        progress = tPlayerCurExp / tCurLevelMaxExp ;
                    }
                    if ( progress > 1f )
                    {
                        progress = 1f;
                    }
                    mLevelProcess.sizeDelta = new Vector2( 214 * progress , mLevelProcess.sizeDelta.y ) ;
                    // The comparison is strict, so exp equal to the max still shows "200/200".
                    // Only exp above the max switches to the text with string id 100.
                    bool isMax = tPlayerCurExp > tCurLevelMaxExp;
                    string note = isMax ? ExtensionMethods.GetStringById(100) : tPlayerCurExp + "/" + tCurLevelMaxExp;
                    mProcessNote.SetText(note);
                }
            }
        }

        /// <summary>
        /// Starts at the 10-second threshold, so the first tick after registration refreshes the
        /// battery at once and then every 10 accumulated seconds.
        /// </summary>
        float batteryTimer = 10f;
        System.Func<float, bool> mOnUpdateBattery;
        /// <summary>
        /// Always returns false. The refresh happens only while the bar is open and the battery
        /// image exists.
        /// </summary>
        bool OnUpdateBattery(float t)
        {
            if (mIsOpen && mBatteryImg != null)
            {
                //似乎后台挂起的时候update不执行，下一帧走恢复
                batteryTimer += t;
                if (batteryTimer >= 10f)
                {
                    batteryTimer = 0;
                    // lastBatteryPercent on the shared UIGlobalFunction is set to -10 right before
                    // every UpdateBattery call.
                    UIGlobalFunction.Instance.lastBatteryPercent = -10;
                    UIGlobalFunction.Instance.UpdateBattery(mBatteryImg);
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same add-once and remove-once pattern as the ping handler, but registers on
        /// gLateTimer instead of gTimer.
        /// </summary>
        void SetUpdate_OnUpdateBattery(bool add)
        {
            if (add)
            {
                if (mOnUpdateBattery == null)
                {
                    mOnUpdateBattery = OnUpdateBattery;
                    GlobalLogic.gLateTimer.AddUpdateHandler(mOnUpdateBattery);
                }
            }
            else
            {
                if(mOnUpdateBattery != null)
                {
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(mOnUpdateBattery);
                    mOnUpdateBattery = null;
                }
            }
        }

        /// <summary>
        /// Runs OnHide first to stop the timers and drop the close callbacks, then clears click
        /// handlers and sets the references to null. It does not reset mAddedEvents or call
        /// TryDispose.
        /// </summary>
        public void OnDestroy()
        {
            OnHide();
            UGUIClickHandler.Get( mBtnSetting ).RemoveAllHandler() ;
            UGUIClickHandler.Get( mBtnRecharge ).RemoveAllHandler() ;
            UGUIClickHandler.Get( mBtnHelp ).RemoveAllHandler() ;
            UGUIUpDownHandler.Get( mBtnSetting ).RemoveAllHandler() ;
            UGUIUpDownHandler.Get( mBtnSetting ).RemoveAllHandler() ;
            UGUIClickHandler.Get( mBtnBack ).RemoveAllHandler() ;
            UGUIClickHandler.Get( mHeroInfoObj ).RemoveAllHandler() ;
            UGUIClickHandler.Get( mNetImage.gameObject ).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnReelBuy).RemoveAllHandler();
            mHeroInfoObj = null;
            mHeroIcon = null;
            mLevelProcess = null;
            mLevel = null;
            mHeroName = null;
            mProcessNote = null;
            mPlayerInfoRedPoint = null;
            // Clearing mIsOpen here stops any handler still registered from refreshing, since both
            // timer callbacks check it first.
            mIsOpen = false;
            mReelText = null;
            mHeroDebrisText = null;
            mEnergyText = null;
            mEssenceText = null;
            mNetImage = null;
            mBatteryImg = null;
            mReelIcon = null;
            mHeroDebristIcon = null;
            mEnergyIcon = null;
            mEssenceIcon = null;
            mBtnBack = null;
            mBtnIconBack = null;
            mBtnSetting = null;
            mBtnRecharge = null;
            mHeroDebristObj = null;
            mBtnReel = null;
            mImage01 = null;
            mBtnEnergy = null;
            mBtnEssence = null;
            mPartContainer = null;
            mBtnHelp = null;
            mTitle = null;

            mNetPingShower = null;
            mNetPingValue = null;
            mNetPingShoerSater = null;
        }
        /// <summary>
        /// Defines the default layout every SetViewData starts from. The non-main background, back
        /// button, container, recharge, reel, energy, setting, battery, network and currency (at X
        /// 1000) are shown; the hero info, essence, hero debris, help and ping popup are hidden.
        /// </summary>
        private void ResetView()
        {
            mUnMainViewTopBg.SetActive2( true ) ;
            mMainViewTopBg.SetActive2( false ) ;
            mBtnBack.SetActive2( true ) ;
            mPartContainer.SetActive2( true ) ;
            mHeroInfoObj.SetActive2( false ) ;
            mBtnRecharge.SetActive2(true);
            mBtnReel.SetActive2( true ) ;
            mBtnEnergy.SetActive2( true ) ;
            mBtnEssence.SetActive2( false ) ;
            mHeroDebristObj.SetActive2(false);
            mBtnHelp.SetActive2(false);
            mBtnSetting.SetActive2(true);
            mBattery.SetActive2(true);
            mCurrencyObj.SetActive2(true);
            mHeroDebristObj.SetActive2(false);
            mNetImage.gameObject.SetActive2(true);
            mNet.SetActive2(true);
            mNetPingShower.SetActive2(false);
            mCurrencyObj.transform.SetAnchoridPositionX(1000);
        }

        //------------------------
        //由别的界面调用

        //停止定时器等等
        public void OnHide()
        {
            //通知stopUpdateNetStateCor
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            // Stops both timer handlers and clears the two close callbacks. It leaves mIsOpen, the
            // click handlers and the tips in place, so a later OnShow restarts the timers.
            SetUpdate_OnUpdateBattery(false);
            SetUpdateCurMatchServerPingHandler(false);
            PreCallbackBeforClose = null;
            HidePanelCallBack = null;
        }

        /// <summary>
        /// Gated by the personal-info feature switch, with the same tip id 100001 as the other
        /// disabled buttons. When allowed, it dispatches the player-info open command.
        /// </summary>
        private bool OnClickHeroHead(GameObject go, PointerEventData data)
        {
            if (ModelActiveConfig.IsPersonalInfoOpen == false)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(100001));
                return false;
            }
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_PLAYERINFO, null);
            return true;
        }

        /// <summary>
        /// Runs its teardown once. The timer setters are called explicitly because RemoveEvents
        /// returns early when events were never added or were already removed, which would
        /// otherwise leave both handlers on the timers.
        /// </summary>
        public void Dispose()
        {
            if(mDisposed)
            {
                return;
            }
            mDisposed = true;

            RemoveEvents();
            SetUpdateCurMatchServerPingHandler(false);
            SetUpdate_OnUpdateBattery(false);

            mIsOpen = false;
            dg = null;
            PreCallbackBeforClose = null;
            HidePanelCallBack = null;
            // Each reference is passed through DisposeExt.TryDispose and the result is stored back
            // into its field. mRoot is handled last, after all the children under it.
            mHeroInfoObj = DisposeExt.TryDispose(mHeroInfoObj);
            mHeroIcon = DisposeExt.TryDispose(mHeroIcon);
            mLevelProcess = DisposeExt.TryDispose(mLevelProcess);
            mLevel = DisposeExt.TryDispose(mLevel);
            mHeroName = DisposeExt.TryDispose(mHeroName);
            mProcessNote = DisposeExt.TryDispose(mProcessNote);
            mPlayerInfoRedPoint = DisposeExt.TryDispose(mPlayerInfoRedPoint);
            mReelText = DisposeExt.TryDispose(mReelText);
            mEnergyText = DisposeExt.TryDispose(mEnergyText);
            mEssenceText = DisposeExt.TryDispose(mEssenceText);
            mBtnBuyEnergy = DisposeExt.TryDispose(mBtnBuyEnergy);
            mHeroDebrisText = DisposeExt.TryDispose(mHeroDebrisText);
            mNetImage = DisposeExt.TryDispose(mNetImage);
            mBatteryImg = DisposeExt.TryDispose(mBatteryImg);
            mReelIcon = DisposeExt.TryDispose(mReelIcon);
            mHeroDebristIcon = DisposeExt.TryDispose(mHeroDebristIcon);
            mBtnBack = DisposeExt.TryDispose(mBtnBack);
            mEnergyIcon = DisposeExt.TryDispose(mEnergyIcon);
            mEssenceIcon = DisposeExt.TryDispose(mEssenceIcon);
            mBtnIconBack = DisposeExt.TryDispose(mBtnIconBack);
            mBtnSetting = DisposeExt.TryDispose(mBtnSetting);
            mBtnRecharge = DisposeExt.TryDispose(mBtnRecharge);
            mHeroDebristObj = DisposeExt.TryDispose(mHeroDebristObj);
            mBtnReel = DisposeExt.TryDispose(mBtnReel);
            mBtnEnergy = DisposeExt.TryDispose(mBtnEnergy);
            mBtnEssence = DisposeExt.TryDispose(mBtnEssence);
            mImage01 = DisposeExt.TryDispose(mImage01);
            mPartContainer = DisposeExt.TryDispose(mPartContainer);
            mBtnHelp = DisposeExt.TryDispose(mBtnHelp);
            mTitle = DisposeExt.TryDispose(mTitle);
            mChestViewObj = DisposeExt.TryDispose(mChestViewObj);
            mSliverKeyObj = DisposeExt.TryDispose(mSliverKeyObj);
            mGoldKeyObj = DisposeExt.TryDispose(mGoldKeyObj);
            mReelKeyObj = DisposeExt.TryDispose(mReelKeyObj);
            mEnergyKeyObj = DisposeExt.TryDispose(mEnergyKeyObj);
            mBtnReelBuy = DisposeExt.TryDispose(mBtnReelBuy);
            mBtnEnergyBuy = DisposeExt.TryDispose(mBtnEnergyBuy);

            mSliverNumText = DisposeExt.TryDispose(mSliverNumText);
            mGoldNumText = DisposeExt.TryDispose(mGoldNumText);
            mReelNumText = DisposeExt.TryDispose(mReelNumText);
            mEnergyNumText = DisposeExt.TryDispose(mEnergyNumText);
            mSliverImg = DisposeExt.TryDispose(mSliverImg);
            mGoldImg = DisposeExt.TryDispose(mGoldImg);
            mReelImg = DisposeExt.TryDispose(mReelImg);
            mEnergyImg = DisposeExt.TryDispose(mEnergyImg);

            mNetPingShower = DisposeExt.TryDispose(mNetPingShower);
            mNetPingValue = DisposeExt.TryDispose(mNetPingValue);
            mNetPingShoerSater = DisposeExt.TryDispose(mNetPingShoerSater);

            mRoot = DisposeExt.TryDispose(mRoot);
        }
    }
}
