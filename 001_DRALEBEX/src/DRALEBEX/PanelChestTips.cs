/*
 * Shows a tooltip for a chest, with its icon and title taken from a ChestTipsParam. The item list
 * is split into sub-chests and plain rewards, and each group fills its own MultplyItem list
 * through a callback. The background is then sized from the laid-out lists. Last, it is placed
 * beside the given screen point and flipped to the other side when it would run past the right or
 * bottom edge.
 */
using dataconfig;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelChestTips : BasePanelAdapter
    {
        private Image mIcon = null;
        private Text mTitle = null;
        private GameObject mContainer = null;
        private GameObject mChestRewardItem = null;
        private MultplyItem mItemsCreater;
        private MultplyItem mChestItemsCreater;

        private RectTransform mBgRectTrans;
        /// <summary>
        /// Filled by GetChestRewardItems; items with isChest set go to the chest list and the
        /// others go here.
        /// </summary>
        private List<StateEnum.ChestContentItems> mListUnChestItems = new List<StateEnum.ChestContentItems>();
        private List<StateEnum.ChestContentItems> mListChestItems = new List<StateEnum.ChestContentItems>();

        RectTransform mRectTrans;

        StateEnum.ChestTipsParam mParam;

        private ContentSizeFitter mChestItemsContainerSizeFitter;
        private ContentSizeFitter mItemsContainerSizeFitter;

        public PanelChestTips()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_CHEST_DESC_TIP);
        }
        public override void Init()
        { 
            mIcon = GetChildUIScript<Image>("Bg/Icon");
            mTitle = GetChildUIScript<Text>("Bg/Title");
            mContainer = FindChildObj("Bg");
            mChestRewardItem = FindChildObj("Bg/ChestIcon");
            mBgRectTrans = mContainer.transform as RectTransform;
            mItemsCreater = GetChildUIScript<MultplyItem>("Bg/Content");
            mChestItemsCreater = GetChildUIScript<MultplyItem>("Bg/Chests");
            mRectTrans = m_go.GetComponent<RectTransform>();
            mChestItemsContainerSizeFitter = GetChildUIScript<ContentSizeFitter>("Bg/Chests");          
            mItemsContainerSizeFitter = GetChildUIScript<ContentSizeFitter>("Bg/Content");
        }
        /// <summary>
        /// Both lists are cleared before the refill, so showing the panel again does not add items
        /// twice.
        /// </summary>
        public override void OnShow()
        {
            if (m_params != null && m_params.Length > 0)
            {
                mParam = m_params[0] as StateEnum.ChestTipsParam;

                if (mParam != null)
                {
                    mIcon.sprite = mParam.ChestSPrite;
                    mTitle.SetTextById(mParam.ChestNameId);

                    mListChestItems.Clear();
                    mListUnChestItems.Clear();

                    GetChestRewardItems();
                    //创建奖励物品列表
                    if (null != mItemsCreater )
                    {
                        mItemsCreater.SetAndExeOnInit(mListUnChestItems.Count, InitItemData);
                    }
                    //创建子宝箱列表
                    if (null != mChestItemsCreater)
                    {
                        mChestItemsCreater.SetAndExeOnInit(mListChestItems.Count, InitChestItemData);
                    }
                    // The layout is rebuilt at once so sizeDelta holds the new children in this
                    // frame. The width has a floor of 530: 400 becomes 530, while 600 stays 600.
                    RectTransform itemsTran = mItemsCreater.transform as RectTransform;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(itemsTran);
                    var itemsWidth = itemsTran.sizeDelta.x < 530 ? 530 : itemsTran.sizeDelta.x;
                    RectTransform chessItemsTran = mChestItemsCreater.transform as RectTransform;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(chessItemsTran);
                    var chessItemsHeigh = chessItemsTran.sizeDelta.y;
                    // With no sub-chests the height is 225; otherwise it is 190 plus the list
                    // height, so 150 gives 340.
                    var bgheigth = chessItemsHeigh == 0 ? 225 : 190 + chessItemsHeigh;
                    mBgRectTrans.sizeDelta = new Vector2(itemsWidth,bgheigth);
                    SetTipsPos();
                }


            }
        }

        /// <summary>
        /// The index counts into mListUnChestItems, which matches the count given to mItemsCreater.
        /// </summary>
        private void InitItemData(Transform trans,int index)
        {
            StateEnum.ChestContentItems tempData = mListUnChestItems[index];
            if (tempData!=null)
            {
                var uiData = trans.GetComponent<UIDescInfo>();
                if (null != uiData)
                {
                    mIconLoader.AddLoadIcon(uiData.Icon, tempData.ItemId);
                    uiData.Count.SetText(tempData.ItemCount);
                }
            }
        }

        private void InitChestItemData(Transform trans,int index)
        {
            StateEnum.ChestContentItems tempData = mListChestItems[index];
            var uiData = trans.GetComponent<UIDescInfo>();
            if (null != uiData && tempData != null)
            {               
                mIconLoader.AddLoadIcon(uiData.Icon, tempData.ItemId);
                uiData.DescInfo.SetTextById(tempData.DescNoteId);
            }
        }

        /// <summary>
        /// Null entries are skipped, and the order within each group is kept.
        /// </summary>
        private void GetChestRewardItems()
        {
            for (int i = 0; i < mParam.Items.Count; i++)
            {
                StateEnum.ChestContentItems info = mParam.Items[i];
                if (info!=null)
                {
                    if (info.isChest)
                    {
                        mListChestItems.Add(info);
                    }
                    else
                    {
                        mListUnChestItems.Add(info);
                    }
                }
            }
        }
        private void SetChestItemData()
        {          
        }
        /// <summary>
        /// The screen point is turned into a local point in the panel rect through the canvas
        /// camera; with no camera the position stays unchanged. The box goes 120 right of the
        /// point, or 120 left of it if it would cross the right edge. Example: panel width 1920 and
        /// box width 530 give a limit of 430, so a point at 400 becomes 520, which is past the
        /// limit and moves to 520 − 770 = −250. The vertical check works the same way at the bottom
        /// edge.
        /// </summary>
        void SetTipsPos()
        {
            var pos = mParam.ScreenPos;
            Vector2 anchorPos = Vector2.zero;
            Camera cam = UICanvasManager.Instance.CameraCanvas2;
            if (null == cam)
            {
                return;
            }
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTrans, pos, cam, out anchorPos))
            {
                anchorPos.x += 120;
                if (anchorPos.x > mRectTrans.rect.width / 2 - mBgRectTrans.sizeDelta.x)
                {
                    anchorPos.x -= (mBgRectTrans.sizeDelta.x + 240);
                }
                anchorPos.y -= 120;
                if (anchorPos.y < -mRectTrans.rect.height / 2 + mBgRectTrans.sizeDelta.y)
                {
                    anchorPos.y += (mBgRectTrans.sizeDelta.y + 240);
                }
                mContainer.transform.SetAnchoridPosition(anchorPos);
            }
        }

        /// <summary>
        /// Destroying runs the same cleanup as hiding.
        /// </summary>
        public override void OnDestroy()
        {
            OnHide();
        }

        #region Dispose
        /// <summary>
        /// The flag makes Dispose run once.
        /// </summary>
        bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
            { return; }
            mDisposed = true;

            base.Dispose();
            mIcon = DisposeExt.TryDispose<Image>(mIcon);
            mTitle = DisposeExt.TryDispose<Text>(mTitle);
            mContainer = DisposeExt.TryDispose<GameObject>(mContainer);
            mChestRewardItem = DisposeExt.TryDispose<GameObject>(mChestRewardItem);
            mItemsCreater = DisposeExt.TryDispose<MultplyItem>(mItemsCreater);
            mRectTrans = DisposeExt.TryDispose<RectTransform>(mRectTrans);
            mParam = DisposeExt.TryDispose<StateEnum.ChestTipsParam>(mParam);
            mListUnChestItems = DisposeExt.TryDispose<StateEnum.ChestContentItems>(mListUnChestItems);
            mListChestItems = DisposeExt.TryDispose<StateEnum.ChestContentItems>(mListChestItems);
            mItemsCreater = DisposeExt.TryDispose<MultplyItem>(mItemsCreater);
            mChestItemsCreater = DisposeExt.TryDispose<MultplyItem>(mChestItemsCreater);
            mBgRectTrans = DisposeExt.TryDispose<RectTransform>(mBgRectTrans);
            mRectTrans = DisposeExt.TryDispose<RectTransform>(mRectTrans);
            mChestItemsContainerSizeFitter = DisposeExt.TryDispose<ContentSizeFitter>(mChestItemsContainerSizeFitter);
            mItemsContainerSizeFitter = DisposeExt.TryDispose<ContentSizeFitter>(mItemsContainerSizeFitter);
        } 
        #endregion
    }
}
