/*
 * Shows reload progress for a skill. StartReLoad passes the entity and skill id to the
 * UpdateReloadProgress component on the panel root, which fills the progress image each frame.
 * Hiding or destroying the panel resets that component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX {
    public class ReLoadBulletView : BasePanel {
        private Image mReloadBulletProcesUi;
        private UpdateReloadProgress mUpdateReloader;

        private bool mDispose = false;

        public ReLoadBulletView() {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.RELOAD_BULLTE_UI_PATH);
        }

        public override void Init() {
            // The component is taken from the panel's own transform, so the prefab needs
            // UpdateReloadProgress at its root; without it, Reset and StartReLoad hit a null
            // reference.
            mUpdateReloader = m_tran.GetComponent<UpdateReloadProgress>();
        }
        public override void InitEvent() {
            mReloadBulletProcesUi = GetChildUIScript<Image>("Image");
        }

        public override void OnShow() {
        }
        /// <summary>
        /// 开始换弹
        /// </summary>
        /// <param name="entity">人物对象</param>
        /// <param name="skillId">技能ID</param>
        public void StartReLoad(ViewEntity entity, int skillId)
        {
            mUpdateReloader.SetData(entity, skillId);
            mUpdateReloader.StartReload = true;
        }
        public override void OnBack() {

        }

        public override void OnDestroy() {
            Reset();
        }

        public override void OnHide() {
            Reset();
        }

        private void Reset()
        {
            mUpdateReloader.Reset();
        }

        public override void Update() {

        }

        /// <summary>
        /// Runs once, then releases both references.
        /// </summary>
        public override void Dispose() {
            if (!mDispose) {
                mDispose = true;
            } else {
                return;
            }

            base.Dispose();

            mReloadBulletProcesUi = mReloadBulletProcesUi.TryDispose();
            mUpdateReloader = mUpdateReloader.TryDispose();
        }
    }
}
