/*
 * Renders one mail as a row of a scroll list and recycles rows through a static XPool. Creat takes
 * an instance from the pool, builds its prefab view once through Init, hooks the row click and
 * shows it. SetData then fills either the read or the unread set of text fields and places up to
 * three reward icons. Reset removes the click hook and the icons, hides the view and puts the row
 * back in the pool. Clicking a row passes a one-id list to MailModel.ShowMailReward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class MailItem : BaseScrollItem
    {
        private GameObject mRead;
        private GameObject mUnRead;
        private GameObject mImgUnreadIcon;
        private GameObject mImgReadBg;
        private Text mTextTitle;
        private Text mTextContent;
        private Text mTextDate;

        private Text mTextTitleDeep;
        private Text mTextContentDeep;
        private Text mTextDateDeep;
        public MailModel.MailInfo mMailInfo;
        private List<RewardItem> mListRewardItem;
        private bool mIsGet;
        private bool mIsRead;
        private uint mMailId;
        private uint mTemplateId;
        /// <summary>
        /// Shared by every MailItem. Any item's Dispose sets this static field to the result of
        /// TryDispose, so Creat and Reset recreate the pool whenever they find it null.
        /// </summary>
        private static XPool<MailItem> sPool = new XPool<MailItem>();

        public MailItem()
        {
        }

        /// <summary>
        /// Runs on every Creat, but the mView check means the view is loaded and its children
        /// looked up only the first time an instance is used, so pooled rows keep their objects.
        /// </summary>
        private void Init()
        {
            if(mView != null)
            {
                return;
            }
            mView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.MAIL_ITEM);
            mRead = mView.FindChildObj("ImgRead");
            mUnRead = mView.FindChildObj("ImgUnRead");
            mTextTitle = mView.FindChildObj("TextTitle").GetComponent<Text>();
            mTextContent = mView.FindChildObj("TextInfo").GetComponent<Text>();
            mTextDate = mView.FindChildObj("TextDate").GetComponent<Text>();

            mTextTitleDeep = mView.FindChildObj("TextTitleDeep").GetComponent<Text>();
            mTextContentDeep = mView.FindChildObj("TextInfoDeep").GetComponent<Text>();
            mTextDateDeep = mView.FindChildObj("TextDateDeep").GetComponent<Text>();

            mImgUnreadIcon = mView.FindChildObj("ImgUnReadIcon");
            mImgReadBg = mView.FindChildObj("ImgDeepBg");

            mListRewardItem = new List<RewardItem>();
        }

        /// <summary>
        /// The returned item comes from the pool and need not be the instance Creat is called on.
        /// AddEvent runs on every Creat because Reset removes all handlers from the view.
        /// </summary>
        public override BaseScrollItem Creat()
        {
            if (sPool == null) sPool = new XPool<MailItem>();
            var item = sPool.Get();
            item.Init();
            item.AddEvent();
            item.View.SetActive(true);
            item.mInPool = false;
            return item;
        }

        /// <summary>
        /// Handlers and reward icons are removed before the row enters the pool, so the next Creat
        /// and SetData start from an empty icon list and a single click hook.
        /// </summary>
        public override void Reset()
        {
            RemoveEvent();
            ClearRewardItem();
            mView.SetActive(false);
            mMailInfo = null;
            if (sPool == null) sPool = new XPool<MailItem>();
            sPool.Put(this);
        }

        /// <summary>
        /// If data is not a MailInfo, the row keeps its previous texts and icons. Both text sets
        /// are written every time because a pooled view still holds the text of the mail it showed
        /// before. A read mail fills the Deep fields and blanks the others, an unread mail does the
        /// reverse, and ImgDeepBg is active only for unread mail.
        /// </summary>
        public override void SetData(object data)
        {
            mMailInfo = data as MailModel.MailInfo;
            if(mMailInfo == null)
            {
                return;
            }
            mView.gameObject.name = mMailInfo.id.ToString();
            mIsRead = mMailInfo.isRead;
            mIsGet = mMailInfo.isGet;
            mTemplateId = mMailInfo.templateId;
            mRead.SetActive(false);
            mUnRead.SetActive(false);

            mImgUnreadIcon.SetActive(false);
            mImgReadBg.SetActive(!mMailInfo.isRead);

            if (mMailInfo.isRead)
            {
                mTextDate.text = string.Empty;
                mTextContent.text = string.Empty;
                mTextTitle.text = string.Empty;

                mTextDateDeep.text = TimeUtil.BeforeUtilNowString((int)mMailInfo.time);
                mTextContentDeep.text = mMailInfo.content;
                mTextTitleDeep.text = mMailInfo.title;
                mRead.SetActive(true);
            }
            else
            {
                mTextDateDeep.text = string.Empty;
                mTextContentDeep.text = string.Empty;
                mTextTitleDeep.text = string.Empty;

                mTextDate.text = TimeUtil.BeforeUtilNowString((int)mMailInfo.time);
                mTextContent.text = mMailInfo.content;
                mTextTitle.text = mMailInfo.title;
                mUnRead.SetActive(true);
            }
            // A mail with a null or empty reward list is counted as already collected.
            if (mMailInfo.reward == null || mMailInfo.reward.Count == 0)
            {
                mIsGet = true;
            }
            AddReward();
        }

        /// <summary>
        /// Places at most three reward icons, at x = 864 + width × index + 20 × index and y −25.
        /// With icons 100 wide, they sit at x 864, 984 and 1104. It appends to mListRewardItem
        /// without clearing it first, so it relies on Reset having emptied the list.
        /// </summary>
        private void AddReward()
        {
            int index = 0;
            if (mMailInfo.reward == null || mMailInfo.reward.Count == 0) return;
            for (; index < 3; index++)
            {
                if(index >= mMailInfo.reward.Count)
                {
                    return;
                }
                var item = new RewardItem(mMailInfo.reward[index].id, mMailInfo.reward[index].count);
                item.view.transform.SetParent(mView.transform);
                item.view.transform.localPosition = new Vector3(864 + item.view.GetRectTransform().sizeDelta.x * index + index * 20, -25, 20);
                item.view.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                mListRewardItem.Add(item);
            }
        }

        public void AddEvent()
        {
            UGUIClickHandler.Get(mView).onPointerClick += OnViewClick;
        }

        /// <summary>
        /// Returns true even when no mail is bound to the row.
        /// </summary>
        private bool OnViewClick(GameObject obj, PointerEventData data)
        {
            if(mMailInfo != null)
            {
                var list = new List<uint>();
                list.Add(mMailInfo.id);
                SimpleSingleton<MailModel>.Instance.ShowMailReward(list);
            }
            return true;
        }

        /// <summary>
        /// Reuses the mMailList field and clears it first, so only this mail's id is sent.
        /// </summary>
        private void OnGetClick()
        {
            if(mMailInfo != null)
            {
                if (mMailInfo.reward != null && mMailInfo.reward.Count != 0)
                {
                    if (mMailList.Count > 0)
                    {
                        mMailList.Clear();
                    }
                    mMailList.Add(mMailInfo.id);
                    SimpleSingleton<MailModel>.Instance.ShowMailReward(mMailList);
                }
            }
        }

        /// <summary>
        /// RemoveAllHandler drops every pointer handler on the view, not just OnViewClick. The null
        /// check covers a row whose Init never ran.
        /// </summary>
        public void RemoveEvent()
        {
            if(null != mView)
            {
                UGUIClickHandler.Get(mView).RemoveAllHandler();
            }
        }

        /// <summary>
        /// The count is read once before the loop; each icon's GameObject is destroyed before the
        /// list is emptied.
        /// </summary>
        public void ClearRewardItem()
        {
            for(int i = 0, count = mListRewardItem.Count; i < count; i++)
            {
                var item = mListRewardItem[i];
                GameObject.Destroy(item.view);
            }
            mListRewardItem.Clear();
        }
        private bool mDisposed = false;
        private List<uint> mMailList = new List<uint>();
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
            RemoveEvent();
            mRead = mRead.TryDispose();
            mUnRead = mUnRead.TryDispose();
            mImgUnreadIcon = mImgUnreadIcon.TryDispose();
            mImgReadBg = mImgReadBg.TryDispose();
            mTextTitle = mTextTitle.TryDispose();
            mTextContent = mTextContent.TryDispose();
            mTextTitleDeep = mTextTitleDeep.TryDispose();
            mTextContentDeep = mTextContentDeep.TryDispose();
            mTextDateDeep = mTextDateDeep.TryDispose();
            mMailInfo = mMailInfo.TryDispose();
            mListRewardItem = mListRewardItem.TryDispose();
            sPool = sPool.TryDispose();
        }

    }
}
