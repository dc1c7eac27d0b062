using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace DRALEBEX
{
    /// <summary>
    /// Message ids of one connection and the message type each one carries, one table for each TServer.
    /// GlobalLogic.SetUpProtobufMsg fills the tables; MakeInstance decodes a message body into the type
    /// registered for its id.
    /// </summary>
    public abstract class PBReflector<TServer> where TServer : PBReflector<TServer>
    {
        private static readonly Dictionary<uint, Type> sTypes = new Dictionary<uint, Type>();

        private static readonly client.serializer sSerializer = new client.serializer();

        /// <summary>
        /// A later registration of the same id replaces the earlier one. With no id the type goes
        /// under 0, the id NetCmdDefine gives the messages that have none.
        /// </summary>
        public static void Regist<T>(uint cmd = 0) where T : IExtensible
        {
            sTypes[cmd] = typeof(T);
        }

        /// <summary>
        /// Decodes the whole body, from the stream's start (the decoders leave it at its end, and
        /// BridgeMatch decodes one body twice). An id with no registered type gives null.
        /// </summary>
        public static IExtensible MakeInstance(uint cmd, Stream body)
        {
            Type type;
            if (!sTypes.TryGetValue(cmd, out type))
            {
                return null;
            }
            body.Position = 0;
            return (IExtensible)sSerializer.Deserialize(body, null, type);
        }
    }
}
