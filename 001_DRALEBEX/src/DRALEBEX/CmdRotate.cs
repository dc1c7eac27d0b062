/*
 * Serialises a rotate command with the same layout as the move command: one header byte with
 * HeroId in the low nibble and MsgType in the high nibble, then RotationY as a 2-byte
 * little-endian short. Reset clears the fields and DebugInfo prints them.
 */
using System.Text;
using System.IO;

namespace DRALEBEX
{
    public class CmdRotate : ICmdEncodable
    {
        public ushort MsgType;
        public int HeroId;
        public short RotationY;
        public void Reset()
        {
            this.MsgType = 0x00;
            this.HeroId = 0;
            this.RotationY = 0;
        }

        public string DebugInfo()
        {
            StringBuilder sb = new StringBuilder(128);
            sb.AppendLine("CmdRotate ");
            sb.Append("MsgType:").Append(this.MsgType).Append(" ");
            sb.Append("HeroId:").Append(this.HeroId).Append(" ");
            sb.Append("RotationY:").Append(this.RotationY).Append(" ");
            return sb.ToString();
        }

        public int Decode(BinaryReader In)
        {
            byte h = In.ReadByte();
            int heroId = h & 0x0F;
            this.HeroId = heroId;
            this.MsgType = (ushort)(h >> 4);

            this.RotationY = In.ReadInt16();
            return 0;
        }

        public void Encode(BinaryWriter Out)
        {
            // The header only round-trips when HeroId and MsgType are both in 0–15. For example,
            // HeroId 4 with MsgType 1 is written as 0x14.
            byte h = 0x00;
            int heroId = this.HeroId;
            h += (byte)heroId;
            h += (byte)(this.MsgType << 4);
            Out.Write(h);

            Out.Write(this.RotationY);
        }
    }
}
