/*
 * Builds header rows for the battle result screen. BattleResultTitleView is built with a root
 * transform and two click callbacks, and Init must run before Dispose. Init finds fixed-name child
 * Text objects and fills them from text ids. It also wires the add-friend and report images as a
 * two-state toggle that forwards clicks to the callbacks.
 * ThreeRoadDestroyTowerBattleResultTitleView extends Init with one more column. BaseGameSceneTop
 * is a separate disposable helper that instantiates a loaded prefab under a parent and fits it to
 * the parent's rect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace  DRALEBEX
{

    public class BaseGameSceneTop : IDisposable
    {
        private GameObject CdEffect;

        private bool mDisposed;

        public BaseGameSceneTop()
        {

        }

        /// <summary>
        /// mDisposed makes a second call do nothing; the method only drops the CdEffect reference
        /// and does not destroy that object.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed == false)
            {
                mDisposed = true;
                CdEffect = null;
            }
        }

        /// <summary>
        /// Empty hook for derived classes; the base does nothing with the image or the time.
        /// </summary>
        protected virtual void CDShower(Image cdShower, float curTime)
        {
        }

        /// <summary>
        /// Loads resPath through ResManager, instantiates the main asset and attaches it under
        /// parent as its second child (sibling index 1), with zero local offset and unit scale.
        /// When both parent and instance have a RectTransform, the instance takes the parent's
        /// size, pivot and anchors so it covers the same area. Otherwise only position and scale
        /// are set.
        /// </summary>
        protected GameObject CreateModeUI(string resPath, Transform parent)
        {
            var res = SimpleSingleton<ResManager>.Instance.Load(resPath, false);
            GameObject go = GameObject.Instantiate(res.mMainAsset) as GameObject;
            Transform trans = go.transform;
            trans.SetParent(parent);
            trans.SetSiblingIndex(1);
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            RectTransform pRect = parent.GetComponent<RectTransform>();
            RectTransform gRect = trans.GetComponent<RectTransform>();
            if (pRect != null && gRect != null)
            {
                Vector2 parentSize = pRect.sizeDelta;
                gRect.sizeDelta = parentSize;
                gRect.pivot = pRect.pivot;
                gRect.anchorMin = pRect.anchorMin;
                gRect.anchorMax = pRect.anchorMax;
            }
            return go;
        }
    }

    /// <summary>
    /// The constructor only stores its arguments; every scene lookup and handler hookup happens in
    /// Init.
    /// </summary>
    public class BattleResultTitleView : System.IDisposable
    {
        protected Transform rootTrans;
        private System.Action<GameObject, PointerEventData> onAddFriendClickCallback;
        private System.Action<GameObject, PointerEventData> onReportClickCallback;
        private bool hideSwitchButtons;

        private Text heroNameText;
        private Text playerNameText;
        private Text kdText;
        private Text damageText;
        private Text takeDamageText;
        private Text healingText;
        private GameObject addFriendObject;
        private GameObject reportObject;
        private BtnStateController addFriendBtnState;
        private BtnStateController reportBtnState;

        // hideSwitchButtons 不显示添加好友和举报两个按钮
        public BattleResultTitleView(
            Transform rootTrans,
            System.Action<GameObject, PointerEventData> onAddFriendClickCallback,
            System.Action<GameObject, PointerEventData> onReportClickCallback,
            bool hideSwitchButtons = false)
        {
            this.rootTrans = rootTrans;
            this.onAddFriendClickCallback = onAddFriendClickCallback;
            this.onReportClickCallback = onReportClickCallback;
            this.hideSwitchButtons = hideSwitchButtons;
        }


        public virtual void Init()
        {
            // Each lookup uses a fixed child name, and a missing child makes GetComponent throw on
            // null, so the prefab must contain these names.
            heroNameText = rootTrans.Find("HeroNameText").GetComponent<Text>();
            playerNameText = rootTrans.Find("PlayerNameText").GetComponent<Text>();
            kdText = rootTrans.Find("KillDataText").GetComponent<Text>();
            damageText = rootTrans.Find("DamageText").GetComponent<Text>();
            takeDamageText = rootTrans.Find("TakeDamageText").GetComponent<Text>();
            healingText = rootTrans.Find("HealingText").GetComponent<Text>();

            heroNameText.SetTextById(30023);
            playerNameText.SetTextById(30024);
            kdText.SetTextById(30025);
            damageText.SetTextById(30027);
            takeDamageText.SetTextById(30028);
            healingText.SetTextById(30029);

            addFriendObject = rootTrans.Find("AddFriendImg").gameObject;
            reportObject = rootTrans.Find("ReportImg").gameObject;

            // Hiding only deactivates the two objects. Their BtnStateController is still fetched
            // and set below, but no click handlers are attached.
            if (hideSwitchButtons)
            {
                addFriendObject.SetActive(false);
                reportObject.SetActive(false);
            }

            addFriendBtnState = addFriendObject.GetComponent<BtnStateController>();
            reportBtnState = reportObject.GetComponent<BtnStateController>();
            // Add-friend starts pressed, so the pair opens with that side selected.
            addFriendBtnState.SetState(BtnStateController.E_BtnState.PRESSED);

            if (!hideSwitchButtons)
            {
                // The two handlers act as a tab pair. Clicking one marks it PRESSED and the other
                // NORMAL, then calls the matching callback if one was given. Both handlers return
                // true.
                UGUIClickHandler.Get(addFriendObject).onPointerClick += (GameObject clickedObject, PointerEventData eventData) =>
                {
                    addFriendBtnState.SetState(BtnStateController.E_BtnState.PRESSED);
                    reportBtnState.SetState(BtnStateController.E_BtnState.NORMAL);
                    if (onAddFriendClickCallback != null)
                    {
                        onAddFriendClickCallback(clickedObject, eventData);
                    }
                    return true;
                };
                UGUIClickHandler.Get(reportObject).onPointerClick += (GameObject clickedObject, PointerEventData eventData) =>
                {
                    addFriendBtnState.SetState(BtnStateController.E_BtnState.NORMAL);
                    reportBtnState.SetState(BtnStateController.E_BtnState.PRESSED);
                    if (onReportClickCallback != null)
                    {
                        onReportClickCallback(clickedObject, eventData);
                    }
                    return true;
                };
            }
        }


        /// <summary>
        /// Delegates to the SetActive2 extension on the root object.
        /// </summary>
        public void SetActive(bool isActive)
        {
            rootTrans.gameObject.SetActive2(isActive);
        }


        /// <summary>
        /// Needs Init to have set both objects, otherwise UGUIClickHandler.Get receives null. It
        /// clears the handlers on both objects' click handlers.
        /// </summary>
        public virtual void Dispose()
        {
            UGUIClickHandler.Get(addFriendObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(reportObject).RemoveAllHandler(true);
        }
    }


    // 推塔模式的标题文本
    public class ThreeRoadDestroyTowerBattleResultTitleView : BattleResultTitleView
    {
        private Text damageToTowerText;


        public ThreeRoadDestroyTowerBattleResultTitleView(
            Transform rootTrans,
            System.Action<GameObject, PointerEventData> onAddFriendClickCallback,
            System.Action<GameObject, PointerEventData> onReportClickCallback,
            bool hideSwitchButtons = false)
            : base(rootTrans, onAddFriendClickCallback, onReportClickCallback, hideSwitchButtons)
        {
            
        }


        /// <summary>
        /// Runs the base setup first, then adds the tower-damage column from its own child object
        /// and text id.
        /// </summary>
        public override void Init()
        {
            base.Init();
            damageToTowerText = rootTrans.Find("DamageToTowerText").GetComponent<Text>();
            damageToTowerText.SetTextById(200009);
        }
    }
}
