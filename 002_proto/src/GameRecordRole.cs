/*
 * Wraps two nested messages as a protobuf-net contract: a PbFullGameRole under tag 1 and a
 * PbBattleGameRole under tag 2. Either may be null, and unrecognized fields are kept in the
 * extension object for round trips.
 */
using proto;
namespace proto {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameRecordRole")]
    public class GameRecordRole : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Null is the default, so an unset role is left off the wire, and a read without tag 1
        /// leaves this property null. Callers need to null-check both properties before using them.
        /// </summary>
        private PbFullGameRole _full_role = null;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"full_role", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PbFullGameRole full_role {
            get {
                return _full_role;
            }
            set {
                _full_role = value;
            }
        }

        private PbBattleGameRole _battle_game_role = null;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"battle_game_role", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PbBattleGameRole battle_game_role {
            get {
                return _battle_game_role;
            }
            set {
                _battle_game_role = value;
            }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
