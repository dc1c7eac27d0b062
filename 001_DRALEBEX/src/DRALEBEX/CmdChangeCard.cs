/*
 * Serialises a card-set change command as a fixed 7-byte record in BinaryWriter's little-endian
 * layout: a 2-byte MsgType, a 4-byte HeroId and a 1-byte CardSetId. Decode reads the same fields
 * in the same order and returns that size. DebugInfo formats the fields for logs.
 */
using System.Text;
using System.IO;

namespace DRALEBEX
{
    public class CmdChangeCard : ICmdEncodable
    {
        public ushort MsgType;
        public int HeroId;
        public byte CardSetId;

        public string DebugInfo()
        {
            StringBuilder sb = new StringBuilder(128);
            sb.AppendLine("CmdChangeCard ");
            sb.Append("MsgType:").Append(this.MsgType).Append(" ");
            sb.Append("HeroId:").Append(this.HeroId).Append(" ");
            sb.Append("CardSetId:").Append(this.CardSetId).Append(" ");
            return sb.ToString();
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(this.MsgType);
            Out.Write(this.HeroId);
            Out.Write(this.CardSetId);
        }

        public int Decode(BinaryReader In)
        {
            this.MsgType = In.ReadUInt16();
            this.HeroId = In.ReadInt32();
            this.CardSetId = In.ReadByte();
            return 7;
        }
    }
}
