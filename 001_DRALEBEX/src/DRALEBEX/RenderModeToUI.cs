/*
 * Renders a spawned copy of ModePrefab into RenderTexture through its own camera, so a 3D model
 * can be shown on UI. Start sets this up only when both the prefab and the texture are assigned.
 * Init instantiates the model, creates or reuses the camera, and then places the model. OnDestroy
 * removes both objects this component created.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 修改将模型渲染到UI
    /// </summary>
    public class RenderModeToUI : MonoBehaviour
    {
        public RenderTexture RenderTexture;
        public GameObject ModePrefab;
        public bool Orthographic;
        public int CameraProjectionSize;

        public Vector3 CameraPos;
        public Vector3 CameraRotation;

        public Vector3 ModePosition;
        public Vector3 ModeRotation;
        Camera mCamera;
        GameObject mModel;
        private void Start()
        {
            if (null != ModePrefab && null != RenderTexture)
            {
                Init();
            }
        }
        private void OnDestroy()
        {
            if (null != mCamera)
            {
                Destroy(mCamera.gameObject);
            }
            if (null != mModel)
            {
                Destroy(mModel);
            }
        }
        void Init()
        {
            if (null != ModePrefab)
            {
                GameObject go = GameObject.Instantiate(ModePrefab);
                mModel = go;
                if (null != go)
                {
                    CreateCamera();
                    go.transform.position = ModePosition;
                    go.transform.rotation = Quaternion.Euler(ModeRotation);
                }
            }
        }
        /// <summary>
        /// Reuses the existing camera if there is one and applies every setting again, so a second
        /// call updates the camera instead of adding another one.
        /// </summary>
        private void CreateCamera()
        {
            if (null == mCamera)
            {
                // The camera object has no parent, so OnDestroy removes it explicitly along with
                // this component.
                mCamera = new GameObject().AddComponent<Camera>();
            }
            if (null != mCamera)
            {
                mCamera.name = "3DModeToUICamera";
                mCamera.transform.position = CameraPos;
                mCamera.transform.rotation = Quaternion.Euler(CameraRotation);
                // A solid-color clear wipes the texture on every frame. CameraProjectionSize only
                // takes effect when Orthographic is true.
                mCamera.clearFlags = CameraClearFlags.SolidColor;
                mCamera.targetTexture = RenderTexture;
                mCamera.orthographic = Orthographic;
                mCamera.orthographicSize = CameraProjectionSize;
            }
        }
    }
}
