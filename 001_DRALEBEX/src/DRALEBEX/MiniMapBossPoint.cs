/*
 * Shows a pooled minimap marker for a boss that switches between a "MyTeam" and an "Enemy" child
 * image. Update polls the bound model each frame and calls UpdateTeamView only when the model's
 * teammate state changes. Release returns the instance to sPool for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MiniMapBossPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapBossPoint";
        public static readonly XPool<MiniMapBossPoint> sPool = new XPool<MiniMapBossPoint>();

        Image myTeam;
        Image enemy;
        /// <summary>
        /// Starts false, so a fresh marker shows the enemy image until Update sees the model report
        /// a teammate.
        /// </summary>
        bool mIsMyTeam = false;

        protected override void Init()
        {
            myTeam = mObj.GetChildUIScript<Image>("MyTeam");
            enemy = mObj.GetChildUIScript<Image>("Enemy");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);
            UpdateTeamView();
        }

        void UpdateTeamView()
        {
            if (mIsMyTeam)
            {
                myTeam.gameObject.SetActive2(true);
                enemy.gameObject.SetActive2(false);
            }
            else
            {
                myTeam.gameObject.SetActive2(false);
                enemy.gameObject.SetActive2(true);
            }
        }

        public override void Update()
        {
            base.Update();

            if (IsVisible && mEntity != null && mEntity.Model != null)
            {
                bool isMyTeam = mEntity.Model.IsMyTeamate();

                // Comparing first keeps the two SetActive2 calls to the frames where the team
                // actually changes.
                if (mIsMyTeam != isMyTeam)
                {
                    mIsMyTeam = isMyTeam;
                    UpdateTeamView();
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
            // Returning early keeps the child images from being disposed a second time.
            if (mIsDisposed)
            {
                return;
            }

            base.Dispose();

            myTeam = myTeam.TryDispose();
            enemy = enemy.TryDispose();
        }
    }
}
