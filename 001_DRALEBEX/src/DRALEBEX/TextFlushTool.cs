/*
 * Caches formatted text for a UI Text and writes it only when its inputs change. The generic
 * subclasses compare new values with the stored ones through IEquatable, rebuild the string with a
 * handler delegate or with String.Format on the stored pattern, then call UpdateValue. In
 * immediate mode the text is written at once. In discontinue mode the base registers with
 * BattleTimer's For03S list and only marks itself dirty, and Call writes the text later. Dispose
 * unregisters, drops the label and lets subclasses drop their handler.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 泛型刷新类(复杂刷新类，无泛型)
    /// </summary>
    public abstract class TextFlushToolBase : IDisposable, IDiscontinuityUpdateItem
    {
        private Text                        mText;
        /// <summary>
        /// True only while registered with For03S. It chooses deferred or immediate writing and
        /// tells Dispose whether to unregister.
        /// </summary>
        private bool                        mInUpdateList;
        /// <summary>
        /// Format pattern used by String.Format; the handler constructors pass an empty string
        /// here.
        /// </summary>
        protected string                    mOrigine = String.Empty;
        protected string                    mStr = String.Empty;
        protected bool                      mDirty;
        /// <summary>
        /// False until the first SetValue, so the first call always formats even if the value
        /// equals the default. ResetValue clears it to force the next write.
        /// </summary>
        protected bool                      mSetValue;
        protected bool                      mDisposed;

        public TextFlushToolBase(Text label, string str, bool discontinue = false)
        {
            mText = label;
            mOrigine = str;
            mDirty = false;
            mSetValue = false;

            if (discontinue)
            {
                mInUpdateList = true;
                // Registration happens in the constructor and is undone only in Dispose, so a
                // deferred instance stays in the list until it is disposed.
                SimpleSingleton<BattleTimer>.Instance.For03S.AddItem(this);
            }
        }

        /// <summary>
        /// Blanks the label and forces the next SetValue to format and write, even for an unchanged
        /// value. mStr keeps its previous content.
        /// </summary>
        public void ResetValue()
        {
            mSetValue = false;
            if (null != mText)
            {
                mText.text = string.Empty;
            }
        }

        protected void UpdateValue()
        {
            if (mInUpdateList)
            {
                mDirty = true;
            }
            else
            {
                FlushNow();
            }
        }

        public void FlushNow()
        {
            if (mDisposed == false)
            {
                // When the label is null or mStr.Filled() is false, the write is skipped, yet the
                // dirty flag is still cleared.
                if (null != mText && mStr.Filled())
                {
                    mText.SetText(mStr);
                }
                mDirty = false;
            }
        }

        /// <summary>
        /// Timer callback: it writes only if a value changed since the last write and the object is
        /// not disposed.
        /// </summary>
        void IDiscontinuityUpdateItem.Call()
        {
            if (mDisposed == false && mDirty)
            {
                FlushNow();
            }
        }

        public void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            if (mInUpdateList)
            {
                mInUpdateList = false;
                SimpleSingleton<BattleTimer>.Instance.For03S.RemoveItem(this);
            }
            mText = null;
            OnDespose();
        }

        protected virtual void OnDespose() {}
    }

    /// <summary>
    /// 一个泛型参数
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public class TextFlushTool<TValue> : TextFlushToolBase
        where TValue : IEquatable<TValue>
    {
        private stringHandler mHandler;
        private TValue mTValue;

        public TextFlushTool(Text label, string str, bool discontinue = false) : base(label, str, discontinue) { }
        public TextFlushTool(Text label, stringHandler handler, bool discontinue = false) : base(label, String.Empty, discontinue)
        {
            mHandler = handler;
        }

        public void SetValue(TValue tValue)
        {
            if (mDisposed) return;
            // Equals is called on the stored value. For example, SetValue(5) followed by
            // SetValue(5) formats once, and SetValue(6) formats again.
            if (mSetValue == false || !mTValue.Equals(tValue))
            {
                mSetValue = true;
                mTValue = tValue;
                if (null != mHandler)
                {
                    // A handler takes priority over the pattern.
                    mStr = mHandler(mTValue);
                }
                else
                {
                    // For example, the pattern "HP {0}" with the value 5 gives "HP 5".
                    mStr = String.Format(mOrigine, mTValue);
                }
                UpdateValue();
            }
        }

        protected override void OnDespose() 
        {
             mHandler = null; 
        }
     

        public delegate string stringHandler(TValue T);
    }

    /// <summary>
    /// 二个泛型参数
    /// </summary>
    public class TextFlushTool<TValue, UValue> : TextFlushToolBase
        where TValue : IEquatable<TValue>
        where UValue : IEquatable<UValue>
    {
        private stringHandler mHandler;
        private TValue mTValue;
        private UValue mUValue;

        public TextFlushTool(Text label, string str, bool discontinue = false) : base(label, str, discontinue) { }

        public TextFlushTool(Text label, stringHandler handler, bool discontinue = false) : base(label, String.Empty, discontinue)
        {
            mHandler = handler;
        }

        public void SetValue(TValue tValue, UValue uValue)
        {
            if (mDisposed) return;
            // A change in either argument rebuilds the string, and both are stored together.
            if (mSetValue == false || !mTValue.Equals(tValue) || !mUValue.Equals(uValue))
            {
                mSetValue = true;
                mTValue = tValue;
                mUValue = uValue;

                if (null != mHandler)
                {
                    mStr = mHandler(tValue, uValue);
                }
                else
                {
                    mStr = String.Format(mOrigine, tValue, uValue);
                }

                UpdateValue(); 
            }
        }

        protected override void OnDespose() { mHandler = null; }

        public delegate string stringHandler(TValue T, UValue U);
    }

    /// <summary>
    /// 三个泛型参数
    /// </summary>
    public class TextFlushTool<TValue, UValue, VValue> : TextFlushToolBase
        where TValue : IEquatable<TValue>
        where UValue : IEquatable<UValue>
        where VValue : IEquatable<VValue>
    {
        private stringHandler mHandler;
        private TValue mTValue;
        private UValue mUValue;
        private VValue mVValue;

        public TextFlushTool(Text label, string str, bool discontinue = false) : base(label, str, discontinue) { }
        public TextFlushTool(Text label, stringHandler handler, bool discontinue = false) : base(label, String.Empty, discontinue)
        {
            mHandler = handler;
        }

        public void SetValue(TValue tValue, UValue uValue, VValue vValue)
        {
            if (mDisposed) return;

            // A change in any one of the three arguments rebuilds the string, and all three are
            // stored together.
            if (mSetValue == false || !mTValue.Equals(tValue) || !mUValue.Equals(uValue) || !mVValue.Equals(vValue))
            {
                mSetValue = true;
                mTValue = tValue;
                mUValue = uValue;
                mVValue = vValue;

                if (null != mHandler)
                {
                    mStr = mHandler(tValue, uValue, vValue);
                }
                else
                {
                    mStr = String.Format(mOrigine, tValue, uValue, vValue);
                }

                UpdateValue();
            }
        }

        protected override void OnDespose() { mHandler = null; }
    
        public delegate string stringHandler(TValue T, UValue U, VValue V);
     }
}
