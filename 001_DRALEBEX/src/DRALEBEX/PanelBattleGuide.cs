/*
 * Shows a battle guide panel with three selectable items and a tip text. Init wraps the first
 * three children of Grid in BattleGuideItemLogic objects and marks the first one selected.
 * InitEvent then hooks the clicks, so Init must run first or no item gets a handler. A click on an
 * item moves the single selection to it, a click on the panel root hides the panel, and Dispose
 * unhooks both kinds of handler once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelBattleGuide : BasePanelAdapter
    {
        /// <summary>
        /// InitItems fills this in grid order, and the index passed to each item matches its child
        /// index.
        /// </summary>
        List<BattleGuideItemLogic> guideItems = new List<BattleGuideItemLogic>();
        /// <summary>
        /// This is the one item shown as selected; SetSelected clears the previous one before
        /// flagging a new one.
        /// </summary>
        BattleGuideItemLogic selectedItem = null;

        private Text tapTxt;
        public PanelBattleGuide() : base()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_BATTLE_GUIDE);
        }

        public override void Init()
        {
            InitItems();
            tapTxt = GetChildUIScript<Text>("TipsBg/TipsTxt");
            tapTxt.SetTextById(300001);
        }
        private void InitItems()
        {
            Transform grid = FindChild("Grid");
            // Grid must have at least three children, because Transform.GetChild throws for an
            // index out of range.
            const int num = 3;
            for (int i = 0; i < num; i++)
            {
                Transform child = grid.GetChild(i);
                BattleGuideItemLogic item = new BattleGuideItemLogic(child.gameObject, i);
                guideItems.Add(item);
                // Only index 0 starts selected, and every other item is explicitly set unselected.
                if (i == 0)
                {
                    selectedItem = item;
                    item.SetSelected(true);
                }
                else
                {
                    item.SetSelected(false);
                }
            }
        }
        public override void InitEvent()
        {
            // Clicks on the panel root hide it, and each item view gets its own handler in the
            // loop below.
            UGUIClickHandler.Get(m_go).onPointerClick += OnViewClick;
            for (int i = 0, max = guideItems.Count; i < max; i++)
            {
                BattleGuideItemLogic item = guideItems[i];
                GameObject view = item.GetView();
                UGUIClickHandler.Get(view).onPointerClick += OnItemClick;
            }
        }
        private void RemoveEvent()
        {
            if (m_go != null)
            {
                UGUIClickHandler.Get(m_go).onPointerClick -= OnViewClick;
            }

            if (guideItems != null)
            {
                for (int i = 0, max = guideItems.Count; i < max; i++)
                {
                    BattleGuideItemLogic item = guideItems[i];
                    GameObject view = item.GetView();
                    // RemoveAllHandler clears every handler on the item view, not only
                    // OnItemClick.
                    UGUIClickHandler.Get(view).RemoveAllHandler(true);
                }
            }
        }
        private bool OnViewClick(GameObject obj, PointerEventData data)
        {
            HidePanel();
            return true;
        }
        private bool OnItemClick(GameObject obj, PointerEventData data)
        {
            for (int i = 0, max = guideItems.Count; i < max; i++)
            {
                BattleGuideItemLogic item = guideItems[i];
                GameObject view = item.GetView();
                // The clicked object is matched against each item's view, and a click on any other
                // object changes nothing.
                if (view == obj)
                {
                    SetSelected(item);
                    break;
                }
            }
            return true;
        }

        private void SetSelected(BattleGuideItemLogic item)
        {
            // Clicking the item that is already selected does nothing.
            if (selectedItem != item)
            {
                if (selectedItem != null)
                    selectedItem.SetSelected(false);

                selectedItem = item;

                item.SetSelected(true);
            }


        }
        #region dispose
        private bool mIsDisposed = false;
        public override void Dispose()
        {
            // The flag makes a second Dispose return at once, so the handlers are not removed
            // twice.
            if (!mIsDisposed)
            {
                mIsDisposed = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            RemoveEvent();
            guideItems = guideItems.TryDispose();
            selectedItem = selectedItem.TryDispose();
            tapTxt = tapTxt.TryDispose();
        }
        #endregion
    }
}
