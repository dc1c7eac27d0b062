/*
 * Command numbers for record requests, nested as CmdRecord in a message class with no fields of
 * its own; each request is followed directly by its response, such as RECORD_GET_FRAME_REQ 1002
 * and RECORD_GET_FRAME_RSP 1003, and these values go on the wire.
 */
using System;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"CMD_RECORD")]

    public class CMD_RECORD : IExtensible
    {
        private IExtension extensionObject;

        [ProtoContract(Name = @"CmdRecord")]
        public enum CmdRecord
        {

            [ProtoEnum(Name = @"RECORD_GET_GAME_INFO_REQ", Value = 1000)]
            RECORD_GET_GAME_INFO_REQ = 1000,

            [ProtoEnum(Name = @"RECORD_GET_GAME_INFO_RSP", Value = 1001)]
            RECORD_GET_GAME_INFO_RSP = 1001,

            [ProtoEnum(Name = @"RECORD_GET_FRAME_REQ", Value = 1002)]
            RECORD_GET_FRAME_REQ = 1002,

            [ProtoEnum(Name = @"RECORD_GET_FRAME_RSP", Value = 1003)]
            RECORD_GET_FRAME_RSP = 1003

        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
