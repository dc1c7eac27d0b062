/*
 * Shows a countdown bar in screen space that follows a world position. The constructor loads and
 * instantiates a prefab under the life bar parent and finds its ProgressBar image. Callers then
 * move it with UpdatePos, nudge it with ChangePosYGap, set its fill with UpdateProgress, and
 * release it with Dispose.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HpBuffCountDown : System.IDisposable
    {
        // const var

        const string ITEM_PATH = "UI/UIpanel/Battle/Prefab/HpBuffCountDown";

        // variable

        GameObject mObj;

        Image mProgressBar;

        bool mDisposed = false;

        // constructor

        public HpBuffCountDown()
        {
            // Loads the prefab by path, then instantiates it under the life bar parent at unit
            // scale.
            ResLoader resLoader = ResManager.Instance.Load(ITEM_PATH, false);

            mObj = Object.Instantiate(resLoader.mMainAsset) as GameObject;
            mObj.transform.SetParent(Uimanager.Ins.lifeBarParent);
            mObj.transform.localScale = Vector3.one;

            mProgressBar = mObj.GetChildUIScript<Image>("ProgressBar");
        }

        // interface

        public void UpdatePos(Vector3 pos)
        {
            if (mObj != null)
            {
                Camera camera = UICanvasManager.Instance.CameraCanvas;
				// If either camera is missing, the bar keeps its last position.
				if (null == camera || VCameraCtrl.GameCamera == null)
				{
					return;
				}
                // Maps a world point to the screen with the game camera, then back to world space
                // with the UI canvas camera.
                Vector3 p = VCameraCtrl.GameCamera.WorldToScreenPoint(pos);
                p = camera.ScreenToWorldPoint(p);
                mObj.transform.position = p;
            }
        }

        public void ChangePosYGap(float yGap)
        {
            if (mObj != null)
            {
                Vector3 pos = mObj.transform.position;
                // Adds to the current height, so repeated calls accumulate until UpdatePos resets
                // the position.
                pos.y += yGap;
                mObj.transform.position = pos;
            }
        }

        public void UpdateProgress(float now, float max)
        {
            if (mProgressBar != null)
            {
                // The fill is a fraction of the maximum, for example 3 of 10 gives 0.3.
                mProgressBar.fillAmount = now / max;
            }
        }

        public void SetActive(bool value)
        {
            if (mObj != null)
            {
                mObj.SetActive2(value);
            }
        }

        public bool IsActive
        {
            get
            {
                if (mObj != null)
                {
                    return mObj.activeSelf;
                }
                return false;
            }
        }

        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            mObj = mObj.TryDispose();

            mProgressBar = mProgressBar.TryDispose();
        }
    }
}
