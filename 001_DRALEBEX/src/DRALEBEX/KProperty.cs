/*
 * Base for property blocks attached to an entity model: SetParent stores the owner, Reset does
 * nothing unless overridden, and Dispose drops the owner reference.
 */
using System;


namespace DRALEBEX
{
    public class KProperty : IDisposable, IResetable
    {
        public KernalEntityModel Parent;

        public KProperty()
        {

        }

        public void SetParent(KernalEntityModel kem)
        {
            this.Parent = kem;
        }



        public virtual void Reset()
        {

        }

        public virtual void Dispose()
        {
            this.Parent = null;
        }
    }
}
