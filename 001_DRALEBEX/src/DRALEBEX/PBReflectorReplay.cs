namespace DRALEBEX
{
    /// <summary>
    /// Message ids of the replay server and the message type each one carries. GlobalLogic.SetUpProtobufMsg
    /// fills the table; MakeInstance decodes a message body into the type registered for its id.
    /// </summary>
    public sealed class PBReflectorReplay : PBReflector<PBReflectorReplay>
    {
        private PBReflectorReplay()
        {
        }
    }
}
