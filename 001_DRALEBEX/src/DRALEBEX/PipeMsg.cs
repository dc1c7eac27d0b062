/*
 * Immutable message value carrying a payload, the sending pipe and a type name.
 */
using System;

namespace DRALEBEX {
    public struct PipeMsg : IEquatable<PipeMsg> {
        public static readonly PipeMsg Default = new PipeMsg(null, null, null);

        public readonly object param;
        public readonly AsyncMsgPipe sender;
        public readonly string type;

        internal PipeMsg(object param_, AsyncMsgPipe sender_, string type_) {
            param = param_;
            sender = sender_;
            type = type_;
        }

        /// <summary>
        /// param and sender compare by reference and type by string content; for example, two
        /// separately boxed 5 values are not equal.
        /// </summary>
        public bool Equals(PipeMsg other) {
            return this.param == other.param && (object)this.sender == (object)other.sender && this.type == other.type;
        }
    }
}
