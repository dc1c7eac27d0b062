/*
 * Runs battle loading without a view of its own. It owns a LoadingSlider, starts loading the scene
 * named by the global map name, forwards progress values to it, and hides or destroys the panel
 * named "PanelLoadBattleView". Dispose can be called repeatedly and releases the slider.
 */
namespace DRALEBEX
{
    using System;

    public class LoadingSliderNoView : IDisposable
    {
        private LoadingSlider loader;
        private bool mIsDisposed;
        public LoadingSliderNoView()
        {
            this.loader = new LoadingSlider();
        }

        public virtual void Dispose()
        {
            if (this.mIsDisposed)
            {
                return;
            }
            this.mIsDisposed = true;
            this.loader = DisposeExt.TryDispose<LoadingSlider>(this.loader);
        }

        public void OnDestory()
        {
            UIPanelManager.DestroyPanel("PanelLoadBattleView");
        }

        public void OnHide()
        {
            UIPanelManager.HidePanelByNameFromStack("PanelLoadBattleView", true);
        }

        public void StartLoad()
        {
            if (this.loader != null)
            {
                this.loader.StartLoadScene(SimpleSingleton<DataManager>.Instance.GlobalData.MapName, true);
            }
        }

        public void UpdateLoadProgress(float processValue)
        {
            this.loader.UpdataProgress(processValue);
        }
    }
}
