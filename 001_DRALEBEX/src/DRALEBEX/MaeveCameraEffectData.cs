/*
 * Event data that carries the attacking team's id for a camera effect. It is written and read as
 * one byte after the base header. It is pooled per side, and Release resets the id to 0 and hands
 * the object back to the KernalCache or VMCache pool that its stamped flag picks.
 */
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    public sealed class MaeveCameraEffectData : EventData
    {
        public byte AttackerTeamID;

        public MaeveCameraEffectData()
            : base((byte)EventId.MaeveCameraEffect)
        {
        }

        /// <summary>
        /// Reads exactly one byte after the base header, matching Encode.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            AttackerTeamID = In.ReadByte();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(AttackerTeamID);
        }

        /// <summary>
        /// base.Release, Reset and Put, in that order, so a pooled object always carries
        /// AttackerTeamID 0.
        /// </summary>
        public override void Release()
        {
            base.Release();
            Reset();
            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.MaeveCameraEffectPool : SimpleSingleton<VMCache>.Instance.DataPool.MaeveCameraEffectPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            AttackerTeamID = 0;
        }
        
        //Pool
        public class Pool : XPool<MaeveCameraEffectData>
        {
            private bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            /// <summary>
            /// Stamps the side flag so that Release routes the object back to this pool.
            /// </summary>
            public MaeveCameraEffectData GetNode()
            {
                MaeveCameraEffectData node = this.Get();
                node.SetKernalOrDisplay(KernalOrDisplay);
                return node;
            }
        }
    }
}
