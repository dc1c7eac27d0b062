/*
 * Holds the challenges page's scroll view, content and left and right arrows, all found by path
 * under a root object, and handles claim clicks that request a reward. The constructor looks up
 * the child objects first and then calls Init, which reads mContent's position. ButtonClaim checks
 * a flag in the shared BattleCardModel singleton. If the flag is set, it disables the clicked
 * button and sends a reward request; otherwise it shows a tip panel. Dispose runs at most once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRALEBEX;

namespace DRALEBEX
{
    public class ChallengesPageData : MonoBehaviour,IDisposable
    {
        private BattleCardModel m_Model;
        private GameObject obj;

        private PanelCombatCardChallengesView mCombatCardChallengesView;
        private GameObject mbtnLeft;
        private GameObject mbtnRight;
        private Transform mContent;
        private UIMultiScroller mMultiScroller;

        private int mState;
        private GameObject mCurBtn;
        private List<GameObject> mChallengesList = new List<GameObject>();
        private List<ChallengesPageView> challengesPageList = new List<ChallengesPageView>();
        private float mMoveSpeed;
        private int mItemNum;
        private int mSingleElementW;

        public ChallengesPageData(GameObject rootobj, PanelCombatCardChallengesView view)
        {
            obj = rootobj;
            mCombatCardChallengesView = view;
            mMultiScroller = rootobj.FindChildObj("root/ScrollView").GetComponent<UIMultiScroller>();
            mContent = rootobj.FindChildObj("root/ScrollView/Content").transform;
            mbtnLeft = rootobj.FindChildObj("root/left");
            mbtnRight = rootobj.FindChildObj("root/right");
            Init();
        }

        /// <summary>
        /// Fetches the BattleCardModel singleton on first access and caches it in m_Model, so later
        /// reads reuse the field.
        /// </summary>
        BattleCardModel mModel
        {
            get
            {
                if (m_Model == null)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }

        void Init()
        {
            mMoveSpeed =mContent.localPosition.x - 750f;
            // mMoveSpeed ends as half of the content's local x: for x = 600, 600 - 600/2 = 300.
            mMoveSpeed =mContent.localPosition.x - mContent.localPosition.x/2f;
            mItemNum = 3;
        }


        public bool ButtonClaim(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The clicked object's name must parse as an integer id; otherwise int.Parse throws
            // before any state changes.
            int _Iid = int.Parse(obj.name);
            if (mModel.BcData.has_specially_card)
            {
                // Removing the handlers, graying and hiding the button before the request stops a
                // second click from resending the claim for the same id.
                UGUIClickHandler.Get(obj).RemoveAllHandler(true);
                GrayUtils.SetObjAndChildsGrayForMask(obj, true);
                obj.SetActive(false);
                // Passes 3 and the parsed id to the battle-card logic's reward request.
                GameLogic.Instance.mUILogic.mBattleCardLogic.SendGetBattleCardRewardsReq(3, _Iid);
            }
            else
            {
                // The button is left untouched here, so it stays clickable after the tip is shown.
                UIPanelManager.ShowPanelByCanvas2("PanelNotPurchasedTip",null);
            }
            return true;
        }

        void RemoveEvents()
        {

        }
        #region IDisposable Support
        private bool mDisposed = false;
        public void Dispose()
        {
            // The mDisposed flag turns repeated Dispose calls into no-ops.
            if (mDisposed) return;
            mDisposed = true;
            RemoveEvents();
            obj = obj.TryDispose();
        }
        #endregion
    }
}
