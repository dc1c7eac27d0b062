/*
 * Supplies empty virtual bodies for every member of IGuideObserve and IDisposable, so a guide step
 * class can derive from it and override only the calls it needs.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class GuideObserveAdapter : IGuideObserve, IDisposable
    {
        #region IGuideObserve 成员

        public virtual void Setup(TBL.X_NewGuide.Data.Values data)
        {

        }

        public virtual void StartGuide()
        {

        }
        public virtual void EndGuide(bool playNext = true)
        {

        }
        public virtual void Pause(bool closeGuideView = true)
        {

        }
        /// <summary>
        /// Unless overridden, a step never reports itself ended.
        /// </summary>
        public virtual bool IsEnd()
        {
            return false;
        }

        /// <summary>
        /// Unless overridden, callers get null here, because this class does not keep the data
        /// given to Setup.
        /// </summary>
        public virtual TBL.X_NewGuide.Data.Values GetConfig()
        {
            return null;
        }

        #endregion

        #region IDisposable 成员

        public virtual void Dispose()
        {

        }

        #endregion
    }
}
