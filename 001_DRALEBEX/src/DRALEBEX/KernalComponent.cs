/*
 * Base for entity components, holding the owning Entity and a disposed flag. Dispose runs
 * OnDispose only once and clears Entity afterward, so subclasses can still use Entity inside
 * OnDispose. By default OnUpdate returns true and Reset does nothing.
 */
using System;




namespace DRALEBEX
{
    public class KernalComponent : System.IDisposable, IResetable, IUpdateItemLogic
    {
        public KernalEntity Entity;
        protected bool mDisposed = false;

        public KernalComponent()
        {
        }

        public void SetEntity(KernalEntity entity)
        {
            Entity = entity;
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            OnDispose();
            Entity = null;
        }
        protected virtual void OnDispose()
        {
        }

        public virtual bool OnUpdate()
        {
            return true;
        }

        public virtual void Reset()
        {

        }
    }
}
