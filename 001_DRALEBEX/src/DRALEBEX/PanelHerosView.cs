/*
 * Runs the hero list panel: a content panel with a top bar and the bottom button bar attached,
 * five occupation tab buttons, and a PanelHerosListShower that draws the list. Init finds the
 * buttons, pairs each with its state controller and tab value, creates the list shower and
 * registers the entry animations; InitEvent then wires the tab clicks. OnShow resets the tab to
 * ALL, rebuilds the list and presses the All button. A tab click rebuilds only when the tab
 * changes. mCurPageState is public and is read by the list shower's filter, so it must be set
 * before ShowHeroList runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄列表界面
    /// </summary>
    public class PanelHerosView : BasePanel
    {
        private GameObject mBtnAll;
        private GameObject mBtnAttack;
        private GameObject mBtnDefend;
        private GameObject mBtnHelp;
        private GameObject mBtnTank;
        private GameObject mHerosListContainer;
        /// <summary>
        /// Each tab button mapped to the page state it selects; OnClickBtn falls back to ALL for an
        /// object not found here.
        /// </summary>
        private Dictionary<GameObject, StateEnum.EHeroStype> mDicBtns = new Dictionary<GameObject, StateEnum.EHeroStype>();
        /// <summary>
        /// Each button mapped to its state controller; SetBtnState walks this to press one button
        /// and release the others.
        /// </summary>
        private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();

        /// <summary>
        /// The current tab, read by PanelHerosListShower when it filters heroes.
        /// </summary>
        public StateEnum.EHeroStype mCurPageState;
        /// <summary>
        /// The tab the list was last built for; OnClickBtn compares against it to skip rebuilds.
        /// </summary>
        public StateEnum.EHeroStype mLastPageState;
        private PanelHerosListShower mHeroListShower;

		private bool mDisposed;
		
		/// <summary>
		/// Registers two attached panels: the top view, which gets this panel as its parent and
		/// int.MaxValue as its sibling index, and the bottom button bar with IntParam 1.
		/// </summary>
		public PanelHerosView()
		{
			panelType = EPanelType.Content;
			SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_HERO_PATH);
			AffiliatedPanelParam param = new AffiliatedPanelParam();
			param.ModelId = 59;
			param.PanelName = "PanelTopView";
            OpenTopViewParam topParam = UIPanelManager.GetTopViewParam(81, 12);
			topParam.parentPanel = this;
			topParam.localUISibling = int.MaxValue;
			param.Params = topParam;
			AddAffiliatedPanel(param);

			AffiliatedPanelParam bottomPanelParam = new AffiliatedPanelParam();
			bottomPanelParam.ModelId = 18;
			bottomPanelParam.PanelName = "PanelMainSceneBottomBtnsView";
			bottomPanelParam.IntParam = 1;
			AddAffiliatedPanel(bottomPanelParam);
		}
		
		public override int GetPanelID()
		{
			return (int)EPanelType.HERO_PANEL;
		}
		
		/// <summary>
		/// mDicBtns is a Dictionary filled with Add, so a second Init on the same instance would
		/// throw on duplicate keys.
		/// </summary>
		public override void Init()
		{
			
			mBtnAll = FindChildObj("Btns/BtnAll");
			mBtnAttack = FindChildObj("Btns/BtnAttack");
			mBtnDefend = FindChildObj("Btns/BtnDefend");
			mBtnHelp = FindChildObj("Btns/BtnHelp");
			mBtnTank = FindChildObj("Btns/BtnTank");

            mDicBtnStateController.Add(mBtnAll, mBtnAll.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnAttack, mBtnAttack.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnDefend, mBtnDefend.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnHelp, mBtnHelp.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnTank, mBtnTank.GetComponent<BtnStateController1>());


            mHerosListContainer = FindChildObj("HeroList/HeroList/Container");

            mDicBtns.Add(mBtnAll, StateEnum.EHeroStype.ALL);
            mDicBtns.Add(mBtnAttack, StateEnum.EHeroStype.RADICAL);
            mDicBtns.Add(mBtnDefend, StateEnum.EHeroStype.ATTACK);
            mDicBtns.Add(mBtnHelp, StateEnum.EHeroStype.HELP);
            mDicBtns.Add(mBtnTank, StateEnum.EHeroStype.TANK);
            // Created after the lookups, because the shower's constructor fetches its scroller
            // through this view.
            mHeroListShower = new PanelHerosListShower(mHerosListContainer, this);

            InitComponentText();

            InitAnimation();
        }

        private void InitAnimation()
        {
            UnityEngine.Vector3 posOffset = UnityEngine.Vector3.zero;
            // On iPhone X the buttons end shifted right by IphonexOffsetX instead of at the
            // origin.
            if (GameConfig.IsIphonex)
            {
                posOffset = new UnityEngine.Vector3(GameConfig.IphonexOffsetX, 0, 0);
            }
            //从左往右滑出物体, 从扩展类中获取坐标，而不是直接从transform.position获取
            UIPanelAnimationPrama prama1 = new UIPanelAnimationPrama();
            prama1.Obj = FindChildObj("Btns").transform;
            prama1.TRANSPOSITION = true;
            // The button group slides from x = -278 to the end offset in 0.4 s.
            prama1.TransStartPos = new UnityEngine.Vector3(-278.0f, 0.0f, 0.0f);
            prama1.TransEndPos = posOffset;
            prama1.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama1);

            //从透明到渐现的动画
            List<string> objStrs = new List<string>();
            objStrs.Add("Btns/BtnTank");
            objStrs.Add("Btns/BtnHelp");
            objStrs.Add("Btns/BtnAttack");
            objStrs.Add("Btns/BtnDefend");
            objStrs.Add("Btns/BtnAll");
            // Every button fades from 0 to 1 over 0.1 s after a 0.2 s delay, all with the same
            // timing.
            for (int i = 0; i < objStrs.Count; i++)
            {
                Transform tsfObj = FindChildObj(objStrs[i]).transform;
                UIPanelAnimationPrama prama = new UIPanelAnimationPrama();
                prama.Obj = tsfObj;
                prama.ALPHA = true;
                prama.StartAlpha = 0.0f;
                prama.EndAlpha = 1.0f;
                prama.AlphaCostTime = 0.1f;
                prama.AlphaDelayTime = 0.2f;
                SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama);
            }

            //从透明渐现以及Y位移的动画
            UIPanelAnimationPrama prama2 = new UIPanelAnimationPrama();
            UnityEngine.Transform tsf = FindChildObj("HeroList/HeroList").transform;
            prama2.Obj = tsf;
            prama2.ALPHA = true;
            prama2.StartAlpha = 0.0f;
            prama2.EndAlpha = 1.0f;
            prama2.AlphaCostTime = 0.4f;

            prama2.TRANSPOSITION = true;
            // The end is the list's current anchored position and the start is 200 units lower.
            // For example, an end of (0, -50, 0) starts at (0, -250, 0), so the list rises while
            // it fades in over 0.4 s.
            UnityEngine.Vector3 endPos = tsf.GetAnchoridPosition();
            prama2.TransStartPos = new UnityEngine.Vector3(endPos.x, endPos.y - 200, endPos.z);
            prama2.TransEndPos = endPos;
            prama2.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama2);
        }
		
		private void InitComponentText()
		{
            mBtnAll.GetComponentInChildren<UnityEngine.UI.Text>().SetTextByUpperChar(91, false);
            mBtnAttack.GetComponentInChildren<UnityEngine.UI.Text>().SetTextByUpperChar(105, false);
            mBtnDefend.GetComponentInChildren<UnityEngine.UI.Text>().SetTextByUpperChar(104, false);
            mBtnHelp.GetComponentInChildren<UnityEngine.UI.Text>().SetTextByUpperChar(106, false);
            mBtnTank.GetComponentInChildren<UnityEngine.UI.Text>().SetTextByUpperChar(107, false);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnAll).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnAttack).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnDefend).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnHelp).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnTank).onPointerClick += OnClickBtn;
        }
        private bool OnClickBtn(GameObject obj, PointerEventData data)
        {
            // For example, clicking BtnTank sets TANK. If the last tab was ALL, the list is
            // rebuilt and BtnTank pressed; clicking BtnTank again changes nothing.
            mCurPageState = mDicBtns.ContainsKey(obj) ? mDicBtns[obj] : StateEnum.EHeroStype.ALL;
            if (mCurPageState != mLastPageState)
            {
                mLastPageState = mCurPageState;
                mHeroListShower.ShowHeroList();
                SetBtnState(obj);
            }
            return true;
        }

        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);

            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.HEROS_VIEW;
            // Both states reset to ALL, so the next tab click is compared against ALL.
            mCurPageState = StateEnum.EHeroStype.ALL;
            mLastPageState = StateEnum.EHeroStype.ALL;
            mHeroListShower.ShowHeroList();
            SetBtnState(mBtnAll);
        }
        /// <summary>
        /// The clicked button is found with Equals on each key; every other button is set to
        /// NORMAL.
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            List<KeyValuePair<GameObject, BtnStateController1>> btnStatecList = mDicBtnStateController.GetList();
            for (int i = 0; i < btnStatecList.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> btnItem = btnStatecList[i];
                if (btnItem.Key.Equals(obj))
                {
                    mDicBtnStateController[btnItem.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else
                {
                    mDicBtnStateController[btnItem.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }
        }

        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            mCurPageState = StateEnum.EHeroStype.ALL;
            // Hides the attached bottom bar together with this panel.
            UIPanelManager.HidePanelByName("PanelMainSceneBottomBtnsView", true);
        }

        //当销毁列表界面后，更改list选中状态为显示所有英雄
        public override void OnBack()
        {
            // OnShow also resets both tab states to ALL and rebuilds the list.
            SetBtnState(mBtnAll);
            OnShow();
        }

        public override void OnDestroy()
        {
            // Click handlers are removed first, then the state controllers are disposed and the
            // references cleared.
            UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnDefend).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnTank).RemoveAllHandler(true);
            List<KeyValuePair<GameObject, BtnStateController1>> btnStatecList = mDicBtnStateController.GetList();
            for (int i = 0; i < btnStatecList.Count; i++)
            {
                KeyValuePair<GameObject, BtnStateController1> btnItem = btnStatecList[i];
                if (null != btnItem.Value)
                    btnItem.Value.Dispose();
            }

            mBtnAll = null;
            mBtnAttack = null;
            mBtnDefend = null;
            mBtnHelp = null;
            mBtnTank = null;
            mHerosListContainer = null;
            // The shower removes its items' handlers before its reference is dropped.
            if (mHeroListShower != null)
            {
                mHeroListShower.OnDestroy();
                mHeroListShower = null;
            }
            mDicBtns = null;
            mDicBtnStateController = null;
        }

        //更新英雄列表
        public void UpdateHerosList()
        {
            // Rebuilds the list with the current tab, for callers outside this panel.
            if (mHeroListShower != null)
            {
                mHeroListShower.UpdateHeroList();
            }
        }

        public override void Update()
        {
        }

        public override void Dispose()
        {
            // The first call sets the flag, and base.Dispose runs before this class releases its
            // own fields.
            if (mDisposed)
                return;

            mDisposed = true;

			base.Dispose();

            //第一步：释放自己的事件监听
            UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnDefend).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHelp).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnTank).RemoveAllHandler(true);

            //第二步：释放自己的类字段，自己的set对象不需要遍历内部进行移除物体监听和销毁
            mBtnAll = mBtnAll.TryDispose();
            mBtnAttack = mBtnAttack.TryDispose();
            mBtnDefend = mBtnDefend.TryDispose();
            mBtnHelp = mBtnHelp.TryDispose();
            mBtnTank = mBtnTank.TryDispose();
            mHerosListContainer = mHerosListContainer.TryDispose();
            mHeroListShower = mHeroListShower.TryDispose();
            mDicBtns = mDicBtns.TryDispose();
            mDicBtnStateController = mDicBtnStateController.TryDispose();
        }
    }
}
