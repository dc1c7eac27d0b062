/*
 * Drives a store sub-page that lists heroes filtered by a category picked from five tab buttons,
 * plus a toggle that sets a hide flag. The constructor stores its inputs and calls Init, which
 * looks up the child objects and maps each tab button both to a category value and to its state
 * controller. Init also builds the PanelStoreHeroShower, which renders the list and is given this
 * view. Tab clicks and toggle changes first write the public mCurPageState or mIsHide field and
 * then ask the shower to rebuild the list. The parent PanelStoreView keeps the hide flag per
 * ShowType, so it survives hiding and showing the page.
 */
namespace DRALEBEX
{
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelStoreHeroView : BasePanelSubPageView
    {
        /// <summary>
        /// This value is passed to the shower. It is also the key used with the parent's
        /// GetBoolByType and OnBoolChange, so each page type keeps its own hide flag.
        /// </summary>
        private int ShowType;
        private PanelStoreHeroShower mShowers;
        public PanelStoreView mParentView;
        private GameObject mBtnAll;
        private GameObject mBtnAttack;
        private GameObject mBtnDefend;
        private GameObject mBtnHelp;
        private GameObject mBtnTank;
        private Toggle mIsHideOwner;
        private GameObject mHeroContains;
        private Text mAllText;
        private Text mAttackText;
        private Text mDefendText;
        private Text mHelpText;
        private Text mTankText;
        private Text mSelectText;
        public EHeroStype mCurPageState;
        public bool mIsHide;
        /// <summary>
        /// Maps each tab button object to its category, so one shared click handler can tell which
        /// tab was pressed from the clicked object alone.
        /// </summary>
        private Dictionary<GameObject, EHeroStype> mDicBtns = new Dictionary<GameObject, EHeroStype>();
        private bool mAddEvents;
        private bool mDisposed;
        /// <summary>
        /// Holds state controllers keyed by the same button objects as mDicBtns. SetBtnState walks
        /// this map to show one tab as pressed and reset all the others.
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mDicBtnStateController = new XDictionary<GameObject, BtnStateController>();

        public PanelStoreHeroView(GameObject obj, int mType, PanelStoreView parent, bool IsHide)
        {
            this.mParentView = parent;
            this.ShowType = mType;
            this.RootObj = obj;
            this.mIsHide = IsHide;
            // Init runs inside the constructor, so all child lookups happen once, at creation.
            // RootObj has to be assigned before this call because every lookup starts from it.
            this.Init();
        }

        public override void Init()
        {
            this.mBtnAll = this.RootObj.FindChildObj("TopView/BtnAll");
            this.mBtnAttack = this.RootObj.FindChildObj("TopView/BtnAttack");
            this.mBtnDefend = this.RootObj.FindChildObj("TopView/BtnDefend");
            this.mBtnHelp = this.RootObj.FindChildObj("TopView/BtnHelp");
            this.mBtnTank = this.RootObj.FindChildObj("TopView/BtnTank");
            this.mIsHideOwner = this.RootObj.FindChildObj("TopView/CheckMark").GetComponent<Toggle>();
            this.mHeroContains = this.RootObj.FindChildObj("HeroListContains/HeroContains");
            this.mAllText = this.RootObj.GetChildUIScript<Text>("TopView/BtnAll/TextAll");
            this.mAttackText = this.RootObj.GetChildUIScript<Text>("TopView/BtnAttack/TextAttack");
            this.mDefendText = this.RootObj.GetChildUIScript<Text>("TopView/BtnDefend/TextDefend");
            this.mHelpText = this.RootObj.GetChildUIScript<Text>("TopView/BtnHelp/TextHelp");
            this.mTankText = this.RootObj.GetChildUIScript<Text>("TopView/BtnTank/TexTank");
            this.mSelectText = this.RootObj.GetChildUIScript<Text>("TopView/Text");
            // Dictionary.Add throws on a duplicate key, so two paths that resolved to the same
            // object would fail here.
            this.mDicBtns.Add(this.mBtnAll, EHeroStype.ALL);
            this.mDicBtns.Add(this.mBtnAttack, EHeroStype.ATTACK);
            this.mDicBtns.Add(this.mBtnDefend, EHeroStype.DEFEND);
            this.mDicBtns.Add(this.mBtnHelp, EHeroStype.HELP);
            this.mDicBtns.Add(this.mBtnTank, EHeroStype.TANK);
            this.mDicBtnStateController.Add(this.mBtnAll, this.mBtnAll.GetComponent<BtnStateController>());
            this.mDicBtnStateController.Add(this.mBtnAttack, this.mBtnAttack.GetComponent<BtnStateController>());
            this.mDicBtnStateController.Add(this.mBtnDefend, this.mBtnDefend.GetComponent<BtnStateController>());
            this.mDicBtnStateController.Add(this.mBtnHelp, this.mBtnHelp.GetComponent<BtnStateController>());
            this.mDicBtnStateController.Add(this.mBtnTank, this.mBtnTank.GetComponent<BtnStateController>());
            // The shower is created only after the lookups, because it is handed mHeroContains as
            // its container.
            this.mShowers = new PanelStoreHeroShower(this.mHeroContains, this, this.ShowType);
            this.InitText();
        }

        private void InitText()
        {
            this.mAllText.SetTextById(0x5b);
            this.mAttackText.SetTextById(0x68);
            this.mDefendText.SetTextById(0x69);
            this.mHelpText.SetTextById(0x6a);
            this.mTankText.SetTextById(0x6b);
            this.mSelectText.SetTextById(0x7666);
        }

        /// <summary>
        /// Handlers are cleared before each one is added. OnShow calls this method every time, so
        /// without the clearing repeated shows would stack duplicate callbacks on the same button
        /// or toggle.
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnAll).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnChangeTypeClick);
            UGUIClickHandler.Get(this.mBtnAttack).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnAttack).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnChangeTypeClick);
            UGUIClickHandler.Get(this.mBtnDefend).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnDefend).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnChangeTypeClick);
            UGUIClickHandler.Get(this.mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnHelp).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnChangeTypeClick);
            UGUIClickHandler.Get(this.mBtnTank).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnTank).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.OnChangeTypeClick);
            this.mIsHideOwner.onValueChanged.RemoveAllListeners();
            this.mIsHideOwner.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.IsHide));
        }

        /// <summary>
        /// The flag is stored before the refresh so the shower sees the new value. The flag is then
        /// reported to the parent under ShowType so that the next OnShow restores it.
        /// </summary>
        private void IsHide(bool b)
        {
            this.mIsHide = b;
            this.mShowers.UpdateHeroList(false);
            this.mParentView.OnBoolChange(this.ShowType, b);
        }

        public void OnBuyRspSuccess(int type)
        {
            this.mShowers.UpdateListOnBuySuccess(type);
        }

        /// <summary>
        /// All five tabs share this handler. An object that is not in mDicBtns falls back to ALL.
        /// The category is set before UpdateHeroList runs, so the rebuilt list uses the new filter.
        /// </summary>
        private bool OnChangeTypeClick(GameObject obj, PointerEventData data)
        {
            this.mCurPageState = this.mDicBtns.ContainsKey(obj) ? this.mDicBtns[obj] : EHeroStype.ALL;
            this.mShowers.UpdateHeroList(false);
            this.SetBtnState(obj);
            return true;
        }

        /// <summary>
        /// For example, clicking the Attack tab sets Attack to PRESSED and the other four tabs to
        /// NORMAL. The clicked object is found with Equals against each key.
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            List<KeyValuePair<GameObject, BtnStateController>> list = this.mDicBtnStateController.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController> pair = list[i];
                if (pair.Key.Equals(obj))
                {
                    this.mDicBtnStateController[pair.Key].SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    this.mDicBtnStateController[pair.Key].SetState(BtnStateController.E_BtnState.NORMAL);
                }
            }
        }

        /// <summary>
        /// Click handlers are removed and the state controllers disposed while the button
        /// references still exist. The shower is destroyed before the references are cleared.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(this.mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnAttack).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnDefend).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnTank).RemoveAllHandler(true);
            List<KeyValuePair<GameObject, BtnStateController>> list = this.mDicBtnStateController.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController> pair = list[i];
                // Buttons that have no BtnStateController component are skipped.
                if (null != pair.Value)
                {
                    pair.Value.Dispose();
                }
            }
            this.mShowers.OnDestory();
            this.mShowers = null;
            this.mParentView = null;
            if (this.mIsHideOwner != null)
            {
                this.mIsHideOwner.onValueChanged.RemoveAllListeners();
            }
            this.mBtnAll = null;
            this.mBtnAttack = null;
            this.mBtnDefend = null;
            this.mBtnHelp = null;
            this.mBtnTank = null;
            this.mIsHideOwner = null;
            this.mHeroContains = null;
            this.mAllText = null;
            this.mAttackText = null;
            this.mDefendText = null;
            this.mHelpText = null;
            this.mTankText = null;
            this.mSelectText = null;
            this.mDicBtns.Clear();
            this.mDicBtns = null;
            this.mDicBtnStateController.Clear();
            this.mDicBtnStateController.TryDispose<GameObject, BtnStateController>();
            base.OnDestroy();
        }

        /// <summary>
        /// The shower's multi-item state is cleared before the root object is deactivated.
        /// </summary>
        public override void OnHide()
        {
            this.mShowers.SetMultItemClear();
            this.RootObj.SetActive(false);
        }

        /// <summary>
        /// Events are wired first, so setting isOn fires IsHide whenever the stored value differs
        /// from the toggle's current value. That call refreshes the list and sends the same value
        /// back to the parent. The category is then reset to ALL, the shower is refreshed for
        /// ShowType, and the All tab is shown as pressed.
        /// </summary>
        public override void OnShow()
        {
            this.InitEvent();
            this.mIsHide = this.mParentView.GetBoolByType(this.ShowType);
            this.mIsHideOwner.isOn = this.mIsHide;
            this.RootObj.SetActive(true);
            this.mCurPageState = EHeroStype.ALL;
            this.mShowers.UpdataListOnShow(this.ShowType);
            this.mShowers.UpdateHeroList(false);
            this.SetBtnState(this.mBtnAll);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void UpdateRedPointer()
        {
            base.UpdateRedPointer();
        }
        /// <summary>
        /// Only mBtnAll is null-checked. All five buttons are assigned together in Init and cleared
        /// together in OnDestroy.
        /// </summary>
        private void RemoveEvents()
        {
            if (this.mBtnAll != null)
            {
                UGUIClickHandler.Get(this.mBtnAll).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnAttack).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnDefend).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnHelp).RemoveAllHandler(true);
                UGUIClickHandler.Get(this.mBtnTank).RemoveAllHandler(true);
            }
            if (this.mIsHideOwner != null)
            {
                this.mIsHideOwner.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// The mDisposed flag makes this method run only once; a second call returns immediately.
        /// RemoveEvents runs before the references are released because it needs the button and
        /// toggle objects.
        /// </summary>
        public override void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            this.RemoveEvents();
            this.mShowers = this.mShowers.TryDispose<PanelStoreHeroShower>();
            this.mParentView = null;
            this.mBtnAll = this.mBtnAll.TryDispose<GameObject>();
            this.mBtnAttack = this.mBtnAttack.TryDispose<GameObject>();
            this.mBtnDefend = this.mBtnDefend.TryDispose<GameObject>();
            this.mBtnHelp = this.mBtnHelp.TryDispose<GameObject>();
            this.mBtnTank = this.mBtnTank.TryDispose<GameObject>();
            this.mIsHideOwner = this.mIsHideOwner.TryDispose<Toggle>();
            this.mHeroContains = this.mHeroContains.TryDispose<GameObject>();
            this.mAllText = this.mAllText.TryDispose<Text>();
            this.mAttackText = this.mAttackText.TryDispose<Text>();
            this.mDefendText = this.mDefendText.TryDispose<Text>();
            this.mHelpText = this.mHelpText.TryDispose<Text>();
            this.mTankText = this.mTankText.TryDispose<Text>();
            this.mSelectText = this.mSelectText.TryDispose<Text>();
            this.mDicBtns = this.mDicBtns.TryDispose<Dictionary<GameObject, EHeroStype>>();
            this.mDicBtnStateController = this.mDicBtnStateController.TryDispose<GameObject, BtnStateController>();
        }

        /// <summary>
        /// The declaration order differs from the numeric order: ATTACK is 1 and DEFEND is 2. The
        /// mapping from tab to value is set in Init.
        /// </summary>
        public enum EHeroStype
        {
            ALL = 0,
            DEFEND = 2,
            ATTACK = 1,
            HELP = 3,
            TANK = 4
        }

        public enum EViewType
        {
            Hero = 3,
            Skin = 4
        }
    }
}
