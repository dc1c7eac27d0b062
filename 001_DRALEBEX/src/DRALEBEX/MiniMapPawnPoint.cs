/*
 * Marks a minion on the minimap as a dot, red for enemies and blue otherwise. Instances are reused
 * through the class's own pool. Placement comes from MiniMapBasePoint, and this class only sets
 * the colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 地图小兵点
    /// 不需要额外更新任何状态
    /// </summary>
    public class MiniMapPawnPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapPawnPoint";

        private Image point;
        bool mDisposed;

        public static readonly XPool<MiniMapPawnPoint> sPool = new XPool<MiniMapPawnPoint>();

        protected override void Init()
        {
            point = mObj.GetChildUIScript<Image>("Point");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);

            // The colour is chosen once, after base.SetData binds the entity, and is not changed
            // by later updates.
            point.color = IsEnemy ? Color.red : Color.blue;
        }

        public override void Release()
        {
            base.Release();
            // Returned to the pool after base cleanup, to be handed out again for another minion.
            sPool.Put(this);
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            base.Dispose();
            point = point.TryDispose();
        }
    }
}
