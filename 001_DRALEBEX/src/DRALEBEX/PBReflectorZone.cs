namespace DRALEBEX
{
    /// <summary>
    /// Message ids of the game (zone) server and the message type each one carries. GlobalLogic.SetUpProtobufMsg
    /// fills the table; MakeInstance decodes a message body into the type registered for its id.
    /// </summary>
    public sealed class PBReflectorZone : PBReflector<PBReflectorZone>
    {
        private PBReflectorZone()
        {
        }
    }
}
