using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The Steam build's guide overlay: one for the run, made on first use. A step shows its
    /// config's overlay on the target; the same config keeps its overlay, unless mClear is set,
    /// which makes the next ShowGuide drop the old overlay and build a fresh one.
    /// </summary>
    public class GuideTopViewForSteam : IDisposable
    {
        private static GuideTopViewForSteam sInstance;

        public bool mClear;

        private WeakGuideTopView mView;
        private TBL.X_NewGuide.Data.Values mConfig;

        public static GuideTopViewForSteam Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new GuideTopViewForSteam();
                }
                return sInstance;
            }
        }

        public void ShowGuide(TBL.X_NewGuide.Data.Values config, GameObject target)
        {
            bool firstInit = false;
            if (mView == null || mConfig != config || mClear)
            {
                mView = mView.TryDispose();
                mConfig = config;
                mView = new WeakGuideTopView(config);
                firstInit = true;
                mClear = false;
            }
            mView.ShowGuide(target, null, firstInit);
        }

        public void HideGuide()
        {
            if (mView != null)
            {
                mView.HideGuide();
            }
        }

        public void Dispose()
        {
            mView = mView.TryDispose();
            mConfig = null;
            if (sInstance == this)
            {
                sInstance = null;
            }
        }
    }
}
