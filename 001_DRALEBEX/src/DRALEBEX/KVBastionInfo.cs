/*
 * Carries a bastion's attack target ID and fire range as a stream-ready event. CopyFrom reads both
 * values from the model's BastionInfo and rounds the fixed-point range to a float. Encode and
 * Decode move them after the base header in the same order. Release resets the target to -1 and
 * the range to 0, then returns the object to its side's pool.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class KVBastionInfo : EventData
    {
        public int AttackTargetID;
        public float FireRange;

        public KVBastionInfo() : base((byte)BastionInfoMode.Max)
        { }

        public void CopyFrom(KernalEntityModel model)
        {
            KBastionInfo bastionInfo = model.BastionInfo;
            // When the model has no BastionInfo, both fields keep their previous values.
            if (bastionInfo != null)
            {
                AttackTargetID = bastionInfo.AttackTargetID;
                FireRange = bastionInfo.FireRange.ToRoundFloat();
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            AttackTargetID = In.ReadInt32();
            FireRange = In.ReadSingle();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(AttackTargetID);
            Out.Write(FireRange);
        }

        public override void Release()
        {
            base.Release();
            Reset();
            KVBastionInfo.Pool pool = this.KernalOrDisplay ? KernalCache.Instance.DataPool.BastionInfoPool : SimpleSingleton<VMCache>.Instance.DataPool.BastionInfoPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            AttackTargetID = -1;
            FireRange = 0;
        }

        public class Pool : XPool<KVBastionInfo>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                this.Kernal = kernal;
            }

            [ObsoleteAttribute("Use GetNode instead")]
            public void Get()
            { }

            public KVBastionInfo GetFromPool()
            {
                return base.Get();
            }

            /// <summary>
            /// Tags the object with the pool's side so that Release returns it to the same cache.
            /// </summary>
            public KVBastionInfo GetNode()
            {
                KVBastionInfo obj = base.Get();
                obj.SetKernalOrDisplay(Kernal);
                return obj;
            }
        }
    }
}
