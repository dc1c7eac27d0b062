/*
 * Scene component that shows a set of path-guide objects and hides them again after a delay set
 * per scene mode. SetHideTimeOut shows the guides and schedules the hide on BattleTimer's
 * LateTimer. Dispose cancels that timeout and clears the list, and OnDestroy calls Dispose.
 * Current points at the live instance between Awake and Dispose.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using TBL;
using X_Mode = TBL.X_Mode;

namespace DRALEBEX
{
    public class PathGuideLogic : MonoBehaviour, System.IDisposable
    {
        public List<GameObject> GuideList = new List<GameObject>();

        public static PathGuideLogic Current = null;
        Action<TimeoutInfo> mHidePathGuide;
        bool mDispose = false;

        #region U3D Loop Method

        void Awake()
        {
            Current = this;
            
            // Cached once so the same delegate instance is passed to SetTimeout and to
            // TryRemoveLateTimerTimeOut.
            mHidePathGuide = HidePathGuide;
        }

        void Start()
        {

        }

        #endregion

        public void SetHideTimeOut()
        {
            // An empty list schedules nothing.
            if (this.GuideList.Count > 0)
            {
                this.ShowAndHide(true);

                var mode = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
                X_Mode.Data.Values valueCfg = null;
                // If the mode has no X_Mode entry, the guides stay shown with no timeout.
                if (X_Mode.Data.map.TryGetValue(mode, out valueCfg))
                {
                    var delayTime = valueCfg.path_guide_time;
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(mHidePathGuide, delayTime);
                }
            }
        }

        void ShowAndHide(bool value)
        {
            var icnt = this.GuideList.Count;
            for (int i = 0; i < icnt; i++)
            {
                var go = this.GuideList[i];
                go.SetActive(value);
            }
        }

        void HidePathGuide(TimeoutInfo ti)
        {
            this.ShowAndHide(false);
        }

        public void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;

                // The timer is touched only if its singleton exists, so teardown does not create
                // it.
                if (SimpleSingleton<BattleTimer>.HasInstance())
                {
                    BattleTimer.TryRemoveLateTimerTimeOut(mHidePathGuide);
                }

                Current = null;
                this.mHidePathGuide = null;
                // Whatever TryDispose returns replaces the list.
                this.GuideList = this.GuideList.TryDispose();
            }
        }

        void OnDestroy()
        {
            Dispose();
        } 
    }
}
