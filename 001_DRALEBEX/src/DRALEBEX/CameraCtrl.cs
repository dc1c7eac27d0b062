/*
 * Holds camera tuning values and uses the mouse wheel to zoom the main camera by changing its
 * field of view in steps of 2. Zoom works only in the Steam UI mode, while skills can be used and
 * the current scene id is 2. Zooming in stops once the view is no longer above 20. Zooming out
 * stops at the field of view recorded in Start, so the starting view is the widest allowed.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class CameraCtrl : MonoBehaviour,IDisposable
    {
        public enum CameraFollowType
        {
            // 复活视角
            RebornView,
            // 复活后看话视角
            RebornNoteView,
            // 小地图视角
            MiniMapView,
            // 战斗开始视角
            BattleBegin
        }

        // The Spacing  摄像头固定的偏移
        public Vector3 Spacing = new Vector3(5.0f, 7.071f, -5.0f);
		
		// 固定偏移的缩放比 1280 * 720 分辨率下的默认值
		public float SpacingScale = 1.2857143f;

        // 限制摄像头角度
        public byte CameraNotFollow;
		// 减速度
		public float attenuationSpeed = 1f;
		// 延时时间
		public float delayTime = 0.2f;
		// 调用间隔时间
		public float intervalTime = 0.0033333334f;
        // 是否刷新Spacing
        public bool FlushSpacing = false;

        public System.Action OnUpdate;
        public float faceOffset;
        public float DeltaY;
        private bool mDispose;
        /// <summary>
        /// Zoom-out limit. Start replaces it with the main camera's actual field of view.
        /// </summary>
        private float originFieldView = 35;

        void Awake()
        {
        }
        void Start()
        {
            originFieldView = Camera.main.fieldOfView;
        }

        void Update()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI && InputHelper.CanUseSkill && DRALEBEX.DataManager.Instance.GlobalData.CurSceneName == 2)
            {
                // Each bound is checked before the step, so a value can end past it; from 21, one
                // zoom-in step gives 19.
                if (Input.GetAxis("Mouse ScrollWheel") > 0 && Camera.main.fieldOfView > 20)
                {
                    Camera.main.fieldOfView -= 2;
                }
                if(Input.GetAxis("Mouse ScrollWheel") < 0 && Camera.main.fieldOfView < originFieldView)
                {
                    Camera.main.fieldOfView += 2;
                }
            }
        }

        void OnDestroy()
        {
        }

        public virtual void Dispose()
        {
            
        }
    }
}
