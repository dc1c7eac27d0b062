/*
 * Event payload holding one animation index, -1 meaning unset, encoded as an int after the
 * EventData header. Release hands the object back to the EffectAnimPool of the kernel or display
 * cache chosen by KernalOrDisplay, and the nested Pool stamps that flag on each node it hands out.
 */
using UnityEngine;
using System.IO;

namespace DRALEBEX
{
    public class EffectAnimData : EventData
    {
        public int AnimIndex = -1;

        public EffectAnimData()
            : base(E_EventDataType.EffectAnimData)
        {

        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            // Written after the header, so Decode must read it after base.Decode.
            Out.Write(AnimIndex);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            AnimIndex = In.ReadInt32();
        }

        public override void Reset()
        {
            base.Reset();

            AnimIndex = -1;
        }

        public override void Release()
        {
            base.Release();

            KVDataPool Pool = KernalOrDisplay ? KernalCache.Instance.DataPool : SimpleSingleton<VMCache>.Instance.DataPool;

            Pool.EffectAnimPool.Put(this);
        }

        public class Pool:XPool<EffectAnimData>
        {
            bool KernalOrDisplay;

            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            public EffectAnimData GetNode()
            {
                EffectAnimData Data = Get();

                Data.SetKernalOrDisplay(KernalOrDisplay);

                return Data;
            }
        }
    }
}
