/*
 * Runs an asynchronous scene load and reports a 0–100 bar value through the
 * "GAME_LOAD_BATTLE_SCENE_PROCESS" panel command. StartLoadScene starts the load with activation
 * held back and registers two per-frame handlers on GlobalLogic.gLateTimer. One handler eases the
 * shown value toward the real progress and allows activation at 100; the other waits for the load
 * to finish and raises "SCENE_LOAD_OVER". When resources also load, the scene fills the first half
 * of the bar and UpdataProgress drives the second half through a third handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace DRALEBEX
{
    public class LoadingSlider : IDisposable
    {
        /// <summary>
        /// Static, so it gates StartLoadScene across every instance.
        /// </summary>
        public static bool mIsLoading = false;
        public Slider progress;
        public Text progressValue;

        AsyncOperation op = null;

        WaitForSeconds wait = new WaitForSeconds(0.02f);

        string mLoadingSceneName;
        int mPprogressValue;

        /// <summary>
        /// Share of the bar given to the scene load: 0.5 when resources also load, else 1.0.
        /// </summary>
        float mLoadCoefficient = 1.0f;

        private float mGlobalProgress = 0.0f;

        public Action mAddLoadAction;

        private bool isLoadRrsRunning = false;
        private float curProgress = 0.0f;

        private bool mDisposed = false;

        #region 帧事件 逻辑

        private Func<float, bool> mUpdate;
        /// <summary>
        /// Each SetUpdate_ method treats its field as the registration marker, so a repeated add
        /// does not register twice. A handler that finishes clears its own field, so a later remove
        /// skips it and a later add registers anew.
        /// </summary>
        private void SetUpdate_Update(bool add)
        {
            if (add)
            {
                if (mUpdate == null)
                {
                    mUpdate = Update;
                    GlobalLogic.gLateTimer.AddUpdateHandler(mUpdate);
                }
            }
            else
            {
                if (mUpdate != null)
                {
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(mUpdate);
                    mUpdate = null;
                }
            }
        }

        private Func<float, bool> mUpdateLoadResProcess;
        private void SetUpdate_LoadResProcess(bool add)
        {
            if (add)
            {
                if (mUpdateLoadResProcess == null)
                {
                    mUpdateLoadResProcess = UpdateLoadResProcess;
                    GlobalLogic.gLateTimer.AddUpdateHandler(mUpdateLoadResProcess);
                }
            }
            else
            {
                if (mUpdateLoadResProcess != null)
                {
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(mUpdateLoadResProcess);
                    mUpdateLoadResProcess = null;
                }
            }
        }

        private Func<float, bool> mUpdateLoadSceneProcessValue;
        private void SetUpdate_LoadSceneProcessValue(bool add)
        {
            if (add)
            {
                if (mUpdateLoadSceneProcessValue == null)
                {
                    mUpdateLoadSceneProcessValue = UpdateLoadSceneProcessValue;
                    GlobalLogic.gLateTimer.AddUpdateHandler(mUpdateLoadSceneProcessValue);
                }
            }
            else
            {
                if (mUpdateLoadSceneProcessValue != null)
                {
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(mUpdateLoadSceneProcessValue);
                    mUpdateLoadSceneProcessValue = null;
                }
            }
        }

        private bool UpdateLoadSceneProcessValue(float deltaTime)
        {
            if (op == null)
            {
                mUpdateLoadSceneProcessValue = null;
                return true;
            }

            // For example, op.progress 0.45 gives 45. Unity holds progress at 0.9 while
            // allowSceneActivation is false, so from there the target is forced to 100.
            int index = (int)(op.progress * 100);
            if (op.progress < 0.9f)
            {
                if (mPprogressValue < index)
                {
                    mPprogressValue++;
                }
            }
            else
            {
                index = 100;
                if (mPprogressValue < index)
                {
                    mPprogressValue++;
                }
                else
                {
                    op.allowSceneActivation = true;
                    mUpdateLoadSceneProcessValue = null;
                    return true;
                }

            }


            // With coefficient 0.5, a shown value of 45 is sent as 22 (22.5 truncated by the uint
            // cast), so this phase tops out at 50.
            uint x1 = (uint)(mPprogressValue * mLoadCoefficient);

            PanelEvents.notifier.DispatchCmdFloat("GAME_LOAD_BATTLE_SCENE_PROCESS", (float)x1);

            return false;
        }

        public void UpdataProgress(float progress)
        {
            // Maps resource progress 0..1 onto the rest of the bar. With coefficient 0.5, progress
            // 0.4 gives 50 + 0.4 * 50 = 70; with 1.0 the span is 0 and the target is always 100.
            // Only the first call starts the handler, at 100 * mLoadCoefficient; later calls only
            // move the target.
            float n = (1.0f - mLoadCoefficient) * 100.0f;
            mGlobalProgress = 100.0f * mLoadCoefficient + progress * n;
            if (!isLoadRrsRunning)
            {
                isLoadRrsRunning = true;
                curProgress = 100.0f * mLoadCoefficient;
                SetUpdate_LoadResProcess(true);
            }
        }

        public float GetCurPorgress()
        {
            return mGlobalProgress;
        }

        private bool UpdateLoadResProcess(float delatTime)
        {
            // Climbs by 1 per tick toward mGlobalProgress. With coefficient 1.0 it starts at 100,
            // so the first tick ends the phase without dispatching.
            if (curProgress < 100.0f)
            {
                if (curProgress < mGlobalProgress)
                {
                    ++curProgress;
                }
            }
            else
            {
                isLoadRrsRunning = false;
                mUpdateLoadResProcess = null;
                return true;
            }

            PanelEvents.notifier.DispatchCmdFloat("GAME_LOAD_BATTLE_SCENE_PROCESS", curProgress);

            return false;
        }

        public void StartLoadScene(string sceneName, bool needLoadRes)
        {
            if (!mIsLoading)
            {
                mIsLoading = true;
                mLoadCoefficient = needLoadRes ? 0.5f : 1.0f;
                op = SceneManager.LoadSceneAsync(sceneName);
                op.allowSceneActivation = false;
                mPprogressValue = 0;

                SetUpdate_Update(true);
                SetUpdate_LoadSceneProcessValue(true);
            }
        }

        /// <summary>
        /// op is set only between StartLoadScene and the tick where Update sees the load finish.
        /// </summary>
        public void AllowSceneActive()
        {
            op.allowSceneActivation = true;
        }

        private bool Update(float deltaTime)
        {
            if (op != null && op.isDone)
            {
                mIsLoading = false;
                // Clearing op also ends UpdateLoadSceneProcessValue at its next null check.
                op = null;

                E_GameEvent.sNotifier.DispatchCmd("SCENE_LOAD_OVER", null);
                mUpdate = null;
                return true; 
            }
            return false;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Runs once. All three handlers are removed before the fields are released through
        /// DisposeExt.TryDispose, and mIsLoading is cleared only if a load is still held in op.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;

            if (op != null)
            {
                mIsLoading = false;
            }

            SetUpdate_Update(false);
            SetUpdate_LoadResProcess(false);
            SetUpdate_LoadSceneProcessValue(false);

            this.progress = DisposeExt.TryDispose(this.progress);
            this.progressValue = DisposeExt.TryDispose(this.progressValue);
            this.op = DisposeExt.TryDispose(this.op);
            this.mAddLoadAction = DisposeExt.TryDispose(this.mAddLoadAction);
        }

        #endregion Dispose
    }
}
