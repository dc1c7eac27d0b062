/*
 * Drives the card and talent tabs of the hero-selection screen for a PanelSelectHeroView parent.
 * The constructor looks up child objects by path, wires click handlers and sets static texts.
 * UpdateCardData then loads the selected hero's card list, fills up to three card slots through
 * UpdateCardInfo and raises the slot that matches the equipped card. A slot click goes through
 * UseCard3, which checks unlock and activation before UseCard either sends a select request in
 * network mode or, offline, records the card locally, saves it to PlayerPrefs and refreshes the
 * parent. The methods share mCards, mCardIds and mGettedOnCardId, and OnHide sets mGettedOnCardId
 * back to zero; OnDestory and Dispose remove the click handlers and drop the references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TBL;
using DG.Tweening;
using UnityEngine.EventSystems;
using proto;
using dataconfig;
using X_Card = TBL.X_Card;

namespace DRALEBEX
{
    /// <summary>
    /// 选英雄界面中的选项卡：卡片、天赋
    /// </summary>
    public class PanelSelectHeroAttributesOperator : IDisposable
    {
        /// <summary>
        /// 父视图
        /// </summary>
        private PanelSelectHeroView mParent;

        /// <summary>
        /// 天赋
        /// </summary>
        private GameObject mBtnTalent;
        private RectTransform mTalentDescViewRect;
        /// <summary>
        /// 卡片
        /// </summary>
        private GameObject mBtnCard;
        /// <summary>
        /// Panel holding the three card slots and the lineup; clicking the panel itself runs
        /// CloseCardPanel.
        /// </summary>
        public GameObject mCardPane;
        private CanvasGroup mCardCanvas;
        /// <summary>
        /// Slot objects found in Init under "AllCards/CardItem1" to "CardItem3"; index i here lines
        /// up with mCardBg, mListCardDescs and mCardIds.
        /// </summary>
        private GameObject[] mCardItems = new GameObject[3];
        private GameObject[] mCardBg = new GameObject[3];
        /// <summary>
        /// 本次点击所选择的卡片ID
        /// </summary>
        private UInt32 mGettedOnCardId = 0;
        /// <summary>
        /// 单次点击后当前选择英雄的Id
        /// </summary>
        private UInt32 curSelectedHeroId;
        /// <summary>
        /// 每次点击后当前使用的卡片Id (包括当前卡片小图标)
        /// </summary>
        private int mCurSelectedCardId;
        /// <summary>
        /// One HeroCardListItemDesc per slot, filled in slot order by Init and read by
        /// UpdateCardInfo to set each slot's texts, icons and colors.
        /// </summary>
        private List<HeroCardListItemDesc> mListCardDescs = new List<HeroCardListItemDesc>();
        /// <summary>
        /// Card ids of the current hero as returned by GetCardsByHeroId; entry i feeds slot i, and
        /// slots past its count are hidden.
        /// </summary>
        private List<int> mCards = new List<int>();
        /// <summary>
        /// Card id shown in each slot; ResetCardData sets all three to zero, and UpdateCardInfo
        /// treats a zero entry as an empty slot when deciding whether to send a request.
        /// </summary>
        private UInt32[] mCardIds = new UInt32[3];
        private Image[] mCardsIcon = new Image[3];
        private Text[] mCardItemTexts = new Text[3];
        private GameObject mSelectTag;
        private Text mClickNote;
        public Image mGettedOnCardIcon;
        private Text mCardNote;
        private Text mChooseAAcard;

        /// <summary>
        /// Five hero-icon images for each side of the lineup, filled in team order by GetLineup.
        /// </summary>
        private List<Image> mOwnL = new List<Image>();
        private List<Image> mEnemyL = new List<Image>();


        /// <summary>
        /// 展示卡片的标记
        /// </summary>
        private GameObject mCardSelectTag;

        /// <summary>
        /// mBtnObj holds the slot object most recently clicked through UseCard3.
        /// </summary>
        public GameObject mLineup; private GameObject mBtnObj;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentView"></param>
        public PanelSelectHeroAttributesOperator(PanelSelectHeroView parentView)
        {
            mParent = parentView;
            // Init must run first, because InitEvent and InitComponentText use the objects it
            // looks up.
            Init();
            InitEvent();
            InitComponentText();
        }

        /// <summary>
        /// Exposes the equipped card id; zero means none is chosen yet, which makes
        /// SetCardSelectedTagInfo fall back to player data.
        /// </summary>
        public UInt32 GettedOnCardId
        {
            get { return mGettedOnCardId; }
            set { mGettedOnCardId = value; }
        }

        /// <summary>
        /// 初始化组件文本
        /// </summary>
        private void InitComponentText()
        {
            this.mCardNote.SetTextById(73);
            // The change-button label goes through SetTextByUpperChar, while the other labels here
            // use SetTextById.
            mBtnCard.GetChildUIScript<Text>("ChangeBtn/Text").SetTextByUpperChar(3019 );
            this.mClickNote.SetTextById(38);
            this.mChooseAAcard.SetTextById(311);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            this.mBtnTalent = mParent.FindChildObj("Btns/BtnTalent");
            this.mBtnCard = mParent.FindChildObj("BtnCard");
            this.mCardPane = mParent.FindChildObj("AllCards");
            this.mCardCanvas = mParent.GetChildUIScript<CanvasGroup>("AllCards");
            this.mCardSelectTag = mCardPane.FindChildObj("SelectTag");
            // The card selection tag starts hidden so it does not show before a card has been
            // chosen.
            this.mCardSelectTag.SetActive2(false);//移除选中页面闪现
            Debug.Log("mCardSelectTag  mCardSelectTag  mCardSelectTag  ●false");
            // The loop bound is mCardIds.Length (three), so all four per-slot arrays are filled
            // for the same indices; a slot without a HeroCardListItemDesc adds null to
            // mListCardDescs.
            for (int i = 0; i < mCardIds.Length; i++)
            {
                var key = "AllCards/CardItem" + (i + 1);
                mCardItems[i] = mParent.FindChildObj(key);
                key = "AllCards/CardItem" + (i + 1) + "/Bg";
                mCardBg[i] = mParent.FindChildObj(key);
                mListCardDescs.Add(mCardItems[i].GetComponent<HeroCardListItemDesc>());
            }
            this.mClickNote = mParent.GetChildUIScript<Text>("AllCards/Note");
            this.mGettedOnCardIcon = mParent.GetChildUIScript<Image>("BtnCard/Icon");
            this.mCardNote = mParent.GetChildUIScript<Text>("BtnCard/Text");
            this.mSelectTag = mParent.FindChildObj("AllCards/card_selection_fx");
            this.mLineup = mParent.FindChildObj("AllCards/Lineup");
            this.mChooseAAcard = mParent.GetChildUIScript<Text>("AllCards/Lineup/ChooseAAcard");

            // Lineup images are looked up for exactly five heroes per side; GetLineup writes by
            // index into these lists, so it expects no more than five heroes on either team.
            for (int i = 0; i < 5; i++)
            {
                string name = "AllCards/Lineup/my/Image" + (i + 1);
                mOwnL.Add(mParent.GetChildUIScript<Image>(name));
                string name2 = "AllCards/Lineup/enemy/Image" + (i + 1);
                mEnemyL.Add(mParent.GetChildUIScript<Image>(name2));
            }


            // The selection highlight and the card button start hidden; ShowBtn, or UpdateCardData
            // when offline, reveals the button later.
            this.mSelectTag.SetActive2(false);
            this.mBtnCard.SetActive2(false);
            InitLineup();
        }

        /// <summary>
        /// Splits the roles into own and enemy teams with IsMyTeamBySid and writes each hero's icon
        /// into the next lineup image of that side. For example, roles with sids A (mine), B
        /// (enemy) and C (mine) set mOwnL[0] to A's icon, mOwnL[1] to C's icon and mEnemyL[0] to
        /// B's icon; images past a team's count keep the sprite they had before.
        /// </summary>
        public void GetLineup(List<PbBattleGameRole> list)
        {
            List<Sprite> spPlays = new List<Sprite>();

            for (int i = 0; i < list.Count; i++)
            {
                UInt32 sidx = list[i].sid;

                if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsMyTeamBySid((int)sidx))
                {
                    spPlays.Add(UIGlobalFunction.Instance.GetIconByItemId((int)list[i].hero_id));
                }
            }

            for (int i = 0; i < spPlays.Count; i++)
            {
                mOwnL[i].sprite = spPlays[i];
            }

            // The list is cleared so the enemy pass starts filling from index 0 again.
            spPlays.Clear();

            for (int i = 0; i < list.Count; i++)
            {

                UInt32 sid2 = list[i].sid;

                if (!SimpleSingleton<DataManager>.Instance.mFightListInfo.IsMyTeamBySid((int)sid2))
                {
                    spPlays.Add(UIGlobalFunction.Instance.GetIconByItemId((int)list[i].hero_id));
                }

            }

            for (int i = 0; i < spPlays.Count; i++)
            {
                mEnemyL[i].sprite = spPlays[i];
            }
            spPlays = null;

        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            // All three slots start with UseCard3; UpdateCardInfo later replaces each slot's
            // handlers according to whether its card is active.
            UGUIClickHandler.Get(this.mBtnCard).onPointerClick += ShowCardPanel;
            UGUIClickHandler.Get(mCardItems[0]).onPointerClick += UseCard3;
            UGUIClickHandler.Get(mCardItems[1]).onPointerClick += UseCard3;
            UGUIClickHandler.Get(mCardItems[2]).onPointerClick += UseCard3;
            UGUIClickHandler.Get(this.mCardPane).onPointerClick += CloseCardPanel;
        }

        private void InitLineup()
        {
        }

        /// <summary>
        /// 更新天赋数据
        /// </summary>
        /// <param name="curSelectedHeroId"></param>
        public void UpdateTalentData(UInt32 curSelectedHeroId)
        {
            // Shows the talent button and registers a tip for it with the hero id. The tip's
            // callback CloseOtherTips hides the card panel.
            mBtnTalent.SetActive2(true);
            StateEnum.TalentDescInfoTipPanelParam args = new StateEnum.TalentDescInfoTipPanelParam();
            args.Obj = mBtnTalent;
            args.HeroId = curSelectedHeroId;
            args.ShowLearnedTag = false;
            args.CallBack = CloseOtherTips;
            UIGlobalFunction.Instance.RegistShowTalentDescInfoTipHandler(args);
        }
        private void CloseOtherTips()
        {
            mCardPane.SetActive2(false);
        }

        /// <summary>
        /// 展示按钮
        /// </summary>
        public void ShowBtn()
        {
            // The button is only ever shown here; when the card function is closed the method
            // returns without hiding it, so the button keeps its current state.
            var bOpen = ModelActiveConfig.IsCardFunctionOpen;
            if (bOpen == false)
            {
                return;
            }

            mBtnCard.SetActive2(bOpen);
        }

       
        /// <summary>
        /// 更新卡片数据
        /// </summary>
        /// <param name="SelectedHeroId"></param>
        public void UpdateCardData(PbFullGameRole roleInfo, UInt32 SelectedHeroId)
        {
            // Returns at once when the card function is closed, leaving the slots as they were.
            var bOpen = ModelActiveConfig.IsCardFunctionOpen;
            if (bOpen == false) { return; }
            curSelectedHeroId = SelectedHeroId;
            // The lineup shows by default; offline it is hidden again, and the card button is
            // shown directly.
            mLineup.SetActive(true);

            if (!VMConfig.NetworkMode)
            {
                mBtnCard.SetActive2(bOpen);
                mLineup.SetActive(false);
            }

            ulong uidx = GameConfig.PVE_PLAYER_SID;

            if (VMConfig.NetworkMode)
            {
                uidx = roleInfo.match_role.sid;
            }

            // ResetCardData zeroes mCardIds before the new list is loaded, so the network branch
            // in UpdateCardInfo finds zero ids and sends no request on this path.
            ResetCardData();
            var list = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCardsByHeroId(curSelectedHeroId);
            // mCards keeps the list object returned by GetCardsByHeroId itself.
            mCards = list;
            // The slots must be filled before SetCardSelectedTagInfo picks which one to raise,
            // because it matches the equipped id against mCards.
            UpdateCardInfo();
            SetCardSelectedTagInfo();

            //更新使用卡片ICON
            if (mParent != null && mParent.mIconLoader != null)
            {
                // Loads the equipped-card icon for the id that SetCardSelectedTagInfo has just
                // set.
                mParent.mIconLoader.AddLoadIcon(mGettedOnCardIcon, (int)(mGettedOnCardId));
            }
        }

        /// <summary>
        /// 设置卡片选中标记信息
        /// </summary>
        private void SetCardSelectedTagInfo()
        {
            //加载继续使用的卡片
            if (VMConfig.NetworkMode)
            {
                // In network mode an id already set is kept; player data is asked only when the id
                // is still zero.
                if (mGettedOnCardId == 0)
                {
                    mGettedOnCardId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGettedOnCardByHeroId(curSelectedHeroId);
                }
            }
            else
            {
                // Offline, the id saved by UseCard under "GettedOnCardId" is read on every call,
                // with zero as default; if it is zero, player data is asked instead.
                mGettedOnCardId = (UInt32)PlayerPrefs.GetInt("GettedOnCardId", 0);
                if (mGettedOnCardId == 0)
                {
                    mGettedOnCardId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGettedOnCardByHeroId(curSelectedHeroId);
                }
            }
            // Raises the slot of the first mCards entry equal to the equipped id; if no entry
            // matches, no slot moves.
            for (int i = 0; i < mCards.Count; i++)
            {
                int tempId = mCards[i];
                if (tempId == mGettedOnCardId)
                {
                    SetCardItemState(mCardItems[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// 更新卡片可见性信息，卡片默认是灰色的
        /// </summary>
        public void UpdateCardInfo()
        {
            var bOpen = ModelActiveConfig.IsCardFunctionOpen;
            if (bOpen == false) { return; }

            // Runs once per descriptor, so at most three cards are shown even when mCards holds
            // more.
            for (int i = 0; i < mListCardDescs.Count; i++)
            {
                if (VMConfig.NetworkMode)
                {
                    // The check reads mCardIds[i] before it is refilled below, so it sees the
                    // previous fill's id. Called again without a reset, it sends a select request
                    // for each non-zero slot and loads that id's icon into mGettedOnCardIcon, so
                    // the last non-zero slot's icon is the one that stays.
                    if (mCardIds[i] != 0)
                    {
                        UInt32 hid = mParent.CurSelectedHeroId;

                        var req = new GameSelectCardV2();
                        req.hero_id = hid;
                        req.card_id = mCardIds[i];
                        SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)CMD_GAME.CmdGameControl.GAME_SELECT_CARD_V2, req);
                        mParent.mIconLoader.AddLoadIcon(mGettedOnCardIcon, (int)(mCardIds[i]));
                    }
                }
                HeroCardListItemDesc desc = mListCardDescs[i];
                // Slots past the card count are hidden. For example, with two cards slot index 2
                // is hidden and its mCardIds entry stays zero after the reset.
                if (mCards.Count <= i)
                {
                    mCardItems[i].SetActive2(false);
                }
                else
                {
                    mCardIds[i] = (UInt32)mCards[i];
                    mCardItems[i].SetActive2(true);
                    X_Card.Data.Values data;
                    // A card id missing from the X_Card table leaves the slot active with whatever
                    // texts and icons it showed before.
                    if (X_Card.Data.map.TryGetValue(mCards[i], out data))
                    {
                        // The card id is stored on the slot object under "CardId"; UseCard3 and
                        // OnClickBuyCard read it back from the clicked object.
                        UIGlobalFunction.Instance.AddObj2IdData(mCardItems[i], "CardId", mCards[i]);
                        var cardName = UIGlobalFunction.Instance.GetCardTitleByItem(data.id).GetStringById();
                        desc.CardName.SetTextByUpperChar(cardName);
                        
                        // An active card shows normal colors with no price, and its slot's
                        // handlers are replaced by UseCard3 alone.
                        if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsCardActiveOnSelectHero(curSelectedHeroId, data.id))
                        {
                            desc.PriceNote.SetActive2(false);
                            SetCardGray(desc);
                            UGUIClickHandler.Get(mCardItems[i]).RemoveAllHandler(true);
                            UGUIClickHandler.Get(mCardItems[i]).onPointerClick += UseCard3;
                        }
                        else
                        {
                            desc.PriceNote.SetActive2(true);
                            var mallConfig = UIGlobalFunction.Instance.GetMallInfoByItemId(data.id);
                            // Without a mall entry the whole method returns, so later slots in
                            // this pass are left unfilled.
                            if (mallConfig == null) { return; }

                            // An inactive card is grayed and locked, and its handlers are replaced
                            // by OnClickCard, with OnClickBuyCard added in the currency branch.
                            SetCardGray(desc, true);
                            UGUIClickHandler.Get(mCardItems[i]).RemoveAllHandler(true);
                            UGUIClickHandler.Get(mCardItems[i]).onPointerClick += OnClickCard;
                            // When the first buy type equals 2, a tip text from initialbuy_desc[0]
                            // replaces the prices.
                            if (mallConfig.initialbuy_type[0] == 2)
                            {
                                //需要等级
                                desc.PriceObj.SetActive2(false);
                                desc.TipsText.gameObject.SetActive2(true);
                                var strId = mallConfig.initialbuy_desc[0];
                                desc.TipsText.text = strId.GetStringById();
                            }
                            else
                            {
                                //需要货币
                                desc.PriceObj.SetActive2(true);
                                desc.TipsText.gameObject.SetActive2(false);
                                // Each cost is compared with the amount held of the matching
                                // currency; a cost the player cannot meet is wrapped in a color
                                // tag. For example, holding 50 against a cost of 80 shows
                                // "<color=#EE0303>80</color>", while holding 100 shows "80". Index
                                // 0 of initialbuy_cnt and initialbuy_type feeds CostCount and
                                // PriceTypeIcon, and index 1 feeds CostCount1 and PriceTypeIcon1.
                                var needCount1 = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(9044);
                                var mall_cost_cnt1 = mallConfig.initialbuy_cnt[0];
                                var str1 = needCount1 >= mall_cost_cnt1 ? mall_cost_cnt1.ToString() : ("<color=#EE0303>" + mall_cost_cnt1 + "</color>");
                                desc.CostCount.SetText(str1);

                                var needCount = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(9002);
                                var mall_cost_cnt = mallConfig.initialbuy_cnt[1];
                                var str = needCount >= mall_cost_cnt ? mall_cost_cnt.ToString() : ("<color=#EE0303>" + mall_cost_cnt + "</color>");
                                desc.CostCount1.SetText(str);
                                if (mParent != null && mParent.mIconLoader != null)
                                {
                                    mParent.mIconLoader.AddLoadIcon(desc.PriceTypeIcon, mallConfig.initialbuy_type[0]);
                                    mParent.mIconLoader.AddLoadIcon(desc.PriceTypeIcon1, mallConfig.initialbuy_type[1]);
                                }

                                // Added after OnClickCard, so a currency-priced slot carries both
                                // handlers.
                                UGUIClickHandler.Get(mCardItems[i]).onPointerClick += OnClickBuyCard;
                            }
                        }

                        string desText = UIGlobalFunction.Instance.GetCardDescBuyCardData(data);
                        desc.DescText.text = desText;

                        //图标加载
                        if (mParent != null && mParent.mIconLoader != null)
                        {
                            mParent.mIconLoader.AddLoadIcon(desc.AttributeIcon, data.id);
                        }
                        //cd展示
                        SetCardCd(data, desc.CdTime, desc.CdIcon.gameObject);

                        // The unlock rule is applied last and overrides the steps above: a blocked
                        // card is grayed and its price note hidden, even when it is active.
                        bool isOpen = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked((int)eRuleConditionType.Card, data.id);
                        if (isOpen == false)
                        {
                            SetCardGray(desc, true);
                            desc.PriceNote.SetActive2(false);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 设置卡片灰度状态
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="gray"></param>
        private void SetCardGray(HeroCardListItemDesc desc, bool gray = false)
        {
            // The default gray = false restores normal colors; the call SetCardGray(desc) in
            // UpdateCardInfo relies on this.
            desc.Lock.gameObject.SetActive2(gray);
            desc.AttributeIcon.SetImageGray(gray);
            desc.FramBg.SetImageGray(gray);
            desc.CdIcon.SetImageGray(gray);
            if (gray == false)
            {
                // Normal color for the description and CD texts, about (120, 209, 209) out of 255.
                Color donwTextColor = new Color(0.47058824f, 0.81960785f, 0.81960785f);
                desc.CardName.color = Color.white;
                desc.DescText.color = donwTextColor;
                desc.CdTime.color = donwTextColor;
            }
            else
            {
                desc.CardName.color = Color.gray;
                desc.DescText.color = Color.gray;
                desc.CdTime.color = Color.gray;
            }
        }

        /// <summary>
        /// 展示卡片CD
        /// </summary>
        /// <param name="data"></param>
        /// <param name="cdText"></param>
        /// <param name="cdIcon"></param>
        private void SetCardCd(X_Card.Data.Values data, Text cdText, GameObject cdIcon)
        {
            int cd = 0;

            // passive_cd is a string: "8" shows the CD text and icon, "0" or a negative value
            // hides them, and text that does not parse as an integer also hides them.
            if (int.TryParse(data.passive_cd, out cd))
            {
                bool result = cd > 0;
                cdText.gameObject.SetActive2(result);
                cdIcon.SetActive2(result);
                if (result)
                {
                    // The raw passive_cd string is passed as the text argument, not the parsed
                    // number.
                    cdText.SetTextById(1603, data.passive_cd);
                }
            }
            else
            {
                cdText.gameObject.SetActive2(false);
                cdIcon.SetActive2(false);
            }
        }

        /// <summary>
        /// 重置显示卡片数据
        /// </summary>
        private void ResetCardData()
        {
            for (int i = 0; i < mCardIds.Length; i++)
            {
                mCardIds[i] = 0;
                Vector3 pos = mCardItems[i].transform.localPosition;
                // Each slot snaps at once to anchored Y -325, the same lowered position that
                // SetCardItemState tweens unselected slots to.
                mCardItems[i].transform.SetAnchoridPositionY(-325);
            }

        }

        /// <summary>
        /// 展示卡片板
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ShowCardPanel(GameObject obj, PointerEventData data)
        {
            // Opens the panel and raises the equipped slot again. UIDefaultShaderImg is turned
            // off; CloseCardPanel, OnHide or the end of a slot's raise tween turns it back on.
            UIPanelManager.ShowComponentGameObject(mCardPane);
            SetCardSelectedTagInfo();
            mParent.UIDefaultShaderImg.enabled = false;
            return true;
        }

        /// <summary>
        /// 使用卡片1
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool UseCard1(GameObject obj, PointerEventData data)
        {
            // Checks the card in fixed slot 0 with IsCardActive and shows tip text 108 when it is
            // not active.
            var key = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsCardActive(mParent.CurSelectedHeroId, (int)mCardIds[0]);
            if (!key)
            {
                UIPanelManager.ShowTipsWithText(108.GetStringById());
                return false;
            }
            UseCard(obj, mCardIds[0]);
            return true;
        }

        /// <summary>
        /// 使用卡片2
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool UseCard2(GameObject obj, PointerEventData data)
        {
            // Same as UseCard1, but for the card in slot 1.
            var key = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsCardActive(mParent.CurSelectedHeroId, (int)mCardIds[1]);
            if (!key)
            {
                UIPanelManager.ShowTipsWithText(108.GetStringById());
                return false;
            }
            UseCard(obj, mCardIds[1]);
            return true;
        }
        /// <summary>
        /// 使用卡片3
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool UseCard3(GameObject obj, PointerEventData data)
        {
            this.mBtnObj = obj;
            // The id comes from the "CardId" data that UpdateCardInfo attached to the clicked
            // slot.
            int tempCardId = UIGlobalFunction.Instance.GetDataByObj(obj, "CardId");
            bool isOpen = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked((int)eRuleConditionType.Card, tempCardId);
            // The unlock rule is checked first (tip 3505), then activation for this hero (tip
            // 108); either failure returns false without selecting.
            if (isOpen == false)
            {
                string str = 3505.GetStringById();
                UIPanelManager.ShowTipsWithText(str);
                return false;
            }
            var key = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsCardActiveOnSelectHero(mParent.CurSelectedHeroId, tempCardId);
            if (!key)
            {
                UIPanelManager.ShowTipsWithText(108.GetStringById());
                return false;
            }
            UseCard(obj, (UInt32)tempCardId);
            return true;
        }

        /// <summary>
        /// 关闭卡片面板
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool CloseCardPanel(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HideComponentGameObject(mCardPane);
            // Turns UIDefaultShaderImg back on, undoing ShowCardPanel.
            mParent.UIDefaultShaderImg.enabled = true;
            return true;
        }


        #region 函数方法

        /// <summary>
        /// 使用卡片
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="cardId"></param>
        public void UseCard(GameObject obj, UInt32 cardId)
        {
            //显示选择
            SetCardSelectEffect(obj);
            // In network mode only the select request is sent; mGettedOnCardId and the icon are
            // not changed here, and UpdateCardShow and ShowCardTip take a card id to update them.
            if (VMConfig.NetworkMode)
            {
                UInt32 hid = mParent.CurSelectedHeroId;

                var req = new GameSelectCardV2();
                req.hero_id = hid;
                req.card_id = cardId;
                SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)CMD_GAME.CmdGameControl.GAME_SELECT_CARD_V2, req);
            }
            else//本地测试代码
            {
                SimpleSingleton<DataManager>.Instance.mFightListInfo.SetCardData(GameConfig.PVE_PLAYER_SID, cardId);
                // Saving the id lets SetCardSelectedTagInfo raise the same slot the next time it
                // runs offline; mGettedOnCardId itself is not set in this branch.
                PlayerPrefs.SetInt("GettedOnCardId", (int)cardId);
                SetCardItemState(obj);

                mParent.UpdateSelectedHero(GameConfig.PVE_PLAYER_SID, mParent.CurSelectedHeroId);
                // Text 3502 is used as a format string with the card name as {0}, and the result
                // is shown as a tip.
                string content = 3502.GetStringById();
                X_Card.Data.Values data;
                if (X_Card.Data.map.TryGetValue((int)cardId, out data))
                {
                    if (mParent != null && mParent.mIconLoader != null)
                    {
                        mParent.mIconLoader.AddLoadIcon(mGettedOnCardIcon, (int)cardId);

                        // The sid passed here is read from the match network decoder's head, even
                        // in this offline branch.
                        mParent.mSelectHeroController.ShowHeroCard((UInt32)SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid, curSelectedHeroId, true, (int)cardId);
                    }
                    
                    string cardName = UIGlobalFunction.Instance.GetCardTitleByItem(data.id).GetStringById();
                    content = string.Format(content, cardName);
                    UIPanelManager.ShowTipsWithText(content);
                }
                // The panel is hidden even when the card id is not found in the X_Card table.
                UIPanelManager.HideComponentGameObject(mCardPane);
            }
        }

        public void UpdateCardShow(int cardid)
        {
            // Records the equipped id and loads its icon; mParent.mIconLoader is used without a
            // null check here.
            mGettedOnCardId = (UInt32)cardid;
            mParent.mIconLoader.AddLoadIcon(mGettedOnCardIcon, cardid);
        }

        public void ShowCardTip(int cardid)
        {
            mParent.mSelectHeroController.ShowHeroCard((UInt32)SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid, curSelectedHeroId, true, cardid);
        }

        /// <summary>
        /// 设置卡片状态
        /// </summary>
        /// <param name="obj"></param>
        private void SetCardItemState(GameObject obj)
        {
            // Every other slot tweens down to Y -325 over 0.3 seconds, while the chosen slot rises
            // to -200 over 0.6 seconds.
            for (int i = 0; i < mCardItems.Length; i++)
            {
                if (mCardItems[i] != obj)
                {
                    Vector3 pos = mCardItems[i].transform.localPosition;
                    mCardItems[i].transform.DoMoveAnchoridPosY(-325, 0.3f);
                    
                }
            }
            Vector3 posa = obj.transform.localPosition;
            obj.transform.DoMoveAnchoridPosY(-200, 0.6f).OnComplete(delegate ()
            {
                // Only when the rise finishes is UIDefaultShaderImg turned back on.
                mParent.UIDefaultShaderImg.enabled = true;
            });
            // Places the selection highlight relative to the chosen slot with offsets 0, 375 and
            // -6.
            ExtensionMethods.SetLocation(mSelectTag.transform, obj.transform, 0, 375, -6);
            mSelectTag.SetActive2(true);

            //显示选中特效
            SetCardSelectEffect(obj);
        }

        /// <summary>
        /// 设置卡片选中光效
        /// </summary>
        /// <param name="obj"></param>
        private void SetCardSelectEffect(GameObject obj)
        {
            // Reparenting the tag under the clicked slot makes it follow that slot's tween.
            mCardSelectTag.transform.SetParent(obj.transform);
            mCardSelectTag.transform.SetAnchoridPosition(new Vector3(0, 10));
            //选中物体的光效展示
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.SelectCardEffect, mCardSelectTag.transform);
            mCardSelectTag.SetActive2(true);
        }

        #endregion

        /// <summary>
        /// 重置内存数据
        /// </summary>
        public void ResetData()
        {
            // Hides only the talent button; the card state is cleared in OnHide.
            this.mBtnTalent.SetActive2(false);
        }

        public void OnHide()
        {
            ResetData();
            mCardPane.SetActive2(false);
            mBtnCard.SetActive2(false);
            mCardSelectTag.SetActive2(false);
            mParent.UIDefaultShaderImg.enabled = true;
            // Clearing the id makes the next SetCardSelectedTagInfo load it again from player data
            // or PlayerPrefs.
            mGettedOnCardId = 0;
        }

        private bool OnClickCard(GameObject obj, PointerEventData data)
        {
            return false;
        }

        /// <summary>
        /// 打开卡片选购面板（1个依赖，3个兑换）
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnClickBuyCard(GameObject obj, PointerEventData data)
        {
            // A slot without a stored "CardId" reads as 0, and the method returns true without
            // doing anything.
            int tempCardId = UIGlobalFunction.Instance.GetDataByObj(obj, "CardId");
            if (tempCardId != 0)
            {
                bool isOpen = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked((int)eRuleConditionType.Card, tempCardId);
                if (isOpen == false)
                {
                    string str = 3505.GetStringById();
                    UIPanelManager.ShowTipsWithText(str);
                    return false;
                }
                // Asks the purchase panel to open for this card id through the panel event
                // notifier.
                PanelEvents.notifier.DispatchCmdInt("PANEL_PURCHASECARD_OPEN", tempCardId);
            }
            return true;
        }

        public void OnDestory()
        {
            // The handler removal below indexes mCardItems, so it must run before that array is
            // set to null.
            mParent = null;
            UGUIClickHandler.Get(this.mBtnCard).RemoveAllHandler(true);
            UGUIClickHandler.Get(mCardItems[0]).RemoveAllHandler(true);
            UGUIClickHandler.Get(mCardItems[1]).RemoveAllHandler(true);
            UGUIClickHandler.Get(mCardItems[2]).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mCardPane).RemoveAllHandler(true);
            mBtnTalent = null;
            mTalentDescViewRect = null;
            mBtnCard = null;
            mCardPane = null;
            mCardCanvas = null;
            mCardItems = null;
            mCardBg = null;
            mListCardDescs.Clear();
            mListCardDescs = null;
            mCards.Clear();
            mCards = null;
            mCardsIcon = null;
            mCardItemTexts = null;
            mSelectTag = null;
            mClickNote = null;
            mGettedOnCardIcon = null;
            mCardNote = null;
        }

        private void RemoveEvents()
        {
            // Each object is null-checked, so this can run after OnDestory has cleared the
            // references.
            if (mBtnCard != null)
            {
                UGUIClickHandler.Get(mBtnCard).RemoveAllHandler(true);
            }
            if (mCardItems != null)
            {
                UGUIClickHandler.Get(mCardItems[0]).RemoveAllHandler(true);
                UGUIClickHandler.Get(mCardItems[1]).RemoveAllHandler(true);
                UGUIClickHandler.Get(mCardItems[2]).RemoveAllHandler(true);
            }
            if (mCardPane != null)
            {
                UGUIClickHandler.Get(mCardPane).RemoveAllHandler(true);
            }
        }


        #region IDisposable Support
        /// <summary>
        /// 是否已经销毁标记
        /// </summary>
        bool mIsDisposed;
        public virtual void Dispose()
        {
            // A second call returns here, so handlers and references are released only once.
            if (this.mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;

            // Handlers are removed before the fields are released, because RemoveEvents reads
            // mBtnCard, mCardItems and mCardPane.
            RemoveEvents();

            mParent = null;
            mBtnTalent = DisposeExt.TryDispose(mBtnTalent);
            mTalentDescViewRect = DisposeExt.TryDispose(mTalentDescViewRect);
            mBtnCard = DisposeExt.TryDispose(mBtnCard);
            mCardPane = DisposeExt.TryDispose(mCardPane);
            mCardCanvas = DisposeExt.TryDispose(mCardCanvas);
            mCardItems = DisposeExt.TryDispose(mCardItems);
            mCardBg = DisposeExt.TryDispose(mCardBg);
            mCardSelectTag = DisposeExt.TryDispose(mCardSelectTag);
            // The lists are cleared before they are passed to TryDispose, and each field is
            // replaced by TryDispose's return value.
            if (mListCardDescs != null) mListCardDescs.Clear();
            mListCardDescs = DisposeExt.TryDispose(mListCardDescs);
            if (mCards != null) mCards.Clear();
            mCards = DisposeExt.TryDispose(mCards);
            mCardsIcon = DisposeExt.TryDispose(mCardsIcon);
            mCardItemTexts = DisposeExt.TryDispose(mCardItemTexts);
            mSelectTag = DisposeExt.TryDispose(mSelectTag);
            mClickNote = DisposeExt.TryDispose(mClickNote);
            mGettedOnCardIcon = DisposeExt.TryDispose(mGettedOnCardIcon);
            mCardNote = DisposeExt.TryDispose(mCardNote);
        }
        #endregion
    }
}
