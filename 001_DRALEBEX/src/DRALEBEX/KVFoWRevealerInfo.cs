/*
 * Event data that mirrors an entity's fog-of-war revealer settings: vision range, whether it has
 * vision, whether it is static, and a separate range for enemies. CopyFrom fills it from a kernel
 * entity model, Encode and Decode move it through a binary stream in a fixed order, and Release
 * resets it and puts it back into the pool of the side it was stamped with.
 */
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    public class KVFoWRevealerInfo : EventData
    {
        public float visionRange;
        /// <summary>
        /// Defaults to true both here and in Reset, so a recycled object reports vision until
        /// CopyFrom or Decode says otherwise.
        /// </summary>
        public bool hasFowVision = true;
        public bool isStatic;
        public float visionRangeForEnemy;

        public KVFoWRevealerInfo() : base((byte)EventId.HideInfo)
        {
        }

        /// <summary>
        /// Leaves every field unchanged when the model has no revealer info. A pooled object then
        /// keeps its reset values: range 0 and hasFowVision true.
        /// </summary>
        public void CopyFrom(KernalEntityModel model)
        {
            KFowRevealerInfo fowInfo = model.fowRevealerInfo;
            if (fowInfo == null) return;
            // The source ranges are cast to float, which is also the width written by Encode.
            visionRange = (float)fowInfo.visionRange;
            hasFowVision = fowInfo.hasFowVision;
            isStatic = fowInfo.isStatic;
            visionRangeForEnemy = (float)fowInfo.visionRangeForEnemy;
        }

        public override void Release()
        {
            base.Release();
            Reset();
            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.KVFoWRevealerInfoPool : SimpleSingleton<VMCache>.Instance.DataPool.KVFoWRevealerInfoPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            visionRange = 0;
            hasFowVision = true;
            isStatic = false;
            visionRangeForEnemy = 0;
        }

        /// <summary>
        /// Field order here must match Decode: float, bool, bool, float after the base header.
        /// </summary>
        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(visionRange);
            Out.Write(hasFowVision);
            Out.Write(isStatic);
            Out.Write(visionRangeForEnemy);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            visionRange = In.ReadSingle();
            hasFowVision = In.ReadBoolean();
            isStatic = In.ReadBoolean();
            visionRangeForEnemy = In.ReadSingle();
        }

        public class Pool : XPool<KVFoWRevealerInfo>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }
            /// <summary>
            /// Stamps the node with this pool's side, so that Release returns it to the same side's
            /// pool.
            /// </summary>
            public KVFoWRevealerInfo GetNode()
            {
                KVFoWRevealerInfo node = Get();
                node.SetKernalOrDisplay(Kernal);
                return node;
            }
        }
    }
}
