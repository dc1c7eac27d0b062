/*
 * Drives the rune refresh page for one hero, page and rune colour. The left side shows the rune
 * the player holds now, and the right side shows the newly rolled rune that has not yet been kept
 * or discarded. The caller sets RuneParam, then OnShow reads player data, draws both sides and
 * recomputes costs and sufficiency flags in ShowMaterialInfo; Update reruns OnShow every frame
 * while the page is open. Button handlers use those flags to open a tip panel or send a refresh
 * request, and RefreshSuccess applies the reply. Keeping, discarding or closing sends a
 * use-or-discard request, and OnHide resets the buttons and reopens the main scene bottom menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// Sub-page view whose widget fields are all looked up in Init, so Init must run before OnShow,
    /// Update or any click handler.
    /// </summary>
    public class PanelRuneRefreshView : BasePanelSubPageView
    {
        #region 变量
        private PanelRunePageRefreshStage mParentView;
        private GameObject mBtnBack;
        private GameObject mBtnReceive;
        private GameObject mBtnReFresh;
        private GameObject mBtnSetRefrushResult;
        private Image mUnRuneIconSprite;
        private Image mLefeRuneIcon;
        private Image mRightRuneIcon;      
        private Image mCurColorMaterailIcon1;
        private Image mCurColorMaterailIcon2;
        private Image mLeftRuneIconBg;
        private Image mRightRuneIconBg;
        private Image mCurrencyTypeIcon1;
        private Image mCurrencyTypeIcon2;
        private Image mPropertyStageIconLeft;  //左边属性等级
        private Image mPropertyStageIconRight;  //右边属性等级

        private Image mLeftFrame1;  //左边符文
        private Image mLeftFrame2;
        private Image mRightFrame1;  //右边符文
        private Image mRightFrame2;

        private Text mCurAttributeNote;
        private Text mNewAttributeNote;
        private Text mCurRuneCount;
        private Text mCurRuneCost;
        private Text mLeftName; //载体名字
        private Text mRightName;
        private Text mUniversalCount;
        private Text mUniversalCostCount;
        private Text mLeftNote;
        private Text mNote2;
        private GameObject mAttributeNote;



        private Text mCurCurrencyCostCount;
        private Text mCurCurrencyCount;

        private GameObject mBtnStart;
        /// <summary>
        /// Name tint per rune colour, indexed with RuneColorType - 1 in OnShow, so RuneColorType
        /// must lie between 1 and 3 or the lookup throws.
        /// </summary>
        private uint[] mRuneNameColor = new uint[] { 0xFFC5C5FF, 0xC5FFD8FF, 0xC5F2FFFF };

        /// <summary>
        /// Holds only the confirmation panel opened by RefreshNewRuneAttribute, so that OnHide can
        /// close it if it is still open.
        /// </summary>
        private PanelTipsWithBtn mTipPanel;

        private DataPlayerInfo mPlayerInfo;


        /// <summary>
        /// mCurrencyType, mMaterialCost and mCurrencyCost are filled by GetCostByColorType on every
        /// ShowMaterialInfo call and read afterwards by SendRefrushCmd.
        /// </summary>
        private int mCurrencyType;
        private int mMaterialCost;
        private int mCurrencyCost;
        /// <summary>
        /// The three flags are written by ShowMaterialInfo and read by SendRefrushCmd, so they
        /// reflect the player's stock as of the last OnShow.
        /// </summary>
        private bool mIsColorMaterailCountEnough = false;
        private bool mIsUniversalMaterailCountEnough = true;
        private bool mIsCurrencyCountEnough = true;


        /// <summary>
        /// Rich-text formats whose {0} takes a count; enoughNote is for affordable amounts and
        /// unEnoughNote for amounts the player cannot cover.
        /// </summary>
        private string enoughNote = "<color=#FFFFFFFF>{0}</color>";
        private string unEnoughNote = "<color=#FF0000FF>{0}</color>";

        //--------------
        private int mRightRuneLevel = 0;
        /// <summary>
        /// The start value is not 0, so the first SetNewRuneData call, even for id 0, passes the
        /// unchanged-id check and draws the right side.
        /// </summary>
        private uint mRightRuneId = 0x7fffffff; //用于显示右边，并不是实际上的右边符文

        #endregion

        /// <summary>
        /// Hero, page, colour and occupation of the rune being refreshed; OnShow draws nothing
        /// while this is null, and SendRefrushCmd returns early.
        /// </summary>
        RefreshParam mParam;
        public RefreshParam RuneParam { set { mParam = value; } }

        /// <summary>
        /// Set by the first Dispose call so that later calls return before touching the already
        /// released fields.
        /// </summary>
        private bool mDisposed = false;
        /// <summary>
        /// Only stores the root object and the parent; no widget lookup happens until Init.
        /// </summary>
        public PanelRuneRefreshView(GameObject obj, PanelRunePageRefreshStage parentView)
        {
            RootObj = obj;
            mParentView = parentView;
        }

        public override void Init()
        {
            mBtnBack = RootObj.FindChildObj("BtnBack");
            mBtnReceive = RootObj.FindChildObj("Btns/BtnReceive");
            mBtnReFresh = RootObj.FindChildObj("Btns/BtnRefuse");
            mBtnSetRefrushResult = RootObj.FindChildObj("Btns");

            // The button labels are set once here from text ids and are not touched again by
            // OnShow.
            mBtnReceive.GetChildUIScript<Text>("Text").SetTextById(9399);
            mBtnReFresh.GetChildUIScript<Text>("Text").SetTextById(9398);

            mUnRuneIconSprite = RootObj.GetChildUIScript<Image>("NoRuneIcon");
            mLefeRuneIcon = RootObj.GetChildUIScript<Image>("RuneIconLeft");
            mRightRuneIcon = RootObj.GetChildUIScript<Image>("RuneIconRight");

            mCurColorMaterailIcon1 = RootObj.GetChildUIScript<Image>("MaterailCountInfo/CostIcon");
            mCurColorMaterailIcon2 = RootObj.GetChildUIScript<Image>("MaterailCountInfo/CostIcon1");
            mLeftRuneIconBg = RootObj.GetChildUIScript<Image>("LeftRuneIconBg");
            mRightRuneIconBg = RootObj.GetChildUIScript<Image>("RightRuneIconBg");
            mCurrencyTypeIcon1 = RootObj.GetChildUIScript<Image>("MaterailCountInfo/CurrencyIcon");
            mCurrencyTypeIcon2 = RootObj.GetChildUIScript<Image>("MaterailCountInfo/CurrencyIcon1");

            mCurAttributeNote = RootObj.GetChildUIScript<Text>("OldValue");
            mNewAttributeNote = RootObj.GetChildUIScript<Text>("NewAttributeNote/NewValue");
            mCurRuneCount = RootObj.GetChildUIScript<Text>("MaterailCountInfo/TotalValue");
            mCurRuneCost = RootObj.GetChildUIScript<Text>("MaterailCountInfo/CostValue");
            mUniversalCount = RootObj.GetChildUIScript<Text>("MaterailCountInfo/TotalAllValue");
            mUniversalCostCount = RootObj.GetChildUIScript<Text>("MaterailCountInfo/CostAllValue");

            mCurCurrencyCount = RootObj.GetChildUIScript<Text>("MaterailCountInfo/TotalGoldValue");
            mCurCurrencyCostCount = RootObj.GetChildUIScript<Text>("MaterailCountInfo/CostGoldValue");

            mLeftNote = RootObj.GetChildUIScript<Text>("LeftNote");
            mNote2 = RootObj.GetChildUIScript<Text>("NewAttributeNote/Note2");
            mAttributeNote = RootObj.FindChildObj("NewAttributeNote");

            mLeftName = RootObj.GetChildUIScript<Text>("LeftName");
            mRightName = RootObj.GetChildUIScript<Text>("NewAttributeNote/RightName");

            mLeftFrame1 = RootObj.GetChildUIScript<Image>("LeftFrame1");
            mLeftFrame2 = RootObj.GetChildUIScript<Image>("LeftFrame2");
            mRightFrame1 = RootObj.GetChildUIScript<Image>("RightFrame1");
            mRightFrame2 = RootObj.GetChildUIScript<Image>("RightFrame2");
            mPropertyStageIconLeft = RootObj.GetChildUIScript<Image>("ArrowIcon");
            mPropertyStageIconRight = RootObj.GetChildUIScript<Image>("NewAttributeNote/ArrowIcon");

            RootObj.GetChildUIScript<Text>("MaterailCountInfo/CostNote").SetTextById(9109);
            RootObj.GetChildUIScript<Text>("MaterailCountInfo/TotalNote").SetTextById(9108);

            mBtnStart = RootObj.FindChildObj("BtnStart");
            mBtnStart.GetChildUIScript<Text>("Text").SetTextById(9382);

            // Handlers are bound only after every button field has been found, because
            // UGUIClickHandler.Get needs the objects.
            InitEvent();

            // mPlayerInfo is cached last; the handlers bound above read it only when clicked,
            // which is after Init has finished.
            mPlayerInfo = DataManager.Instance.PlayerInfo;
        }

        public override void InitEvent()
        {
            // Back runs Close, Start sends a refresh, Receive keeps the new rune, and the button
            // under Btns/BtnRefuse rolls again.
            UGUIClickHandler.Get(mBtnBack).onPointerClick += Close;
            UGUIClickHandler.Get(mBtnStart).onPointerClick += Refresh;
            UGUIClickHandler.Get(mBtnReceive).onPointerClick += ReceiveNewRuneAttribute;
            UGUIClickHandler.Get(mBtnReFresh).onPointerClick += RefreshNewRuneAttribute;
            UGUIClickHandler.Get(mBtnSetRefrushResult).onPointerClick += OnClickBtnSure;
        }

        bool OnClickBtnSure(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            return true;
        }



        /// <summary>
        /// Sends the refresh request through SendRefrushCmd, which may open a tip panel instead of
        /// sending; the handler returns true either way.
        /// </summary>
        private bool Refresh(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            SendRefrushCmd();
            return true;
        }

        /// <summary>
        /// Builds the shortage tip. Text 9143 is formatted with the cost, the colour token name,
        /// the held colour tokens, the name again and the universal token count. For example, cost
        /// 10 with 4 colour tokens and 3 universal tokens fills the slots as 10, name, 4, name, 3.
        /// </summary>
        private void OnTokenUnEnough(int uniToken,int CurToken, int cost)
        {
            var param = new PanelTipsWithBtn.TipParams();
            param.PanelType = 3;
            param.BtnTips = ExtensionMethods.GetStringById(9144);
            param.ShowSureBtn = false;
            param.ShowRuneBtn = true;
            UIGlobalFunction UGface = UIGlobalFunction.Instance;

            //申请书不够提示符文
            string s = ExtensionMethods.GetStringById(9143);
            // The token name's text id comes from the hero's occupation and the rune colour, so
            // each colour and class pair names its own token.
            string s2 = ExtensionMethods.GetStringById(UGface.GetRuneTokenNameByOccupationAndColor((int)mParam.OccupationType, mParam.RuneColorType));
            string s3 = ExtensionMethods.GetStringById(9099);
            s = string.Format(s, cost, s2, CurToken, s2, uniToken);
            param.NoteContent = s;
            var panel = UIPanelManager.ShowTipsWithBtn(param);
            // BtnCallback also takes the parameterless SendRefrushCmd, so this binds the
            // parameterless OnClickBtnSure overload, which opens the treasure chest panel.
            panel.BtnCallback = OnClickBtnSure;
        }


        void OnClickBtnSure()
        {
            //跳转到宝箱界面
            PanelEvents.notifier.DispatchCmd("PANEL_TREASURE_CHEST_OPEN", null);
        }

        /// <summary>
        /// Sends use_or_discard_new = true to keep the new rune for this hero, page and colour. The
        /// view is not hidden here and the buttons stay as they are until a later refresh or close.
        /// </summary>
        private bool ReceiveNewRuneAttribute(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            RuneV3UseOrDiscardNewSuperRuneReq req = new RuneV3UseOrDiscardNewSuperRuneReq();
            req.use_or_discard_new = true;
            req.hero_id = (uint)mParam.Heroid;
            req.page = (uint)mParam.PageIndex;
            req.rune_color = (uint)mParam.RuneColorType;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_REQ, E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP, req);
            return true;
        }

        /// <summary>
        /// A right-side rune of level 4 or 5 needs confirmation before it is replaced. The tip's
        /// confirm button then calls SendRefrushCmd and this handler returns false; every other
        /// level refreshes at once through Refresh.
        /// </summary>
        private bool RefreshNewRuneAttribute(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (mRightRuneLevel == 4 || mRightRuneLevel == 5)
            {
                //文案：您即将遗失本次刷新出新的等级为{0}的良魂，是否确认？（仅在新孔良魂中提示）
                var param = new PanelTipsWithBtn.TipParams();
                param.PanelType = 0;
                param.NoteContent = ExtensionMethods.GetStringById(9381, new string[] { mRightRuneLevel.ToString() });
                param.ShowCancelBtn = true;
                mTipPanel = UIPanelManager.ShowTipsWithBtn(param);
                mTipPanel.BtnCallback = SendRefrushCmd;
                return false;
            }
            else
            {
                return Refresh(obj, data);
            }

        }



        /// <summary>
        /// Discard path used by Close, with the same level 4 or 5 confirmation as
        /// RefreshNewRuneAttribute, except that here confirming sends the discard request and hides
        /// the page.
        /// </summary>
        private void RefushNewRune()
        {
            if (mRightRuneLevel == 4 || mRightRuneLevel == 5)
            {
                //文案：您即将遗失本次刷新出新的等级为{0}的良魂，是否确认？（仅在新孔良魂中提示）
                var panel = UIPanelManager.ShowTipsWithBtn(
                    new PanelTipsWithBtn.TipParams()
                    {
                        PanelType = 0,
                        NoteContent = ExtensionMethods.GetStringById(9381, new string[] { mRightRuneLevel.ToString() }),
                        ShowCancelBtn = true
                    });
                panel.BtnCallback = SendRefuseNewRuneCmd;
            }
            else
            {
                SendRefuseNewRuneCmd();
            }

        }

        /// <summary>
        /// Sends use_or_discard_new = false and then calls OnHide straight away, without waiting
        /// for the response.
        /// </summary>
        private void SendRefuseNewRuneCmd()
        {
            RuneV3UseOrDiscardNewSuperRuneReq req = new RuneV3UseOrDiscardNewSuperRuneReq();
            req.use_or_discard_new = false;
            req.hero_id = (uint)mParam.Heroid;
            req.page = (uint)mParam.PageIndex;
            req.rune_color = (uint)mParam.RuneColorType;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_REQ, E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP, req);
            OnHide();
        }

        /// <summary>
        /// In paid mode and outside the guide, checks affordability with the flags from the last
        /// ShowMaterialInfo. When neither colour nor universal tokens cover the cost, it opens the
        /// token tip; when the currency is short, it opens the buy-item tip. Either way it returns
        /// without sending.
        /// </summary>
        private void SendRefrushCmd()
        {


            if (mParam == null)
            {
                return;
            }
            // A refresh is free while the accumulated refresh count is below the limit from
            // E_ConstantValue; for example, a count of 2 against a limit of 3 is free.
            int curTime = mPlayerInfo.GetAccumulatedRefreshCount();
            int maxTime = E_ConstantValue.GetIntValue(146);
            bool isCanUyFree = curTime < maxTime;
            // The affordability checks are skipped both for free refreshes and while a guide is
            // running, so those cases always send the request.
            if (!isCanUyFree && !GuideManager.Instance.IsDoingGuide())
            {
                //计算是否足够，如果不足就打开界面
                if (!mIsColorMaterailCountEnough && !mIsUniversalMaterailCountEnough)
                {
                    int curToken = mPlayerInfo.GerRuneTokenByOccupationType(mParam.OccupationType, mParam.RuneColorType);
                    int totalToken = mPlayerInfo.GetUniverseToken();
                    OnTokenUnEnough(totalToken, curToken, mMaterialCost);
                    return;
                }

                // The currency check runs only after the token check has passed, so a player short
                // on both sees only the token tip.
                if (!mIsCurrencyCountEnough)
                {
                    BuyItemTipsParm param = BuyItemTipsParm.Get();
                    param.ItemType = PanelBuyItemTipsView.ItemType.LEVELUPRUNE;
                    param.BuyType = 9001;
                    param.ItemId = 9043;
                    UIPanelManager.ShowBuyItemTips(param);
                    return;
                }
            }

            // Sends the refresh request; the reply is expected to reach RefreshSuccess.
            RuneV3RefreshSuperRuneReq req = new RuneV3RefreshSuperRuneReq();
            req.hero_id = (uint)mParam.Heroid;
            req.page = (uint)mParam.PageIndex;
            req.rune_color = (uint)mParam.RuneColorType;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.RUNE_V3_REFRESH_SUPRER_RUNE_REQ, E_NetZoneCmd.RUNE_V3_REFRESH_SUPRER_RUNE_RSP, req);
        }

        /// <summary>
        /// On a zero return code it shows the keep and refresh buttons, hides Start and draws the
        /// returned rune id on the right. A null response or a non-zero code leaves the view
        /// unchanged.
        /// </summary>
        public void RefreshSuccess(RuneV3RefreshSuperRuneRsp Rsp)
        {
            if (Rsp != null && Rsp.ret.ret == 0)
            {
                mBtnSetRefrushResult.SetActive2(true);
                mBtnStart.SetActive2(false);
                SetNewRuneData(Rsp.rune_id);
            }

        }

        /// <summary>
        /// GetHeroRuneId with true is the same lookup OnShow uses for the right side. A non-zero id
        /// goes through the discard path, which may ask for confirmation first, while 0 hides the
        /// page directly.
        /// </summary>
        private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            uint runeId = mPlayerInfo.GetHeroRuneId(mParam.Heroid, mParam.PageIndex, mParam.RuneColorType, true);

            if (runeId > 0)
            {
                RefushNewRune();
            }
            else
            {

                OnHide();
            }

            return true;
        }


        /// <summary>
        /// Hides the main scene bottom menu, which OnHide reopens. It then redraws both runes,
        /// switches the buttons according to whether a new rune exists, tints names, refreshes
        /// costs and frames. With mParam null only the menu is hidden.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            //隐藏主城级联菜单
            UIPanelManager.HidePanelByName("PanelMainSceneBottomBtnsView", true);



            if (mParam != null)
            {

                // With false, GetHeroRuneId gives the left-side rune, whose value text, name and
                // large icon are drawn first.
                uint leftRuneId = mPlayerInfo.GetHeroRuneId(mParam.Heroid, mParam.PageIndex, mParam.RuneColorType, false);

                UIGlobalFunction.Instance.SetAddValueForRefreshStage(mCurAttributeNote, mLeftName, (int)leftRuneId);

                mLefeRuneIcon.sprite = UIGlobalFunction.Instance.GetRuneRefreshBigIcon((int)leftRuneId);

                // Red maps to bottom1, Blue to bottom2 and any other colour to bottom3; the name
                // is used both in the asset path and as the sprite name.
                string runeType = mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Red ? "rune_mega_rune_bottom1" : mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Blue ? "rune_mega_rune_bottom2" : "rune_mega_rune_bottom3";

                string sourcePath = string.Format(UIPanelPrefabPathConfig.UI_NEW_RUNE, runeType);


                mLeftRuneIconBg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(sourcePath, runeType);
                // Both backgrounds share one sprite, so the right background only needs showing or
                // hiding in SetNewRuneData.
                mRightRuneIconBg.sprite = mLeftRuneIconBg.sprite;

                TBL.X_RuneV3_Hero.Data.Values rune3;
                // When the rune id has no row in the table, the left note and stage icon keep
                // whatever text and colour they had before.
                if (TBL.X_RuneV3_Hero.Data.map.TryGetValue((int)leftRuneId, out rune3))
                {
                    mLeftNote.SetTextById(rune3.Is_best_des);
                    // The table's description id picks the tint, with 9475 getting one colour and
                    // every other id the other; the same rule is repeated for the right side in
                    // SetNewRuneData.
                    if (rune3.Is_best_des == 9475)
                    {
                        mPropertyStageIconLeft.SetColor(0xFFD27BFF);
                        mLeftNote.SetColor(0xFFD27BFF);
                    }
                    else
                    {
                        mPropertyStageIconLeft.SetColor(0x9FE8F5FF);
                        mLeftNote.SetColor(0x9FE8F5FF);
                    }
                }


                uint rightRuneId = mPlayerInfo.GetHeroRuneId(mParam.Heroid, mParam.PageIndex, mParam.RuneColorType, true);

                SetNewRuneData(rightRuneId);

                // Id 0 means there is no new rune, so only Start is offered; otherwise only the
                // keep and refresh buttons are shown.
                if (rightRuneId == 0)
                {
                    mBtnSetRefrushResult.SetActive2(false);
                    mBtnStart.SetActive2(true);
                }
                else
                {
                    mBtnSetRefrushResult.SetActive2(true);
                    mBtnStart.SetActive2(false);
                }

                uint nameColor = mRuneNameColor[mParam.RuneColorType - 1];

                mLeftName.SetColor(nameColor);
                mRightName.SetColor(nameColor);


                // Runs after SetNewRuneData, and on every frame through Update, so the costs and
                // flags follow the player's current stock.
                ShowMaterialInfo();

                // Frame names follow the same colour mapping as the backgrounds, and all four
                // frames share one sprite.
                string rightsourseName = mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Red ? "rune_mega_rune_frame1" : mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Blue ? "rune_mega_rune_frame2" : "rune_mega_rune_frame3";
                sourcePath = string.Format(UIPanelPrefabPathConfig.UI_NEW_RUNE, rightsourseName);


                mRightFrame1.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(sourcePath, rightsourseName);

                mRightFrame2.sprite = mRightFrame1.sprite;
                mLeftFrame1.sprite = mRightFrame1.sprite;
                mLeftFrame2.sprite = mRightFrame1.sprite;

            }

        }

        /// <summary>
        /// Redraws the right side only when the id differs from the last one drawn, which keeps the
        /// per-frame OnShow calls from redoing this work.
        /// </summary>
        private void SetNewRuneData(uint runeId)
        {
            if (mRightRuneId == runeId)
            {
                return;
            }
            mRightRuneId = runeId;
            if (runeId == 0)

            {
                // For id 0 the empty-slot sprite is shown, the attribute block and background are
                // hidden, and the level is reset to 0 so that no confirmation is asked.
                mRightRuneIcon.sprite = mUnRuneIconSprite.sprite;
                UIGlobalFunction.Instance.SetAddValueForRefreshStage(mNewAttributeNote, mRightName, (int)runeId);
                mAttributeNote.SetActive2(false);
                mRightRuneIconBg.gameObject.SetActive2(false);
                mRightRuneLevel = 0;
            }

            else

            { 
                mRightRuneIcon.sprite = UIGlobalFunction.Instance.GetRuneRefreshBigIcon((int)runeId);
                UIGlobalFunction.Instance.SetAddValueForRefreshStage(mNewAttributeNote, mRightName, (int)runeId);

                mAttributeNote.SetActive2(true);
                mRightRuneIconBg.gameObject.SetActive2(true);
                TBL.X_RuneV3_Hero.Data.Values rune3;
                if (TBL.X_RuneV3_Hero.Data.map.TryGetValue((int)runeId, out rune3))
                {
                    mNote2.SetTextById(rune3.Is_best_des);
                    if (rune3.Is_best_des == 9475)
                    {
                        mPropertyStageIconRight.SetColor(0xFFD27BFF);
                        mNote2.SetColor(0xFFD27BFF);
                    }
                    else
                    {
                        mPropertyStageIconRight.SetColor(0x9FE8F5FF);
                        mNote2.SetColor(0x9FE8F5FF);
                    }
                    // The level is updated only when the table has the id; otherwise
                    // mRightRuneLevel keeps its previous value.
                    mRightRuneLevel = rune3.level;
                }

                
            }
            // The icon is resized to its sprite in both branches, since the empty and rune sprites
            // can differ in size.
            mRightRuneIcon.SetNativeSize();
        }

        /// <summary>
        /// Fills the cost texts and the three sufficiency flags. Example: cost 10 with 4 colour and
        /// 8 universal tokens, paid mode. 4+8 is 12, at least 10; the colour cost shows 4 in
        /// enoughNote; the universal cost shows the missing 6 in enoughNote. With 5 universal
        /// tokens, 9 &lt; 10 shows 4 and 6 in unEnoughNote.
        /// </summary>
        private void ShowMaterialInfo()
        {
            int curColorMaterailCount = mPlayerInfo.GerRuneTokenByOccupationType(mParam.OccupationType, mParam.RuneColorType);
            int universalCount = mPlayerInfo.GetUniverseToken();

            GetCostByColorType(ref mMaterialCost, ref mCurrencyCost, ref mCurrencyType);



            // Whether colour and universal tokens together cover the cost; it only chooses the
            // format of the colour cost text.
            bool isCanForeverFree = (curColorMaterailCount + universalCount) >= mMaterialCost;
            mIsColorMaterailCountEnough = curColorMaterailCount >= mMaterialCost;

            int curTime = mPlayerInfo.GetAccumulatedRefreshCount();
            int maxTime = E_ConstantValue.GetIntValue(146);
            bool isCanUyFree = curTime < maxTime;

            string s;

            // In the free branch the colour cost shows 0, as do the universal and currency costs
            // below.
            if (isCanUyFree)
            {
                s = string.Format(enoughNote, 0);
            }
            else if (mIsColorMaterailCountEnough)
            {
                s = string.Format(enoughNote, mMaterialCost);
            }
            else if (isCanForeverFree)
            {
                // When colour tokens fall short, the colour line shows all held tokens as spent,
                // and the remainder moves to the universal line.
                s = string.Format(enoughNote, curColorMaterailCount);

            }
            else
            {
                s = string.Format(unEnoughNote, curColorMaterailCount);
            }


            mCurRuneCount.SetText(curColorMaterailCount);
            mCurRuneCost.SetText(s);

            string itemName = mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Red ? "rune_level_up_gem_red" : mParam.RuneColorType == (int)DataCenter.RuneV3Data.RuneColor.Blue ? "rune_level_up_gem_blue" : "rune_level_up_gem_green";

            mCurColorMaterailIcon1.sprite =UIGlobalFunction.Instance.GetItemSpriteByIconName(itemName);
            mCurColorMaterailIcon2.sprite = mCurColorMaterailIcon1.sprite;

            // mIsUniversalMaterailCountEnough is assigned only in the last branch; when the
            // refresh is free or colour tokens suffice, it keeps its earlier value.
            if (isCanUyFree)
            {
                s = string.Format(enoughNote, 0);
            }
            else if (mIsColorMaterailCountEnough)
            {
                s = string.Format(enoughNote, 0);
            }
            else
            {
                // The universal tokens must cover only the part the colour tokens lack; for
                // example 10 - 4 leaves 6.
                int diffCount = mMaterialCost - curColorMaterailCount;
                mIsUniversalMaterailCountEnough = (universalCount >= diffCount);
                if (mIsUniversalMaterailCountEnough)
                {
                    s = string.Format(enoughNote, diffCount);
                }
                else
                {
                    s = string.Format(unEnoughNote, diffCount);
                }


            }
            mUniversalCount.SetText(universalCount);
            mUniversalCostCount.SetText(s);





            int currency = mPlayerInfo.GetNowMoney(mCurrencyType);



            mCurrencyTypeIcon1.sprite = UIGlobalFunction.Instance.GetIconByItemId(mCurrencyType);
            mCurrencyTypeIcon2.sprite = mCurrencyTypeIcon1.sprite;
            // The currency flag is set even during free refreshes; only the displayed cost is
            // overridden to 0.
            mIsCurrencyCountEnough = currency >= mCurrencyCost;
            s = mIsCurrencyCountEnough ? string.Format(enoughNote, mCurrencyCost) : string.Format(unEnoughNote, mCurrencyCost);
            mCurCurrencyCount.SetText(currency);
            if (isCanUyFree)
            {
                s = string.Format(enoughNote, 0);
            }

            mCurCurrencyCostCount.SetText(s);

        }

        /// <summary>
        /// The key is today's consumed refresh count plus one, so 2 refreshes today read row 3.
        /// When no such row exists, the last list row is used, so counts past the table's end keep
        /// its final price; the list must hold at least one row.
        /// </summary>
        private void GetCostByColorType(ref int materialCount, ref int currencyCost, ref int currencyType)
        {
            int curCount = mPlayerInfo.GetConsumedRefreshCountToday();


            TBL.X_RuneV3Refresh.Data.Values item;

            int key = curCount + 1;
            if (TBL.X_RuneV3Refresh.Data.map.TryGetValue(key, out item))
            {
                materialCount = item.refresh_cost;
                currencyCost = item.refresh_cost_item_count;
                currencyType = item.refresh_cost_item_id;
            }

            else
            {
                item = TBL.X_RuneV3Refresh.Data.list[TBL.X_RuneV3Refresh.Data.list.Count - 1];
                materialCount = item.refresh_cost;
                currencyCost = item.refresh_cost_item_count;
                currencyType = item.refresh_cost_item_id;
            }
        }

        /// <summary>
        /// Closes the confirmation panel left open by RefreshNewRuneAttribute and resets to the
        /// Start-only layout for the next OnShow. It then reopens the bottom menu that OnShow hid.
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            if (mTipPanel != null)
            {
                if (mTipPanel.IsOpen())
                {
                    mTipPanel.HidePanel(true);
                }
            }
            mBtnSetRefrushResult.SetActive2(false);
            mBtnStart.SetActive2(true);

            PanelEvents.notifier.DispatchCmdInt("PANEL_MAIN_SCENE_BOTTOM_OPEN", 2);

        }

        /// <summary>
        /// Releases the widgets once. Each TryDispose result is written back to its field, and
        /// later calls return at the flag check.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed) 
            { 
                return; 
            }
            else
            {
                mDisposed = true;
            }
            // Removes the click handlers of the four bound buttons before their objects are
            // released.
            UGUIClickHandler.Get(mBtnBack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnStart).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnReceive).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnReFresh).RemoveAllHandler(true);

            mBtnBack = mBtnBack.TryDispose();
            RootObj = RootObj.TryDispose();
            mAttributeNote = mAttributeNote.TryDispose();
            mNote2 = mNote2.TryDispose();

            mTipPanel = mTipPanel.TryDispose();
            mBtnReceive = mBtnReceive.TryDispose();
            mBtnReFresh = mBtnReFresh.TryDispose();
            mUnRuneIconSprite = mUnRuneIconSprite.TryDispose();
            mLefeRuneIcon = mLefeRuneIcon.TryDispose();
            mRightRuneIcon = mRightRuneIcon.TryDispose();
            mCurColorMaterailIcon1 = mCurColorMaterailIcon1.TryDispose();
            mCurColorMaterailIcon2 = mCurColorMaterailIcon2.TryDispose();
            mCurrencyTypeIcon1 = mCurrencyTypeIcon1.TryDispose();
            mCurrencyTypeIcon2 = mCurrencyTypeIcon2.TryDispose();
            mLeftFrame1 = mLeftFrame1.TryDispose();
            mLeftFrame2 = mLeftFrame2.TryDispose();
            mRightFrame1 = mRightFrame1.TryDispose();
            mRightFrame2 = mRightFrame2.TryDispose();
            mCurAttributeNote = mCurAttributeNote.TryDispose();
            mNewAttributeNote = mNewAttributeNote.TryDispose();
            mCurRuneCount = mCurRuneCount.TryDispose();
            mCurRuneCost = mCurRuneCost.TryDispose();
            mUniversalCount = mUniversalCount.TryDispose();
            mUniversalCostCount = mUniversalCostCount.TryDispose();

        }

        public override void OnDestroy()
        {
        }

        public override void UpdateRedPointer() { }

        /// <summary>
        /// While open, calls OnShow every frame, so the main menu stays hidden and costs, flags and
        /// the left side are redrawn from current player data.
        /// </summary>
        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }
            OnShow();

        }

        /// <summary>
        /// Input set through RuneParam before OnShow. RuneColorType is compared with the RuneV3Data
        /// colours and also used as a 1-based index into mRuneNameColor.
        /// </summary>
        public class RefreshParam
        {
            public int Heroid;
            public int PageIndex;//页下标
            public int RuneColorType;
            /// <summary>
            /// Used with RuneColorType to read the colour token count and to choose the token name
            /// shown in the shortage tip.
            /// </summary>
            public StateEnum.EHeroStype OccupationType;
        }

    }
}
