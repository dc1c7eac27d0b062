/*
 * Conditional keeps a list of BaseTrigger objects and, when Check is called, tests each trigger's
 * Matched and runs either mCallback on success or mCallback2 on failure, skipping whichever is
 * null. MatchOne succeeds if any trigger matches, MatchAll if every one does, DismatchOne if any
 * fails to match, and DismatchAll if none match. Each loop stops at the first trigger that decides
 * the outcome, so later triggers are not evaluated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX {
    public class BaseTrigger {
        public List<Func<bool>> mConditions = new List<Func<bool>>();

        public BaseTrigger() { }

        protected void Reset()
        {
            mConditions.Clear();
        }

        /// <summary>
        /// The base version reports false, so a trigger that does not override it never satisfies
        /// MatchOne or MatchAll and always satisfies DismatchOne and DismatchAll.
        /// </summary>
        public virtual bool Matched()
        {
            return false;
        }
    }

    public class Conditional
    {
        public List<BaseTrigger> mTrigers = new List<BaseTrigger>();

        public Action mCallback {
            get;
            set;
        }

        public Action mCallback2 {
            get;
            set;
        }

        /// <summary>
        /// Only mCallback can be set here; mCallback2 must be assigned through its property.
        /// </summary>
        public Conditional(Action callback = null) {
            mCallback = callback;
        }

        public virtual void Check()
        {

        }
    }

    public class MatchOne:Conditional {
        public MatchOne(Action callback) : base(callback) { }

        /// <summary>
        /// An empty list, or one where no trigger matches, runs mCallback2.
        /// </summary>
        public override void Check() {
            foreach (BaseTrigger trigger in mTrigers) {
                if (trigger.Matched()) {
                    if (mCallback != null) {
                        mCallback();
                    }
                    return;
                }
            }
            if (mCallback2 != null) {
                mCallback2();
            }
        }
    }

    public class MatchAll:Conditional {
        public MatchAll(Action callback) : base(callback) { }

        /// <summary>
        /// valid starts true, so an empty list counts as all matched and runs mCallback.
        /// </summary>
        public override void Check() {
            bool valid = true;
            for (int i = 0, imax = mTrigers.Count; i < imax; ++i) {
                BaseTrigger trigger = mTrigers[i];
                if (!trigger.Matched()) {
                    valid = false;
                    break;
                }
            }
            if (valid) {
                if (mCallback != null) {
                    mCallback();
                }
            } else {
                if (mCallback2 != null) {
                    mCallback2();
                }
            }
        }
    }

    public class DismatchOne:Conditional {
        public DismatchOne(Action callback) : base(callback) { }

        /// <summary>
        /// If every trigger matches, or the list is empty, mCallback2 runs.
        /// </summary>
        public override void Check() {
            for (int i = 0, imax = mTrigers.Count; i < imax; ++i) {
                BaseTrigger trigger = mTrigers[i];
                if(!trigger.Matched()) {
                    if(mCallback != null) {
                        mCallback();
                    }
                    return;
                }
            }
            if (mCallback2 != null) {
                mCallback2();
            }
        }
    }

    public class DismatchAll:Conditional {
        public DismatchAll(Action callback) : base(callback) { }

        /// <summary>
        /// Any matching trigger means failure; with zero triggers nothing matches, so mCallback
        /// runs.
        /// </summary>
        public override void Check() {
            var valid = true;
            for (int i = 0, imax = mTrigers.Count; i < imax; ++i) {
                BaseTrigger trigger = mTrigers[i];
                if (trigger.Matched()) {
                    valid = false;
                    break;
                }
            }
            if (valid) {
                if (mCallback != null) {
                    mCallback();
                }
            }else {
                if (mCallback2 != null) {
                    mCallback2();
                }
            }
        }
    }
}
