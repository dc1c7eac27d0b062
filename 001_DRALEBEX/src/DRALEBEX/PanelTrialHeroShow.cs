/*
 * Shows a newly obtained or trial hero or skin as a rotatable 3D model, optionally followed by the
 * hero's auto-granted card, and steps through a list of ids one per back press. OnShow reads the
 * panel parameters, resolves the hero data (a skin id is mapped to its owning hero), sets the
 * texts and calls ShowHero. ShowHero starts a timer chain: after 0.3 s ShowHeroMode loads the
 * model, and 1.0 s later ShowHeroDefaultGettedCard enables the buttons and rotation and, for
 * heroes only, shows the card panel, which scales in and after 4 s shrinks away into a fly effect.
 * Each pending timer is held in a TimeoutInfo field so OnHide and Dispose can cancel it, and the
 * callbacks check IsOpen before touching the UI. ClosePanel first dismisses the card panel, then
 * advances to the next id, and leaves the panel only after the last one.
 */
using BM;
using DG.Tweening;
using PigeonCoopToolkit.Effects.Trails;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


#region 内部类
namespace DRALEBEX
{
    public class PanelTrialHeroShow : BasePanelAdapter
    {
        #region UI相关
        /// <summary>
        /// Ids to show in turn, taken from the first panel parameter; each may be a hero id or a
        /// skin id.
        /// </summary>
        private List<int> mId;
        private uint[] mCardIds = new uint[3];
        private Image[] mCardsIcon = new Image[3];
        private Text[] mCardItemTexts = new Text[3];

        /// <summary>
        /// Index into mId of the entry on screen; it is 0 on first show and after OnHide, and only
        /// ClosePanel increments it.
        /// </summary>
        private int mNowIndex;
        private GameObject mHeroMode;
        private GameObject mExperience;
        private Text mHeroName;
        private Text mTxtNotify;
        private Text mTxtStartTrail;
        private GameObject mCardPanel;
        private GameObject mBtnBack;

        private Text mCloseNote;
        private Text mCardPanelNote;

        private GameObject mBtnShare;
        private Text mTextShare;

        private HeroCardListItemDesc mCardDescs;
        private int mCurSelectedCardId;
        /// <summary>
        /// Hero id passed to the share panel; for a skin entry it is the owning hero's id, not the
        /// skin id.
        /// </summary>
        private int shareHeroID;

        /// <summary>
        /// Id of the current entry as given in mId, so it can be a skin id; IsHeroById on it
        /// decides whether the card panel is offered.
        /// </summary>
        private int mHeroId;
        /// <summary>
        /// Trial length in days from the second parameter; 0 means the entry is not a trial and
        /// hides the experience block.
        /// </summary>
        private int mTrialDay;
        private int mShowType;
        private int mRepetitionID;
        /// <summary>
        /// Skin to display; 0 for a hero entry, which makes ShowHeroMode fall back to the skin the
        /// player has equipped.
        /// </summary>
        private int mCurSkinId;

        private GameObject mScrollArea;

        /// <summary>
        /// Found in the scene rather than under the panel, so it stays null when that scene object
        /// is absent.
        /// </summary>
        private GameObject mGetNewHeroEffect;

        private GameObject mCardFlyToHeroModeEffect;
        /// <summary>
        /// Local position captured in Init and restored in OnHide after the fly tween has moved the
        /// effect.
        /// </summary>
        private Vector3 mCardFlyEffectOriginalPos;

        /// <summary>
        /// Gates OnRotateHero; ShowHero clears it and ShowHeroDefaultGettedCard sets it once the
        /// model has had time to load.
        /// </summary>
        private bool mCanRoateMode;

        private bool mIsShowHero;
        /// <summary>
        /// Hero table row of the current entry; for a skin entry it is the row of the skin's hero.
        /// </summary>
        private TBL.X_Hero.Data.Values mCurHeroData;
        #endregion

        #region 协程
        /// <summary>
        /// Each field holds a pending timer so it can be cancelled; a callback sets its own field
        /// back to null when it runs, and OnHide and Dispose dispose whatever is still pending.
        /// </summary>
        private TimeoutInfo mTI_SetCardFlyEffectUnActive;
        private TimeoutInfo mTI_ShowCard;
        private TimeoutInfo mTI_ShowHeroDefaultGettedCard;
        private TimeoutInfo mTI_ShowHeroMode;
        private TimeoutInfo mTI_CloseCardPanel;
        #endregion
        
        /// <summary>
        /// OnShow clears this, so a value assigned before the panel is shown is lost; ClosePanel
        /// invokes it once, after going back from the last entry.
        /// </summary>
        private Action mBtnCallback;
        public Action BtnCallback
        {
            set
            { mBtnCallback = value; }
        }

        #region Life Circle
        public PanelTrialHeroShow()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_TRIAL_HERO_SHOW);
        }

        public override int GetPanelID()
        {
            return (int) EPanelType.PanelTrialHeroShow;
        }

        public override void Init()
        {
            // Caches child references; the card fly effect starts hidden with its local position
            // saved, and on iPhone X the name and headline texts are shifted right by the
            // configured offset.
            mHeroName = FindChildObj("TxtName").GetComponent<Text>();
            mTxtNotify = FindChildObj("Experience/TxtNotify").GetComponent<Text>();
            mExperience = FindChildObj("Experience");

            mTxtStartTrail = FindChild("Text").GetComponent<Text>();

            mScrollArea = FindChildObj("HeroArea");

            mCloseNote = GetChildUIScript<Text>("BtnBack/ClickZoneNote");
            mBtnBack = FindChildObj("BtnBack");

            mTextShare = GetChildUIScript<Text>("ClickShare/ClickShareText");
            mBtnShare = FindChildObj("ClickShare");


            // GameObject.Find searches the whole scene, so the acquire effect is optional and
            // later uses check it for null.
            GameObject effectTransformObj = GameObject.Find("character_position");
            if (effectTransformObj != null)
            {
                Transform tf = effectTransformObj.transform.Find("acquire");
                if (tf != null)
                {
                    mGetNewHeroEffect = tf.gameObject;
                }
            }

            mCardFlyToHeroModeEffect = FindChildObj("ui_hero_card_flo");
            if (null != mCardFlyToHeroModeEffect)
            {
                mCardFlyToHeroModeEffect.SetActive2(false);
                mCardFlyEffectOriginalPos = mCardFlyToHeroModeEffect.transform.localPosition;
            }

            mCardPanel = FindChildObj("AllCards");
            mCardDescs = GetChildUIScript<HeroCardListItemDesc>("AllCards/CardItem");
            mCardPanelNote = GetChildUIScript<Text>("AllCards/Note");

            mTxtStartTrail.SetTextById(30206);
            mCloseNote.SetTextById(43);
            mCardPanelNote.SetTextById(607);
            mTextShare.SetTextByUpperChar(14018, false);

            if (GameConfig.IsIphonex)
            {
                RectTransform rt1 = mHeroName.transform as RectTransform;
                rt1.SetAnchoredPosX(rt1.anchoredPosition.x + GameConfig.IphonexOffsetX);

                RectTransform rt2 = mTxtStartTrail.transform as RectTransform;
                rt2.SetAnchoredPosX(rt2.anchoredPosition.x + GameConfig.IphonexOffsetX);

            }
            InitBySteam();
        }
        /// <summary>
        /// In the Steam UI mode the share button is hidden and the back button is centred
        /// horizontally by setting its anchored x to 0; ShowHeroDefaultGettedCard later activates
        /// the share button without checking this mode.
        /// </summary>
        void InitBySteam()
        {
            bool showBtnBack = true;
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                showBtnBack = false;

                RectTransform btnTrans = mBtnBack.transform as RectTransform;
                btnTrans.anchoredPosition3D = new Vector3(0, btnTrans.anchoredPosition3D.y, btnTrans.anchoredPosition3D.z);

            }
            mBtnShare.SetActive2(showBtnBack);
        }

        public override void InitEvent()
        {
            // A drag on the hero area rotates the model; the back and share buttons route to
            // ClosePanel and SharePanel.
            UGUIDragHandler.Get(mScrollArea).onDrag += OnRotateHero;
            UGUIClickHandler.Get(mBtnBack).onPointerClick += ClosePanel;
            UGUIClickHandler.Get(mBtnShare).onPointerClick += SharePanel;
        }

        /// <summary>
        /// The null checks let this run after OnDestroy has cleared the references, as Dispose
        /// calls it again.
        /// </summary>
        private void RemoveEvents()
        {
            if (mScrollArea != null)
            {
                UGUIDragHandler.Get(mScrollArea).RemoveAllHandler(true);
            }

            if (mBtnBack != null)
            {
                UGUIClickHandler.Get(mBtnBack).RemoveAllHandler(true);
            }

            if (mBtnShare != null)
            {
                UGUIClickHandler.Get(mBtnShare).RemoveAllHandler(true);
            }
        }

        /// <summary>
        /// Returns null when the id is missing from the hero table; OnShow and ClosePanel read
        /// fields of the result directly, so every id they pass must be present.
        /// </summary>
        public TBL.X_Hero.Data.Values GetCurHeroData(int heroId)
        {
            TBL.X_Hero.Data.Values heroData;

            if (TBL.X_Hero.Data.map.TryGetValue(heroId, out heroData))
            {
                return heroData as TBL.X_Hero.Data.Values;
            }
            return null;
        }

        public override void OnShow()
        {
            mBtnCallback = null;

            // Parameters: [0] the id list, [1] the trial day count as int, and an optional [2];
            // mNowIndex must be a valid index into the list here.
            mId = m_params[0] as List<int>;
            mHeroId = mId[mNowIndex];

            mTrialDay = (int) m_params[1];

            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.HERO_REWARD_VIEW;

            // The optional third parameter is stored as both the show type and the repetition id;
            // without it both are 0. A non-zero value switches the headline to the duplicate
            // conversion message.
            if (m_params.Length > 2)
            {
                mShowType = (int) m_params[2];
                mRepetitionID = (int) m_params[2];
            }
            else
            {
                mShowType = 0;
                mRepetitionID = 0;
            }

            int shareID = mHeroId;
            int repeatItemID = 0;
            int needNum = 0;
            string name = null;

            // Hidden in case a previous showing left the fly effect active.
            mCardFlyToHeroModeEffect.SetActive2(false);

            // Hero ids show their own data; for a skin id the owning hero's data is shown with
            // mCurSkinId set to the skin, so the model wears that skin. The hero branch relies on
            // OnHide having reset mCurSkinId to 0.
            if (SimpleSingleton<GlobalFunction>.Instance.IsHeroById(mHeroId))
            {
                mIsShowHero = true;

                mCurHeroData = GetCurHeroData(mHeroId);
                ShowHero(mCurHeroData);

                mTxtStartTrail.SetTextById(30315);
                mHeroName.SetText(UIGlobalFunction.Instance.GetHeroName(mHeroId));

                // The repeat-restore item and count come from the hero row or the skin row,
                // matching the branch taken.
                repeatItemID = mCurHeroData.repeat_restore_item;
                needNum = mCurHeroData.repeat_restore_num;
                name = 30023.GetStringById();
            }
            else
            {
                mIsShowHero = false;

                TBL.X_Skin.Data.Values skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(mHeroId);
                mCurHeroData = GetCurHeroData(skinInfo.heroId);

                mCurSkinId = mHeroId;
                shareID = skinInfo.heroId;

                ShowHero(mCurHeroData);
                mTxtStartTrail.SetTextById(30316);
                mHeroName.SetText(UIGlobalFunction.Instance.GetHeroName(shareID));

                repeatItemID = skinInfo.repeat_restore_item;
                needNum = skinInfo.repeat_restore_num;
                name = 30303.GetStringById();
            }

            //是试用还是抽到重复试用英雄（碎片）
            if (mTrialDay != 0)
            {
                if (mIsShowHero)
                {

                    mTxtStartTrail.SetTextById(30212);
                }
                else
                {
                    mTxtStartTrail.SetTextById(30214);
                }
                mTxtNotify.SetTextById(30213, mTrialDay.ToString());
                mExperience.SetActive2(true);
            }
            else
            {
                mExperience.SetActive2(false);
            }

            TBL.X_Item.Data.Values itemData;

            // Applies only when a repetition id was given and the restore item exists in the item
            // table; the text is formatted with the hero or skin label, the required count and the
            // item name.
            if (mRepetitionID != 0 && TBL.X_Item.Data.map.TryGetValue(repeatItemID, out itemData))
            {
                var data = itemData as TBL.X_Item.Data.Values;
                var itemName = data.name.GetStringById();
                mTxtStartTrail.SetTextById(30317, name.ToString(), needNum.ToString(),
                    itemName.ToString());
            }

            // The effect is attached to the hero name, offset 250 units on x; OnHide stops it on
            // the same transform.
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.TrialHeroEffect, mHeroName.transform,
                new Vector3(250f, 0f, 0f), Vector3.one, Vector3.zero);
            shareHeroID = shareID;
        }

        /// <summary>
        /// Looks up the card granted automatically with the hero and fills the card view; the panel
        /// is kept hidden here and shown by ShowHeroCardPanel. The description is a format string
        /// filled with the first four effect values at level 1 as floats, so card_effect_id must
        /// have at least four entries.
        /// </summary>
        private void SetHeroCardsData(int heroId)
        {
            mCardPanel.SetActive2(false);

            TBL.X_Card.Data.Values data = CardConfigExt.GetAutoGetCardByHeriId(heroId);
            if (data != null)
            {
                var title = UIGlobalFunction.Instance.GetCardTitleByItem(data.id).GetStringById();
                mCardDescs.CardName.SetText(title);

                var desc = UIGlobalFunction.Instance.GetCardDescByItem(data.id).GetStringById();

                var effect1 = CardUtil.GetCardEffect(data.card_effect_id[0], 1);
                var effect2 = CardUtil.GetCardEffect(data.card_effect_id[1], 1);
                var effect3 = CardUtil.GetCardEffect(data.card_effect_id[2], 1);
                var effect4 = CardUtil.GetCardEffect(data.card_effect_id[3], 1);

                desc = string.Format(desc, (float) effect1, (float) effect2, (float) effect3, (float) effect4);
                var length = desc.Length;
                mCardDescs.DescText.SetText(desc);
                mIconLoader.AddLoadIcon(mCardDescs.AttributeIcon, data.id);
            }
            else
            {
                GlobalFunction.DebugLog("卡牌数据错误");
            }
        }

        /// <summary>
        /// Turns on the acquire effect, moves the main scene to the configured select-hero pose,
        /// and schedules the model load 0.3 s later; rotation stays off until the card step runs.
        /// </summary>
        private void ShowHero(TBL.X_Hero.Data.Values data)
        {
            if (null != mGetNewHeroEffect)
            {
                mGetNewHeroEffect.SetActive(true);
            }

            Vector3 pos = GameConfig.PosForShowModeInSelectHeroView;
            Vector3 euler = GameConfig.RotationForShowModeInSelectHeroView;

            SimpleSingleton<GlobalFunction>.Instance.SetMainSceneState(pos, euler);
            mTI_ShowHeroMode = GlobalLogic.gTimer.SetTimeout(ShowHeroMode, 0.3f);

            mCanRoateMode = false;
        }

        /// <summary>
        /// Builds the show parameters and loads the model; the equipped skin is replaced by
        /// mCurSkinId when that is non-zero. The card step is scheduled 1.0 s from here, i.e. 1.3 s
        /// after ShowHero.
        /// </summary>
        private void ShowHeroMode(TimeoutInfo t)
        {
            int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(mCurHeroData.id);

            skinId = (mCurSkinId == 0) ? skinId : mCurSkinId;

            ModeShowController.ShowHeroParam param = new ModeShowController.ShowHeroParam();
            param.data = mCurHeroData;
            param.skinId = skinId;
            param.fristActionType = (int)eHeroMoveState.IDLE;
            param.showPos = (uint)eHeroShowPos.SELECT_NEW_HERO;
            param.playOtherAnimaiton = true;
            param.callBack = null;
            param.LoadResOverCallBack = LoadHeroModeCallBack;

            mTI_ShowHeroDefaultGettedCard = GlobalLogic.gTimer.SetTimeout(ShowHeroDefaultGettedCard, 1.0f);

            bool inSummon = ModelActiveConfig.IsCardFunctionOpen;

            UIGlobalFunction.Instance.ShowHeroMode(param);

            mTI_ShowHeroMode = null;
        }

        /// <summary>
        /// Until this runs mHeroMode is null (or the previous model), so OnRotateHero ignores drags
        /// while it is null.
        /// </summary>
        private void LoadHeroModeCallBack(GameObject heroMode)
        {
            mHeroMode = heroMode;
        }

        /// <summary>
        /// Only hero entries get the card panel; the 4 s auto-close timer is started before the
        /// card is built. The back and share buttons and rotation are enabled for both heroes and
        /// skins.
        /// </summary>
        private void ShowHeroDefaultGettedCard(TimeoutInfo t)
        {
            if (IsOpen())
            {
                if (SimpleSingleton<GlobalFunction>.Instance.IsHeroById(mHeroId))
                {
                    mTI_CloseCardPanel = GlobalLogic.gTimer.SetTimeout(CloseCardPanel, 4.0f);

                    SetHeroCardsData(mHeroId);
                    ShowHeroCardPanel();
                }

                mBtnBack.SetActive2(true);

                mBtnShare.SetActive2(true);

                mCanRoateMode = true;
            }

            mTI_ShowHeroDefaultGettedCard = null;
        }

        /// <summary>
        /// The x reset undoes the 880 offset left by CloseCardPanel on an earlier showing; the card
        /// itself scales in 0.2 s later.
        /// </summary>
        private void ShowHeroCardPanel()
        {
            mCardPanel.SetActive2(true);

            Transform cardTransform = mCardDescs.transform;

            cardTransform.transform.SetAnchoridPositionX(0f);

            if (null != mCardDescs)
            {
                mTI_ShowCard = GlobalLogic.gTimer.SetTimeout(ShowCard, 0.2f);
            }
        }

        /// <summary>
        /// Starts the card at scale 0.3 and tweens it to 0.6 over 0.6 s.
        /// </summary>
        private void ShowCard(TimeoutInfo t)
        {
            if (IsOpen())
            {
                Transform cardTransform = mCardDescs.transform;
                cardTransform.gameObject.SetActive2(true);

                cardTransform.localScale = Vector3.one * 0.3f;
                cardTransform.DOScale(0.6f, 0.6f);
            }

            mTI_ShowCard = null;
        }

        /// <summary>
        /// The horizontal drag delta is used directly as degrees about the model's local up axis,
        /// so a 10-pixel drag to the right turns it by -10 degrees.
        /// </summary>
        void OnRotateHero(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!mCanRoateMode || null == mHeroMode)
            {
                return;
            }

            mHeroMode.transform.Rotate(Vector3.up, -eventData.delta.x);
        }

        /// <summary>
        /// The share panel reads this array by position: hero data, share hero id, skin id, then
        /// whether the entry is a hero.
        /// </summary>
        bool SharePanel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            //显示界面的选项的参数
            object[] share = new object[4]{
                mCurHeroData,
                shareHeroID, mCurSkinId, mIsShowHero};


            UIPanelManager.ShowShareNewHero(share);
            return true;
        }

        /// <summary>
        /// The pending auto-close is cancelled first so it cannot fire on a later entry. A press
        /// while the card panel is open only hides it; otherwise the next id is shown, or the panel
        /// goes back when none remain. With three ids and no card open, presses one and two move to
        /// index 1 and 2, and press three goes back. Returns false when it moved to the next entry.
        /// </summary>
        bool ClosePanel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            mTI_CloseCardPanel = mTI_CloseCardPanel.TryDispose();
            if (mCardPanel.activeSelf)
            {
                mCardPanel.SetActive2(false);
            }
            else
            {
                // The repetition and trial texts are not refreshed here; only the model, name, card
                // and share change for later entries.
                if (mId.Count > 1 && mNowIndex < mId.Count - 1)
                {
                    mNowIndex++;
                    int tempId = mId[mNowIndex];
                    mHeroId = tempId;
                    int shareID = tempId;
                    if (SimpleSingleton<GlobalFunction>.Instance.IsHeroById(tempId))
                    {
                        mCurSkinId = 0;
                        mIsShowHero = true;
                        mCurHeroData = GetCurHeroData(tempId);
                        ShowHero(mCurHeroData);
                    }
                    else
                    {
                        TBL.X_Skin.Data.Values skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(tempId);
                        mCurHeroData = GetCurHeroData(skinInfo.heroId);
                        mCurSkinId = tempId;
                        mIsShowHero = false;
                        shareID = skinInfo.heroId;
                        ShowHero(mCurHeroData);
                    }
                    mHeroName.SetText(UIGlobalFunction.Instance.GetHeroName(shareID));
                    shareHeroID = shareID;
                    return false;
                }

                UIPanelManager.BackPanel();
                if (mBtnCallback != null)
                {
                    mBtnCallback();
                }
            }
            return true;
        }

        /// <summary>
        /// Shrinks the card to 0.1 scale while moving it to anchored x 880 over 0.2 s, then hands
        /// off to SetCardPanelUnActive when the scale tween completes.
        /// </summary>
        private void CloseCardPanel(TimeoutInfo t)
        {
            if (IsOpen())
            {
                mCardDescs.transform.SetAnchoridPositionX(0f);
                mCardDescs.transform.DOScale(0.1f, 0.2f).OnComplete(SetCardPanelUnActive);
                mCardDescs.transform.DoMoveAnchoridPosX(880.0f, 0.2f);
            }

            mTI_CloseCardPanel = null;
        }

        /// <summary>
        /// Places the fly effect at the card's world position and tweens it to local (0, original
        /// y, 0) over 1 s; a 1 s timer then hides it, and the card panel is hidden immediately.
        /// </summary>
        private void SetCardPanelUnActive()
        {
            if (IsOpen())
            {
                mCardFlyToHeroModeEffect.SetActive2(true);

                mCardFlyToHeroModeEffect.transform.position = mCardDescs.transform.position;

                float y = mCardFlyEffectOriginalPos.y;

                mCardFlyToHeroModeEffect.transform.DOLocalMove(new Vector3(0, y, 0), 1.0f, false);

                mTI_SetCardFlyEffectUnActive = GlobalLogic.gTimer.SetTimeout(SetCardFlyEffectUnActive, 1.0f);

                mCardPanel.SetActive2(false);
            }
        }

        private void SetCardFlyEffectUnActive(TimeoutInfo t)
        {
            if (null != mCardFlyToHeroModeEffect)
            {
                mCardFlyToHeroModeEffect.SetActive2(false);
            }

            mTI_SetCardFlyEffectUnActive = null;
        }

        /// <summary>
        /// Resets the index, ids and flags so the next OnShow starts at the first entry with no
        /// skin override, destroys the shown model, stops the UI voice, cancels every pending timer
        /// and stops the name effect before announcing the close.
        /// </summary>
        public override void OnHide()
        {
            mNowIndex = 0;
            mHeroId = 0;
            mTrialDay = 0;
            mCurSkinId = 0;

            mIsShowHero = false;

            mCanRoateMode = false;

            mCardPanel.SetActive2(false);

            mGetNewHeroEffect.SetActive2(false);

            mCardDescs.gameObject.SetActive2(false);

            mCardFlyToHeroModeEffect.SetActive2(false);
            mCardFlyToHeroModeEffect.transform.position = mCardFlyEffectOriginalPos;

            UIGlobalFunction.Instance.DetoryHeroShowMode();

            SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);

            mTI_CloseCardPanel = mTI_CloseCardPanel.TryDispose();
            mTI_ShowHeroDefaultGettedCard = mTI_ShowHeroDefaultGettedCard.TryDispose();
            mTI_ShowHeroMode = mTI_ShowHeroMode.TryDispose();
            mTI_ShowCard = mTI_ShowCard.TryDispose();
            mTI_SetCardFlyEffectUnActive = mTI_SetCardFlyEffectUnActive.TryDispose();

            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mHeroName.transform, eUIEffectType.TrialHeroEffect);
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_HERO_SHOW_CLOSE, this);
        }

        /// <summary>
        /// Removes handlers and runs OnHide before dropping references, because OnHide still uses
        /// the effect and card objects.
        /// </summary>
        public override void OnDestroy()
        {
            RemoveEvents();
            OnHide();
            mId = null;

            mHeroMode = null;
            mExperience = null;
            mHeroName = null;
            mTxtNotify = null;
            mTxtStartTrail = null;
            mCardPanel = null;
            mBtnBack = null;

            mBtnShare = null;
            mTextShare = null;

            mCloseNote = null;
            mCardPanelNote = null;

            mCardDescs = null;

            mCardsIcon = null;
            mCardItemTexts = null;

            mScrollArea = null;

            mGetNewHeroEffect = null;

            mCardFlyToHeroModeEffect = null;

            mCurHeroData = null;
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Makes Dispose run its body only once.
        /// </summary>
        bool mDisposed;

        /// <summary>
        /// Calls the base disposal first, then removes handlers, cancels the pending timers and
        /// releases the list, UI references and hero data.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            base.Dispose();

            RemoveEvents();

            //释放协程
            mTI_CloseCardPanel = mTI_CloseCardPanel.TryDispose();
            mTI_ShowHeroDefaultGettedCard = mTI_ShowHeroDefaultGettedCard.TryDispose();
            mTI_ShowHeroMode = mTI_ShowHeroMode.TryDispose();
            mTI_ShowCard = mTI_ShowCard.TryDispose();
            mTI_SetCardFlyEffectUnActive = mTI_SetCardFlyEffectUnActive.TryDispose();

            //释放数组
            mId = mId.TryDispose();

            //释放ui
            mHeroMode = mHeroMode.TryDispose();
            mExperience = mExperience.TryDispose();
            mHeroName = mHeroName.TryDispose();
            mTxtNotify = mTxtNotify.TryDispose();
            mTxtStartTrail = mTxtStartTrail.TryDispose();
            mCardPanel = mCardPanel.TryDispose();
            mBtnBack = mBtnBack.TryDispose();
            mBtnShare = mBtnShare.TryDispose();
            mTextShare = mTextShare.TryDispose();
            mCloseNote = mCloseNote.TryDispose();
            mCardPanelNote = mCardPanelNote.TryDispose();
            mCardDescs = mCardDescs.TryDispose();
            mCardIds = mCardIds.TryDispose();
            mCardsIcon = mCardsIcon.TryDispose();
            mCardItemTexts = mCardItemTexts.TryDispose();
            mScrollArea = mScrollArea.TryDispose();
            mGetNewHeroEffect = mGetNewHeroEffect.TryDispose();
            mCardFlyToHeroModeEffect = mCardFlyToHeroModeEffect.TryDispose();
            mCurHeroData = mCurHeroData.TryDispose();
        }


        #endregion
    }
}
#endregion
