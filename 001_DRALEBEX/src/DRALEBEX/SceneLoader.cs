/*
 * Lazily created singleton that starts a scene load and forwards progress to it. StartLoad creates
 * a fresh LoadingSlider, registers UpdateLoadProgress for "SCENE_RES_PROGRESS" events and then
 * starts loading. Each progress event passes its float value to the current slider.
 */
namespace DRALEBEX
{
    public class SceneLoader
    {
        private static SceneLoader sInstance = null;

        public static SceneLoader Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = new SceneLoader();
                }

                return sInstance;
            }
        }

        // 加载场景进度条
        private LoadingSlider loader;
        private static bool mInitedEvent;

        private void InitEvent()
        {
            E_GameEvent.sNotifier.Regist("SCENE_RES_PROGRESS", UpdateLoadProgress);
        }
        /// <summary>
        /// 开始加载场景
        /// </summary>
        /// <param name="sceneName"> 场景名字</param>
        /// <param name="needLoadRes">是否需要预加载资源</param>
        public void StartLoad(string sceneName, bool needLoadRes)
        {
            if (!mInitedEvent)
            {
                mInitedEvent = true;
            }
           
            // The slider is assigned before the listener is registered and the load starts, so
            // progress events raised during the start already have a target.
            loader = new LoadingSlider();
            InitEvent();
            loader.StartLoadScene(sceneName, needLoadRes);
        }

        private void UpdateLoadProgress(ref EventArguments e)
        {
            // Progress that arrives before any load has started is dropped.
            if (loader != null)
            {
                float progress = (float)(e.param as FloatValue);
                loader.UpdataProgress(progress);
            }
        }
    }
}
