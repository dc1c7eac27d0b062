/*
 * A pooled marker on the mini-map panel that removes itself after a set time. Get takes an
 * instance from a shared static pool and loads its prefab. Start arms a late-timer timeout whose
 * length comes from the constant table. When the timeout fires, the timer handle is disposed and
 * Release returns the marker to the pool. Update and UpdatePos do nothing, so the marker stays
 * wherever SetPos last put it.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class MiniMapWarningLightTipsPoint : MiniMapBasePoint
    {
        private TimeoutInfo mTi;
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapWarningLightTipsPoint";
        private static readonly XPool<MiniMapWarningLightTipsPoint> sPool = new XPool<MiniMapWarningLightTipsPoint>();
        private BasePanel mPanel;

        public MiniMapWarningLightTipsPoint()
        { 
        }

        public static MiniMapWarningLightTipsPoint Get()
        {
            MiniMapWarningLightTipsPoint ins = sPool.Get();
            ins.InitResources(RES_PATH, false);
            return ins;
        }

        protected override void Init()
        {
            // Binds the marker to the mini-map view; SetLightPointOrder does nothing unless this
            // turns out to be a PanelMiniMapView.
            mPanel = GameLogic.Instance.mUILogic.mMiniMap.mView;
        }
        
        public override void Start()
        {
            base.Start();
        
            LFixed time = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.MINIMAP_LIGHT_TIPS_TIME);
            mTi = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnTimeoutToRemove, (float)time);
        }

        public override void Update()
        {
        }
        
        public override void UpdatePos()
        {
        }

        public void SetPos(Vector3 pos)
        {
            // Before the prefab is loaded there is no object to move, so the call is dropped.
            if (null == mObj)
                return;

            mObj.transform.localPosition = MapConfigData.GetMiniMapPos(pos);
        }

        private void OnTimeoutToRemove(TimeoutInfo ti)
        {
            mTi = mTi.TryDispose();
            Release();
        }

        public override void Release()
        {
            base.Release();
            sPool.Put(this);
        }

        public void SetLightPointOrder()
        {
            var view = mPanel as PanelMiniMapView;
            if (view == null)
                return;

            var panelCanvas = view.mPanelCanvas;
            // One above the panel canvas order so every SortingOrderChange child draws over the
            // map; for example, canvas order 10 gives 11.
            int sortingOrder = panelCanvas.sortingOrder + 1;
            
            var orderChanges = mObj.GetComponentsInChildren<SortingOrderChange>();
            foreach (var oc in orderChanges)
            {
                oc.mSortingOrder = sortingOrder;
            }
        }
        /// <summary>
        /// Guarded so that a second Dispose does not dispose the timer again.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
                return;

            base.Dispose();

            mPanel = null;
            mTi = mTi.TryDispose();
        }
    }
}
