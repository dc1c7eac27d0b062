/*
 * Shows a tip for a MysterId's entry in the mystery box config near a given screen point. OnShow
 * takes a MysterItemTipsParam from the first panel parameter. SetTipsData then fills the
 * description and item name from config tables and sizes the background to the text, and
 * SetPanelData converts the screen point into the panel's local space and moves the tip there.
 * Init must have run first, because both steps use the children it looks up. Dispose releases the
 * references once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelMysterItemTipsView : BasePanelAdapter
    {
        private MysterItemTipsParam mParam;

        private RectTransform mRectTrans;
        private RectTransform mBgRectTrans;

        private GameObject mTipsView;
        private Text mTipName;
        private Text mTipDesc;

        private bool mIsDisposed;

        public PanelMysterItemTipsView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_MYSTERITEM_TIPS);
        }

        public override void Init()
        {
            base.Init();
            mRectTrans = m_go.GetComponent<RectTransform>();
            mTipsView = FindChildObj("ItemClick");
            mBgRectTrans = mTipsView.GetRectTransform();

            mTipName = mTipsView.GetChildUIScript<Text>("ItemName");
            mTipDesc = mTipsView.GetChildUIScript<Text>("ItemDesc");
        }

        public override void InitEvent() { base.InitEvent(); }

        public override void OnHide() { base.OnHide(); }

        public override void OnShow()
        {
            // Without a usable first parameter, nothing is filled or moved.
            if(m_params != null && m_params.Length > 0 && m_params[0] != null)
            {
                mParam = m_params[0] as MysterItemTipsParam;

                SetTipsData();
                SetPanelData();
            }
        }
        private void SetTipsData()
        {
            dataconfig.x_mysterybox_conf data = MysteryBoxConfigExt.GetMysterBoxData(mParam.MysterId);

            mTipDesc.SetTextById(data.description);
            // The background height follows the description: preferredHeight plus 80, so a
            // description 120 units tall gives 200. The width stays unchanged.
            mBgRectTrans.sizeDelta = new Vector2(mBgRectTrans.sizeDelta.x, mTipDesc.preferredHeight + 80);

            TBL.X_Item.Data.Values itemData;
            // If item_id1 has no entry in the item table, the name text is left as it was.
            if (TBL.X_Item.Data.map.TryGetValue(data.item_id1, out itemData))
            {
                mTipName.SetTextById(itemData.name);
                UIGlobalFunction.Instance.SetTextAttrByLine(mTipName, 2, false);
            }
        }
        private void SetPanelData()
        {
            Vector2 mousePoint = mParam.ScreenPos;
            Vector2 temPos = Vector2.zero;

            // The conversion needs the Canvas2 camera; without it the tip is not moved.
            Camera mUICameraView = UICanvasManager.Instance.CameraCanvas2;
            if (null == mUICameraView)
            {
                return;
            }

            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTrans, mousePoint, mUICameraView, out temPos))
            {
                // Shifts the tip 250 units right of the point in local space, so a point
                // converting to (10, 40) places it at (260, 40).
                temPos.x += 250;
                mTipsView.transform.SetAnchoridPosition(temPos);
            }
        }

        public override void Dispose()
        {
            if(mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;

            base.Dispose();

            mParam = mParam.TryDispose();

            mRectTrans = mRectTrans.TryDispose();

            mTipsView = mTipsView.TryDispose();
            mTipName = mTipName.TryDispose();
            mTipDesc = mTipDesc.TryDispose();

            mBgRectTrans = mBgRectTrans.TryDispose();
        }
    }
}
