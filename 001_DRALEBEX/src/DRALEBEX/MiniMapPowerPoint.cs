/*
 * Shows a hero's health as a fill bar on the minimap. Each Update reads current and maximum HP
 * from the entity's UI info and sets the fill to their ratio. It then passes the alive state to
 * SetIsActive, which calls UpdatePos only when that state flips. Instances come from and go back
 * to a pool.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 地图战力点
    /// </summary>
    public class MiniMapPowerPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapPowerPoint";

        private Image mBar;

        /// <summary>
        /// Starts false, so the first reading of a living hero triggers UpdatePos.
        /// </summary>
        private bool mIsActive;
        bool mDisposed;
        public static readonly XPool<MiniMapPowerPoint> sPool = new XPool<MiniMapPowerPoint>();

        protected override void Init()
        {
            mBar = mObj.GetChildUIScript<Image>("BG/FG");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);
        }

        public override void Update()
        {
            UpdateHp();
        }

        // 设置血条是否显示
        private void SetIsActive(bool value)
        {
            // Repeating the same value does nothing, so UpdatePos runs once for each death or
            // revival.
            if (mIsActive != value)
            {
                mIsActive = value;
                UpdatePos();
            }
        }

        // 更新血量
        private void UpdateHp()
        {
            if (mEntity != null && mEntity.Model != null)
            {
                HeroUiInfo info = mEntity.Model.UiInfo;
                if (info != null)
                {
                    float curHp = info.CurHp;
                    float maxHp = info.MaxHp;
                    // Example: 300 of 1200 HP gives a fill of 0.25.
                    float percent = curHp / maxHp;
                    mBar.fillAmount = percent;

                    // Alive state is passed on only when UI info exists, after the bar is set.
                    SetIsActive(!mEntity.Model.IsDead);
                }
            }
        }

        public override void Release()
        {
            base.Release();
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
            mBar = mBar.TryDispose();
        }
    }
}
