/*
 * Event data that tells the receiver to force-stop one skill, identified by SkillID. It
 * round-trips through a binary stream as a single Int32 after the base header. It is recycled
 * through a per-side pool, and Release resets SkillID to 0 before returning the object to the pool
 * its stamped side flag names.
 */
using System.IO;

namespace DRALEBEX
{
    public sealed class KVSkillForceStop : EventData
    {
        public int SkillID;

        public KVSkillForceStop() : base((byte)EventId.SkillForceStop)
        {
            // The same event id is passed to the base constructor and then set again through
            // SetType.
            SetType((byte)EventId.SkillForceStop);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            SkillID = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(SkillID);
        }

        /// <summary>
        /// Reset must come before Put, so the next GetNode never sees the old SkillID.
        /// </summary>
        public override void Release()
        {
            base.Release();

            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.SkillForceStopPool : SimpleSingleton<VMCache>.Instance.DataPool.SkillForceStopPool;

            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();

            SkillID = 0;
        }

        public class Pool : XPool<KVSkillForceStop>
        {
            private bool KernalOrDisplay;

            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            /// <summary>
            /// Uses the inherited Get, since this pool does not hide it, and stamps the side flag
            /// on the node.
            /// </summary>
            public KVSkillForceStop GetNode()
            {
                KVSkillForceStop node = this.Get();
                node.SetKernalOrDisplay(KernalOrDisplay);
                return node;
            }
        }
    }
}
