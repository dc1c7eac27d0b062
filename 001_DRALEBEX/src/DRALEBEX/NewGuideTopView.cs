using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The strong guide's overlay: one for the run, made on first use. Each guide step shows its
    /// config's overlay (the same view the weak guide uses) on the target, with the screen's extra
    /// note in the item tips; a new config replaces the previous overlay. The block mask is the
    /// one WeakGuideTopView shares.
    /// </summary>
    public class NewGuideTopView : IDisposable
    {
        private static NewGuideTopView sInstance;

        private WeakGuideTopView mView;
        private TBL.X_NewGuide.Data.Values mConfig;

        public static bool IsInited
        {
            get { return sInstance != null; }
        }

        public static NewGuideTopView Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new NewGuideTopView();
                }
                return sInstance;
            }
        }

        public GuideItemEffect mItemEffect
        {
            get { return mView != null ? mView.mItemEffect : null; }
        }

        public void ShowGuide(TBL.X_NewGuide.Data.Values config, GameObject target = null, Action endFunc = null, string additionalDesc = null)
        {
            bool firstInit = false;
            if (mView == null || mConfig != config)
            {
                mView = mView.TryDispose();
                mConfig = config;
                mView = new WeakGuideTopView(config);
                firstInit = true;
            }
            mView.ShowGuide(target, endFunc, firstInit);
            if (target != null && additionalDesc != null)
            {
                mView.mItemEffect.ShowTips(config, additionalDesc);
            }
        }

        public void HideGuide()
        {
            if (mView != null)
            {
                mView.HideGuide();
            }
        }

        public bool IsActive()
        {
            return mView != null && mView.IsActive();
        }

        public static void AddBlock()
        {
            WeakGuideTopView.AddBlock();
        }

        public static void RemoveBlock()
        {
            WeakGuideTopView.RemoveBlock();
        }

        public static bool HasBlock()
        {
            return WeakGuideTopView.HasBlock();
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
