/*
 * A pooled event with no payload beyond the base EventData fields; Pool.GetNode records which
 * cache owns each instance, and Release resets it and puts it back in that cache's pool.
 */
using System.IO;
namespace DRALEBEX
{
    public class UpdateOldViewPosData : EventData
    {
        public UpdateOldViewPosData()
            : base((byte)7)
        {

        }

        public override void Release()
        {
            Reset();
            // Both branches yield this class's Pool, picked by the flag GetNode set.
            var pool = KernalOrDisplay ? KernalCache.Instance.DataPool.UpdateOldViewPosDataPool : (UpdateOldViewPosData.Pool)SimpleSingleton<VMCache>.Instance.DataPool.UpdateOldViewPosDataPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);


        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);


        }


        public class Pool : XPool<DRALEBEX.UpdateOldViewPosData>
        {
            public bool KernalOrDisplay;

            public Pool(bool kernal)
            {
                KernalOrDisplay = kernal;
            }


            /// <summary>
            /// Hides XPool's Get for callers typed as this Pool; GetNode is the path that also sets
            /// the cache flag.
            /// </summary>
            [System.Obsolete("Use GetNode instead")]
            public new void Get()
            {

            }

            public UpdateOldViewPosData GetFromPool()
            {
                return base.Get();
            }

            public UpdateOldViewPosData GetNode()
            {
                UpdateOldViewPosData data = base.Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }

        }
    }
}
