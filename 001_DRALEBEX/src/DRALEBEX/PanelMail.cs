/*
 * Shows the player's mail list and its two bulk actions. The constructor attaches a top view and
 * the main-scene bottom buttons as affiliated panels. Init finds the children, sets up the
 * vertical scroll panel with a cap of 100 and MailItem rows, and registers entrance animations.
 * OnShow and OnBack play the animation and call UpdateMail, which rebuilds the rows from
 * MailModel.listMailInfo and registers GET_MAIL_LIST so later list updates redraw an open panel.
 * OnHide and OnDestroy clear the rows and drop that listener. The Get button asks MailModel for
 * every reward, and the Delete button removes the first mail once it has been read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    class PanelMail : BasePanel
    {
        private GameObject mBtnGet;
        private GameObject mBtnDel;
        private UnityEngine.UI.Text mTextCount;
        private Text mTextDirections;
        private UGUIScrollPanelV mScrollControl;
        private GameObject mNothing;
        public PanelMail()
        {
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_MAIL);
            
            // The first affiliated panel is a top view built from UIPanelManager.GetTopViewParam,
            // with this panel as parent and localUISibling set to int.MaxValue. The second is the
            // main-scene bottom button bar, given the mail button's enum value as IntParam.
            AffiliatedPanelParam p = new AffiliatedPanelParam();
            p.ModelId = (int)EPanelType.Item;
            p.PanelName = nameof(PanelTopView);
            var Params = UIPanelManager.
                GetTopViewParam(4000, 14);
            Params.parentPanel = this;
            Params.localUISibling = int.MaxValue;
            p.Params = Params;
            Params.parentPanel = this;
            Params.localUISibling = int.MaxValue;
            this.AddAffiliatedPanel(p);

            AffiliatedPanelParam p1 = new AffiliatedPanelParam();
            p1.ModelId = (int)EPanelType.MainCity;
            p1.PanelName = nameof(PanelMainSceneBottomBtnsView);
            p1.IntParam = (int)PanelMainViewBottomBtnEnum.ButtomBtn_Mail;
            this.AddAffiliatedPanel(p1);
        }

        public override void Init()
        {
            FindChildObj("ImgNothing/Text").GetComponent<Text>().SetTextById(4001);
            FindChildObj("BtnGet/Text").GetComponent<Text>().SetTextById(4002);
            FindChildObj("BtnDel/Text").GetComponent<Text>().SetTextById(4003);
            mBtnGet = FindChildObj("BtnGet");
            mBtnDel = FindChildObj("BtnDel");
            mTextCount = FindChildObj("TextCount").GetComponent<Text>();
            mTextDirections = FindChildObj("TextDirections").GetComponent<Text>();
            mNothing = FindChildObj("ImgNothing");
            mScrollControl = FindChildObj("MailScrollRect").GetComponent<UGUIScrollPanelV>();
            mScrollControl.Init();

            mScrollControl.ScrollRect.verticalScrollbar.gameObject.SetActive(true);
            // The cap of 100 matches the "/100" that UpdateMail writes into the count text.
            mScrollControl.MaxCount = 100;
            mScrollControl.InitItemType<MailItem>();

            InitAnimation();
        }

        /// <summary>
        /// The scroll list slides up from 200 units below its anchored position to that position
        /// over 0.4 s while fading in from alpha 0. Each button fades in over 0.2 s after a 0.2 s
        /// delay, so the list and both buttons all finish at 0.4 s.
        /// </summary>
        private void InitAnimation()
        {
            UIPanelAnimationPrama uiPanelAnimationPrama = new UIPanelAnimationPrama();
            uiPanelAnimationPrama.Obj = FindChild("MailScrollRect");
            
            uiPanelAnimationPrama.TRANSPOSITION = true;
            var pos = uiPanelAnimationPrama.Obj.GetAnchoridPosition();
            uiPanelAnimationPrama.TransStartPos = new Vector3(pos.x, pos.y - 200, pos.z);
            uiPanelAnimationPrama.TransEndPos = pos;
            uiPanelAnimationPrama.TransCostTime = 0.4f;
            uiPanelAnimationPrama.ALPHA = true;
            uiPanelAnimationPrama.StartAlpha = 0.0f;
            uiPanelAnimationPrama.EndAlpha = 1f;
            uiPanelAnimationPrama.AlphaCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, uiPanelAnimationPrama);
            
            UIPanelAnimationPrama uiPanelAnimationPramaa = new UIPanelAnimationPrama();
            uiPanelAnimationPramaa.Obj = FindChildObj("BtnGet").transform;
            uiPanelAnimationPramaa.ALPHA = true;
            uiPanelAnimationPramaa.StartAlpha = 0.0f;
            uiPanelAnimationPramaa.EndAlpha = 1f;
            uiPanelAnimationPramaa.AlphaCostTime = 0.2f;
            uiPanelAnimationPramaa.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, uiPanelAnimationPramaa);

            UIPanelAnimationPrama uiPanelAnimationPramab = new UIPanelAnimationPrama();
            uiPanelAnimationPramab.Obj = FindChildObj("BtnDel").transform;
            uiPanelAnimationPramab.ALPHA = true;
            uiPanelAnimationPramab.StartAlpha = 0.0f;
            uiPanelAnimationPramab.EndAlpha = 1f;
            uiPanelAnimationPramab.AlphaCostTime = 0.2f;
            uiPanelAnimationPramab.AlphaDelayTime = 0.2f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, uiPanelAnimationPramab);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnGet).onPointerClick += OnGetClick;
            UGUIClickHandler.Get(mBtnDel).onPointerClick += OnDelClick;
        }

        /// <summary>
        /// Acts only on the first mail, index 0 in both the scroll control and MailModel. These
        /// match because UpdateMail appends rows in the model's order. An empty list hides the
        /// Delete button. An unread first mail shows tip text 8002 and is not deleted. Otherwise
        /// the row is removed locally before the delete request is sent.
        /// </summary>
        private bool OnDelClick(GameObject obj, PointerEventData data)
        {
            if(mScrollControl.ItemCount == 0)
            {
                mBtnDel.SetActive(false);
                return false;
            }
            var info = SimpleSingleton<MailModel>.Instance.GetMailInfoByIndex(0);
            if (!info.isRead)
            {
                var des = ExtensionMethods.GetStringById(8002);
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(des, true);
                return false;
            }
            mScrollControl.RemoveItemByIndex(0);
            SimpleSingleton<MailModel>.Instance.ReqDelMailById(info.id);
            return true;
        }

        private bool OnGetClick(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<MailModel>.Instance.ReqGetAllReward();
            return true;
        }

        /// <summary>
        /// Exactly one of the two buttons is shown when mail exists, and neither is shown when the
        /// list is empty. Get appears if any mail has a non-empty reward list that is not yet
        /// collected; otherwise Delete appears. For example, with 7 mails where only one holds
        /// unclaimed rewards, the count reads "7/100" and Get is shown. Once all rewards are
        /// claimed, the next rebuild shows Delete instead.
        /// </summary>
        public void UpdateMail()
        {
            // Clearing also unregisters GET_MAIL_LIST, so it is registered again here; MailModel
            // calls this directly too.
            ClearMailItem();
            PanelEvents.notifier.Regist("GET_MAIL_LIST", OnGetMailList);
            var mail = SimpleSingleton<MailModel>.Instance.listMailInfo;
            mBtnGet.SetActive(false);
            mBtnDel.SetActive(false);
            if(mail == null || mail.Count == 0)
            {
                mTextCount.text = string.Empty;
                mTextDirections.text = string.Empty;
                mNothing.SetActive(true);
                mScrollControl.SetScrollBarState(false);
                return;
            }
            mScrollControl.SetScrollBarState(true);
            mNothing.SetActive(false);
            mTextCount.text = mail.Count + "/100";
            var str = ExtensionMethods.GetStringById(4004);
            mTextDirections.text = str;
            bool isGet = false;
            for (int i = 0; i < mail.Count; i++)
            {
                mScrollControl.Append(mail[i]);
                if(mail[i].reward != null && mail[i].reward.Count != 0 && !mail[i].isGet)
                {
                    isGet = true;
                }
            }
            if (isGet)
            {
                mBtnGet.SetActive(true);
            }
            else
            {
                mBtnDel.SetActive(true);
            }
        }

        /// <summary>
        /// Removing the rows and unregistering GET_MAIL_LIST always happen together, so a hidden or
        /// destroyed panel also stops redrawing on list updates.
        /// </summary>
        private void ClearMailItem()
        {
            mScrollControl.RemoveAllItems();
            PanelEvents.notifier.Remove("GET_MAIL_LIST", OnGetMailList);
        }

        /// <summary>
        /// Returning to this panel replays the entrance animation and rebuilds the list from the
        /// model.
        /// </summary>
        public override void OnBack()
        {
            OnShow();
        }

        /// <summary>
        /// The scroll control is disposed and nulled here, after ClearMailItem has already used it
        /// to remove the rows.
        /// </summary>
        public override void OnDestroy()
        {
            ClearMailItem();
            UGUIClickHandler.Get(mBtnGet).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnDel).RemoveAllHandler();
            if (null != mScrollControl)
            {
                mScrollControl.Dispose();
                mScrollControl = null;
            }
            mBtnGet = null;
            mBtnDel = null;
            mTextCount = null;
            mNothing = null;
        }

        private bool OnCloseClick(GameObject obj, PointerEventData data)
        {
            UIPanelManager.BackPanel();
            return true;
        }

        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            ClearMailItem();
            UIGlobalFunction.Instance.RemoveUpdateNetState();
        }

        /// <summary>
        /// The IsOpen check keeps a list update from rebuilding a panel that is not open.
        /// </summary>
        private void OnGetMailList(ref EventArguments e)
        {
            if (IsOpen())
            {
                UpdateMail();
            }
        }

        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            // UpdateMail also registers the GET_MAIL_LIST listener.
            UpdateMail();
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.Mail;
        }

        public override void Update()
        {
        }
        private bool mDisposed = false;
        private void RemoveEvents()
        {
            PanelEvents.notifier.Remove("GET_MAIL_LIST", OnGetMailList);
            UGUIClickHandler.Get(mBtnGet).onPointerClick -= OnGetClick;
            UGUIClickHandler.Get(mBtnDel).onPointerClick -= OnDelClick;
        }
        /// <summary>
        /// The mDisposed flag turns repeated calls into no-ops.
        /// </summary>
        public override void Dispose()
        {
            if(mDisposed){
                return;
            }
            mDisposed = true;
            
            base.Dispose();
            RemoveEvents();
            mBtnGet = mBtnGet.TryDispose();
            mBtnDel.TryDispose();
            mTextCount.TryDispose();
            mScrollControl.TryDispose();
            mNothing.TryDispose();
        }
    }
}
