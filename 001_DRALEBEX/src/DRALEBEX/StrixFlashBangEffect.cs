/*
 * Shows a full-screen flash built from a frozen snapshot. EnableEffect renders the game camera
 * once into a half-resolution texture and shows it on a quad parented 20 units in front of the
 * camera. OnUpdates, called with the elapsed time, sizes the quad to fill the view. It then steps
 * through fade-in, hold and fade-out, driving the shader's alpha and brightness, and finally hides
 * the quad. SetParams should come before EnableEffect, since the peaks and durations otherwise
 * stay zero.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 震撼弹造成的画面失神特效。
    /// </summary>
    public class StrixFlashBangEffect
    {
        enum Phase { FadeIn, Bright, FadeOut };

        private bool isActive;
        private bool isInit;

        private Camera gameCamera;
        private Transform gameCameraTrans;

        private RenderTexture captureRT;
        /// <summary>
        /// The camera size is shifted right by this amount, which halves it: a 1920x1080 camera
        /// gives a 960x540 texture.
        /// </summary>
        private const int DOWN_SAMPLE = 1; // 相当于2倍下采样
        private const float DISTANCE_FROM_CAM = 20f; // 屏幕矩形面片距离相机的距离

        private int idScreenShotTex;
        private int idBrightness;
        private int idAlpha;

        private float fadeinTime;
        private float brightDuration;
        private float fadeoutTime;
        private float maxBrightness;
        private float maxAlpha;
        private float timer;

        private GameObject panelObject;
        private Transform panelTrans;
        private Material panelMat;

        private Phase currentPhase;

        public StrixFlashBangEffect()
        {
        }

        /// <summary>
        /// maxAlpha is clamped to 0..1, so 1.4 becomes 1; brightness and durations are stored as
        /// given.
        /// </summary>
        public void SetParams(float maxBrightness, float maxAlpha, float fadeinTime, float brightDuration, float fadeoutTime)
        {
            this.maxBrightness = maxBrightness;
            this.maxAlpha = Mathf.Clamp01(maxAlpha);
            this.fadeinTime = fadeinTime;
            this.brightDuration = brightDuration;
            this.fadeoutTime = fadeoutTime;
        }

        public void EnableEffect()
        {
            // 第一次使用这个效果需要先初始化
            if (!isInit)
                Init();

            // 已经在使用则直接返回
            if (isActive)
                return;

            // 获取游戏镜头渲染结果成功才启用整个效果
            if (CaptureGameCamera())
            {
                panelObject.SetActive(true);
                isActive = true;

                // The snapshot is taken only here, so the effect shows the scene as it was at this
                // moment rather than the live view.
                panelMat.SetTexture(idScreenShotTex, captureRT);
                currentPhase = Phase.FadeIn;
                timer = 0f;
            }
        }

        public void DisableEffect()
        {
            // 未初始化直接返回
            if (!isInit)
                return;

            isActive = false;
            panelObject.SetActive(false);
        }

        public void Init()
        {
            // If no camera is found, isInit stays false and the next EnableEffect tries Init
            // again.
            gameCamera = VCameraCtrl.GameCamera;

            // 找不到游戏镜头则直接返回
            if (gameCamera == null)
                return;

            gameCameraTrans = gameCamera.transform;

            // 截取画面的RT分辨率为游戏镜头分辨率的一半
            captureRT = new RenderTexture(gameCamera.pixelWidth >> DOWN_SAMPLE, gameCamera.pixelHeight >> DOWN_SAMPLE, 24, RenderTextureFormat.ARGB32);

            // 初始化shader参数id
            idScreenShotTex = Shader.PropertyToID("_ScreenShotTex");
            idBrightness = Shader.PropertyToID("_Brightness");
            idAlpha = Shader.PropertyToID("_Alpha");

            // 创建一个Quad用于屏幕硕
            panelObject = GameObject.CreatePrimitive(PrimitiveType.Quad);
            panelObject.name = "Flash Bang Panel";
            // The primitive quad's collider is removed so the panel only renders.
            Object.Destroy(panelObject.GetComponent<MeshCollider>());

            // 使用屏幕硕材质
            panelMat = new Material(Shader.Find("Hzz/FlashBangEffect"));
            panelObject.GetComponent<MeshRenderer>().material = panelMat;

            // 设置面片变换为游戏镜头的子节点
            panelTrans = panelObject.transform;
            panelTrans.SetParent(gameCameraTrans, false);
            // The Z offset equals DISTANCE_FROM_CAM, which OnUpdates uses to size the quad.
            panelTrans.localPosition = new Vector3(0f, 0f, 20f);
            // LookRotation(forward) is the identity rotation, so the quad's visible side, which
            // faces -Z, points back at the camera.
            panelTrans.localRotation = Quaternion.LookRotation(Vector3.forward);
            panelObject.SetActive(false);

            isInit = true;
        }

        private bool CaptureGameCamera()
        {
            // 找不到游戏镜头则直接返回
            if (gameCamera == null)
                return false;

            // 渲染当前画面到 RT
            gameCamera.targetTexture = captureRT;
            gameCamera.Render();
            // Setting the target back to null sends the camera's output to the screen again, so
            // only this one frame lands in the texture.
            gameCamera.targetTexture = null;

            return true;
        }

        public void OnUpdates(float t)
        {
            if (!isInit || !isActive)
                return;

            // 缩放屏幕硕Quad面片以刚好覆盖屏幕
            float screenHeight = Mathf.Tan(gameCamera.fieldOfView / 2f * Mathf.Deg2Rad) * DISTANCE_FROM_CAM * 2f;
            float screenWidth = screenHeight * gameCamera.aspect;
            panelTrans.localScale = new Vector3(screenWidth, screenHeight, 1f);

            timer += t;

            switch (currentPhase)
            {
                case Phase.FadeIn:
                    // 淡入阶段
                    float rate = timer / fadeinTime;
                    panelMat.SetFloat(idAlpha, Mathf.Lerp(0f, maxAlpha, rate));
                    panelMat.SetFloat(idBrightness, Mathf.Lerp(1f, maxBrightness, rate));

                    // 淡入结束时切换到下一阶段
                    if (timer >= fadeinTime)
                    {
                        panelMat.SetFloat(idBrightness, maxBrightness);
                        currentPhase = Phase.Bright;
                        timer = 0f;
                    }

                    break;
                // During this phase alpha and brightness hold their values and only the timer
                // advances.
                case Phase.Bright:
                    // 白光停留阶段结束时切换到下一阶段
                    if (timer >= brightDuration)
                    {
                        currentPhase = Phase.FadeOut;
                        timer = 0f;
                    }

                    break;
                case Phase.FadeOut:
                    // 淡出阶段
                    panelMat.SetFloat(idAlpha, Mathf.Lerp(maxAlpha, 0f, timer / fadeoutTime));

                    // 淡出阶段结束隐藏效果
                    if (timer >= fadeoutTime)
                    {
                        timer = 0f;
                        DisableEffect();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clearing isInit makes the next EnableEffect build a new texture and quad.
        /// </summary>
        public void Dispose()
        {
            isInit = false;
            isActive = false;

            if (captureRT != null)
                GameObject.Destroy(captureRT);

            if (panelObject != null)
                GameObject.Destroy(panelObject);

            panelObject = null;
            panelTrans = null;
            gameCamera = null;
        }
    }
}
