/*
 * Carries only a hero and a message type, packed into a single byte with HeroId in the low four
 * bits and MsgType in the high four bits. Decode and Encode read and write just that byte, and
 * Reset zeroes both fields.
 */
using System.Text;
using System.IO;

namespace DRALEBEX
{
    public class CmdReload : ICmdEncodable
    {
        public ushort MsgType;
        public int HeroId;
        public void Reset()
        {
            this.HeroId = 0;
            this.MsgType = 0x00;
        }

        public int Decode(BinaryReader In)
        {
            byte h = In.ReadByte();
            int heroId = h & 0x0F;
            this.HeroId = heroId;
            this.MsgType = (ushort)(h >> 4);
            return 6;
        }

        public string DebugInfo()
        {
            StringBuilder sb = new StringBuilder(128);
            // Append rather than AppendLine, so the field list follows the name on the same line
            // with no separator.
            sb.Append("CmdReload");
            sb.Append("MsgType:").Append(this.MsgType).Append(" ");
            sb.Append("HeroId:").Append(this.HeroId).Append(" ");
            return sb.ToString();
        }

        public void Encode(BinaryWriter Out)
        {
            byte h = 0x00;
            int heroId = this.HeroId;
            h += (byte)heroId;
            h += (byte)(this.MsgType << 4);
            Out.Write(h);
        }
    }
}
