/*
 * Moves the skin cards of the hero detail skin view like a carousel. The parent view owns the
 * selected index, and SetItems supplies the card list, which must happen before the drag
 * callbacks. Each drag step shifts only the selected card and its two neighbours, and the
 * selection changes once the middle card passes half the spacing. Sibling order is then reassigned
 * by distance from the selection, and cards more than two slots away are deactivated. Ending a
 * drag, or clicking, tweens the selected card back to x = 0 and its neighbours to -180 and +180.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
    public class HeroSkinItemsController : IDisposable
    {
        PanelHeroDetailSkinView mHeroDetail;
        List<GameObject> mListSkinItems;        //皮肤Item列表
        private bool mDisposed;
        /// <summary>
        /// Item偏移量
        /// </summary>
        float mOffsetPosX = 180f;
        public HeroSkinItemsController(PanelHeroDetailSkinView parent)
        {
            mHeroDetail = parent;
        }

        public void SetItems(List<GameObject> listSkinItems)
        {
            mListSkinItems = listSkinItems;
        }

        /// <summary>
        /// 开始拖动(此处Kill动画... 回调都置空了..)
        /// </summary>
        public void OnBeginDragSkinItem()
        {
            int index = mHeroDetail.SelectedIndex;
            // Stops running tweens on the selected card and its neighbours, so a settle tween from
            // OnEndDragSkinItem does not fight the drag.
            mListSkinItems[index].transform.DOKill();
            if (index > 0)
            {
                mListSkinItems[index - 1].transform.DOKill();
            }
            if (index < mListSkinItems.Count - 1)
            {
                mListSkinItems[index + 1].transform.DOKill();
            }
        }

        /// <summary>
        /// 拖动Item
        /// </summary>
        /// <param name="data"></param>
        public void OnDragSkinItem(UnityEngine.EventSystems.PointerEventData data)
        {
            if (null == mListSkinItems)
            {
                return;
            }

            UpdateItemsPosition(data.delta.x);
            UpdateAllItemsOrder();
            SetUnShowSkinItemUnActive();
        }

        /// <summary>
        /// 拖动结束
        /// </summary>
        public void OnEndDragSkinItem()
        {
            int index = mHeroDetail.SelectedIndex;
            // A negative selection or an empty list leaves every card where it is.
            if(index < 0 || mListSkinItems.Count <= 0)
            {
                return;
            }
            Vector3 v3 = mListSkinItems[index].transform.GetAnchoridPosition();
            if (v3.x != 0)
            {
                mListSkinItems[index].transform.DoMoveAnchoridPosX(0.0f, 0.1f);
            }

            if (index > 0)
            {
                v3 = mListSkinItems[index - 1].transform.GetAnchoridPosition();
                mListSkinItems[index - 1].transform.DoMoveAnchoridPosX(-mOffsetPosX, 0.1f);
            }

            if (index < mListSkinItems.Count - 1)
            {
                v3 = mListSkinItems[index + 1].transform.GetAnchoridPosition();
                mListSkinItems[index + 1].transform.DoMoveAnchoridPosX(mOffsetPosX, 0.1f);
            }
        }

        /// <summary>
        /// Settles the positions the same way a drag end does, then reorders and hides far cards.
        /// Always returns true.
        /// </summary>
        public bool ClickSkinItem(GameObject obj)
        {
            OnEndDragSkinItem();
            UpdateAllItemsOrder();
            SetUnShowSkinItemUnActive();
            return true;
        }

        /// <summary>
        /// 按偏移量 --改变皮肤Item位置
        /// </summary>
        /// <param name="deltaXPos"></param>
        private void UpdateItemsPosition(float deltaXPos = 0.0f)
        {
            if (null == mListSkinItems)
            {
                return;
            }
            for (int index = 0; index < mListSkinItems.Count; index++)
            {
                Transform itemTrans = mListSkinItems[index].transform;
                Vector3 resultPos = itemTrans.GetAnchoridPosition();
                float newX = 0.0f;
                // Only the sign of the drag delta is used. Each drag event moves a card by a fixed
                // 13 units, and a zero delta moves nothing. Example: three rightward events
                // starting from x = 0 give x = 39.
                if (deltaXPos < 0.0f)
                {
                    newX = -13.0f;
                }
                else if (deltaXPos > 0.0f)
                {
                    newX = 13.0f;
                }
                float xPos = resultPos.x + newX;
                SetItemPosition(mListSkinItems[index].transform, index, xPos);
            }
        }

        /// <summary>
        /// 更新皮肤Item顺序
        /// </summary>
        private void UpdateAllItemsOrder()
        {
            int itemCnt = mListSkinItems.Count;
            int middleIndex = mHeroDetail.SelectedIndex;
            for (int index = 0; index < itemCnt; index++)
            {
                var trans = mListSkinItems[index].transform;
                // The requested sibling index is the count minus the distance from the selection.
                // Example: with 5 items and selection 2, items 0 to 4 request 3, 4, 5, 4, 3.
                trans.SetSiblingIndex(itemCnt - Mathf.Abs(middleIndex - index));
            }
        }

        /// <summary>
        /// 设置不可见皮肤Item不可见
        /// </summary>
        private void SetUnShowSkinItemUnActive()
        {
            int middleIndex = mHeroDetail.SelectedIndex;
            for (int index = 0; index < mListSkinItems.Count; index++)
            {
                GameObject itemObj = mListSkinItems[index];
                if (null != itemObj)
                {
                    // Only cards within two slots of the selection stay active. Example: with
                    // selection 4, items 2 to 6 are shown.
                    if (index < middleIndex - 2 || index > middleIndex + 2)
                        itemObj.SetActive2(false);
                    else
                        itemObj.SetActive2(true);
                }
            }
        }

        private void SetItemPosition(Transform trans, int index, float xPos)
        {
            if (null == trans)
            {
                return;
            }

            int middleIndex = mHeroDetail.SelectedIndex;
            // Only the selected card and its immediate neighbours are moved; every other card
            // keeps its position.
            if (index != middleIndex - 1 && index != middleIndex + 1 && index != middleIndex)
            {
                return;
            }
            
            // Clamps to the range [-180, 180].
            if (xPos < -mOffsetPosX)
            {
                xPos = -mOffsetPosX;
            }
            else if (xPos > mOffsetPosX)
            {
                xPos = mOffsetPosX;
            }

            if (mListSkinItems.Count <= middleIndex)
            {
                return;
            }
            Vector3 vectPos = mListSkinItems[middleIndex].transform.GetAnchoridPosition();

            // Once the middle card has moved right of 0, the right neighbour is pinned at +180.
            // Likewise, once it has moved left, the left neighbour is pinned at -180.
            if ((index > middleIndex && vectPos.x > 0) || (index < middleIndex && vectPos.x < 0))
            {
                trans.SetAnchoridPositionX((index - middleIndex) * mOffsetPosX);
                return;
            }
            if (index == middleIndex)
            {
                // Past -90 with a next card available, the selection moves forward. Past +90 when
                // not on the first card, it moves back. The card is still placed at xPos
                // afterwards.
                if (xPos < -mOffsetPosX / 2 && middleIndex < mListSkinItems.Count - 1)
                {
                    mHeroDetail.SelectNextSkin();
                }
                else if (xPos > mOffsetPosX / 2 && middleIndex > 0)
                {
                    mHeroDetail.SelectPreSkin();
                }
            }
            trans.SetAnchoridPositionX(xPos);
        }

        public void Dispose()
        {
            // Only drops the two references; the card objects themselves are left untouched.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            mHeroDetail = null;
            mListSkinItems = null;
        }
    }
}
