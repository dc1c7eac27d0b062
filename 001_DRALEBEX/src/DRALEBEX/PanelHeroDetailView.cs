/*
 * Hero detail panel. OnShow resolves the selected hero from global data, turning a skin id into
 * its hero id, then loads the hero list and the player's hero data and opens the top bar,
 * hero-info and skin sub-views. Three side buttons either open popups inside the shared PopWinds
 * object or, for cards, hand off to the rune panel. SetBtnState keeps the button highlight,
 * selected tag and popup container in step. ShowPreHero and ShowNextHero walk mHeroList, skipping
 * heroes that fail the unlock check or have no player data, and write each new selection back to
 * global data before UpdateView refreshes the sub-views.
 */
using TBL;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using X_Hero = TBL.X_Hero;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄详情界面
    /// </summary>
    public class PanelHeroDetailView : BasePanel
    {
        public proto.PbRoleInfo roleInfo;

        /// <summary>
        /// Ordered hero table rows, fetched on each OnShow. Prev/next navigation indexes into this
        /// list, and while it is null that navigation yields 0.
        /// </summary>
        private List<X_Hero.Data.Values> mHeroList = null;

        /// <summary>
        /// Player data for the currently selected hero. It is replaced by OnShow, ShowHero and
        /// UpdateView and read through CurHerData.
        /// </summary>
        private proto.PbHero mCurHeroData = null;

        /// <summary>
        /// Maps each of the three side buttons to its state controller, so SetBtnState can mark one
        /// button PRESSED and the rest NORMAL. Filled in Init.
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mDicBtnControllers = new XDictionary<GameObject, BtnStateController>();

        /// <summary>
        /// 页面状态
        /// </summary>
        public enum EPageViewState
        {
            NONE = 0,
            HEROVIEW,       // 英雄展示界面
            SKINVIEW,       // 皮肤
            SKILLVIEW,      // 技能
            CARDVIEW,       // 銘文
            WEAPONVIEW,     // 宝石
        }

        private BasePanelSubPageView mPreStateView = null;

        /// <summary>
        /// Shared container under Btns that holds the introduction, talent and card popups.
        /// SetBtnState and OnHide switch it on and off as a whole.
        /// </summary>
        private GameObject mPopWindObj;
        private GameObject mHeroView;//英雄名字所在的GameObject

        /// <summary>
        /// 选中英雄的名字
        /// </summary>
        private Text mDetailHeroName;

        /// <summary>
        /// 英雄描述文字
        /// </summary>
        private Text mDetailText;

        //右边按钮组件
        private GameObject mBtnTalent;
        private GameObject mBtnInscriptions;
        private GameObject mBtnCards;
        private Text mTitle;
        private Image mBtnsBg;
        private RawImage mSceneBg;
        private RectTransform mBtnsContainerRect;
        private Transform mBtnSelectedTag;

        //top公共
        private TopViewUpdater mTopView;
        private GameObject mTopObj;

        private PanelHeroDetailShowHeroView mShowHeroSubView;
        private PanelHeroDetailHeroView mShowHeroInfoView;
        private BuyBtnController mBuyBtnController;
        private PanelHeroDetailSkinView mSkinShowView;       
        private PanelHeroCards mSubViewHeroCards;
        private PanelHeroIntroduction mHeroIntroduction;

        private HeroTalentDescpritionView mTalentView;

        public PanelHeroDetailView()
            : base()
        {
            // Sets the camera flag, panel type and prefab path before any Init runs.
            this.m_isMainCameraActive = true;
            this.PanelType = EPanelType.Content;

            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_HERO_DETAIL_PATH);
        }

        public proto.PbHero CurHerData
        {
            get
            {
                return mCurHeroData;
            }
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.PanelHeroDetail;
        }

        /// <summary>
        /// mHeroView and mPopWindObj are looked up before the sub-views that take them as parents
        /// are constructed at the end of this method.
        /// </summary>
        public override void Init()
        {
            mTopObj = FindChildObj("PanelTop");
            mTopView = new TopViewUpdater(mTopObj);
            mTopView.Init();

            //英雄名所在的GameObject
            mHeroView = this.FindChildObj("HeroView");

            //英雄名组件
            mDetailHeroName = GetChildUIScript<Text>("HeroDetail/HeroName");

            //英雄描述
            mDetailText = GetChildUIScript<Text>("HeroDetail/HeroDescPanel/HeroDescText");

            mPopWindObj = FindChildObj("Btns/PopWinds");

            //天赋按钮
            mBtnTalent = FindChildObj("Btns/BtnsContainer/BtnTalent");
            mBtnTalent.GetChildUIScript<Text>("Text").SetTextById(601);

            mBtnInscriptions = FindChildObj("Btns/BtnsContainer/BtnIntroduction");
            //也就是英雄简介的按钮
            mBtnInscriptions.GetChildUIScript<Text>("Text").SetTextById(30022);

            mBtnCards = FindChildObj("Btns/BtnsContainer/BtnCards");
            mBtnCards.GetChildUIScript<Text>("Text").SetTextById(30054);

            mSceneBg = this.GetChildUIScript<RawImage>("Image");

            mBtnsBg = this.GetChildUIScript<Image>("Btns/BtnsContainer");

            mBtnsContainerRect = FindChild("Btns/BtnsContainer") as RectTransform;
            mBtnSelectedTag = FindChild("Btns/SelectedTag");

            ////////////////英雄详情界面相关东西
            mDicBtnControllers.Add(mBtnTalent, mBtnTalent.GetComponent<BtnStateController>());
            mDicBtnControllers.Add(mBtnInscriptions, mBtnInscriptions.GetComponent<BtnStateController>());
            mDicBtnControllers.Add(mBtnCards, mBtnCards.GetComponent<BtnStateController>());

            if (GameConfig.IsIphonex)
            {
                // When GameConfig.IsIphonex is set, the Btns rect is pulled inward by
                // IphonexOffsetX on each side. For example, with an offset of 40, offsetMin.x
                // grows by 40 and offsetMax.x shrinks by 40.
                var rect = FindChild("Btns") as RectTransform;
                rect.offsetMin = new Vector2(rect.offsetMin.x + GameConfig.IphonexOffsetX, rect.offsetMin.y);
                rect.offsetMax = new Vector2(rect.offsetMax.x - GameConfig.IphonexOffsetX, rect.offsetMax.y);
            }
            // Only the buy controller and skin view get an explicit Init call here. The
            // introduction view runs its own Init from its constructor, and the remaining
            // sub-views are only constructed.
            mBuyBtnController = new BuyBtnController(this);
            mBuyBtnController.Init();

            mSkinShowView = new PanelHeroDetailSkinView(this);
            mSkinShowView.Init();


            mShowHeroInfoView = new PanelHeroDetailHeroView(mHeroView.transform, this);
            mShowHeroSubView = new PanelHeroDetailShowHeroView(this);
            // The introduction, talent and card popups all take mPopWindObj as their container.
            mHeroIntroduction = new PanelHeroIntroduction(mPopWindObj,this);
            mTalentView = new HeroTalentDescpritionView(mPopWindObj,this);
            mSubViewHeroCards = new PanelHeroCards(mPopWindObj, this);
        }

        public override void InitEvent()
        {
            // The background-change event registered here is removed again in Dispose.
            UGUIClickHandler.Get(mBtnInscriptions).onPointerClick += OpenIntroduction;
            UGUIClickHandler.Get(mBtnCards).onPointerClick += OnOpenCardView;
            UGUIClickHandler.Get(mBtnTalent).onPointerClick += OnOpenTalentView;
            PanelEvents.notifier.Regist("CHANGE_MAIN_SCENE_BG", OnChangeBg);
        }

        /// <summary>
        /// Highlights the introduction button, hides the other two popups, then shows the
        /// introduction. Its OnShow reactivates the shared container, so it has to run after the
        /// hides.
        /// </summary>
        private bool OpenIntroduction(GameObject obj, PointerEventData data)
        {
            SetBtnState(obj);
            mSubViewHeroCards.HidePanel();
            mTalentView.HidePanel();
            mHeroIntroduction.OnShow();

            return true;
        }

        /// <summary>
        /// Unlike the other buttons, this one opens no popup. It hides the other popups, asks
        /// PanelEvents to open the rune panel, and hides this panel.
        /// </summary>
        private bool OnOpenCardView(GameObject obj, PointerEventData data)
        {
            SetBtnState(obj);
            mTalentView.HidePanel();
            mHeroIntroduction.HidePanel();
            PanelEvents.notifier.DispatchCmdInt("PANEL_RUNE_OPEN", (int)EPanelType.PanelRune);
            HidePanel(true);
            return true;
        }

        /// <summary>
        /// Same pattern as OpenIntroduction, with the talent popup shown last.
        /// </summary>
        private bool OnOpenTalentView(GameObject obj, PointerEventData data)
        {
            SetBtnState(obj);
            mHeroIntroduction.HidePanel();
            mSubViewHeroCards.HidePanel();
            mTalentView.ShowTalentPanel();
            return true;
        }

        /// <summary>
        /// Passing null clears the selection: the background image, selected tag and popup
        /// container are turned off and every button goes NORMAL. Passing a button turns those
        /// three on, moves the tag under that button and sets only that button to PRESSED.
        /// </summary>
        public void SetBtnState(GameObject obj)
        {
            var list = mDicBtnControllers.GetList();
            var selected = obj == null ? false : true;
            mBtnsBg.enabled = selected;
            mBtnSelectedTag.gameObject.SetActive2(selected);
            mPopWindObj.SetActive2(selected);
            if (selected)
            {
                // After reparenting, the tag's scale is reset to one and it is placed at (-6, 3).
                // SetAsFirstSibling makes it draw behind the button's own children.
                mBtnSelectedTag.transform.SetParent(obj.transform);
                mBtnSelectedTag.transform.localScale = Vector3.one;
                mBtnSelectedTag.transform.SetAnchoridPosition(new Vector2(-6, 3));
                mBtnSelectedTag.transform.SetAsFirstSibling();
            }
            

            // Matching is by reference against the dictionary keys. An obj that is not a key
            // leaves all buttons NORMAL while the tag is still shown.
            for (int i = 0; i < list.Count; i++)
            {
                if (obj == list[i].Key)
                {
                    list[i].Value.SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    list[i].Value.SetState(BtnStateController.E_BtnState.NORMAL);
                }
            }

        }

        public override void OnShow()
        {
            // Nothing is shown until the player's role info exists.
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo == null) { return; }         

            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.HERO_DETAIL_INFO_VIEW;

            uint targetHeroID = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;

            // A selection of 10000000 or more is treated as a skin id. It is kept in mSkinId,
            // mapped to its owning hero through the skin lookup, and the global selection is
            // rewritten to that hero id. For example, a selected 10000123 becomes the id of the
            // hero that owns that skin. If the skin is not found, the hero id becomes 0.
            if (targetHeroID >= 10000000)
            {
                mSkinId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
                var skinData = UIGlobalFunction.Instance.GetSkinInfoById(mSkinId);
                var heroId = skinData != null ? skinData.heroId : 0;
                targetHeroID = (uint)heroId;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = heroId;
            }
            // When the selection was a plain hero id, mSkinId keeps its previous value, which
            // OnHide resets to 0.
            SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = mSkinId;



            // 初始界面状态
            SetBtnState(null);

            // The list is reloaded on every show, so navigation works on freshly fetched rows.
            mHeroList = HeroUtils.GetHeroList(false);
            mCurHeroData = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetActiveHeroDataByHeroID(targetHeroID);
            var cardFunctionOpen = ModelActiveConfig.IsCardFunctionOpen;
            // The cards button is shown only while the card function is open. The layout is
            // rebuilt immediately so the container's size reflects that change.
            mBtnCards.SetActive2(cardFunctionOpen);
            LayoutRebuilder.ForceRebuildLayoutImmediate(mBtnsContainerRect);
            var offset = mBtnsContainerRect.GetAnchoridPosition().y - mBtnsContainerRect.sizeDelta.y - 5;
            if (mTopView != null)
            {
                OpenTopViewParam param = new OpenTopViewParam();
                param.panelTitleTextId = 81;
                param.panelId = (int) EPanelType.PanelHeroDetail;
                mTopView.OnShow(param);
            }

            
            // The sub-views are shown last, after the global selection and mCurHeroData have been
            // set.
            mShowHeroInfoView.OnShow();
            mSkinShowView.OnShow();
        }

        public void SetBuyView()
        {
            mBuyBtnController.UpdateView();
        }

        void SetRuneRedPoint()
        {
            if (mCurHeroData == null)
            {
                return;
            }
        }

        /// <summary>
        /// Moves the selection to the previous unlocked hero together with that hero's equipped
        /// skin. Does nothing when GetPreHeroId returns 0.
        /// </summary>
        public void ShowPreHero()
        {
            int preHeroId = GetPreHeroId(SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID);
            if (preHeroId > 0)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = preHeroId;
                // The global selection is written before ShowHero so that, if the player has no
                // data for this hero, the retry starts from it.
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(preHeroId);
                ShowHero(preHeroId, false);
            }
        }

        public void ShowNextHero()
        {
            int nextHeroId = GetNextHeroId(SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID);
            if (nextHeroId > 0)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = nextHeroId;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(nextHeroId);
                ShowHero(nextHeroId, true);
            }
        }

        /// <summary>
        /// When the player has no data for heroId, navigation continues in the same direction, each
        /// step writing a new selection, until a hero with data is found or the end of the list
        /// gives 0. Otherwise UpdateView refreshes the panel, reading the same id back from global
        /// data.
        /// </summary>
        private void ShowHero(int heroId, bool nextHero = false)
        {
            mCurHeroData = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroData((uint)heroId);
            if (mCurHeroData == null)
            {
                if (nextHero)
                {
                    ShowNextHero();
                }
                else
                {
                    ShowPreHero();
                }
                return;
            }

            UpdateView();
        }


        /// <summary>
        /// 获得前一个英雄的ID，如果当前前一个英雄未解锁，则递归取前一个
        /// </summary>
        /// <param name="curHeroId"></param>
        /// <returns></returns>
        private int GetPreHeroId(int curHeroId)
        {
            // Steps back one index. A hero that fails IsUnBlocked is skipped by recursing from it;
            // for example, in [a, b, c] with c current and b locked, the result is a. A current
            // hero at index 0, or one not found (index -1), gives 0.
            var preHeroId = 0;
            if (mHeroList != null)
            {
                var index = GetHeroIndex(curHeroId);
                if (index > 0)
                {
                    preHeroId = mHeroList[index - 1].id;
                    if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7,preHeroId))
                    {
                        // 下下一位
                        return GetPreHeroId(preHeroId);
                    }
                }
            }
            return preHeroId;
        }

        /// <summary>
        /// 获取下一个英雄的ID，如果下一个英雄未解锁，则递归取下一个
        /// </summary>
        /// <param name="curHeroId"></param>
        /// <returns></returns>
        private int GetNextHeroId(int curHeroId)
        {
            // Mirror of GetPreHeroId, stepping forward. A current id missing from the list gives
            // index -1, so the first entry is taken as the next hero.
            var nextHeroId = 0;
            if (mHeroList != null)
            {
                var index = GetHeroIndex(curHeroId);
                if (index < mHeroList.Count - 1)
                {
                    nextHeroId = mHeroList[index + 1].id;
                    if (!SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(7,nextHeroId))
                    {
                        // 下下一位
                        return GetNextHeroId(nextHeroId);
                    }
                }
            }
            return nextHeroId;
        }



        public void ShowSpecailSkinMode(int skinId)
        {
            // Each call is forwarded only to the sub-views that exist.
            if (mShowHeroSubView != null)
                mShowHeroSubView.ShowSpecailSkinMode(skinId);
            if (mShowHeroInfoView != null)
                mShowHeroInfoView.ShowSkinTrialTimeInfo();
        }

        private int GetHeroIndex(int curHeroId)
        {
            // Linear search. If an id occurs twice, the last index wins, and -1 means not found.
            // The caller must make sure mHeroList is not null.
            var curIndex = -1;

            for (int i = 0; i < mHeroList.Count; i++)
            {
                if (mHeroList[i].id == curHeroId)
                {
                    curIndex = i;
                }
            }

            return curIndex;
        }

        public void UpdateView()
        {
            // Re-reads the hero from the global selection. If the player has no data for it, the
            // sub-views and top bar keep their old content.
            int targetHeroID = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;

            mCurHeroData = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroData((uint)targetHeroID);

            if (mCurHeroData == null)
                return;

            mShowHeroInfoView.UpdateView();
            mSkinShowView.UpdateView();
            mSubViewHeroCards.UpdateView();
            if (mTopView != null)
            {
                mTopView.UpdatePlayerInfoView();
            }
        }

        public virtual bool IsSkinGettedOn(int heroId, int skinId)
        {
            // True only when skinId is the skin the player has equipped on that hero.
            var skinPutOn = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);
            return skinId == skinPutOn;
        }

        public TBL.X_Hero.Data.Values GetCurHeroData()
        {
            X_Hero.Data.Values heroDatas;

            // Looks up the selected id in the hero table and returns null when it is absent. Every
            // successful lookup logs a warning.
            if (X_Hero.Data.map.TryGetValue(SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID,out heroDatas))
            {
                Debug.LogWarning("打印当前英雄的ID " + SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID.ToString());
                return heroDatas;
            }

            return null;
        }
        /// <summary>
        /// 判断是否是第一个英雄
        /// </summary>
        /// <returns></returns>
        public bool IsFirstHero()
        {
            // Runs the same recursive search as navigation, so locked heroes before the current
            // one do not count.
            var preHeroId = GetPreHeroId(SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID);
            return preHeroId > 0 ? false : true;
        }

        /// <summary>
        /// 判断是否是最后一个英雄
        /// </summary>
        /// <returns></returns>
        public bool IsLastHero()
        {
            var nextHeroId = GetNextHeroId(SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID);
            return nextHeroId > 0 ? false : true;
        }

        private bool OnRuneClick(GameObject obj, PointerEventData data)
        {
            return UIGlobalFunction.Instance.OpenModelByCheckCondition(
                   (int)EPanelType.PanelHeroRuneSkill,
                   HideHeroDetailView,                   
                   null,
                   SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID);
        }

        private void OnChangeBg(ref EventArguments e)
        {
            // The event param is an IntValue. A value of 2 picks one background colour; any other
            // value picks the other.
            var type = (int)(e.param as IntValue);
            if (type == 2)
            {
                mSceneBg.SetColor(3014898552);
            }
            else
            {
                mSceneBg.SetColor(3014898662);
            }
        }

        /// <summary>
        /// 关闭英雄详情界面
        /// </summary>
        private void HideHeroDetailView()
        {
            HidePanel(true);
        }

        private int mSkinId;

        /// <summary>
        /// Hides the hero, info and skin sub-views and the top bar, and hides the popup container.
        /// The popups inside it are not hidden one by one.
        /// </summary>
        public override void OnHide()
        {

            mShowHeroSubView.OnHide();
            mShowHeroInfoView.OnHide();
            mSkinShowView.OnHide();

            // Cleared so the next OnShow does not carry over a skin id from this visit.
            mSkinId = 0;

            mPopWindObj.SetActive2(false);
            if (mTopView != null)
            {
                mTopView.OnHide();
            }
        }

        public override void OnBack()
        {
            // Coming back to this panel rebuilds it through the full OnShow path.
            OnShow();
        }

        public override void OnDestroy()
        {

            // Destroys the sub-views, strips click and up/down handlers from the three buttons,
            // disposes each button controller, then drops the references.
            mShowHeroSubView.OnDestroy();
            mShowHeroInfoView.OnDestroy();
            mSkinShowView.OnDestroy();

            UGUIClickHandler.Get(mBtnInscriptions).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnInscriptions).RemoveAllHandler(true);

            UGUIClickHandler.Get(mBtnCards).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnCards).RemoveAllHandler(true);

            UGUIClickHandler.Get(mBtnTalent).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnTalent).RemoveAllHandler(true);

            var dicList = mDicBtnControllers.GetList();

            for (int i = 0; i < dicList.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController> kv = dicList[i];

                if (null != kv.Value)
                {
                    kv.Value.Dispose();
                }
            }

            mPreStateView = null;

            mHeroView = null;
            if (mBuyBtnController != null)
            {
                mBuyBtnController.OnDestroy();
                mBuyBtnController = null;
            }

            mPopWindObj = mPopWindObj.TryDispose();

            if (mTalentView != null)
            {
                mTalentView.OnDestroy();
                mTalentView = null;
            }
            if (mSubViewHeroCards != null)
            {
                mSubViewHeroCards.OnDestroy();
                mSubViewHeroCards = null;
            }
            mShowHeroSubView = null;
            mShowHeroInfoView = null;
            mTalentView = null;

            mBtnTalent = null;
            mBtnInscriptions = null;
            mBtnCards = null;

            mDetailHeroName = null;
            mDetailText = null;
            mTitle = null;

            mBuyBtnController = null;
            mSkinShowView = null;

            mHeroList = null;
            mDicBtnControllers = null;
            roleInfo = null;
            mCurHeroData = null;
        }

        public override void Update()
        {
           
        }

        private bool mDisposed = false;
        /// <summary>
        /// Repeated calls return immediately. Base cleanup runs first, then the click handlers, the
        /// event registration and each owned object are released, with every field set to
        /// TryDispose's result.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();

            UGUIClickHandler.Get(mBtnInscriptions).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCards).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnTalent).RemoveAllHandler(true);

            // Undoes the registration made in InitEvent.
            PanelEvents.notifier.Remove("CHANGE_MAIN_SCENE_BG", OnChangeBg);

            mPreStateView = mPreStateView.TryDispose();

            mHeroView = mHeroView.TryDispose();

            mPopWindObj = mPopWindObj.TryDispose();
            mDetailHeroName = mDetailHeroName.TryDispose();
            mDetailText = mDetailText.TryDispose();
            mTitle = mTitle.TryDispose();

            mBtnTalent = mBtnTalent.TryDispose();
            mBtnInscriptions = mBtnInscriptions.TryDispose();
            mBtnCards = mBtnCards.TryDispose();
            mShowHeroSubView = mShowHeroSubView.TryDispose();
            mShowHeroInfoView = mShowHeroInfoView.TryDispose();
            mBuyBtnController = mBuyBtnController.TryDispose();
            mSkinShowView = mSkinShowView.TryDispose();
            mSubViewHeroCards = mSubViewHeroCards.TryDispose();
            mHeroIntroduction = mHeroIntroduction.TryDispose();
            mTalentView = mTalentView.TryDispose();
            mTopView = mTopView.TryDispose();


            mHeroList = null;
            mDicBtnControllers = mDicBtnControllers.TryDispose();
            roleInfo = null;
            mCurHeroData = null;
        }
    }
}
