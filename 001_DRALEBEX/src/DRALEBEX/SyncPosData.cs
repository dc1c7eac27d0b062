/*
 * A pooled event with no payload beyond the base EventData fields. The entity ID starts at -1 and
 * Reset puts it back to -1. GetNode records which cache's pool Release returns the object to.
 */
using System.IO;
namespace DRALEBEX
{
    public class SyncPosData : EventData
    {
        public SyncPosData() : base(E_EventDataType.SyncPosData)
        {
            SetEntityId(-1);
        }

        public override void Release()
        {
            base.Release();

            Reset();
            var pool = KernalOrDisplay ? KernalCache.Instance.DataPool.SyncPosPool : SimpleSingleton<VMCache>.Instance.DataPool.SyncPosPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();

            SetEntityId(-1);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);


        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);


        }

        public class Pool : XPool<DRALEBEX.SyncPosData>
        {
            public bool KernalOrDisplay;

            public Pool(bool kernal)
            {
                KernalOrDisplay = kernal;
            }

            
            /// <summary>
            /// Hides the inherited Get for callers typed as this Pool, steering them to GetNode,
            /// which also sets the cache flag.
            /// </summary>
            [System.Obsolete("Use GetNode instead")]
            public new void Get()
            {

            }

            /// <summary>
            /// Hands out an instance without setting the cache flag, so Release goes by whatever
            /// flag the instance has at that point.
            /// </summary>
            public SyncPosData GetFromPool()
            {
                return base.Get();
            }

            public SyncPosData GetNode()
            {
                SyncPosData data = base.Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }


        }
    }
}
