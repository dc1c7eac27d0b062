/*
 * Defines three pooled commands sent from view to kernel. Each reports its E_ViewToKernal code
 * through Cmd, encodes to and decodes from a binary stream, and goes back to its pool in
 * KernalCache.Instance.CmdCache on Release. Only KCmdConnectServer carries data, written as host
 * then port. The other two encode nothing, so their command code is their whole meaning. Get takes
 * an instance from the matching pool.
 */
using System.IO;
namespace DRALEBEX
{
    public class KCmdConnectServer : IKernalCmd, IEncodable,IResetable,IReleaseable
    {
        public string Host;
        public int Port;
        public KCmdConnectServer()
        {
            Host = "";
            Port = 0;
        }
        public int Cmd
        {
            get { return (int)E_ViewToKernal.ConnectServer; }
        }
        public void Set(string host, int port)
        {
            Host = host;
            Port = port;
        }
        /// <summary>
        /// Must read in the order Encode writes: a length-prefixed string, then an Int32.
        /// Reordering either side corrupts the port and every later read.
        /// </summary>
        public void Decode(System.IO.BinaryReader In)
        {
            Host = In.ReadString();
            Port = In.ReadInt32();
        }
        public void Encode(System.IO.BinaryWriter Out)
        {
            Out.Write(Host);
            Out.Write(Port);
        }

        /// <summary>
        /// Release itself does not call Reset. Fields are restored to empty and zero only where
        /// Reset is invoked.
        /// </summary>
        public void Release()
        {
            var pool = KernalCache.Instance.CmdCache.CmdConnectServerPool;
            pool.Put(this);
        }

        /// <summary>
        /// If KernalCmdCache.Clear has run, the pool is null and this call throws a
        /// NullReferenceException.
        /// </summary>
        public static KCmdConnectServer Get()
        {
            var pool = KernalCache.Instance.CmdCache.CmdConnectServerPool;
            return pool.Get();
        }

        /// <summary>
        /// Restores the constructor defaults of an empty host and port 0.
        /// </summary>
        public void Reset()
        {
            Host = string.Empty;
            Port = 0;
        }
    }

    public class KCmdGetAlterData : IKernalCmd, IEncodable, IResetable, IReleaseable
    {

        public KCmdGetAlterData()
        {

        }

        public int Cmd
        {
            get { return (int)E_ViewToKernal.GetAlterData; }
        }

        public void Decode(System.IO.BinaryReader In)
        {

        }

        public void Encode(System.IO.BinaryWriter Out)
        {

        }

        public void Release()
        {
            var pool = KernalCache.Instance.CmdCache.CmdGetAlterDataPool;
            pool.Put(this);
        }

        public static KCmdGetAlterData Get()
        {
            var pool = KernalCache.Instance.CmdCache.CmdGetAlterDataPool;
            return pool.Get();
        }

        public void Reset()
        {
            
        }
    }

    public class KCmdGetFullStatusData : IKernalCmd, IEncodable, IResetable, IReleaseable
    {

        public KCmdGetFullStatusData()
        {

        }

        public int Cmd
        {
            get { return (int)E_ViewToKernal.GetFullStatus; }
        }

        public void Decode(System.IO.BinaryReader In)
        {

        }

        public void Encode(System.IO.BinaryWriter Out)
        {

        }

        public void Release()
        {
            var pool = KernalCache.Instance.CmdCache.CmdGetFullStatusPool;
            pool.Put(this);
        }

        public static KCmdGetFullStatusData Get()
        {
            var pool = KernalCache.Instance.CmdCache.CmdGetFullStatusPool;
            return pool.Get();
        }

        public void Reset()
        {

        }
    }
}
