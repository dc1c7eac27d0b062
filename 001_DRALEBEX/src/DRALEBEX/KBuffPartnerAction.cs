/*
 * Base for actions bound to one buff. Start adds the buff with a callback that claims it by
 * setting its Partner to this action, and the action keeps running only while that claim holds.
 * Reset forcibly removes the buff if it is still claimed.
 */
using System;

namespace DRALEBEX
{
    public abstract class KBuffPartnerAction : KBaseAction
    {
        private Action<KOpBuff> mAddBuff_BeforeStart;
        protected KOpBuff buff;
        protected abstract int BuffID { get; }
        protected abstract KernalEntity Target { get; }

        public KBuffPartnerAction()
        {
            // Built once, so every Start passes the same delegate to AddBuff.
            mAddBuff_BeforeStart = AddBuff_BeforeStart;
        }

        protected virtual void ChangeValue_BeforeBuffStart(KOpBuff buff) { }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            AddBuff(BuffID, Target, mAddBuff_BeforeStart);
        }

        private void AddBuff_BeforeStart(KOpBuff buff)
        {
            this.buff = buff;
            this.buff.Partner = this;
            ChangeValue_BeforeBuffStart(buff);
        }

        protected override KActionResult UpdateSelf()
        {
            // If another action has become the buff's partner, this one ends.
            if (buff.Partner != this)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        protected override void Reset()
        {
            base.Reset();
            if (buff != null && buff.Partner == this)
            {
                buff.ForceRemove = true;
                buff = null;
            }
        }
    }
}
