using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Passes a scene's messages to the components joined to it, in the order they joined.
    /// </summary>
    public class SimplePipe : IDisposable
    {
        public interface IPipeHandler
        {
            void OnPipeMsg(int msgType, SimplePipe pipe);
        }

        List<IPipeHandler> mHandlers = new List<IPipeHandler>();

        public void Add<T>(T handler) where T : IPipeHandler
        {
            mHandlers.Add(handler);
        }

        public void SendMsg(int msgType)
        {
            if (mHandlers == null)
            {
                return;
            }
            for (int i = 0; i < mHandlers.Count; i++)
            {
                mHandlers[i].OnPipeMsg(msgType, this);
            }
        }

        public void Dispose()
        {
            mHandlers = null;
        }
    }
}
