namespace DRALEBEX
{
    /// <summary>
    /// What a Notifier hands to its handlers: the event name and its one parameter.
    /// </summary>
    public struct EventArguments
    {
        public string type;
        public object param;
    }
}
