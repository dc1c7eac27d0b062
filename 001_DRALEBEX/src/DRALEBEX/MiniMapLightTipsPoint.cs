/*
 * Shows a short-lived minimap marker that lights either a friendly or an enemy effect and removes
 * itself after a configured delay. Get takes an instance from a shared pool and loads its prefab.
 * Init caches the two effect children and the minimap view panel. Start picks the effect from
 * IsShowMyTeam and sets a one-shot timeout whose callback releases the point back to the pool.
 * Callers must set IsShowMyTeam before Start, because Release resets it to true. Update and
 * UpdatePos do nothing, so the marker stays wherever SetPos last put it.
 */
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 地图箭头点
    /// </summary>
    public class MiniMapLightTipsPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapLightTipsPoint";

        private GameObject mMyTeamEffect;
        private GameObject mEnemyEffect;

        /// <summary>
        /// Handle of the pending removal timeout, kept so the timeout can be disposed when it fires
        /// or when the point is disposed.
        /// </summary>
        private TimeoutInfo mTi;

        private BasePanel mPanel;


        public static MiniMapLightTipsPoint Get()
        {
            MiniMapLightTipsPoint point = sPool.Get();
            // Every pooled instance is bound to the same prefab path before it is handed out.
            point.InitResources(RES_PATH, false);

            return point;
        }

        // 队伍状态，是否友军
        public bool IsShowMyTeam = true;

        protected override void Init()
        {
            mMyTeamEffect = mObj.FindChildObj("MyTeamEffect");
            // Both effects start hidden, and Start turns on exactly one of them.
            mMyTeamEffect.SetActive2(false);

            mEnemyEffect = mObj.FindChildObj("EnemyEffect");
            mEnemyEffect.SetActive2(false);

            // Cached here so SetLightPointOrder can read the panel's canvas later.
            mPanel = GameLogic.Instance.mUILogic.mMiniMap.mView;
        }

        public override void Start()
        {
            base.Start();

            if (IsShowMyTeam)
            {
                if (mMyTeamEffect != null)
                {
                    mMyTeamEffect.SetActive2(true);
                }

                if (mEnemyEffect != null)
                {
                    mEnemyEffect.SetActive2(false);
                }

            }
            else
            {
                if (mMyTeamEffect != null)
                {
                    mMyTeamEffect.SetActive2(false);
                }

                if (mEnemyEffect != null)
                {
                    mEnemyEffect.SetActive2(true);
                }

            }

            // The duration is read from the constant table on each Start and cast from LFixed to
            // float for the timer.
            LFixed mEffectShowTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.MINIMAP_LIGHT_TIPS_TIME);
            mTi = BattleTimer.Instance.LateTimer.SetTimeout(OnTimeoutToRemove, (float)mEffectShowTime);
        }

        public override void Update()
        {

        }

        public override void UpdatePos()
        {
        }

        /// <summary>
        /// 设置预警的位置
        /// </summary>
        /// <param name="pos"></param>
        public void SetPos(Vector3 pos)
        {
            if (null == mObj)
            {
                return;
            }

            mObj.transform.localPosition = MapConfigData.GetMiniMapPos(pos);
        }

        private void OnTimeoutToRemove(TimeoutInfo ti)
        {
            // The handle is disposed before Release returns the instance to the pool, so a reused
            // point does not hold the old timeout.
            mTi = mTi.TryDispose();
            Release();
        }

        public override void Release()
        {
            base.Release();
            sPool.Put(this);
            // The flag is reset after the instance is back in the pool, so the next user gets the
            // friendly effect unless it sets the flag to false before Start.
            IsShowMyTeam = true;
        }

        public void SetLightPointOrder()
        {
            PanelMiniMapView mPanelView = mPanel as PanelMiniMapView;
            if (mPanelView != null)
            {
                var canvas = mPanelView.mPanelCanvas;
                // Child orders are placed one above the panel canvas: a canvas order of 10 gives
                // each SortingOrderChange in the marker an order of 11.
                var tempOrder = canvas.sortingOrder + 1;

                // When the panel is not a PanelMiniMapView, no child order changes.
                var orderList = mObj.GetComponentsInChildren<SortingOrderChange>();
                foreach (var tempOrders in orderList)
                {
                    tempOrders.mSortingOrder = tempOrder;
                }
            }
        }


        public override void Dispose()
        {
            // A second Dispose call returns here and does nothing.
            if (mIsDisposed)
            {
                return;
            }
            base.Dispose();

            mMyTeamEffect = mMyTeamEffect.TryDispose();
            mEnemyEffect = mEnemyEffect.TryDispose();

            mPanel = null;
            mTi = mTi.TryDispose();
        }

        private static readonly XPool<MiniMapLightTipsPoint> sPool = new XPool<MiniMapLightTipsPoint>();
    }
}
