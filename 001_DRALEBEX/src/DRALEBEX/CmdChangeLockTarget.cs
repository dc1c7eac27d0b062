/*
 * Reads and writes a lock-target command as MsgType (2 bytes), Caster (4 bytes) and LockTargetID
 * (4 bytes), 10 bytes in all, which is what Decode returns. New instances default to message type
 * 9 with both ids at -1.
 */
using System.IO;


namespace DRALEBEX
{
    public class CmdChangeLockTarget : ICmdEncodable
    {
        public ushort MsgType = 9;
        public int Caster = -1;
        public int LockTargetID = -1;

        public int Decode(BinaryReader In)
        {
            this.MsgType = In.ReadUInt16();
            this.Caster = In.ReadInt32();
            this.LockTargetID = In.ReadInt32();
            return 10;
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(this.MsgType);
            Out.Write(this.Caster);
            Out.Write(this.LockTargetID);
        }
    }
}
