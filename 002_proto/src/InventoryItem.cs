/*
 * Item id and count pair, used as the element type of the reward lists in RankV2Settlement.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"InventoryItem")]
    
    public class InventoryItem : IExtensible
    {
        private IExtension extensionObject;
        
        private uint _id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// count is signed; a negative count goes out as a ten-byte varint, while zero is not sent
        /// at all and reads back as zero.
        /// </summary>
        private int _count = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
