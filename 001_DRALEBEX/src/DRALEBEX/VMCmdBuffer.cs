/*
 * A disposable holder of a private cache flag and a dispose flag, with a Pool type for reuse;
 * Dispose only sets the dispose flag.
 */
namespace DRALEBEX
{
    public sealed class VMCmdBuffer : System.IDisposable
    {        
        private bool KernalOrDisplay;

        public VMCmdBuffer() { }


        private bool mDisposed;
        public void Dispose()
        {
            if (mDisposed == true)
                return;
            mDisposed = true;
        }

        public class Pool : XPool<VMCmdBuffer>
        {
            public Pool() 
            {
            }
        }
    }
}
