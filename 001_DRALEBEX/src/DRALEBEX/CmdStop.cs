/*
 * Packs a stop command into one byte, HeroId in the low four bits and MsgType in the high four,
 * which Decode splits back apart.
 */
using System.IO;

namespace DRALEBEX
{
public class CmdStop : ICmdEncodable 
{
    public ushort MsgType;
    public int HeroId;
    
	public void Reset() 
	{
        HeroId = 0;
		MsgType = 0;
	}
    
	public int Decode(BinaryReader In)
	{
        ///@ byte 0
        byte t = In.ReadByte();
        // The low nibble is the whole hero id, so only ids 0–15 round-trip.
        int entityType = (t & (0x0F));
        HeroId = entityType;
        MsgType =(ushort)(t >> 4);

        return 6;
	}
	
    public string DebugInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(128);
        sb.Append("CmdStop");
        sb.Append("MsgType:").Append(MsgType).Append(" ");
        sb.Append("HeroId:").Append(HeroId).Append(" ");
        return sb.ToString();
    }

	public void Encode(BinaryWriter Out)
	{
        byte t = 0;
        // Example: HeroId 2, MsgType 7 writes 0x72.
        int entityType = HeroId;	   t += (byte)(entityType);
        t += (byte)(MsgType << 4);
        Out.Write(t);
	}

}
}
