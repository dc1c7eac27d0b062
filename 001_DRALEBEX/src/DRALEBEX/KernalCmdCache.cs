/*
 * Owns the three pools that the commands in KCmdBase take from and return to. Dispose runs Clear
 * once. Clear sets all three pools to null, after which any Get or Release through
 * KernalCache.Instance.CmdCache throws a NullReferenceException.
 */
using System;

namespace DRALEBEX
{
    public class KernalCmdCache : IDisposable
    {
        private bool mDisposed = false;

        public XPool<KCmdConnectServer> CmdConnectServerPool;
        public XPool<KCmdGetAlterData> CmdGetAlterDataPool;
        public XPool<KCmdGetFullStatusData> CmdGetFullStatusPool;

        public KernalCmdCache()
        {
            CmdConnectServerPool = new XPool<KCmdConnectServer>();
            CmdGetAlterDataPool = new XPool<KCmdGetAlterData>();
            CmdGetFullStatusPool = new XPool<KCmdGetFullStatusData>();
        }

        public void Clear()
        {
            CmdConnectServerPool = null;
            CmdGetAlterDataPool = null;
            CmdGetFullStatusPool = null;
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                Clear();
            }
        }

    }
}
