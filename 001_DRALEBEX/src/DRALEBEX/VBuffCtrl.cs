/*
 * Tracks one buff instance's cooldown, both on its scene object and in a countdown UI. After Init
 * stores the transform and view data, Update reads the Vector3 for mInstID from the current
 * frame's scene data. In that vector, x is elapsed time, y is total time, and z equal to 1 marks
 * cooldown. While cooling, the object is shown and the countdown hidden; otherwise the object is
 * hidden and the countdown follows its position.
 */
using System;
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 不能添加VComponent组件：底层会找不到该单位而报错
    /// </summary>
    public class VBuffCtrl : IDisposable
    {
        public Transform mTransform;
        public int mInstID;
        public bool mIsInCountDown_UI;
        /// <summary>
        /// 每个BuffActionView中所对应的UI倒计时组件
        /// </summary>
        private HpBuffCountDown mUILogic;
        //是否处于冷却状态
        private bool mIsCoolDown;
        //冷却经过的时间
        private float mElaspedTime;
        //冷却总时间
        private float mTotalTime;
        private GameViewData mViewData;
        private bool mIsDisposed;
        public VBuffCtrl()
        {
        }
        public void Init(Transform tf)
        {
            mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            mTransform = tf;
        }
        public void Update(float t)
        {
            // Nothing happens before Init or when the id is absent from BuffInfos, so the last
            // values are kept.
            if (mViewData != null)
            {
               VMSceneData sceneData = mViewData.CurFrameBuffer.mSceneData;
               if (sceneData != null)
                {
                    XDictionary<int,Vector3> buffInfos = sceneData.BuffInfos;
                    if (buffInfos.ContainsKey(mInstID))
                    {
                        UpdateInfo(buffInfos[mInstID]);
                    }
                }
            }
        }

        private void UpdateInfo(Vector3 v)
        {
            // Only an exact 1 in z counts as cooldown; any other value means not cooling.
            bool curIscoolDown = (v.z == 1.0f);
            mElaspedTime = v.x;
            mTotalTime = v.y;
            // Visibility changes only on a state change. The countdown UI is created the first
            // time the state turns from cooling to not cooling, and is reused after that.
            if (mIsCoolDown!=curIscoolDown)
            {
                mIsCoolDown = curIscoolDown;
                mTransform.gameObject.SetActive2(mIsCoolDown);
                if (mIsCoolDown)
                {
                    if (mUILogic != null)
                    {
                        mUILogic.SetActive(false);
                    }
                }
                else
                {
                    if (mUILogic == null)
                    {
                        mUILogic = new HpBuffCountDown();
                    }
                    mUILogic.SetActive(true);
                }
            }
            if (!mIsCoolDown && mUILogic != null && mUILogic.IsActive)
            {
                mUILogic.UpdatePos(mTransform.position);
                // Position, a vertical gap of 0.4 and progress are pushed on every update while
                // the countdown is visible.
                mUILogic.ChangePosYGap(0.4f);
                mUILogic.UpdateProgress(mElaspedTime, mTotalTime);
            }
        }
        public float GetElaspedTime()
        {
            return mElaspedTime;
        }
        public float GetTotalTime()
        {
            return mTotalTime;
        }
        public bool IsCoolDown()
        {
            return mIsCoolDown;
        }     
        public void Dispose()
        {
            // Repeated Dispose calls return here, so cleanup runs once.
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            mUILogic = mUILogic.TryDispose();
        }
    }
}
