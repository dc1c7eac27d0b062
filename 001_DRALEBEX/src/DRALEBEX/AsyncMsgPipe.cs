namespace DRALEBEX
{
    /// <summary>
    /// Named messages of the connections: handlers registered under a name get a PipeMsg with
    /// the name, the parameter and this pipe (see NamedHandlers).
    /// </summary>
    public class AsyncMsgPipe : NamedHandlers<AsyncMsgPipe.Handler, PipeMsg>
    {
        public delegate void Handler(ref PipeMsg msg);

        protected override PipeMsg Args(string type, object param)
        {
            return new PipeMsg(param, this, type);
        }

        protected override void Call(Handler h, ref PipeMsg msg)
        {
            h(ref msg);
        }
    }
}
