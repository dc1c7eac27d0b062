namespace DRALEBEX
{
    /// <summary>
    /// Message ids of the match server and the message type each one carries. GlobalLogic.SetUpProtobufMsg
    /// fills the table; MakeInstance decodes a message body into the type registered for its id.
    /// </summary>
    public sealed class PBReflectorMatch : PBReflector<PBReflectorMatch>
    {
        private PBReflectorMatch()
        {
        }
    }
}
