/*
 * Shows one mail in detail and offers a single action button. OnShow unboxes a mail id from
 * m_params[0], fetches the MailInfo from MailModel, and SetData fills the title, content, time and
 * reward icons and picks the button label. The button either requests the rewards or marks the
 * mail read, then hides the panel. OnHide removes the reward icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    class PanelReadMail : BasePanel
    {
        private Text mTextTime;
        private Text mTextTitle;
        private Text mTextContent;
        private GameObject mBtnGet;
        private Text mTextBtnText;
        private UGUIScrollRectControlH mScrollControl;
        private List<RewardItem> mListRewardItem;
        private bool mIsGet;
        private bool mIsRead;
        private uint mMailId;
        public PanelReadMail()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_READ_MAIL);
        }

        public override void Init()
        {
            FindChildObj("ImgBg/Title").GetComponent<Text>().SetTextById(4006);
            mBtnGet = FindChildObj("ImgBg/BtnGet");
            mTextContent = FindChildObj("ImgBg/ImgContentBg/TextContent").GetComponent<Text>();
            mTextTitle = FindChildObj("ImgBg/TextTitle").GetComponent<Text>();
            mTextTime = FindChildObj("ImgBg/TextTime").GetComponent<Text>();
            mTextBtnText = FindChildObj("ImgBg/BtnGet/Text").GetComponent<Text>();
            mScrollControl = FindChildObj("ImgBg/ImgContentBg/ScrollRect").GetComponent<UGUIScrollRectControlH>();
            mListRewardItem = new List<RewardItem>();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnGet).onPointerClick += OnGetClick;
        }

        /// <summary>
        /// Sends at most one request per click. If rewards are uncollected, only the reward request
        /// is sent. If rewards are collected (or there are none) and the mail is unread, the read
        /// request is sent. If both are done, the click just closes the panel. A mail without
        /// rewards therefore gets marked read by this button.
        /// </summary>
        private bool OnGetClick(GameObject obj, PointerEventData data)
        {
            if (!mIsGet)
            {
                SimpleSingleton<MailModel>.Instance.ReqGetRewardByID(mMailId);
            }
            else if(!mIsRead)
            {
                SimpleSingleton<MailModel>.Instance.ReqReadMailById(mMailId);
            }
            HidePanel();
            return true;
        }

        /// <summary>
        /// A null info returns early and leaves the previous texts in place. A mail without rewards
        /// gets label 43 and counts as collected; otherwise it gets label 4007 and its reward icons
        /// are built. Icons from a previous mail are removed by OnHide and by CreatReward.
        /// </summary>
        public void SetData(MailModel.MailInfo info)
        {
            if(info == null)
            {
                return;
            }
            mIsRead = info.isRead;
            mTextTitle.text = info.title;
            mTextContent.text = info.content;
            mTextTime.text = TimeUtil.BeforeUtilNowString((int)info.time);
            mIsGet = info.isGet;
            mMailId = info.id;
            if (info.reward == null || info.reward.Count == 0)
            {
                mTextBtnText.text = ExtensionMethods.GetStringById(43);
                mIsGet = true;
            }
            else
            {
                mTextBtnText.text = ExtensionMethods.GetStringById(4007);
                CreatReward(info.reward);
            }
        }
        /// <summary>
        /// ClearReward runs first, so showing a new reward list replaces the old icons instead of
        /// adding to them.
        /// </summary>
        private void CreatReward(List<MailModel.MailRewardVo> list)
        {
            ClearReward();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                var item = list[i];
                var rewardItem = new RewardItem(item.id, item.count);
                mScrollControl.addItem(rewardItem.view);
                mListRewardItem.Add(rewardItem);
            }
        }
        /// <summary>
        /// Destroys each icon's GameObject, then empties both the tracking list and the scroll
        /// control.
        /// </summary>
        private void ClearReward()
        {
            for (int i = 0, count = mListRewardItem.Count; i < count; i++)
            {
                var item = mListRewardItem[i];
                GameObject.Destroy(item.view);
            }
            mListRewardItem.Clear();
            mScrollControl.removeAllItem();
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnGet).RemoveAllHandler();
        }

        private void OnCloseClick(GameObject obj, PointerEventData data)
        {
            HidePanel();
        }

        public override void OnHide()
        {
            ClearReward();
        }

        /// <summary>
        /// m_params[0] must hold a boxed uint, since unboxing to uint from any other type throws.
        /// An unknown id leads to SetData returning early if MailModel returns null.
        /// </summary>
        public override void OnShow()
        {
            uint id = (uint)m_params[0];
            var info = SimpleSingleton<MailModel>.Instance.GetMailInfoById(id);
            SetData(info);
        }

        public override void Update()
        {
        }
        private bool mDisposed = false;
        private void RemoveEvents(){
            UGUIClickHandler.Get(mBtnGet).onPointerClick -= OnGetClick;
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
            mTextTime = mTextTime.TryDispose();
            mTextTitle = mTextTitle.TryDispose();
            mTextContent = mTextContent.TryDispose();
            mBtnGet = mBtnGet.TryDispose();
            mTextBtnText = mTextBtnText.TryDispose();
            mScrollControl = mScrollControl.TryDispose();
            mListRewardItem = mListRewardItem.TryDispose();
        }
    }
}
