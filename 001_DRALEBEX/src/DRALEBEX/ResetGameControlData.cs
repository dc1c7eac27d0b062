/*
 * Field-less event data that signals a reset of game control. Only its event id matters. It is
 * pooled per side, and Release returns it to the ResetGameControlDataPool of KernalCache or
 * VMCache, depending on its stamped flag.
 */
namespace DRALEBEX
{
    public class ResetGameControlData : EventData
    {
        public ResetGameControlData() : base((byte)EventId.ResetGameControl)
        {

        }

        /// <summary>
        /// There is no Reset call and no Reset override, since the class has no fields of its own.
        /// Only base.Release runs before the object goes back.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // Chooses the whole KVDataPool for the side first, then its pool for this type.
            KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : SimpleSingleton<VMCache>.Instance.DataPool;
            dataPool.ResetGameControlDataPool.Put(this);
        }

        public class Pool : XPool<ResetGameControlData>
        {
            private bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            /// <summary>
            /// Stamps the node with this pool's side, so its Release finds the matching pool.
            /// </summary>
            public ResetGameControlData GetNode()
            {
                ResetGameControlData node = this.Get();
                node.SetKernalOrDisplay(KernalOrDisplay);
                return node;
            }
        }
    }
}
