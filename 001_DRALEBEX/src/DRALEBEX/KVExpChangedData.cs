/*
 * Event data that carries an experience amount and the way it was added. It is encoded to and
 * decoded from a binary stream and is recycled through a pool that records whether it belongs to
 * the kernel side or the display side. Release resets the fields and returns the object to
 * whichever side's KVDataPool the stamped flag names.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class KVExpChangedData : EventData
    {
        public int Exp; // 经验值
        public int AddExpMode; // 增加类型
        public KVExpChangedData() : base((byte)EventId.ExpChanged)
        {
            
        }

        public void CopyFrom(KernalEntityModel model)
        {
        }

        /// <summary>
        /// Reads fields in exactly the order Encode writes them, after the base header: Exp, then
        /// AddExpMode, each as a 32-bit int.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            Exp = In.ReadInt32();
            AddExpMode = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(Exp);
            Out.Write(AddExpMode);
        }

        /// <summary>
        /// base.Release runs first, then Reset, then the object goes back to the pool.
        /// KernalOrDisplay true sends it to KernalCache's pool and false to VMCache's pool.
        /// </summary>
        public override void Release()
        {
            base.Release();

            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.KVExpChangedPool : SimpleSingleton<VMCache>.Instance.DataPool.KVExpChangedPool;

            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();

            Exp = 0;
            // -1 rather than 0 marks a released or fresh object as having no add mode.
            AddExpMode = -1;
        }

        public class Pool : XPool<KVExpChangedData>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            /// <summary>
            /// Declaring a void Get hides XPool.Get on this type, so callers must use GetNode or
            /// GetFromPool. The methods below call base.Get() explicitly for that reason.
            /// </summary>
            [Obsolete("Use GetNode instead")]
            public void Get()
            {
                
            }

            /// <summary>
            /// Returns a node without stamping the side flag, so its later Release picks the pool
            /// from whatever KernalOrDisplay already holds.
            /// </summary>
            public KVExpChangedData GetFromPool()
            {
                return base.Get();
            }

            public KVExpChangedData GetNode()
            {
                KVExpChangedData node = base.Get();
                node.SetKernalOrDisplay(Kernal);
                return node;
            }
        }
    }
}
