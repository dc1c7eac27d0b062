namespace DRALEBEX
{
    /// <summary>
    /// What a Notifier hands to its handlers: the event name and its one parameter. Remove takes
    /// a handler off the event being dispatched.
    /// </summary>
    public struct EventArguments
    {
        public string type;
        public object param;
        internal Notifier notifier;

        public void Remove(Notifier.Eventhandler handler)
        {
            if (notifier != null)
            {
                notifier.Remove(type, handler);
            }
        }
    }
}
