/*
 * Drives a three-stage animation on an Animator: a prepare clip that gives way to a loop clip
 * after its duration, and a finish clip whose duration ends in a caller callback. Each clip is
 * cross-faded on layers 0 and 1, and the stage changes are scheduled on the battle timer.
 * Instances and their Record entries come from pools: Get hands out a player, the caller sets
 * mAnimator and the stage parameters before Play, and Release returns it, clearing records and
 * bumping a generation counter so timeouts scheduled earlier are ignored.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class MultiAnimPlayer
    {
        /// <summary>
        /// Clip name plus the delay that is passed to the timer before the next stage; instances
        /// are pooled through sPool.
        /// </summary>
        public class Record
        {
            public Record() { }

            public String mActName;
            public float mTime;

            public Record Set(String actName, float during)
            {
                mActName = actName;
                mTime = during;
                return this;
            }

            public static readonly XPool<Record> sPool = new XPool<Record>();
        }

        public Record mPrepare;
        public Record mLoop;
        public Record mFinshed;

        Action mFinishCallBack;


        public MultiAnimPlayer()
        {
            BindTimeoutHandlers();
        }

        /// <summary>
        /// The timeout handlers act only while mGeneration is the one they were bound in, so a
        /// timeout set before Reset does nothing on the reused instance.
        /// </summary>
        void BindTimeoutHandlers()
        {
            int tGen = mGeneration;
            mOnFinishActTimeout = ti => { if (tGen == mGeneration) OnFinishActTimeout(ti); };
            mOnPrepareActTimeout = ti => { if (tGen == mGeneration) OnPrepareActTimeout(ti); };
        }

        public static readonly XPool<MultiAnimPlayer> sPool = new XPool<MultiAnimPlayer>();

        public static MultiAnimPlayer Get()
        {
            var tMAP = sPool.Get();
            // Cleared so Release works again on a reused instance; otherwise its guard would
            // return at once.
            tMAP.mReleased = false;
            return tMAP;
        }

        void Reset()
        {
            mFinishCallBack = null;
            mAnimator = null;
            mFinishCallBack = null;

            ReleaseRecord(ref mPrepare);
            ReleaseRecord(ref mLoop);
            ReleaseRecord(ref mFinshed);

            // Example: handlers bound with generation 0 may still be pending; after the increment
            // mGeneration is 1, so they do nothing, and the rebound handlers capture 1.
            mGeneration++;
            BindTimeoutHandlers();
        }

        void ReleaseRecord(ref Record record)
        {
            if (record != null)
            {
                Record.sPool.Put(record);
                record = null;
            }
        }

        public void SetPrepareParam(String actName, float t)
        {
            mPrepare = Record.sPool.Get().Set(actName, t);
        }

        public void SetLoopParam(String actName, float t)
        {
            mLoop = Record.sPool.Get().Set(actName, t);
        }

        public void SetFinishParam(String actName, float t)
        {
            mFinshed = Record.sPool.Get().Set(actName, t);
        }

        XTimer mTimer = SimpleSingleton<BattleTimer>.Instance.Timer;
        const float CROSS_TIME = 0.25f;
        public void Play()
        {
            // With a prepare record, its timeout later switches to the loop clip; with none, the
            // loop clip starts at once; with neither, nothing plays. mAnimator must be set first.
            if (mPrepare != null)
            {
                mAnimator.CrossFade(mPrepare.mActName, CROSS_TIME, 0);
                mAnimator.CrossFade(mPrepare.mActName, CROSS_TIME, 1);
                mTimer.SetTimeout(mOnPrepareActTimeout, mPrepare.mTime);
            }
            else if (mLoop != null)
            {
                mAnimator.CrossFade(mLoop.mActName, CROSS_TIME, 0);
                mAnimator.CrossFade(mLoop.mActName, CROSS_TIME, 1);
            }
        }

        public bool IsLooping
        {
            get;
            private set;
        }

        Action<TimeoutInfo> mOnFinishActTimeout;
        Action<TimeoutInfo> mOnPrepareActTimeout;

        public void ChangeToFinished(Action fnCallback = null)
        {
            // If the finish record or the animator is missing, fnCallback is not stored and will
            // not run.
            if (mFinshed != null && mAnimator != null)
            {
                mFinishCallBack = fnCallback;
                mAnimator.CrossFade(mFinshed.mActName, CROSS_TIME, 0);
                mAnimator.CrossFade(mFinshed.mActName, CROSS_TIME, 1);
                mTimer.SetTimeout(mOnFinishActTimeout, mFinshed.mTime);
            }
        }

        void OnFinishActTimeout(TimeoutInfo ti)
        {
            if (mOnFinishActTimeout != null)
            {
                if (mFinishCallBack != null)
                {
                    mFinishCallBack();
                    // Cleared after the call so a later timeout cannot run it again.
                    mFinishCallBack = null;
                }
            }
        }

        void OnPrepareActTimeout(TimeoutInfo ti)
        {
            if (mLoop != null)
            {
                mAnimator.CrossFade(mLoop.mActName, CROSS_TIME, 0);
                mAnimator.CrossFade(mLoop.mActName, CROSS_TIME, 1);
            }
        }

        public Animator mAnimator;


        bool mReleased = false;
        int mGeneration = 0;
        public void Release()
        {
            // Stops a second Release from putting the same instance into the pool twice.
            if (mReleased)
            {
                return;
            }

            mReleased = true;
            sPool.Put(this);
            Reset();
        }
    }
}
