/*
 * Season settlement result for a ranked mode: season, dan before and after, rank, two reward lists
 * of InventoryItem, and win counters. Scalars use tags 1 to 4 and 12 to 14, with the lists at 10
 * and 11; tags 5 to 9 are not used by this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"RankV2Settlement")]
    
    public class RankV2Settlement : IExtensible
    {
        private IExtension extensionObject;
        
        private int _season = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"season", DataFormat = DataFormat.TwosComplement)]
        public int season
        {
            get { return _season; }
            set { _season = value; }
        }
        
        /// <summary>
        /// dan_before and dan_after are independent values; the change in dan is their difference,
        /// so 5 before and 6 after gives 1, and equal values mean no change.
        /// </summary>
        private int _dan_before = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"dan_before", DataFormat = DataFormat.TwosComplement)]
        public int dan_before
        {
            get { return _dan_before; }
            set { _dan_before = value; }
        }
        
        private int _dan_after = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"dan_after", DataFormat = DataFormat.TwosComplement)]
        public int dan_after
        {
            get { return _dan_after; }
            set { _dan_after = value; }
        }
        
        private int _rank = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        
        /// <summary>
        /// Repeated field held in a readonly list with no setter: protobuf-net adds decoded
        /// elements to this existing list, so deserializing into an instance that already has items
        /// appends rather than replaces. An empty list writes nothing, and each element is written
        /// as its own tag-10 entry.
        /// </summary>
        private readonly List<InventoryItem> _dan_rewards = new List<InventoryItem>();
        [ProtoMember(10, Name=@"dan_rewards", DataFormat = DataFormat.Default)]
        public List<InventoryItem> dan_rewards
        {
            get { return _dan_rewards; }
        }

        private readonly List<InventoryItem> _underfill_group_rewards = new List<InventoryItem>();
        /// <summary>
        /// Same append-on-read and omit-when-empty handling as dan_rewards, under tag 11.
        /// </summary>
        [ProtoMember(11, Name=@"underfill_group_rewards", DataFormat = DataFormat.Default)]
        public List<InventoryItem> underfill_group_rewards
        {
            get { return _underfill_group_rewards; }
        }
        
        /// <summary>
        /// win_rounds, promotion_win_rounds and win_point are independent counters; nothing here
        /// relates them, so any rule between them is up to the code that fills them.
        /// </summary>
        private int _win_rounds = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(12, IsRequired = false, Name = @"win_rounds", DataFormat = DataFormat.TwosComplement)]
        public int win_rounds
        {
            get { return _win_rounds; }
            set { _win_rounds = value; }
        }
        
        private int _promotion_win_rounds = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(13, IsRequired = false, Name = @"promotion_win_rounds", DataFormat = DataFormat.TwosComplement)]
        public int promotion_win_rounds
        {
            get { return _promotion_win_rounds; }
            set { _promotion_win_rounds = value; }
        }
        
        private int _win_point = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(14, IsRequired = false, Name = @"win_point", DataFormat = DataFormat.TwosComplement)]
        public int win_point
        {
            get { return _win_point; }
            set { _win_point = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
