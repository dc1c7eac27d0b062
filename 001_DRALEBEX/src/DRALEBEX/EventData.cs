/*
 * Base for pooled event payloads: the wire header is the Type byte followed by EntityId, and
 * subclasses call the base Encode and Decode first so their own fields follow it. KernalOrDisplay
 * picks whether DataPool resolves to the kernel cache or the VMCache singleton.
 */
using System;

namespace DRALEBEX
{
    public class EventData : IEncodable, IReleaseable, IResetable
    {
        public int EntityId = -1;

        public bool KernalOrDisplay = false;//false:displayer   true: Kernal


        /// <summary>
        /// Excluded from .NET serialization, but Encode still writes it and Decode overwrites it.
        /// </summary>
        [NonSerialized]
        public byte Type;

        protected EventData(byte type)
        {
            Type = type;
            EntityId = -1;
        }

        public EventData()
        {
            Type = 0;
            EntityId = -1;
        }

        public void SetEntityId(int id)
        {
            EntityId = id;
        }

        public void SetType(byte type)
        {
            Type = type;
        }

        public void SetKernalOrDisplay(bool kernal)
        {
            KernalOrDisplay = kernal;
        }

        public virtual void Decode(System.IO.BinaryReader In)
        {
            Type = In.ReadByte();
            EntityId = In.ReadInt32();
        }

        public virtual void Encode(System.IO.BinaryWriter Out)
        {
            Out.Write(Type);
            Out.Write(EntityId);
        }

        /// <summary>
        /// Release and Reset here only clear EntityId; subclasses reset their own fields.
        /// </summary>
        public virtual void Release()
        {
            EntityId = -1;
        }

        public virtual void Reset()
        {
            EntityId = -1;
        }

        protected KVDataPool DataPool
        {
            get { return KernalOrDisplay ? KernalCache.Instance.DataPool : SimpleSingleton<VMCache>.Instance.DataPool; }
        }
    }
}
