namespace DRALEBEX
{
    /// <summary>
    /// What a FastNotifier hands to its observers: the event name and its one parameter.
    /// </summary>
    public struct EventArgumentsF
    {
        public string type;
        public object param;
    }
}
