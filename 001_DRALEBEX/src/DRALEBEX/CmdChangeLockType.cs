/*
 * Packs HeroEntityID into the low four bits and MsgType into the high four bits of one header
 * byte, followed by the 4-byte LockType. Reset zeroes all three fields so the object can be
 * reused.
 */
using System.IO;

namespace DRALEBEX
{
    public class CmdChangeLockType : ICmdEncodable
    {
        public ushort MsgType;
        public int HeroEntityID;
        public int LockType;

        public int Decode(BinaryReader In)
        {
            byte h = In.ReadByte();
            int heroEntityID = h & 0x0F;
            this.HeroEntityID = heroEntityID;
            this.MsgType = (ushort)(h >> 4);

            this.LockType = In.ReadInt32();
            return 10;
        }

        public void Encode(BinaryWriter Out)
        {
            // Both packed values must lie in 0–15 to round-trip. HeroEntityID 3 with MsgType 2
            // gives header 0x23, which Decode splits back into 3 and 2.
            byte h = 0x00;
            int heroEntityID = this.HeroEntityID;
            h += (byte)heroEntityID;
            h += (byte)(this.MsgType << 4);
            Out.Write(h);

            Out.Write(this.LockType);
        }
        public void Reset()
        {
            this.MsgType = 0x00;
            this.HeroEntityID = 0;
            this.LockType = 0;
        }
    }

}
