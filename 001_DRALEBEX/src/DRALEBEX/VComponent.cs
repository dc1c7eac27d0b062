/*
 * Base class for the per-entity view components. It holds the ViewEntity and an Enabled flag, and
 * exposes virtual hooks (Init, Update, OnEventRecv, FlushImmediately, Reset) for subclasses to
 * override. Dispose runs OnDispose at most once. Release resets the component and drops its entity
 * so the instance can be pooled.
 */
using System;


namespace DRALEBEX
{
    public class VComponent : IDisposable, IReleaseable,IResetable
    {
        public bool Enabled = false;
        protected VMCache Cache { get { return SimpleSingleton<VMCache>.Instance; } }
        public ViewEntity Entity { get; private set; }
        public virtual void SetEnabled(bool val) { Enabled = val; }
        /// <summary>
        /// 设置entity
        /// </summary>
        /// <param name="entity"></param>
        public void SetEntity(ViewEntity entity) { Entity = entity; }

        /// <summary>
        /// Entity and Enabled are set before the protected Init hook runs, so overrides can rely on
        /// Entity being present.
        /// </summary>
        public void Init(ViewEntity entity)
        {
            Entity = entity;
            Enabled = true;
            Init();
        }
        public virtual void OnEventRecv(EventData ed) { }
        #region Disposable
        protected bool mDisposed { get; private set; }
        /// <summary>
        /// mDisposed makes a second Dispose call return at once, without running OnDispose again.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
                mDisposed = true;
            else
                return;
            OnDispose();
        }

        protected virtual void OnDispose()
        {
            Entity = Entity.TryDispose();
        }
        #endregion

        #region Releaseable
        /// <summary>
        /// Reset runs while Entity is still set, so overrides of Reset can still reach the entity
        /// before it is cleared.
        /// </summary>
        public virtual void Release()
        {
            Reset();

            Entity = null;
        }
        #endregion
        /// <summary>
        /// 供外界调用的update 接口
        /// </summary>
        /// <param name="t"></param>
        public virtual void Update(float t) { }

        public virtual void FlushImmediately() { }

        protected virtual void Init() { }

        public virtual void Reset()
        { }
    }
}
