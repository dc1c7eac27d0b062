/*
 * Describes one protobuf-net shop config row with 25 members tagged 1 through 25 without gaps.
 * They cover item and category codes, purchase-limit settings, six repeated integer lists in two
 * groups of buy options, refresh and sale timing, display flags, an icon and an order value. Each
 * scalar except icon is an integer that starts at zero and is left off the wire when it is zero.
 * The lists have no setters, so callers and the deserializer add to the instances created with the
 * object. Nothing in the class links the lists to each other or checks the limit, time or weekday
 * values.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_mall_conf")]
    public class x_mall_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_mall_conf() { }

        /// <summary>
        /// As in the other config rows, a row whose id is 0 writes no id field at all, so a reader
        /// cannot tell an explicit 0 from an absent one.
        /// </summary>
        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// itemtype, storebigtype and storesmalltype are independent ints. The class does not check
        /// that any small type belongs to a big type.
        /// </summary>
        private int _itemtype = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"itemtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemtype
        {
            get { return _itemtype; }
            set { _itemtype = value; }
        }
        private int _storebigtype = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"storebigtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int storebigtype
        {
            get { return _storebigtype; }
            set { _storebigtype = value; }
        }
        private int _storesmalltype = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"storesmalltype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int storesmalltype
        {
            get { return _storesmalltype; }
            set { _storesmalltype = value; }
        }
        private int _itemid = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        /// <summary>
        /// buy_limit_type and buy_limit_num are independent ints. The class neither requires one
        /// when the other is set nor rejects a negative limit.
        /// </summary>
        private int _buy_limit_type = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"buy_limit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buy_limit_type
        {
            get { return _buy_limit_type; }
            set { _buy_limit_type = value; }
        }
        private int _buy_limit_num = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"buy_limit_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buy_limit_num
        {
            get { return _buy_limit_num; }
            set { _buy_limit_num = value; }
        }
        /// <summary>
        /// initialbuy_type, initialbuy_cnt and initialbuy_desc are three separate repeated fields
        /// (tags 8 to 10). The class keeps no index alignment between them, so a row may decode
        /// with, say, two types and one count.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _initialbuy_type = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8, Name = @"initialbuy_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> initialbuy_type
        {
            get { return _initialbuy_type; }
        }

        private readonly global::System.Collections.Generic.List<int> _initialbuy_cnt = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(9, Name = @"initialbuy_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> initialbuy_cnt
        {
            get { return _initialbuy_cnt; }
        }

        private readonly global::System.Collections.Generic.List<int> _initialbuy_desc = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(10, Name = @"initialbuy_desc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> initialbuy_desc
        {
            get { return _initialbuy_desc; }
        }

        /// <summary>
        /// The discountbuy_ lists (tags 11 to 13) have the same layout as the initialbuy_ lists and
        /// no length checks either. Packing is off, so each element is its own tag-plus-varint
        /// pair, and a list of 4 values below 128 costs 8 bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _discountbuy_type = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(11, Name = @"discountbuy_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> discountbuy_type
        {
            get { return _discountbuy_type; }
        }

        private readonly global::System.Collections.Generic.List<int> _discountbuy_cnt = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(12, Name = @"discountbuy_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> discountbuy_cnt
        {
            get { return _discountbuy_cnt; }
        }

        private readonly global::System.Collections.Generic.List<int> _discountbuy_desc = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(13, Name = @"discountbuy_desc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> discountbuy_desc
        {
            get { return _discountbuy_desc; }
        }

        private int _tagging = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"tagging", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tagging
        {
            get { return _tagging; }
            set { _tagging = value; }
        }
        private int _refresh_time_type = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"refresh_time_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refresh_time_type
        {
            get { return _refresh_time_type; }
            set { _refresh_time_type = value; }
        }
        /// <summary>
        /// daily_refresh_time is a separate int from refresh_time_type and neither is range-checked
        /// here. A negative value would take ten bytes as a two's-complement varint.
        /// </summary>
        private int _daily_refresh_time = default(int);
        /// <summary>
        /// From tag 16 onward each key needs two bytes, because 16*8 = 128 is above the one-byte
        /// varint limit of 127. As a result, this column and every later one costs one more key
        /// byte than the earlier columns.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"daily_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int daily_refresh_time
        {
            get { return _daily_refresh_time; }
            set { _daily_refresh_time = value; }
        }
        private int _displaytype = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"displaytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int displaytype
        {
            get { return _displaytype; }
            set { _displaytype = value; }
        }
        /// <summary>
        /// The only unsigned column in this row. ulong values are written as unsigned varints, so
        /// values up to 127 fit in one byte and larger ones grow by one byte per seven bits.
        /// </summary>
        private ulong _sell_time_dt = default(ulong);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"sell_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong sell_time_dt
        {
            get { return _sell_time_dt; }
            set { _sell_time_dt = value; }
        }
        /// <summary>
        /// A signed int next to the unsigned sell_time_dt; the class applies no rule that combines
        /// the two.
        /// </summary>
        private int _time_limit = default(int);
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"time_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int time_limit
        {
            get { return _time_limit; }
            set { _time_limit = value; }
        }
        /// <summary>
        /// The one string column. It starts as an empty string rather than null, so decoding a row
        /// without tag 20 leaves it at that same initial value.
        /// </summary>
        private string _icon = "";
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        /// <summary>
        /// hot and active are plain ints, not bools, so any integer value round-trips unchanged.
        /// </summary>
        private int _hot = default(int);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"hot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hot
        {
            get { return _hot; }
            set { _hot = value; }
        }
        private int _active = default(int);
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int active
        {
            get { return _active; }
            set { _active = value; }
        }
        /// <summary>
        /// A single int with no range restriction in this class; a zero value is not written.
        /// </summary>
        private int _open_weekday = default(int);
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"open_weekday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int open_weekday
        {
            get { return _open_weekday; }
            set { _open_weekday = value; }
        }
        private int _special_type = default(int);
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"special_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int special_type
        {
            get { return _special_type; }
            set { _special_type = value; }
        }
        /// <summary>
        /// The highest tag in the row. Its key is 25*8 = 200, which is above 127, so it takes two
        /// key bytes like every column from tag 16 up.
        /// </summary>
        private int _order = default(int);
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Any tag outside 1 to 25 read from the wire is kept here and written back out on the next
        /// serialize. This means extra columns survive a pass through this class.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
