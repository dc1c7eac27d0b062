/****相机抖动功能关联组件描述****/


using UnityEngine;
using System.Collections.Generic;
using TBL;
using X_CarmaAnimation = TBL.X_CarmaAnimation;

namespace DRALEBEX
{
    /// <summary>
    /// Plays camera-shake animations by table id and returns the camera to idle once the entry's
    /// duration runs out; Start must run before any shake, because the rig needs MainCamera and
    /// CameraTF.
    /// </summary>
    public class ModeShowCameraShakeCtrl : MonoBehaviour
    {
        #region 成员变量

        //相机空闲状态的动画名称
        private const string Shake_Idle_AnimName = "camera_zoom_light";

        //相机震动的游戏对象路径
        private const string ShakeGameObjectPath = "Scene/CameraShake";

        //摄像机震动的动画
        private Animator ShakeAnim;

        //摄像机的transform变换
        private Transform CameraTF;

        //摄像机对象
        private Camera MainCamera;

        //震动的剩余时长
        private float ShakeStopTime = 0f;
        #endregion

        #region 成员方法

        /// <summary>
        /// Loads the shake prefab, puts it under the camera's old parent at zero offset and moves
        /// the camera beneath it, restoring the camera's local position so the view does not jump;
        /// the prefab's Animator then moves the camera through its new parent.
        /// </summary>
        private void CreateShakeGameObject()
        {
            string path = ShakeGameObjectPath;
            ResLoader res = ResManager.Instance.Load(path, false);
            GameObject tempGO = GameObject.Instantiate((GameObject)res.mMainAsset);
            Transform parent = CameraTF.parent;
            Vector3 localPos = MainCamera.transform.localPosition;
            tempGO.transform.SetParent(parent, false);
            tempGO.transform.localPosition = Vector3.zero;
            MainCamera.transform.SetParent(tempGO.transform, true);
            MainCamera.transform.localPosition = localPos;
            ShakeAnim = tempGO.GetComponent<Animator>();
        }

        /// <summary>
        /// 播放震动
        /// </summary>
        /// <param name="id">X_CarmaAnimation中的震动id</param>
        public void PlayShake(int id)
        {
            // The shake rig is built on first use only.
            if (null == ShakeAnim)
            {
                CreateShakeGameObject();
            }
            Dictionary<int, X_CarmaAnimation.Data.Values> lst = X_CarmaAnimation.Data.map;
            // Ids not found in the table do nothing.
            if (lst.ContainsKey(id))
            {
                X_CarmaAnimation.Data.Values value = X_CarmaAnimation.Data.map[id];
                string shakeName = value.AnimName;
                if (ShakeAnim!=null)
                {
                    // A shake already running is sent back to idle before the new animation
                    // starts.
                    if(ShakeStopTime>0)
                    {
                        StopShake();
                        ShakeStopTime = 0;
                    }
                    ShakeAnim.Play(shakeName);
                }
                // The timer is set from During even when no Animator was found, so ShakeTimeUpdate
                // still counts it down.
                ShakeStopTime = value.During;
            }
        }

        public void StopShake()
        {
            if (ShakeStopTime > 0)
            {
                ShakeStopTime = 0;
            }
            if(ShakeAnim != null)
            {
                // The idle animation plays even when no shake was running.
                ShakeAnim.Play(Shake_Idle_AnimName);
            }
           
        }

        //帧更新震动剩余时长
        public void ShakeTimeUpdate(float deltaTime)
        {
            // Counts down only while a shake is active; During 0.5 at 0.2 per frame reaches -0.1
            // on the third frame, which plays idle and clears the timer.
            if (ShakeStopTime > 0f)
            {
                ShakeStopTime -= deltaTime;
                if (ShakeStopTime <= 0f)
                {
                    StopShake();
                    ShakeStopTime = 0;
                }
            }
        }
        
        #endregion

        #region unity回调
        // Use this for initialization
        void Start()
        {
            MainCamera = GetComponent<Camera>();
            CameraTF = MainCamera.transform;
        }

        // Update is called once per frame
        void Update()
        {
            ShakeTimeUpdate(Time.deltaTime);
        }
        #endregion

    }
}
