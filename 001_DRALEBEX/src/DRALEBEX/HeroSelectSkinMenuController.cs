/*
 * Lays out a vertical list of skin menu entries and reflows it when an entry is clicked. InitBtn
 * must be called first: it records the first entry's local position, its rect height and the
 * spacing, then places every entry one row below the previous one. OnBtnClick looks the skin up in
 * the X_Skin table, and if the skin has a rune or silver-key addition it shows the clicked entry's
 * attribute panel and pushes the entries below it down by 69 units. It then scrolls the parent so
 * the clicked row stays in view.
 */
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    public class HeroSelectSkinMenuController : IDisposable
    {
        /// <summary>
        /// These are captured from the first menu item in InitBtn, and every row position is
        /// derived from them.
        /// </summary>
        private float InitPositionX;
        private float InitPositionY;
        private float InitMenuSpacing;
        private float InitMenuHeight;
        private float InitOpenHeight;
        List<GameObject> MenuList;

        private GameObject mParent;
        private int mLastSelectId = -1;
        private bool isDisposed;

        public void InitBtn(List<GameObject> MenuItemList, float Spacing, GameObject parent)
        {
            MenuList = MenuItemList;
            // Precondition: MenuItemList holds at least one item with a RectTransform, because the
            // first item defines the layout origin and the row height.
            GameObject firstMenuItem =  MenuItemList[0];
            InitPositionX = firstMenuItem.transform.localPosition.x;
            InitPositionY = firstMenuItem.transform.localPosition.y;
            InitMenuSpacing = Spacing;
            RectTransform mRectTransfrom = firstMenuItem.GetComponent<RectTransform>();
            Rect mSizeDelta = mRectTransfrom.rect;
            InitMenuHeight = mSizeDelta.height;
            mParent = parent;

            InitBtnPosition();
        }

        void InitBtnPosition()
        {
            for (int i = 0, imax = MenuList.Count; i < imax; i++)
            {
                var item = MenuList[i];
                // Row i sits i*(height+spacing) below the first row; with y=0, height 100 and
                // spacing 10, row 2 lands at y=-220.
                Vector3 pos = new Vector3(InitPositionX, InitPositionY - InitMenuHeight * i - InitMenuSpacing * i);
                item.transform.localPosition = pos;
            }
            RectTransform mRectTransfrom = mParent.GetRectTransform();
            Rect mSizeDelta = mRectTransfrom.rect;
            float height = MenuList.Count * (InitMenuHeight + InitMenuSpacing);
            mSizeDelta.height = height;

        }

        public void OnBtnClick(int index, int SkinId)
        {
            // Evaluated once before the loop because the same answer decides the panel and the
            // offset for every row.
            bool IsNowSkinAddAttruibute = this.IsNowSkinAddAttruibute(SkinId);
            for (int i = 0, imax = MenuList.Count; i < imax; i++)
            {
                var item = MenuList[i];
                var skinSelectItem = item.GetComponent<HeroSelectItems>();
                skinSelectItem.mAttruibuteObj.SetActive(i == index && IsNowSkinAddAttruibute);
                // Rows after the clicked one drop an extra 69 units to make room for its attribute
                // panel, and the other rows keep their base position; with index 2, height 100 and
                // spacing 10, row 3 goes to y0-330-69.
                Vector3 pos = 
                    i > index && IsNowSkinAddAttruibute ?
                    new Vector3(InitPositionX, InitPositionY - InitMenuHeight * i - InitMenuSpacing * i - 69f) :
                    new Vector3(InitPositionX, InitPositionY - InitMenuHeight * i - InitMenuSpacing * i);
                item.transform.localPosition = pos;
            }
            // Clicking rows 0 to 3 leaves the list at the top; beyond that the list scrolls so the
            // clicked row shows fourth, so index 6 scrolls by 3 rows.
            int CompareIndex = index > 3 ? index - 3 : 0;
            SetMenuPos(CompareIndex);
        }

        private void SetMenuPos(int index)
        {
            // The offset counts only row height and not spacing, so 3 rows of height 100 set the
            // parent's anchored Y to 300.
            mParent.transform.SetAnchoridPositionY(index * InitMenuHeight);
        }

        private bool IsNowSkinAddAttruibute(int SkinId)
        {
            // Returns false both when the skin id is missing from the table and when both
            // additions are zero.
            X_Skin.Data.Values xdata;
            if (X_Skin.Data.map.TryGetValue(SkinId, out xdata))
            {
                if (xdata.rune_addition != 0 || xdata.silver_key_addition != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            MenuList = MenuList.TryDispose();
        }
    }
}
