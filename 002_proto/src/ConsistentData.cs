/*
 * Defines a protobuf-net message that pairs a repeated list of GameEndRoleData entries under tag 1
 * with one unsigned varint under tag 2. Fields the contract does not recognize are kept in the
 * extension object, so they survive a read-then-write round trip.
 */
using proto;
namespace proto {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ConsistentData")]
    public class ConsistentData : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is created once and has no setter, so protobuf-net fills it in place.
        /// Deserializing into an instance that already holds entries appends to them rather than
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GameEndRoleData> _game_end_role_data = new global::System.Collections.Generic.List<GameEndRoleData>();

        [global::ProtoBuf.ProtoMember(1, Name = @"game_end_role_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameEndRoleData> game_end_role_data {
            get {
                return _game_end_role_data;
            }
        }

        private uint _game_duration = 0;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"game_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint game_duration {
            get {
                return _game_duration;
            }
            set {
                _game_duration = value;
            }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
