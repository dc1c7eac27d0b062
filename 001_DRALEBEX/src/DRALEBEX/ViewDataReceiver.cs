/*
 * Collects view data pushed through VMBridge in chunks into the VMSwap's stream, and hands the
 * finished stream over with PutNewStream once the final chunk arrives.
 */
namespace DRALEBEX
{
    public sealed class ViewDataReceiver : System.IDisposable
    {
        private VMSwap VMSwap;
        public bool Calculating;
        private bool mDataRecvReady;

        public ViewDataReceiver(VMSwap swap)
        {
            VMSwap = swap;
            // Registers OnDataReceived as the push callback, so chunks can arrive as soon as
            // construction ends.
            VMBridge.SetPushData(OnDataReceived);
        }

        ~ViewDataReceiver()
        {
            Dispose();
        }

        void OnStartCalculation()
        {
            Calculating = true;
        }

        void OnFinshedCalculation()
        {
            Calculating = false;
        }

        private void OnDataReceived(byte[] data, int dataSize, bool begin, bool finished)
        {
            // A begin chunk discards any partial data, so each transfer starts from an empty
            // stream; a single chunk can be both begin and finished.
            if (begin)
            {
                VMSwap.GetKStream().Clear();
                mDataRecvReady = false;
            }
            VMSwap.GetKStream().Out.Write(data,0,dataSize);
            if (finished)
            {
                mDataRecvReady = true;
                GameViewData ViewData = SimpleSingleton<VMCache>.Instance.ViewData;
                VMSwap.PutNewStream();
            }
        }


        private bool mDisposed;
        public void Dispose()
        {
            if (mDisposed == true)
                return;
            mDisposed = true;
        }
    }
}
