/*
 * Runs the hero list and the five team slots of a hero selection screen, finding every widget by
 * path under the PanelSelectHeroView it is given. InitHeroIcon must run once before OnShow; OnShow
 * rebuilds a filtered, recycled scroll list and binds each row in InitHeroItem. A click goes
 * through OnSelectHero and CanSelectHero to SendSelectHeroCmd, which sends a match request online
 * or updates slot 0 directly offline. Team events arrive through UpdateHeroIcon, ConfirmSelectHero
 * and CancelConfirmSelectHero. They fill the parallel arrays myTeamSelecttingHeroIds (tentative
 * picks) and myTeamIsSelectedHero (confirmations), then recompute which rows are marked, grayed
 * and clickable. Skins, chat bubbles, king marks and card tips use the same slot arrays, and
 * OnDestroy or Dispose tears everything down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TBL;
using proto;
using ProtoBuf;
using P31.Loader;
using X_GameMode = TBL.X_GameMode;


namespace DRALEBEX
{
    /// <summary>
    /// 英雄选择
    /// </summary>
    public class HeroSelect : IDisposable
	{
		/// <summary>
		/// Number of team slots. Every per-slot array below is sized 5 to match, and the slot loops
		/// in Create, ResetComponentState, OnDestroy and RemoveEvents run up to this bound.
		/// </summary>
		private const int MAX_PLAYER_NUM = 5;

		/// <summary>
		/// 滚动内容对象
		/// </summary>
		private GameObject mScrollRect;

		/// <summary>
		/// Selection marker inside the hero list; it is hidden when the filter changes and moved to
		/// local y -1000 by OnShow.
		/// </summary>
		private GameObject mSelectedTag;

		private GameObject mLastSelectHeroObj;
		
		private GameObject mPlayerSelfEffect;

		/// <summary>
		/// Each pass of the Create loop assigns it again, so it ends up holding Player5's card
		/// border. Its sprite is the frame passed to every card tip in ShowHeroCard and
		/// SetPVEMySelfSelectedHeroIcon.
		/// </summary>
		private Image mPlayerCardFramSprite;
		private Transform heroItemParent;
		private List<int> mSkinList;
		private List<UnityEngine.GameObject> mHeroListObj;
		/// <summary>
		/// Hero whose skins are open; set by OnShowSkinPanel and read by SetNowSkinId and
		/// UpdateHeroModeOnSelectSkin.
		/// </summary>
		private int mNowHeroId;
		private GameObject mHeroListPanel;
		private GameObject mSkinListPanel;
		/// <summary>
		/// Request object built on the first online pick and reused afterwards; each send
		/// overwrites hero_id and card_id.
		/// </summary>
		proto.GameSelectHero selectHeroReq;
		private PanelSelectHeroView mParentView;
		private Action mUpdateLeftHeroSkillsCallBack;
		private GameObject mBtnAll;
		private GameObject mBtnDefend;
		private GameObject mBtnAttack;
		private GameObject mBtnHelp;
		private GameObject mBtnTank;

		private GameObject mCardDescPanel;
		private Text mCardDescPanelName;
		private Text mCardDescPanelDesc;
		private PanelHeroSelectSkins mSkinView;
		//保存上一次预选择打开的英雄ID
		private uint mLastSelectId = 0;
        /// <summary>
        /// Scroller on the parent of the hero container; it is handed the row count and calls
        /// UpDateHeroList for each row it binds.
        /// </summary>
        private UIMultiScroller mHeroItemCreator;
        /// <summary>
        /// Heroes passing the current occupation filter, kept in HeroUtils.GetHeroList order; the
        /// index the scroller passes back is an index into this list.
        /// </summary>
        private List<TBL.X_Hero.Data.Values> heroDataList = new List<TBL.X_Hero.Data.Values>();//测试英雄数据需要
        /// <summary>
        /// Occupation filter compared against hero.occupation; set from mDicBtns when a type button
        /// is clicked and reset to ALL by ResetData.
        /// </summary>
        private int mCurHerosType;
        /// <summary>
        /// Maps a hero id to the list row currently showing that hero. InitHeroItem keeps one entry
        /// per row as rows are recycled, and the team update methods walk it to gray or re-enable
        /// rows.
        /// </summary>
        XDictionary<int, HeroSelectItems> mDicHeros = new XDictionary<int, HeroSelectItems>();
        /// <summary>
        /// Read from DataManager when the object is constructed, so it keeps the FightListInfo
        /// instance that existed at that moment.
        /// </summary>
        private FightListInfo fightList = SimpleSingleton<DataManager>.Instance.mFightListInfo;
        /// <summary>
        /// A member's index in this list is the slot index used in every per-slot array, so a sid
        /// found here by FindIndex selects the head, name, icon and state entries.
        /// </summary>
        List<FightListInfo.HeroInfoRecord> mMyTeamHeroList = SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyTeamInfo;
        /// <summary>
        /// Value of same_hero for the current game mode, read in Create. CanSelectTheSameHero
        /// treats 1 as allowing duplicates.
        /// </summary>
        private int mSelectHeroMode = 0;
        /// <summary>
        /// Trial item id read from the row last checked by CanSelectHero; 0 means none, and
        /// OnClickUseTaril sends a use request only when it is nonzero.
        /// </summary>
        private int mNowHeroTarilId = 0;
        private int mNowMallId;
        private int mNowBuyType;
        private int mNowPrice;
        private GameObject mHeroSelectTipObj;
        /// <summary>
        /// Tip widgets found under HeroSelectTip; UpdateSelectHeroTips fills them in order and
        /// hides the rest.
        /// </summary>
        private HeroSelectTip[] mHeroSelectTip;
        private bool isUnLock;
        /// <summary>
        /// Row of the most recent click in OnSelectHero, stored before any check runs;
        /// UseExperienceCard restyles this row.
        /// </summary>
        private HeroSelectItems mHeroSelectItems;
        /// <summary>
        /// 多人选择的玩家
        /// </summary>
        GameObject[] mPlayerOkIcon = new GameObject[5];
        /// <summary>
        /// 玩家图标
        /// </summary>
        GameObject[] mPlayerHead = new GameObject[5];
        /// <summary>
        /// 玩家聊天图标
        /// </summary>
        GameObject[] mPlayerChat = new GameObject[5];
        /// <summary>
        /// 玩家聊天需要显示的时间
        /// </summary>
        float[] mPlayerChatShowTime = new float[5];
        /// <summary>
        /// 被自己选中的英雄标签背景
        /// </summary>
        GameObject[] mMySelectBg = new GameObject[5];
        /// <summary>
        /// 没有被自己选中的英雄标签背景
        /// </summary>
        GameObject[] mMyUnSelectBg = new GameObject[5];
        /// <summary>
        /// 玩家“师父”图标
        /// </summary>
        GameObject[] mKingYes = new GameObject[5];
        /// <summary>
        /// 玩家“徒弟”图标
        /// </summary>
        GameObject[] mKingNo = new GameObject[5];
        /// <summary>
        /// 显示谁是师父的图标
        /// </summary>
        GameObject[] mKingMark = new GameObject[5];
        /// <summary>
        /// 师徒标记图标父对象
        /// </summary>
        GameObject[] mKingSelect = new GameObject[5];

        /// <summary>
        /// 玩家头像
        /// </summary>
        Image[] playerIcon = new Image[5];
        /// <summary>
        /// 头像保护图标
        /// </summary>
        GameObject[] markObj = new GameObject[5];
        /// <summary>
        /// 玩家昵称
        /// </summary>
        Text[] playerName = new Text[5];
        /// <summary>
        /// 玩家选择的英雄
        /// </summary>
        Text[] playerHeroName = new Text[5];
        /// <summary>
        /// 卡牌
        /// </summary>
        Image[] mCards = new Image[5];
        /// <summary>
        /// 小队成员当前选择中的英雄ID
        /// </summary>
        uint[] myTeamSelecttingHeroIds = new uint[5];
        /// <summary>
        /// 小队成员英雄选择状态
        /// </summary>
        bool[] myTeamIsSelectedHero = new bool[5];
        /// <summary>
        /// 当前已经被选择的英雄
        /// </summary>
        List<uint> mSelectedHeroIdList = new List<uint>();


		/// <summary>
		/// 记录每个按钮对应的BtnStateController
		/// </summary>
		private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();
		/// <summary>
		/// 记录每个按钮对应的英雄类型
		/// </summary>
		private XDictionary<GameObject, StateEnum.EHeroStype> mDicBtns = new XDictionary<GameObject, StateEnum.EHeroStype>();
		/// <summary>
		/// 英雄卡牌的ICON和SID的对应字典
		/// </summary>
		private Dictionary<GameObject, long> mDicHeroCardIconToSid = new Dictionary<GameObject, long>();

		private Dictionary<uint, Sprite> mMap = new Dictionary<uint, Sprite>();

		/// <summary>
		/// 初始化英雄一览界面
		/// </summary>
        public void InitHeroIcon()
        {
            Create();
            InitSelectHeroTipView();
            InitEvent();
        }

        /// <summary>
        /// Player1's select and unselect backgrounds; Init and ResetData show the unselected one
        /// and hide the other.
        /// </summary>
        private UnityEngine.GameObject mSelectObj;
        private UnityEngine.GameObject mUnSelectObj;
        /// <summary>
        /// Highlight effect under the hero list. It is hidden at creation and moved onto the
        /// clicked or rebound row by SetSelectEffectPos.
        /// </summary>
        private GameObject mEffectObj;


        /// <summary>
        /// Only stores the view and caches the chat timer delegate; no widget lookup happens until
        /// InitHeroIcon.
        /// </summary>
        public HeroSelect(PanelSelectHeroView view)
        {
            mParentView = view;
            // The delegate is cached once so SetCDChatShowHandler can add and remove the very same
            // instance with the timer.
            mCDChatShowHandler = CDChatShowHandler;
        }

        public Action SelectHeroCallBack
        {
            set
            {
                mUpdateLeftHeroSkillsCallBack = value;
            }
        }

		private void Create()
		{
            // Slot i uses the scene object PlayerN with N = i + 1, so array index 0 is Player1 and
            // index 4 is Player5.
            for (int i = 0; i < MAX_PLAYER_NUM; i++)
            {
                string icon = string.Format("Player/Player{0}/Image/Icon", i + 1);
                playerIcon[i] = this.mParentView.GetChildUIScript<Image>(icon);
                
                string markstr = string.Format("Player/Player{0}/markObj", i + 1);
                markObj[i] = this.mParentView.FindChildObj(markstr);

                string fram = string.Format("Player/Player{0}/Card/CardBorder", i + 1);
                mPlayerCardFramSprite = this.mParentView.GetChildUIScript<Image>(fram);

                string name = string.Format("Player/Player{0}/PlayerName", i + 1);
                playerName[i] = this.mParentView.GetChildUIScript<Text>(name);

                string heroname = string.Format("Player/Player{0}/HeroName", i + 1);
                playerHeroName[i] = this.mParentView.GetChildUIScript<Text>(heroname);

                string ok = string.Format("Player/Player{0}/Ok", i + 1);
                mPlayerOkIcon[i] = this.mParentView.FindChildObj(ok);

                string selfBg = string.Format("Player/Player{0}/SelfBg", i + 1);

                string stname = string.Format("Player/Player{0}", i + 1);
                mPlayerHead[i] = this.mParentView.FindChildObj(stname);

                string chatStr = string.Format("Player/Player{0}/ChatFastPanelChatBubble", i + 1);
                mPlayerChat[i] = this.mParentView.FindChildObj(chatStr);
                mPlayerChatShowTime[i] = 0;

                string playerCard = string.Format("Player/Player{0}/Card", i + 1);
                mCards[i] = this.mParentView.GetChildUIScript<Image>(playerCard);

                string unselectbgStr = string.Format("Player/Player{0}/UnSelectBg", i + 1);
                mMyUnSelectBg[i] = this.mParentView.FindChildObj(unselectbgStr);

                string selectbgStr = string.Format("Player/Player{0}/SelectBg", i + 1);
                mMySelectBg[i] = this.mParentView.FindChildObj(selectbgStr);

                string kingSelect = string.Format("Player/Player{0}/KingSelect", i + 1);
                mKingSelect[i] = this.mParentView.FindChildObj(kingSelect);

                string yesStr = string.Format("Player/Player{0}/KingSelect/Yes", i + 1);
                mKingYes[i] = this.mParentView.FindChildObj(yesStr);

                string noStr = string.Format("Player/Player{0}/KingSelect/No", i + 1);
                mKingNo[i] = this.mParentView.FindChildObj(noStr);

                string kingStr = string.Format("Player/Player{0}/KingSelect/King", i + 1);
                mKingMark[i] = this.mParentView.FindChildObj(kingStr);
            }

            heroItemParent = mParentView.FindChildObj("HeroList/HeroList/Container").transform;
			mScrollRect = mParentView.FindChildObj("HeroList/HeroList/Container");
            mSelectedTag = mParentView.FindChildObj("HeroList/HeroList/SelectedIcon");
			mBtnAll = mParentView.FindChildObj("HeroList/HeroTypeBtns/BtnAll");
			mBtnDefend = mParentView.FindChildObj("HeroList/HeroTypeBtns/BtnDefend");
			mBtnAttack = mParentView.FindChildObj("HeroList/HeroTypeBtns/BtnAttack");
			mBtnHelp = mParentView.FindChildObj("HeroList/HeroTypeBtns/BtnHelp");
			mBtnTank = mParentView.FindChildObj("HeroList/HeroTypeBtns/BtnTank");
			mHeroListPanel = mParentView.FindChildObj("HeroList");
			mSkinListPanel = mParentView.FindChildObj("SkinPanel");
            ExtensionMethods.SetTextById(mSkinListPanel.GetChildUIScript<Text>("Text"), 30303);
         
            mPlayerSelfEffect = mParentView.FindChildObj("Player/xdyingxiong_ui");
            
            mSelectObj = mParentView.FindChildObj("Player/Player1/SelectBg");
            mUnSelectObj = mParentView.FindChildObj("Player/Player1/UnSelectBg");

            mEffectObj = mParentView.FindChildObj("HeroList/ui02_heroicon");
            mEffectObj.SetActive2(false);

            // The scroller is taken from the container's parent, so Container must sit directly
            // under the object that carries the UIMultiScroller.
            mHeroItemCreator = mScrollRect.transform.parent.GetComponent<UIMultiScroller>();

            // Both dictionaries are keyed by the button GameObject, the same object
            // UGUIClickHandler passes to OnChangeHeroType. That is how a click becomes a filter
            // value and a button state.
            mDicBtnStateController.Add(mBtnAll, this.mBtnAll.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnDefend, this.mBtnDefend.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnAttack, this.mBtnAttack.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnHelp, this.mBtnHelp.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnTank, this.mBtnTank.GetComponent<BtnStateController1>());

            // OnChangeHeroType reads the filter value from this table. A row is then shown when
            // its occupation equals the stored value, or in every case for ALL.
            mDicBtns.Add(mBtnAll, StateEnum.EHeroStype.ALL);
            mDicBtns.Add(mBtnDefend, StateEnum.EHeroStype.ATTACK);
            mDicBtns.Add(mBtnAttack, StateEnum.EHeroStype.RADICAL);
            mDicBtns.Add(mBtnHelp, StateEnum.EHeroStype.HELP);
            mDicBtns.Add(mBtnTank, StateEnum.EHeroStype.TANK);

            // If the current game mode is missing from X_GameMode, mSelectHeroMode stays 0 and the
            // same hero counts as not allowed twice.
            X_GameMode.Data.Values mode;
            if (TBL.X_GameMode.Data.map.TryGetValue((int)SimpleSingleton<DataManager>.Instance.GlobalData.GameMode, out mode))
            {
                mSelectHeroMode = mode.same_hero;
            }

            mSkinList = new List<int>();
            mHeroListObj = new List<UnityEngine.GameObject>();
            mSkinView = new PanelHeroSelectSkins(this, mParentView.GetGameObject());

			// Runs last because it needs the slot arrays that the loop above filled.
			ResetComponentState();
		}

        /// <summary>
        /// 初始化英雄选提示界面
        /// </summary>
        private void InitSelectHeroTipView()
        {
            // Tips start hidden; UpdateSelectHeroTips shows the container once some slot holds a
            // tentative pick.
            mHeroSelectTipObj = mParentView.FindChildObj("HeroSelectTip");
            mHeroSelectTip = mHeroSelectTipObj.GetComponentsInChildren<HeroSelectTip>();
            mHeroSelectTipObj.SetActive2(false);
        }

        private bool CanSelectTheSameHero()
        {
            // Only the value 1 allows it; 0, which is kept when the mode is not in the table, does
            // not.
            return mSelectHeroMode == 1;
        }

        /// <summary>
        /// 初始化组件状态，然后重置状态
        /// </summary>
        private void ResetComponentState()
        {
            // Hides icon, card, mark, player name, hero name and OK icon in all five slots; head
            // objects and backgrounds keep their state.
            for (int i = 0; i < MAX_PLAYER_NUM; i++)
            {
                playerIcon[i].gameObject.SetActive2(false);
                mCards[i].gameObject.SetActive2(false);
                markObj[i].SetActive(false);
                playerName[i].gameObject.SetActive2(false);
                playerHeroName[i].gameObject.SetActive2(false);
                mPlayerOkIcon[i].SetActive2(false);
            }
        }

        /// <summary>
        /// 用于刷新滚动内容
        /// </summary>
        private bool IsHeroCanShow(int type)
        {
            // ALL passes every occupation. Any other filter keeps only an exact match: filter 2
            // keeps occupation 2 and drops every other value.
            if (mCurHerosType == (int)StateEnum.EHeroStype.ALL)
            {
                return true;
            }
            return type == mCurHerosType;
        }

        
        private void GetCurPageHeroList()
        {
            // Cleared first so the list holds only the current filter's heroes.
            heroDataList.Clear();
            List<TBL.X_Hero.Data.Values> heroList = HeroUtils.GetHeroList();

            for (int i = 0; i < heroList.Count; ++i)
            {
                var hero = heroList[i];
                if (IsHeroCanShow(hero.occupation))
                {
                    heroDataList.Add(hero);
                }
            }
        }

        /// <summary>
        /// 创建英雄头像
        /// </summary>
        private void CreateHerosList()
        {
            // Row bindings are dropped before the rebuild, and InitHeroItem adds them back as the
            // scroller binds each row. Without a scroller the dictionary stays empty and
            // heroDataList is not refreshed.
            mDicHeros.Clear();
            if (null != mHeroItemCreator)
            {
                GetCurPageHeroList();

                mHeroListObj.Clear();
                // The item count is the filtered hero count, and UpDateHeroList is the per-row
                // callback.
                mHeroItemCreator.CreateScroll(heroDataList.Count, 10, UpDateHeroList);
            }
        }

        private void UpDateHeroList(UIMultiScrollIndex t, int index)
        {
            // Every row handed over is remembered so OnDestroy can strip its click handlers.
            mHeroListObj.Add(t.gameObject);
            InitHeroItem(t.transform, index);
        }

        /// <summary>
        /// 初始化英雄头像列表
        /// </summary>
        private void InitHeroItem(Transform t, int index)
        {
            // index must lie within heroDataList, whose size the scroller received in
            // CreateHerosList.
            TBL.X_Hero.Data.Values hero = heroDataList[index];
            t.SetParent(heroItemParent);
            t.localScale = Vector3.one;
            HeroSelectItems item = t.GetComponent<HeroSelectItems>();
            Image icon = item.HeroIcon;
            mParentView.mIconLoader.AddLoadHeroHeroIcon(icon, hero.id, 0, new Color());
            item.CanNoteSelectTag.SetActive2(false);
            item.UnActiveTag.SetActive2(false);
            // The row carries its hero id and trial item id as tagged data for OnSelectHero and
            // CanSelectHero. TarilId is reset to 0 here, and SetUnActiveTagState sets it again
            // only when IsHeroTrialInBag returns a nonzero id, so a recycled row does not keep the
            // previous hero's trial id.
            UIGlobalFunction.Instance.AddObj2IdData(t.gameObject, "ID", hero.id);
            UIGlobalFunction.Instance.AddObj2IdData(t.gameObject, "TarilId", 0);
            UIDescInfo desc = t.GetComponent<UIDescInfo>();
            desc.markActive(hero.id);
            
            //remove pair in Dictionary before add a new pair
            var list = mDicHeros.GetList();
            // Rows are recycled, so this row may still be registered under the hero it showed
            // before, and that pair is removed before the new id goes in. Example: a row that
            // showed hero 7 and now shows hero 12 ends with only the entry 12 pointing to it. Find
            // yields a default pair with a null Value when the row is not registered yet.
            var heroPair = list.Find(heroItem => heroItem.Value == item);
            if (null != heroPair.Value)
            {
                mDicHeros.Remove(heroPair.Key);
            }
            if (!mDicHeros.ContainsKey(hero.id))
            {
                mDicHeros.Add(hero.id, item);
            }
            // The assignment also replaces any other row still registered for this hero id.
            mDicHeros[hero.id] = item;

            item.mAttruibuteText.gameObject.SetActive2(false);

            item.mAttruibuteObj.SetActive2(false);

            // SetHeroState, through SetUnActiveTagState, sets gray and click handlers from lock
            // and ownership. SetHeroItemSelectState runs after it, so its team-based decision is
            // the one that stands.
            SetHeroState(hero, item);

            // Keeps the highlight on the last picked hero when the scroller rebinds that hero's
            // row.
            if (hero.id == mLastSelectId)
            {
                SetSelectEffectPos(t.gameObject);
            }

            SetHeroItemSelectState(item, hero.id);
        }

        /// <summary>
        /// 英雄图标显示是否置灰
        /// </summary>
        private void SetHeroItemSelectState(HeroSelectItems item, int heroId)
        {
            if (null != item)
            {
                // The first pass sets the Selected overlay when any slot holds this hero as a
                // tentative pick, unless it is the hero this player has picked. Example: slots
                // hold 0, 5, 9, 0, 0 and the player picked 9; row 5 shows the overlay and row 9
                // does not.
                bool selectedState = false;
                for (int i = 0, imax = myTeamSelecttingHeroIds.Length; i < imax; i++)
                {
                    uint selectedHeroId = myTeamSelecttingHeroIds[i];
                    selectedState |= heroId == selectedHeroId;  
                }

                if (heroId == mParentView.CurSelectedHeroId)
                {
                    selectedState = false;
                }
                item.Selected.SetActive2(selectedState);

                // The second pass decides graying. Only confirmed slots count, and the hero this
                // player picked is exempt. Online, an inactive hero is grayed in any case; offline
                // every row is left in colour.
                selectedState = false;
                for (int i = 0, imax = myTeamIsSelectedHero.Length; i < imax; i++)
                {
                    if (myTeamIsSelectedHero[i])
                    {
                        uint selectedHeroId = myTeamSelecttingHeroIds[i];
                        selectedState |= heroId == selectedHeroId;
                    }
                }

                if (heroId == mParentView.CurSelectedHeroId)
                {
                    selectedState = false;
                }

                bool isActive = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)heroId);
                if (!isActive)
                {
                    selectedState = true;
                }

                if (!VMConfig.NetworkMode)
                {
                    selectedState = false;
                }
                
                // Graying also sets bCanSelect, which the branch below reads.
                SetObjAndChildsGrayColor(item, selectedState);
                if (selectedState)
                {
                    // Online, a grayed row loses its click handlers unless it carries a trial item
                    // id. A row left in colour gets OnSelectHero once, and bRegisterEventState
                    // prevents a second subscription.
                    int tarilId = UIGlobalFunction.Instance.GetDataByObj(item.gameObject, "TarilId");
                    if (VMConfig.NetworkMode && tarilId == 0)
                    {
                        item.bRegisterEventState = false;
                        UGUIClickHandler.Get(item.gameObject).RemoveAllHandler(true);
                    }
                }
                else if (item.bCanSelect && !item.bRegisterEventState)
                {
                    item.bRegisterEventState = true;
                    UGUIClickHandler.Get(item.gameObject).onPointerClick += OnSelectHero;
                }
            }
        }

		/// <summary>
		/// 设置NEW BUSY等状态
		/// </summary>
		/// <param name="data"></param>
		private void SetHeroState(TBL.X_Hero.Data.Values data, HeroSelectItems item)
		{
            // If the data or the row is missing, the row is left untouched.
            if (data == null || null == item)
            {
                return;
            }

			int id = data.id;
			// The tip is hidden first, then the trial and limited-time flags are passed to
			// SetHeroStateNote together with the tip and its note.
			item.HeroTip.gameObject.SetActive2(false);
			uint curMode = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
			bool isTrail = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroTrailing(id);
			bool isLimtied = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsLimitedTimeHero((uint)id);
			StateEnum.ItemValidPeriodParam param = new StateEnum.ItemValidPeriodParam();
			param.IsTrial = isTrail;
			param.IsLimitedTime = isLimtied;
			UIGlobalFunction.Instance.SetHeroStateNote(param, item.HeroTip, item.mHeroTipNote);

            SetUnActiveTagState(item, data.id, item.gameObject);
        }
        /// <summary>
        /// 销毁英雄列表中的控件
        /// </summary>
        private void DisposeHeroItems()
        {
            // Each bound row loses its click handlers, and its UIDescInfo and the row itself go
            // through TryDispose; mDicHeros is then replaced by its own TryDispose result.
            if (mDicHeros != null)
            {
                var list = mDicHeros.GetList();
                if (list != null && list.Count > 0)
                {
                    for (int i = 0, imax = list.Count; i < imax; i++)
                    {
                        var item = list[i];
                        if (item.Value != null)
                        {
                            var herosItem = item.Value;
                            herosItem.bRegisterEventState = false;
                            UGUIClickHandler.Get(herosItem.gameObject).RemoveAllHandler(true);
                            var uiDisInfo = herosItem.gameObject.GetComponent<UIDescInfo>();
                            if (uiDisInfo != null)
                            {
                                uiDisInfo = uiDisInfo.TryDispose();
                            }
                            herosItem = herosItem.TryDispose();
                        }
                    }
                }
                mDicHeros = mDicHeros.TryDispose();
            }
        }

		private void InitEvent()
		{
			// All five type buttons share OnChangeHeroType, and the clicked GameObject tells them
			// apart.
			UGUIClickHandler.Get(mBtnAll).onPointerClick += OnChangeHeroType;
			UGUIClickHandler.Get(mBtnDefend).onPointerClick += OnChangeHeroType;
			UGUIClickHandler.Get(mBtnAttack).onPointerClick += OnChangeHeroType;
			UGUIClickHandler.Get(mBtnHelp).onPointerClick += OnChangeHeroType;
			UGUIClickHandler.Get(mBtnTank).onPointerClick += OnChangeHeroType;
			
		}

		/// <summary>
		/// 切换英雄类型
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		bool OnChangeHeroType(GameObject obj, PointerEventData data)
		{
		    // obj must be one of the five buttons registered in Create, or the dictionary lookup
		    // fails.
		    mCurHerosType = (int)mDicBtns[obj];

            mSelectedTag.SetActive2(false);

            CreateHerosList();

            //创建好英雄之后，才能设置如下的属性（2014-09-20）
            SetBtnState(obj);

		    return true;
		}


        //返回描述
        private string GetCardDiscriptionContent(GameObject obj)
        {
            // Returns an empty string when the object has no stored sid; otherwise the text is
            // built from that sid.
            string str = string.Empty;
            if (mDicHeroCardIconToSid.ContainsKey(obj))
            {
                long sid = mDicHeroCardIconToSid[obj];
                str = UIGlobalFunction.Instance.GetCardDiscriptionContent(sid);
            }
            return str;
        }


		/// <summary>
		/// 调整onSelectObj的状态为按下的，其余按钮的状态为正常
		/// </summary>
		/// <param name="onSelectObj"></param>
		private void SetBtnState(GameObject obj)
		{
			// When obj is a registered button, it is the only one left PRESSED. Any other obj
			// leaves all five NORMAL.
			var list = mDicBtnStateController.GetList();
			for (int i = 0; i < list.Count; ++i)
			{
				var item = list[i];
				if (item.Key.Equals(obj))
				{
					mDicBtnStateController[item.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
				}
				else
				{
					mDicBtnStateController[item.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
				}
			}
		}

        public void OnShow(bool selectFristHero)
		{
            // Init runs before the rebuild, so its colour reset touches rows bound during the
            // previous showing; CreateHerosList then binds rows for the current filter.
            Init();
            CreateHerosList();
            mSelectedTag.transform.SetLocalPositionY(-1000);
            // Picking the first hero needs a non-empty filtered list whose first hero was bound to
            // a row during CreateHerosList. The handler is called directly with null event data,
            // which OnSelectHero does not read.
            if (selectFristHero)
            {
                mDicHeros[heroDataList[0].id].bRegisterEventState = true;
                OnSelectHero(mDicHeros[heroDataList[0].id].gameObject, null);
            }

            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mPlayerHead[0].transform, eUIEffectType.PanelSelectHeroMySelfEffect);

            // Team names come from the match team list online, and from the same list capped at
            // five slots offline.
            if(VMConfig.NetworkMode)
            {
                SetPvpMyTeamName();
            }
            else
            {
                SetPvEMyTeamName();
            }
		}

        //在多人匹配才出现的一些准备工作
        private void Init()
        {
            // Online, the number of visible heads is the friendly army count; offline it is one.
            // Example: a count of 3 shows Player1 to Player3 and hides Player4 and Player5, and a
            // count above 5 shows all five.
            int count = (VMConfig.NetworkMode) ? SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount : 1;
            for (int i = 1; i <= mPlayerHead.Length; i++)
            {
                if (i > count)
                {
                    mPlayerHead[i - 1].SetActive(false);
                }
                else
                {
                    mPlayerHead[i - 1].SetActive(true);
                }
            }

            // A new match: no teammate has hovered or confirmed a hero in it yet.
            Array.Clear(myTeamSelecttingHeroIds, 0, myTeamSelecttingHeroIds.Length);
            Array.Clear(myTeamIsSelectedHero, 0, myTeamIsSelectedHero.Length);

            //所有英雄设置为非置灰
            XList<KeyValuePair<int, HeroSelectItems>> list = mDicHeros.GetList();
            // Passing no gray flag restores colour and sets bCanSelect back to true on every bound
            // row.
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var item = list[i];
                SetObjAndChildsGrayColor(item.Value);
            }
            // Only the button visuals move to ALL; mCurHerosType itself is reset by ResetData.
            SetBtnState(mBtnAll);
            mSelectObj.SetActive2(false);
            mUnSelectObj.SetActive2(true);

            InitHeroData();
        }

        /// <summary>
        /// Tip text ids for an occupation with more than two tentative picks and for one with none,
        /// keyed by occupation 1 to 4 and filled by InitHeroData.
        /// </summary>
        XDictionary<int, int> mMoreTipDic = new XDictionary<int, int>();
        XDictionary<int, int> mLessTipDic = new XDictionary<int, int>();
        /// <summary>
        /// One tip entry: type is MORE, LESS or ALL, and result is the text id passed to
        /// HeroSelectTip.ShowTip.
        /// </summary>
        public class HeroTipData
        {
            public int type;
            public int result;
        }
        XList<HeroTipData> mShowList = new XList<HeroTipData>();
        /// <summary>
        /// The numeric order MORE &lt; LESS &lt; ALL is the order UpdateSelectHeroTips sorts tips
        /// into.
        /// </summary>
        public const int MORE = 0;
        public const int LESS = 1;
        public const int ALL = 2;

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitHeroData()
        {
            //构造英雄数量区间提示
            mMoreTipDic.Clear();
            // Both tables are cleared and rebuilt on every Init, so repeated showings do not add
            // the same keys twice.
            mLessTipDic.Clear();
            //仁英雄数量有冲突提示
            mMoreTipDic.Add(1, 505);
            mMoreTipDic.Add(2, 506);
            mMoreTipDic.Add(3, 507);
            mMoreTipDic.Add(4, 508);

            //英雄数量需要提示
            mLessTipDic.Add(1, 501);
            mLessTipDic.Add(2, 502);
            mLessTipDic.Add(3, 503);
            mLessTipDic.Add(4, 504);

        }

        /// <summary>
        /// 选择英雄
        /// </summary>
        private bool OnSelectHero(GameObject obj, PointerEventData data)
		{
            // Clicks are refused while the fight status is loading. After that, the method returns
            // false only when the row has no UIDescInfo or this player is already ready. In every
            // other case it returns true, including when CanSelectHero refuses the hero or an
            // exception is caught below.
            if(SimpleSingleton<DataManager>.Instance.mFightListInfo.mGameStatus == EGameStatus.E_GAME_STATUS_LOADING)
            {
                return false;
            }

            try
            {
                // Stored before the checks, so UseExperienceCard works on the last clicked row
                // even when the pick was refused.
                mHeroSelectItems = obj.GetComponent<HeroSelectItems>();
                var descInfo = obj.GetComponent<UIDescInfo>();
                if (null == descInfo || mParentView.MySelfReady)
                {
                    return false;
                }

                int id = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
                if (CanSelectHero(id, obj))
                {
                    // On success the highlight moves, and the id is remembered for rebinding and
                    // for the mark icon. Then the pick is sent and the own slot switches to the
                    // selected background.
                    SetSelectEffectPos(obj);

                    mLastSelectId = (uint)id;
                    SendSelectHeroCmd((uint)id);
                    SetMySelectTag();
                }
            }
            catch (Exception)
            {

            }


            return true;
		}

        
        private void SetSelectEffectPos(GameObject obj)
        {
            if (null == mEffectObj)
            {
                return;
            }
            if (null != mEffectObj.transform.parent)
            {
                UIMultiScrollIndex uiInfo = mEffectObj.transform.parent.GetComponent<UIMultiScrollIndex>();
                if (null != uiInfo)
                {
                    uiInfo.RemoveChildObj(mEffectObj);
                }
            }
            mEffectObj.transform.SetParent(obj.transform);
            mEffectObj.transform.localPosition = new Vector3(0, 0);
            mEffectObj.SetActive2(true);

            UIMultiScrollIndex objuiInfo = obj.GetComponent<UIMultiScrollIndex>();
            if (null != objuiInfo)
            {
                objuiInfo.AddChildObj(mEffectObj);
            }
        }

        bool CanSelectHero(int id, GameObject obj)
        {
            // Checks run in this order: re-picking the current hero does nothing, a locked hero
            // shows a tip, then ownership is checked online only.
            if (mParentView.CurSelectedHeroId == id)//已选中的英雄不再次选择
            {
                return false;
            }

            if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(E_BlockFuncionType.HERO, id))
            {
                string str = ExtensionMethods.GetStringById(100001);
                UIPanelManager.ShowTipsWithText(str);
                return false;
            }

            // The row's trial item id is kept for OnClickUseTaril.
            mNowHeroTarilId = UIGlobalFunction.Instance.GetDataByObj(obj, "TarilId");

            uint curMode = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
            bool isInRank = SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(curMode); 
            bool isCanUse = false;

            // Online, an inactive hero with a trial item opens the ShowTipsPanel prompt and is
            // refused without the generic tip. Without a trial item it is refused with the generic
            // tip. Offline, or for an active hero, the pick is allowed.
            if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)id) && VMConfig.NetworkMode)
            {
                isCanUse = false;
                if (mNowHeroTarilId != 0)
                {
					ShowTipsPanel(id);
                    return false;
                }
            }
            else
            {
                isCanUse = true;
            }

            if (!isCanUse)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(151), true);
            }

            return isCanUse;
        }

        /// <summary>
        /// 向服务器选择英雄
        /// </summary>
        /// <param name="playerId"></param>
        private void SendSelectHeroCmd(uint playerId)
		{
            // The parameter holds the hero id. Online only the request is sent; the slot icons
            // change when UpdateHeroIcon is called for the matching sid.
            if (VMConfig.NetworkMode)
            {
                uint mySid = fightList.GetMySelfSid();
                if (null == selectHeroReq)
                {
                    selectHeroReq = new proto.GameSelectHero();
                }
                selectHeroReq.hero_id = playerId;
                // The card sent with the hero is the player's equipped card for that hero.
                selectHeroReq.card_id = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGettedOnCardByHeroId(playerId);
                SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_HERO_V2, selectHeroReq);
            }
            else
            {
                // Offline the whole round trip happens here: the card is stored for the fixed PVE
                // sid, and slot 0 and the model are updated at once.
                uint cardId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGettedOnCardByHeroId(playerId);
                fightList.SetCardData(GameConfig.PVE_PLAYER_SID, cardId);

                UpdateHeroIcon(GameConfig.PVE_PLAYER_SID, playerId); 
                mParentView.UpdateHeroModle(GameConfig.PVE_PLAYER_SID, playerId);
            }
        }

        /// <summary>
        /// 取消选择英雄
        /// </summary>
        /// <param name="sid"></param>
        public void CancelConfirmSelectHero(short sid)
        {
            //找出SID对应的索引
            int index = mMyTeamHeroList.FindIndex(teamerItem => teamerItem.mGameRole.match_role.sid == sid);
            // A sid not in the team list is ignored. A found index must be below 5, the size of
            // the state arrays.
            if (index >= 0)
            {
                myTeamIsSelectedHero[index] = false;
                SetHeroItemSelectedState(sid, index);
            }
        }

        /// <summary>
        /// 英雄选择确认
        /// </summary>
        /// <param name="sid"></param>
        public void ConfirmSelectHero(short sid)
        {
            //找出SID对应的索引
            int index = mMyTeamHeroList.FindIndex(teamerItem => teamerItem.mGameRole.match_role.sid == sid);
            if (index >= 0)
            {
                myTeamIsSelectedHero[index] = true;
                SetHeroItemSelectedState(sid, index);
            }
        }

        /// <summary>
        /// 设置所有英雄列表中的英雄选择状态
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="index"></param>
        private void SetHeroItemSelectedState(short sid, int index)
        {
            // Rows are regrayed only for another player's sid; for the player's own sid only the
            // OK icons change. A row is grayed when a confirmed slot holds its hero or the hero is
            // inactive. Grayed rows lose their handlers, and colour rows that can be selected get
            // OnSelectHero once.
            uint mySid = fightList.mMyRoleInfo.match_role.sid;
            if (mySid != sid)
            {
                bool bCanNoteSelect = false;
                XList<KeyValuePair<int, HeroSelectItems>> list = mDicHeros.GetList();
                for (int i = 0, imax = list.Count; i < imax; i++)
                {
                    bool selectedState = false;
                    int item = list[i].Key;
                    for (int j = 0, jmax = myTeamIsSelectedHero.Length; j < jmax; j++)
                    {
                        if (myTeamIsSelectedHero[j])
                        {
                            uint selectedHeroId = myTeamSelecttingHeroIds[j];
                            selectedState |= item == selectedHeroId;
                        }
                    }
                    var obj = list[i].Value;
                    bCanNoteSelect = obj.Selected.activeSelf;
                    if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)item))
                    {
                        selectedState = true;
                        bCanNoteSelect = false;
                    }
                    
                    
                    SetObjAndChildsGrayColor(obj, selectedState);

                    if (selectedState)
                    {
                        obj.bRegisterEventState = false;
                        UGUIClickHandler.Get(obj.gameObject).RemoveAllHandler(true);
                    }
                    else if(obj.bCanSelect && !obj.bRegisterEventState)
                    {
                        obj.bRegisterEventState = true;
                        UGUIClickHandler.Get(obj.gameObject).onPointerClick += OnSelectHero;
                    }
                }
            }

            //设置小队头像显示
            for (int i = 0; i < myTeamIsSelectedHero.Length; i++)
            {
                // All five OK icons follow myTeamIsSelectedHero, not only the slot that changed.
                mPlayerOkIcon[i].SetActive(myTeamIsSelectedHero[i]);
            }
        }

        /// <summary>
        /// 所有人选择完毕
        /// </summary>
        public void ConfirmationDisplay()
        {
            // Shows the OK icon for every team member; the team list must not hold more than five
            // entries.
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                if (!mPlayerOkIcon[i].activeSelf)
                {
                    mPlayerOkIcon[i].SetActive2(true);
                }
            }
        }

        /// <summary>
        /// 更新英雄推荐和提示
        /// </summary>
        public void UpdateSelectHeroTips()
        {
            // hasHerosSelecting stays true while every slot is still 0, and in that case nothing
            // is shown or changed.
            bool hasHerosSelecting = true;
            for (int i = 0, imax = myTeamSelecttingHeroIds.Length; i < imax; ++i)
            {
                if (myTeamSelecttingHeroIds[i] != 0)
                {
                    hasHerosSelecting = false;
                    break;
                }
            }

            if (hasHerosSelecting)
            {
                return;
            }

            mHeroSelectTipObj.SetActive2(true);
            TBL.X_Hero.Data.Values hero;
            // Counts tentative picks per occupation. Occupation must be 1 to 4, since occupation -
            // 1 indexes this four-element array, and ids that TryGetValue does not find add
            // nothing.
            int[] selectedData = new int[4];
            mShowList.Clear();
            for (int i = 0, imax = myTeamSelecttingHeroIds.Length; i < imax; i++)
            {
                if (TBL.X_Hero.Data.map.TryGetValue((Int32)myTeamSelecttingHeroIds[i], out hero))
                {
                    StateEnum.EHeroStype heroType = (StateEnum.EHeroStype)hero.occupation;
                    selectedData[hero.occupation - 1]++;
                }
            }

            // An occupation with more than two picks yields a MORE tip, one with none yields a
            // LESS tip, and 1 or 2 picks yield nothing. Example: occupations 1, 1, 1, 2 count as
            // [3, 1, 0, 0] and give MORE for 1, LESS for 3 and LESS for 4.
            for (int i = 0, imax = selectedData.Length; i < imax; i++)
            {
                if (selectedData[i] > 2)
                {
                    var data = new HeroTipData();
                    data.type = MORE;
                    data.result = mMoreTipDic[i + 1];
                    mShowList.Add(data);
                }
                else if(selectedData[i] == 0)
                {
                    var data = new HeroTipData();
                    data.type = LESS;
                    data.result = mLessTipDic[i + 1];
                    mShowList.Add(data);
                }
            }

            // When every occupation has one or two picks, a single ALL tip with text id 500 is
            // shown instead.
            if (mShowList.Count <= 0)
            {
                var data = new HeroTipData();
                data.type = ALL;
                data.result = 500;
                mShowList.Add(data);
            }

            // 根据类型排序 排序规则 MORE  LESS  ALL
            mShowList.Sort((x, y) => { return (x.type - y.type); });

            // Tips fill the widgets in sorted order. Widgets beyond the tip count are hidden, and
            // tips beyond the widget count are not shown.
            for (int i = 0; i < mHeroSelectTip.Length; ++i)
            {
                if (i < mShowList.Count)
                {
                    mHeroSelectTip[i].ShowTip(mShowList[i].type, mShowList[i].result);
                    mHeroSelectTip[i].gameObject.SetActive2(true);
                }
                else
                {
                    mHeroSelectTip[i].gameObject.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// 更新英雄图标
        /// </summary>
        /// <param name="heroSid"></param>
        /// <param name="heroId"></param>
        public void UpdateHeroIcon(uint heroSid, uint heroId)
        {
            // A hero id of 0 is ignored, so this method never clears a slot's tentative pick.
            if (heroId == 0)
            {
                return;
            }

            if(VMConfig.NetworkMode)
            {
                //找出SID对应的索引
                int index = mMyTeamHeroList.FindIndex(teamItem => teamItem.mGameRole.match_role.sid == heroSid);
                if (index >= 0)
                {
                    // Records the slot's tentative pick before the head icon and row overlays are
                    // refreshed.
                    myTeamSelecttingHeroIds[index] = heroId;
                    SetPVPMyTeamSelectedHeroIcon(heroSid, heroId);

                    //设置已经被选中的英雄状态
                    XList<KeyValuePair<int, HeroSelectItems>> list = mDicHeros.GetList();
                    // Recomputes the Selected overlay for every bound row from the tentative
                    // picks, skipping the hero this player has picked. Rows without the overlay
                    // whose hero is active get their colour back and, if they can be selected,
                    // OnSelectHero once. This method never grays a row.
                    bool isSelectedHero = false;
                    for (int i = 0, imax = list.Count; i < imax; i++)
                    {
                        bool selectedState = false;
                        int item = list[i].Key;
                        bool isSelectedByMyself = item == mParentView.CurSelectedHeroId;
                        if (!isSelectedByMyself)
                        {
                            for (int j = 0, jmax = myTeamSelecttingHeroIds.Length; j < jmax; j++)
                            {
                                uint selectedHeroId = myTeamSelecttingHeroIds[j];
                                selectedState |= item == selectedHeroId;
                            }
                        }

                        isSelectedHero = list[i].Value.Selected.activeSelf;
                        list[i].Value.Selected.SetActive2(selectedState);
                        if (!selectedState && SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)item))
                        {
                            SetObjAndChildsGrayColor(list[i].Value);
                            if (!list[i].Value.bRegisterEventState)
                            {
                                if (list[i].Value.bCanSelect)
                                {
                                    list[i].Value.bRegisterEventState = true;
                                    UGUIClickHandler.Get(list[i].Value.gameObject).onPointerClick += OnSelectHero;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Offline only the fixed PVE slot is updated.
                SetPVEMySelfSelectedHeroIcon(heroSid, heroId);
            }
        }

        /// <summary>
        /// 显示聊天消息
        /// </summary>
        /// <param name="heroSid"></param>
        /// <param name="msg"></param>
        public void ShowChatMsg(uint heroSid, string msg)
        {
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                if (heroSid == roleInfo.match_role.sid)
                {
                    // A message of exactly two colon-separated parts is replaced by the string
                    // with that id when the first part equals the literal checked below and the
                    // second parses as an integer. Example: that prefix followed by ":42" shows
                    // string 42, while plain text or three parts are shown as typed.
                    string[] chatMsgs = msg.Split(new char[] { ':' });
                    if (2 == chatMsgs.Length)
                    {
                        int strId = 0;
                        if (chatMsgs[0].Equals("PaladinsStrike") && int.TryParse(chatMsgs[1], out strId))
                        {
                            msg = ExtensionMethods.GetStringById(strId);
                        }
                    }
                    mPlayerChat[i].FindChildObj("Text").GetComponent<Text>().text = msg;
                    // The bubble countdown starts at 3 and loses the t of each timer tick in
                    // CDChatShowHandler; registering the handler again does nothing.
                    mPlayerChatShowTime[i] = 3;
                    SetCDChatShowHandler(true);
                }
            }
        }

        bool mCDChatShowHandlerAdded = false;
        System.Func<float, bool> mCDChatShowHandler;
        /// <summary>
        /// The flag keeps the timer from holding the handler twice and skips removal when it was
        /// never added.
        /// </summary>
        private void SetCDChatShowHandler(bool add)
        {
            if (add)
            {
                if (!mCDChatShowHandlerAdded)
                {
                    mCDChatShowHandlerAdded = true;
                    GlobalLogic.gTimer.AddUpdateHandler(mCDChatShowHandler);
                }
            }
            else
            {
                if (mCDChatShowHandlerAdded)
                {
                    mCDChatShowHandlerAdded = false;
                    GlobalLogic.gTimer.RemoveUpdateHandler(mCDChatShowHandler);
                }
            }
        }

        private bool CDChatShowHandler(float t)
        {
            // While the view is closed nothing counts down and the handler stays registered.
            if (mParentView != null && mParentView.IsOpen())
            {
                bool bShowing = false;//判断当前显示聊天气泡的个数是否大于1
                if (null != mMyTeamHeroList)
                {
                    for (int i = 0; i < mMyTeamHeroList.Count; i++)
                    {
                        if (mPlayerChatShowTime.Length > i)
                        {
                            float time = mPlayerChatShowTime[i];
                            // Each running countdown drops by t. A bubble stays visible while the
                            // time is above 0; once it reaches 0 the bubble is hidden and the time
                            // is clamped to 0. Example: 3 with ticks of 1 stays shown after the
                            // ticks ending at 2 and 1, and hides on the tick that reaches 0.
                            if (time > 0)
                            {
                                time -= t;
                                if (null != mPlayerChat && mPlayerChat.Length > i)
                                {
                                    if (time > 0)
                                    {
                                        mPlayerChat[i].SetActive2(true);
                                        bShowing = true;
                                    }
                                    else
                                    {
                                        mPlayerChat[i].SetActive2(false);
                                        time = 0;
                                    }
                                }
                                mPlayerChatShowTime[i] = time;
                            }
                        }
                    }
                    if (!bShowing)
                    {
                        SetCDChatShowHandler(false);
                    }
                }
            }
            return false;
        }

        private void SetPvpMyTeamName()
        {
            // The own name is drawn in RGB 255, 192, 0 and teammates in 125, 248, 254. Unlike
            // SetPvEMyTeamName there is no cap, so the team list must fit the five slots.
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                if (roleInfo.match_role.sid == fightList.mMyRoleInfo.match_role.sid)
                {
                    playerName[i].color = new Color(255 / 255f, 192 / 255f, 0 / 255f);
                }
                else
                {
                    playerName[i].color = new Color(125 / 255f, 248 / 255f, 254 / 255f);
                }
                playerName[i].gameObject.SetActive2(true);
                string playerNameStr = fightList.GetPlayerNameById((int)roleInfo.match_role.sid);
                playerName[i].SetText(UIGlobalFunction.Instance.GetEffectiveStr(playerName[i], playerNameStr));
            }
        }

        private void SetPvEMyTeamName()
        {
            // Same colouring as the online version, but capped at MAX_PLAYER_NUM slots.
            for (int i = 0; i < mMyTeamHeroList.Count && i < MAX_PLAYER_NUM; i++)
            {
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                if (roleInfo.match_role.sid == fightList.mMyRoleInfo.match_role.sid)
                {
                    playerName[i].color = new Color(255 / 255f, 192 / 255f, 0 / 255f);
                }
                else
                {
                    playerName[i].color = new Color(125 / 255f, 248 / 255f, 254 / 255f);
                }
                playerName[i].gameObject.SetActive2(true);
                string playerNameStr = fightList.GetPlayerNameById((int)roleInfo.match_role.sid);
                playerName[i].SetText(UIGlobalFunction.Instance.GetEffectiveStr(playerName[i], playerNameStr));
            }
        }

        private void SetMySelectTag()
        {
            // Only the player's own slot switches to the selected background and updates its mark
            // from mLastSelectId, and the loop stops there.
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                //设置选择背景
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                if (roleInfo.match_role.sid == fightList.mMyRoleInfo.match_role.sid)
                {
                    mMySelectBg[i].SetActive2(true);
                    mMyUnSelectBg[i].SetActive2(false);
                    markActive((int)mLastSelectId, i);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows or hides the king selection group on all five slots.
        /// </summary>
        public void InitKingSelect(bool showKingSelect)
        {
            for (int i = 0, imax = mKingSelect.Length; i < imax; i++)
            {
                mKingSelect[i].SetActive2(showKingSelect);
            }
        }
        /// <summary>
        /// 更新队伍成员的师徒选择结果
        /// </summary>
        public void UpdateKingSelect()
        {
            // Hides each member's mark, then sets Yes and No from select_king_flag. NONE hides
            // both, SELECTD shows Yes, GIVEUP shows No, and any other value leaves them as they
            // were.
            for (int i = 0, imax = mMyTeamHeroList.Count; i < imax; i++)
            {
                mKingMark[i].SetActive2(false);
                ESelectKingType select = (ESelectKingType)mMyTeamHeroList[i].mBattleGameoRole.select_king_flag;
                if (select == ESelectKingType.E_SELECT_KING_NONE)
                {
                    mKingYes[i].SetActive2(false);
                    mKingNo[i].SetActive2(false);
                }
                else if (select == ESelectKingType.E_SELECT_KING_SELECTD)
                {
                    mKingYes[i].SetActive2(true);
                    mKingNo[i].SetActive2(false);
                }
                else if (select == ESelectKingType.E_SELECT_KING_GIVEUP)
                {
                    mKingYes[i].SetActive2(false);
                    mKingNo[i].SetActive2(true);
                }
            }
        }

        /// <summary>
        /// 刷新队伍成员师徒选择结果
        /// </summary>
        /// <returns></returns>
        public GameObject ShowKingResult()
        {
            // Clears Yes and No and shows the mark on every slot whose role type is KING. It
            // returns the mark of the first such slot, or null when there is none.
            GameObject king = null;
            for (int i = 0, imax = mMyTeamHeroList.Count; i < imax; i++)
            {
                mKingYes[i].SetActive2(false);
                mKingNo[i].SetActive2(false);
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                EGameRoleType mRoleType = (EGameRoleType)roleInfo.match_role.role_type;
                if (mRoleType == EGameRoleType.E_ROLE_TYPE_KING)
                {
                    if (null == king)
                    {
                        king = mKingMark[i];
                    }
                    mKingMark[i].SetActive2(true);
                }
                else
                {
                    mKingMark[i].SetActive2(false);
                }
            }
            return king;
        }

		/// <summary>
		/// (PVP专用)设置小队成员选择的英雄头像，如果已经有了则更新头像，没有则创建头像
		/// </summary>
		/// <param name="heroSid"></param>
		/// <param name="heroId"></param>
        private void SetPVPMyTeamSelectedHeroIcon(uint heroSid, uint heroId)
		{
            // The robot hero id is ignored, so a slot picking it keeps its previous icon.
            if (heroId == GameConfig.ROBOT_HERO_ID)
            {
                return;          
            }
			int index = mMyTeamHeroList.FindIndex(teamItem => teamItem.mGameRole.match_role.sid == heroSid);
			if (index >= 0)
			{
                uint mySid = fightList.mMyRoleInfo.match_role.sid;
                // For the player's own slot, the own-slot effect is created on its head.
                if (mySid == heroSid)
                {
                    if (!CanSelectTheSameHero() && SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount != 1)
                    {
                    }

                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelSelectHeroMySelfEffect,
                        mPlayerHead[index].transform,
                        new Vector3(0, 0, 0),
                        new Vector3(0, 0, 0),
                        new Vector3(0, 0, 0),
                        string.Empty,
                        true,
                        false,
                        true);
                }
                // A new tentative pick hides the slot's OK icon and shows its hero icon, loaded
                // with the hero's default skin.
                mPlayerOkIcon[index].SetActive2(false);
				playerIcon[index].gameObject.SetActive2(true);

                int skinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId((int)heroId);
                if (this.mParentView == null)
                {
                    
                }
                if (this.mParentView.mIconLoader == null)
                {
                    
                }
                if (this.mParentView != null && mParentView.mIconLoader != null)
                {
                    mParentView.mIconLoader.AddLoadSkin(playerIcon[index], (int)heroId, skinId, (int)MCVSkinComponent.BackgroundAlpha.ALPHA92);
                }

                mMyUnSelectBg[index].SetActive(false);

                playerName[index].gameObject.SetActive(true);
                // The slot label shows the player name for heroSid, not a hero name.
                string heroName = fightList.GetPlayerNameById((int)heroSid);
                playerName[index].SetText(UIGlobalFunction.Instance.GetEffectiveStr(playerName[index], heroName));
            }
		}

        private void markActive(int id, int playid)
        {
            string heroIdstr = E_ConstantValue.GetValue(500);
            // Shows the slot's mark when the constant text with id 500 contains the decimal text
            // of the hero id. This is a substring test, so id 12 matches wherever the characters
            // 12 appear in that text.
            if (heroIdstr.Contains(id.ToString()))
            {
                markObj[playid].SetActive2(true);
            }
            else
            {
                markObj[playid].SetActive2(false);
            }
        }

        /// <summary>
        /// 润英雄卡牌
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="cardid"></param>
        public void ShowHeroCard(uint heroSid, uint heroId, bool isshow, int cardid)
        {
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                PbFullGameRole roleInfo = mMyTeamHeroList[i].mGameRole;
                if (roleInfo.match_role.sid == heroSid)
                {
                    // The head object is mapped to the sid before the tip is registered, because
                    // GetCardDiscriptionContent looks the sid up through that object.
                    GameObject go = mPlayerHead[i].gameObject;
                    //更新字符串和GO的对应关系
                    if (!mDicHeroCardIconToSid.ContainsKey(go))
                    {
                        mDicHeroCardIconToSid.Add(go, heroSid);
                    }
                    mDicHeroCardIconToSid[go] = heroSid;

                    // With the card feature off nothing else changes. With it on, the card is
                    // shown or hidden per isshow and its tip is registered on the head.
                    bool isOpen = ModelActiveConfig.IsCardFunctionOpen;
                    if (isOpen)
                    {
                        mCards[i].gameObject.SetActive2(isshow);
                        mCards[i].sprite = UIGlobalFunction.Instance.GetIconByItemId(cardid);
                        StateEnum.SmallTipsPanelParam parm = new StateEnum.SmallTipsPanelParam();
                        parm.obj = go;
                        parm.ItemId = cardid;
                        parm.IconSprite = mCards[i].sprite;
                        parm.FrameSprite = mPlayerCardFramSprite.sprite;
                        parm.ShowMask = true;
                        string str = GetCardDiscriptionContent(go);
                        parm.ContentStr = str;
                        UIGlobalFunction.Instance.RegistShowSamllTipHandler(parm);
                    }

                }
            }
        }


        public void UpdateCardInfo(uint heroSid, uint cardId)
        {
            for (int i = 0; i < mMyTeamHeroList.Count; i++)
            {
                bool isOpen = ModelActiveConfig.IsCardFunctionOpen;
                // Only the first slot matching heroSid is updated. When that slot is the player's
                // own, the attribute card pane is hidden.
                if (isOpen && heroSid == mMyTeamHeroList[i].mGameRole.match_role.sid)
                {
                    mCards[i].gameObject.SetActive2(true);
                    mCards[i].sprite = UIGlobalFunction.Instance.GetIconByItemId((int)cardId);
                    if (heroSid == fightList.mMyRoleInfo.match_role.sid)
                    {
                        mParentView.mAttributesOperator.mCardPane.SetActive2(false);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// 你自己英雄选中状态设置
        /// </summary>
        /// <param name="heroSid"></param>
        /// <param name="heroId"></param>
        private void SetPVEMySelfSelectedHeroIcon(uint heroSid, uint heroId)
        {
            // Runs only for the fixed PVE sid while the view is set, and uses slot 0 for the
            // player.
            if (heroSid == GameConfig.PVE_PLAYER_SID && this.mParentView != null)
            {
                this.mParentView.SetOkBtnState(true);
                Image iconImage = playerIcon[0];
                if (null != iconImage)
                {
                    int skinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId((int)heroId);
                    this.mParentView.mIconLoader.AddLoadSkin(iconImage, (int)heroId, skinId, (int)MCVSkinComponent.BackgroundAlpha.ALPHA92);
                    markActive((int)heroId, 0);
                }
                mMyUnSelectBg[0].SetActive(false);

                // Slot 0's head is mapped to the sid before the card tip reads its description
                // through it.
                GameObject go = mPlayerHead[0];
                //更新字符串和GO的对应关系
                if (!mDicHeroCardIconToSid.ContainsKey(go))
                {
                    mDicHeroCardIconToSid.Add(go, heroSid);
                }
                mDicHeroCardIconToSid[go] = heroSid;

                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelSelectHeroMySelfEffect,
                    mPlayerHead[0].transform,
                    new Vector3(0, 0, 0),
                    new Vector3(0, 0, 0),
                    new Vector3(0, 0, 0),
                    string.Empty,
                    true,
                    false,
                    true);
                UnityEngine.UI.Text mName = playerName[0];
                if (null != mName)
                {
                    mName.gameObject.SetActive2(true);
                    string meName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
                    mName.SetText(UIGlobalFunction.Instance.GetEffectiveStr(mName, meName));
                    mName.color = new Color(239f / 255f, 243f / 255f, 128f / 255f);
                }
                // Rune data for the offline match is rebuilt for the picked hero.
                this.SetRuneData(heroId);

                UnityEngine.UI.Image mCardIcon = mCards[0];
                bool isOpen = ModelActiveConfig.IsCardFunctionOpen;
                if (null != mCardIcon && isOpen)
                {
                    mCardIcon.transform.parent.gameObject.SetActive2(true);


                    // Shows the first equipped card for the sid, or item id 0 when there is none.
                    List<uint> cards = fightList.GetCurGettedOnCards(heroSid, 0);
                    int cardId = 0;
                    if (cards.Count > 0)
                    {
                        cardId = (int)cards[0];
                    }
                    mCardIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(cardId);
                    string str = GetCardDiscriptionContent(go);
                    StateEnum.SmallTipsPanelParam parm = new StateEnum.SmallTipsPanelParam();
                    parm.obj = go;
                    parm.ItemId = cardId;
                    parm.ContentStr = str;
                    parm.IconSprite = mCards[0].sprite;
                    parm.FrameSprite = mPlayerCardFramSprite.sprite;
                    parm.ShowMask = true;
                    UIGlobalFunction.Instance.RegistShowSamllTipHandler(parm);
                }
            }
        }

        private void SetRuneData(uint heroId)
        {
            List<KeyValue<int, int>> runeList = SimpleSingleton<DataManager>.Instance.GlobalData.RuneIdsForPVE;
            // The shared list in GlobalData is cleared in place and refilled, so every holder of
            // that list sees the new runes.
            runeList.Clear();

            TBL.X_Hero.Data.Values heroData = TBL.X_Hero.Data.list.Find(item => item.id == heroId);
            if (null != heroData)
            {
                int occupation = heroData.occupation;
                // profession_list is indexed by occupation - 1, so occupation 1 reads entry 0; the
                // list must have an entry for the hero's occupation.
                PbRuneV3ProfessionInfo professionInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rune_info.rune_v3_info.profession_list[occupation - 1];
                uint stage = professionInfo.stage;
                // Stage 0 adds one pair (0, colour level) per profession colour. A later stage
                // adds (stage, colour) for each colour on the hero's super rune page in use. A
                // hero missing from hero_list leaves the list empty.
                if(stage == 0)
                {
                    List<PbRuneV3ColorInfo> colorList = professionInfo.color_list;
                    for (int i = 0, imax = colorList.Count; i < imax; i++)
                    {
                        KeyValue<int, int> runeItem = new KeyValue<int, int>((int)stage, (int)colorList[i].level);
                        runeList.Add(runeItem);
                    }
                }
                else
                {
                    List<PbRuneV3HeroInfo> heroInfoList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rune_info.rune_v3_info.hero_list;
                    PbRuneV3HeroInfo heroInfo = heroInfoList.Find(item => item.hero_id == heroId);
                    if (null != heroInfo)
                    {
                        PbSuperRuneV3Page page = heroInfo.super_rune_page_list[(int)heroInfo.page_in_use];
                        for (int i = 0, imax = page.rune_color_list.Count; i < imax; i++)
                        {
                            KeyValue<int, int> runeItem = new KeyValue<int, int>((int)stage, (int)page.rune_color_list[i]);
                            runeList.Add(runeItem);
                        }
                    }
                }
            }
        }

		public void HideHeroItemSelectedSign()
		{
			mSelectedTag.SetActive2(false);
		}

        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="descInfo"></param>
        /// <param name="id"></param>
        void SetUnActiveTagState(HeroSelectItems descInfo, int id, GameObject obj)
        {
            // A row is clickable only when all three tests pass: the hero is unlocked; it is
            // active, or offline, or has a trial item; and it is not in mSelectedHeroIdList.
            // Example: a locked but active hero ends grayed with no handler. The local isUnLock
            // hides the field of the same name, which stays untouched.
            bool isUnLock = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(E_BlockFuncionType.HERO, id);
            bool state = false;

            int tarilId = UIGlobalFunction.Instance.IsHeroTrialInBag(id);
            var heroSelectItems = obj.GetComponent<HeroSelectItems>();
            // Online, an inactive hero with a trial item keeps its name and image shown and
            // records the trial id on the row; without one it gets the lock icon.
            if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)id) && VMConfig.NetworkMode)
            {
                if (tarilId != 0)
                {
                    state = true;
                    UIGlobalFunction.Instance.AddObj2IdData(obj, "TarilId", tarilId);
                    descInfo.UnActiveTag.SetActive2(false);
                    heroSelectItems.mHeroName.gameObject.SetActive(true);
                    heroSelectItems.mHeroImg.gameObject.SetActive(true);
                    heroSelectItems.mHeroName.SetTextById(6537);
                }
                else
                {
                    ShowLockIcon(heroSelectItems);
                }
            }
            else
            {
                state = true;
                ShowGettedHero(heroSelectItems, id);
            }

            isUnLock &= state;

            bool isSelected = !mSelectedHeroIdList.Contains((uint)id);
            isUnLock &= isSelected;

            // Handlers are cleared before the check, so at this point a row has at most one
            // OnSelectHero and a grayed row has none.
            UGUIClickHandler.Get(obj).RemoveAllHandler(true);
            if (isUnLock)
            {
                heroSelectItems.bRegisterEventState = true;
                UGUIClickHandler.Get(obj).onPointerClick += OnSelectHero;
            }
            SetObjAndChildsGrayColor(descInfo, !isUnLock);
        }
        /// <summary>
        /// 显示上锁标记
        /// </summary>
        /// <param name="item"></param>
        private void ShowLockIcon(HeroSelectItems item)
        {
            // A null row is ignored; otherwise the name and image are hidden and the lock tag is
            // shown.
            if (null == item)
            {
                return;
            }

            item.mHeroName.gameObject.SetActive(false);
            item.mHeroImg.gameObject.SetActive(false);
            item.UnActiveTag.SetActive2(true);
        }

        /// <summary>
        /// 显示拥有的英雄标记，恢复可操作性
        /// </summary>
        /// <param name="item"></param>
        private void ShowGettedHero(HeroSelectItems item, int heroId)
        {
            if (null == item)
            {
                return;
            }

            // An active hero shows no lock, name, image or attribute widgets.
            item.UnActiveTag.SetActive2(false);
            item.mHeroName.gameObject.SetActive(false);
            item.mHeroImg.gameObject.SetActive(false);

            item.mAttruibuteText.gameObject.SetActive2(false);

            item.mAttruibuteObj.SetActive2(false);
        }

		public void UseExperienceCard()
		{
            // Restores colour on the last clicked row's icon and tip and shows the tip with text
            // id 111; nothing happens until a row has been clicked.
            if (null != mHeroSelectItems)
            {
                mHeroSelectItems.mHeroName.gameObject.SetActive2(false);
                mHeroSelectItems.mHeroImg.gameObject.SetActive2(false);
                GrayUtils.SetImageGrayForMask(mHeroSelectItems.HeroIcon, false);
                mHeroSelectItems.HeroTip.gameObject.SetActive2(true);
                mHeroSelectItems.mHeroTipNote.SetTextById(111);
                GrayUtils.SetImageGrayForMask(mHeroSelectItems.HeroTip, false);
                GrayUtils.SetImageGrayForMask(mHeroSelectItems.mHeroTipNote, false);
            }

        }

		/// <summary>
		/// 重置参数
		/// </summary>
		public void ResetData()
		{
            // Also restores what OnShow does not: the filter returns to ALL, the remembered pick
            // is cleared and the highlight is hidden.
            ResetComponentState();
            mSelectedHeroIdList.Clear();
            mSelectedTag.SetActive2(false);
			mCurHerosType = (int)StateEnum.EHeroStype.ALL;
			mSkinView.ResetData();
			mSkinListPanel.SetActive2(false);
            mSelectObj.SetActive2(false);
            mUnSelectObj.SetActive2(true);
            mLastSelectId = 0;
            mEffectObj.SetActive2(false);
		}

		/// <summary>
		/// 销毁
		/// </summary>
		public void OnDestroy()
		{
			// Afterwards the slot arrays, dictionaries and lists are null, so no other member may
			// be called on this object.
			mParentView = null;

			UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnDefend).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnTank).RemoveAllHandler(true);

			for (int i = 0; i < MAX_PLAYER_NUM; i++)
			{
				UGUIPressHandler.Get(mCards[i].gameObject).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(playerIcon[i].gameObject).RemoveAllHandler(true);
			}

			var list = mDicBtnStateController.GetList();
			for (int i = 0; i < list.Count; ++i)
			{
				var item = list[i];
				if (null != item.Value)
				{
					item.Value.Dispose();
				}
			}

			mScrollRect = null;
			
			mSelectedTag = null;
			
			mLastSelectHeroObj = null;
			
			mPlayerSelfEffect = null;
			
			mDicHeros.Clear();
			mDicHeros = null;

			mPlayerCardFramSprite = null;
			
			heroItemParent = null;
			
			mSkinList.Clear();
			mSkinList = null;

            // Strips the click handlers from every row the scroller handed over, so recycled rows
            // no longer invoke OnSelectHero on this object.
            for (int i = 0, imax = mHeroListObj.Count; i < imax; ++i)
            {
                UGUIClickHandler.Get(mHeroListObj[i]).RemoveAllHandler(true);
            }

			mHeroListObj.Clear();
			mHeroListObj = null;

			mSkinView.OnDestory();
			
			mHeroListPanel = null;
			
			mSkinListPanel = null;
			
			mPlayerOkIcon = null;
			
			mPlayerHead = null;
			
			mPlayerChat = null;
			
            mMySelectBg = null;
            mMyUnSelectBg = null;
            
            mKingYes = null;
            mKingNo = null;
            mKingMark = null;
            
			playerIcon = null;
			
			markObj = null;
			
			playerName = null;
			
			playerHeroName = null;
			
			mCards = null;
            myTeamSelecttingHeroIds = null;
            mSelectedHeroIdList.Clear();
            mSelectedHeroIdList = null;
			
			mUpdateLeftHeroSkillsCallBack = null;
            mBtnAll = null;

            mBtnDefend = null;

            mBtnAttack = null;

            mBtnHelp = null;

            mBtnTank = null;

            mCardDescPanel = null;

            mCardDescPanelName = null;

            mCardDescPanelDesc = null;

            mDicBtnStateController.Clear();
            mDicBtnStateController = null;

            mDicBtns.Clear();
            mDicBtns = null;

			mDicHeroCardIconToSid.Clear();
			mDicHeroCardIconToSid = null;

			mHeroItemCreator = mHeroItemCreator.TryDispose();
			heroDataList.Clear();
			heroDataList = null;
			fightList = null;
			mMyTeamHeroList = null;

			mSelectObj = null;
			mUnSelectObj = null;
		}

        /// <summary>
        /// 打开皮肤界面
        /// </summary>
        /// <param name="HeroId"></param>
        public void OnShowSkinPanel(int HeroId)
		{

			// Hides the hero list and opens the skin view for HeroId, which is recorded in
			// mNowHeroId for SetNowSkinId.
			mHeroListPanel.SetActive2(false);
			if(mSkinView != null)
			{
				mSkinView.OnShow(HeroId);
			}
			
            mNowHeroId = HeroId;
		}

		/// <summary>
		/// 选择皮肤
		/// </summary>
		/// <param name="skinId"></param>
		public void SetNowSkinId(int skinId)
		{
			// Marks the skin in the skin view and refreshes its items, then updates the model for
			// mNowHeroId.
			mSkinView.CurSelectedSkinId = skinId;
			mSkinView.UpdateSkinItem();
			mParentView.UpdateHeroModeOnSelectSkin(mNowHeroId, skinId);
		}

        /// <summary>
        /// 更新英雄模型
        /// </summary>
        /// <param name="mHeroID"></param>
        /// <param name="SkinId"></param>
        public void UpdateHeroModeOnSelectSkin(int mHeroID, int SkinId)
        {
            // The model update uses mNowHeroId, the hero recorded by OnShowSkinPanel, together
            // with the given skin.
            mParentView.UpdateHeroModeOnSelectSkin(mNowHeroId, SkinId);
        }

        private void OnClickUseTaril()
		{
			// Sends one use request for the trial item found by CanSelectHero; with id 0 nothing
			// is sent.
			if(mNowHeroTarilId != 0)
			{
				proto.InventoryUseReq reqParam = new proto.InventoryUseReq();
				reqParam.item_id = (uint)mNowHeroTarilId;
				reqParam.item_count = 1;
				NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, E_NetZoneCmd.INVENTORY_USE_RSP, reqParam); 
			}
		}

        private void ShowTipsPanel(int parm = 0)
        {
            // Builds the prompt by formatting the hero's name into string 6536 and binds the
            // button to OnClickUseTaril.
            PanelTipsWithBtn.TipParams tipsParams = new PanelTipsWithBtn.TipParams();
            tipsParams.PanelType = 0;
            tipsParams.BtnTips = ExtensionMethods.GetStringById(43);
            string str = ExtensionMethods.GetStringById(6536);
            TBL.X_Hero.Data.Values hero = UIGlobalFunction.Instance.GetHeroConfigurationDataById(parm);
            str = string.Format(str, ExtensionMethods.GetStringById(hero.hero_name_e));
            tipsParams.NoteContent = str;
            PanelTipsWithBtn tips = UIPanelManager.ShowTipsWithBtn(tipsParams);
            tips.BtnCallback = OnClickUseTaril;
        }

		public void OnUseTarilSuccess()
		{
			// Skins are refreshed only while the skin panel is visible.
			if(mSkinListPanel.activeSelf)
			{
				mSkinView.UpdateSkinItem();
			}
		}

        /// <summary>
        /// Gray and selectability move together: graying clears bCanSelect and ungraying sets it,
        /// and the handler registration code reads that flag. A null row is ignored.
        /// </summary>
        private void  SetObjAndChildsGrayColor(HeroSelectItems item, bool setGrayState = false)
        {
            if (item != null)
            {
                GrayUtils.SetImageGrayForMask(item.HeroIcon, setGrayState);
                GrayUtils.SetImageGrayForMask(item.Frame, setGrayState);
                GrayUtils.SetImageGrayForMask(item.HeroTip, setGrayState);
                GrayUtils.SetImageGrayForMask(item.mHeroTipNote, setGrayState);
                item.bCanSelect = !setGrayState;
            }
        }

        private void RemoveEvents()
        {
            // Removes the handlers from the type buttons and from each slot's card and icon.
            UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnDefend).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnTank).RemoveAllHandler(true);

            for (int i = 0; i < MAX_PLAYER_NUM; i++)
            {
                UGUIPressHandler.Get(mCards[i].gameObject).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(playerIcon[i].gameObject).RemoveAllHandler(true);
            }
        }

        bool mDisposed = false;
        public void Dispose()
        {
            // Repeated calls return at once. Events and row handlers are removed first, while the
            // objects they are attached to are still referenced; then every field is replaced by
            // its TryDispose result or cleared.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            RemoveEvents();

            DisposeHeroItems();

            mParentView = null;

            mSkinView = mSkinView.TryDispose();

            mScrollRect = mScrollRect.TryDispose();

            mSelectedTag = mSelectedTag.TryDispose();

            mLastSelectHeroObj = mLastSelectHeroObj.TryDispose();
            mPlayerSelfEffect = mPlayerSelfEffect.TryDispose();
            mPlayerCardFramSprite = mPlayerCardFramSprite.TryDispose();
            heroItemParent = heroItemParent.TryDispose();

            mSkinList = mSkinList.TryDispose();

            mHeroListObj = mHeroListObj.TryDispose();
            
            mHeroListPanel = mHeroListPanel.TryDispose();
            mSkinListPanel = mSkinListPanel.TryDispose();
            mPlayerOkIcon = mPlayerOkIcon.TryDispose();
            mPlayerHead = mPlayerHead.TryDispose();
            mPlayerChat = mPlayerChat.TryDispose();
            mMySelectBg = mMySelectBg.TryDispose();
            mMyUnSelectBg = mMyUnSelectBg.TryDispose();

            mKingMark = mKingMark.TryDispose();
            mKingYes = mKingYes.TryDispose();
            mKingNo = mKingNo.TryDispose();
            playerIcon = playerIcon.TryDispose();

            markObj = markObj.TryDispose();
            playerName = playerName.TryDispose();
            playerHeroName = playerHeroName.TryDispose();
            mCards = mCards.TryDispose();
            
            mUpdateLeftHeroSkillsCallBack = mUpdateLeftHeroSkillsCallBack.TryDispose();
            mBtnAll = mBtnAll.TryDispose();

            mBtnDefend = mBtnDefend.TryDispose();

            mBtnAttack = mBtnAttack.TryDispose();

            mBtnHelp = mBtnHelp.TryDispose();

            mBtnTank = mBtnTank.TryDispose();

            mCardDescPanel = mCardDescPanel.TryDispose();

            mCardDescPanelName = mCardDescPanelName.TryDispose();

            mCardDescPanelDesc = mCardDescPanelDesc.TryDispose();

            mDicBtnStateController = mDicBtnStateController.TryDispose();

            if (null != mDicBtns)
            {
                mDicBtns.Clear();
                mDicBtns = null;
            }

            mDicHeroCardIconToSid = mDicHeroCardIconToSid.TryDispose();
            
            mHeroItemCreator = mHeroItemCreator.TryDispose();
            heroDataList = null;
            
            mSelectObj = mSelectObj.TryDispose();
            mUnSelectObj = mUnSelectObj.TryDispose();
            mEffectObj = mEffectObj.TryDispose();

            mHeroSelectTipObj = mHeroSelectTipObj.TryDispose();
            mHeroSelectTip = mHeroSelectTip.TryDispose();

            mMoreTipDic.Clear();
            mLessTipDic.Clear();
            mShowList.Clear();
            mMoreTipDic = mMoreTipDic.TryDispose();
            mLessTipDic = mLessTipDic.TryDispose();
            mShowList = mShowList.TryDispose();

        }
    }
}
