/*
 * Shows the rewards of a queue of mail ids one mail at a time. OnShow passes the list in
 * m_params[0] to SetData, which appends the ids and calls OnGetClick at once to show the first
 * mail's rewards. Each press of Get shows the next mail's rewards and advances index. The panel
 * hides when index reaches the end of the queue or a mail has no reward info. OnHide resets index
 * and drops the queue. For ids [5, 9], mail 5 is shown first (index becomes 1), a click shows mail
 * 9 (index 2), and the next click hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    class PanelMailReward : BasePanel
    {
        private GameObject mBtnGet;
        private UGUIScrollRectControlH mScrollControl;
        private List<RewardItem> mListRewardItem;
        private int index;
        private List<uint> mListId;
        public PanelMailReward()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_MAIL_REWARD);
        }

        public override void Init()
        {
            FindChildObj("ImgBg/Title").GetComponent<Text>().SetTextById(4005);
            FindChildObj("ImgBg/BtnGet/Text").GetComponent<Text>().SetTextById(43);
            mBtnGet = FindChildObj("ImgBg/BtnGet");
            mScrollControl = FindChildObj("ImgBg/ImgContentBg/ScrollRect").GetComponent<UGUIScrollRectControlH>();
            Debug.LogWarning("查找激活PanelMailReward按钮的路径");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnGet).onPointerClick += OnGetClick;
        }

        /// <summary>
        /// Doubles as the advance step for the queue: index only grows inside CreatReward, so the
        /// equality check is enough to detect the end.
        /// </summary>
        private bool OnGetClick(GameObject obj, PointerEventData data)
        {
            if(mListId == null || index == mListId.Count)
            {
                HidePanel();
            }
            else
            {
                CreatReward();
            }
            return true;
        }

        /// <summary>
        /// Appends to any ids already queued instead of replacing them, so a second call before
        /// OnHide extends the queue. ids must not be null, since its Count is read.
        /// </summary>
        public void SetData(List<uint> ids)
        {
            if (mListId == null)
            {
                mListId = new List<uint>();
            }
            for (int i = 0, count = ids.Count; i < count; i++)
            {
                mListId.Add(ids[i]);
            }
            OnGetClick(null, null);
        }

        /// <summary>
        /// Previous icons are cleared before the next mail's are built. index is advanced only
        /// after a mail's rewards are actually shown; a mail with no reward info hides the panel
        /// without advancing.
        /// </summary>
        private void CreatReward()
        {
            ClearReward();
            if (mListRewardItem == null)
            {
                mListRewardItem = new List<RewardItem>();
            }

            var multiReward = SimpleSingleton<MailModel>.Instance.GetMailRewardInfoById(mListId[index]);
            if(multiReward == null || multiReward.Count == 0)
            {
                HidePanel();
                return;
            }
            for (int i = 0, count = multiReward.Count; i < count; i++)
            {
                var item = multiReward[i];
                var rewardItem = new RewardItem(item.id, item.count);
                mScrollControl.addItem(rewardItem.view);
                mListRewardItem.Add(rewardItem);
            }
            index++;
        }
        
        private void ClearReward()
        {
            // mListRewardItem is created lazily by CreatReward, so it may still be null here.
            if (mListRewardItem == null)
            {
                return;
            }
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

        

        /// <summary>
        /// Resets the queue so that the next OnShow starts again from the first id it receives.
        /// </summary>
        public override void OnHide()
        {
            ClearReward();
            index = 0;
            mListId.Clear();
            mListId = null;
        }

        public override void OnShow()
        {
            SetData(m_params[0] as List<uint>);
        }

        public override void Update()
        {
        }
        private bool mDisposed = false;
        private void RemoveEvents(){
            UGUIClickHandler.Get(mBtnGet).onPointerClick -= OnGetClick;
        }
        public override void Dispose()
        {
            if(mDisposed){
                return;
            }
            mDisposed = true;
            
            base.Dispose();
            RemoveEvents();
            mBtnGet = mBtnGet.TryDispose();
            mScrollControl = mScrollControl.TryDispose();
            mListRewardItem = mListRewardItem.TryDispose();
        }

    }
}
