/*
 * Event data that names one skill by SkillID as used. It is written and read as a single Int32
 * after the base header. It is pooled per side, and on Release it is reset and returned to the
 * KernalCache or VMCache pool, whichever its stamped flag selects.
 */
using System.IO;

namespace DRALEBEX
{
    public sealed class KVSkillUse : EventData
    {
        public int SkillID;

        public KVSkillUse() : base((byte)EventId.SkillUse)
        {
            // The same event id goes to the base constructor and to SetType.
            SetType((byte)EventId.SkillUse);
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
        /// base.Release, then Reset, then Put: the object enters the pool with SkillID already 0.
        /// </summary>
        public override void Release()
        {
            base.Release();

            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.SkillUsePool : SimpleSingleton<VMCache>.Instance.DataPool.SkillUsePool;

            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();

            SkillID = 0;
        }

        public class Pool : XPool<KVSkillUse>
        {
            private bool KernalOrDisplay;

            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            /// <summary>
            /// Stamps the node with the pool's side, so the object later goes back to this same
            /// pool.
            /// </summary>
            public KVSkillUse GetNode()
            {
                KVSkillUse node = this.Get();
                node.SetKernalOrDisplay(KernalOrDisplay);
                return node;
            }
        }
    }
}
