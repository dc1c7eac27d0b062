/*
 * Shows one received item with its icon, name and count, plays an effect, and closes when the
 * confirm button is clicked. OnShow reads the item id and count from the first two panel
 * parameters, fills the UIDescInfo, then raises the item's canvas above the panel's own. Init must
 * find the button and the item description before InitEvent hooks the click and OnShow fills them.
 * Dispose removes the click handlers before dropping the references.
 */
using UnityEngine;
using UnityEngine.UI;
using TBL;

namespace DRALEBEX
{
    public class PanelMysterShowItemView : BasePanelAdapter
    {
        private UIDescInfo ItemDesc;
        private GameObject mBtnSure;

        private int ItemCount;
        private int ItemId;
        private bool mIsDisposed;

        public PanelMysterShowItemView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MYSTER_SHOW_ITEM_VIEW);
        }

        public override void Init()
        {
            base.Init();
            mBtnSure = FindChildObj("ShowItem/BtnSure");
            ItemDesc = this.GetChildUIScript<UIDescInfo>("ShowItem/Item");
            mBtnSure.GetChildUIScript<Text>("Text").SetTextById(11010);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OnSureClick;
        }

        public override void OnShow()
        {
            base.OnShow();
            if(m_params!=null)
            {
                // Both parameters are unboxed as int, so the caller must pass boxed ints at
                // indexes 0 and 1.
                ItemId = (int)m_params[0];
                ItemCount = (int)m_params[1];
                SetItemInfo();
                // The effect is created at Vector3.zero under the panel's transform.
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGetRecord, m_tran, Vector3.zero);
                SetItemCanvas();
            }
        }

        public override void OnHide()
        {
           
            base.OnHide();
        }

        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;
            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);

            mBtnSure = mBtnSure.TryDispose();
            ItemDesc = ItemDesc.TryDispose();

            base.Dispose();
        }

        bool OnSureClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        private void SetItemInfo()
        {   
            TBL.X_Item.Data.Values itemData;

            // An unknown item id, or a missing description component, leaves the icon, count and
            // name unchanged.
            if (ItemDesc != null && TBL.X_Item.Data.map.TryGetValue(ItemId, out itemData))
            {
                ItemDesc.Icon.sprite = UIGlobalFunction.Instance.GetIconByItemId(ItemId);
                // The count is shown as "x 3" for a count of 3.
                ItemDesc.Count.SetText("x " + ItemCount);
                ItemDesc.Name.SetTextById(itemData.name);
            }
        }

        private void SetItemCanvas()
        {
            Canvas mCanvas = m_go.GetComponent<Canvas>();
            Canvas ItemCanvas = ItemDesc.GetComponent<Canvas>();
            // Sets the item canvas 30 above the panel canvas so the item draws over the panel's
            // own canvas; a panel at 100 gives the item 130.
            ItemCanvas.sortingOrder = mCanvas.sortingOrder + 30;
        }
    }
}
