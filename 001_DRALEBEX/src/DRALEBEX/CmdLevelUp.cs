/*
 * Encodes a level-up choice in two bytes. The first byte holds HeroIndex in its low nibble and
 * MsgType in its high nibble. The second byte holds Level in its low seven bits and Selection
 * minus one in its top bit.
 */
using System.IO;

namespace DRALEBEX
{
    public class CmdLevelUp : ICmdEncodable
    {
        public ushort MsgType;
        public int HeroIndex;
        public byte Selection;	// [1,2] 
        public byte Level;

        public void Reset()
        {
            this.MsgType = 0x00;
            this.HeroIndex = 0;
            this.Selection = 0;
            this.Level = 0;
        }

        public int Decode(BinaryReader In)
        {
            byte h = In.ReadByte();
            int heroIndex = h & 0x0F;
            this.HeroIndex = heroIndex;
            this.MsgType = (ushort)(h >> 4);

            byte l = In.ReadByte();
            this.Level = (byte)(l & 0x7F);
            this.Selection = (byte)((l >> 7) + 1);
            return 7;
        }

        public void Encode(BinaryWriter Out)
        {
            byte h = 0x00;
            int heroIndex = this.HeroIndex;
            h += (byte)heroIndex;
            h += (byte)(this.MsgType << 4);
            Out.Write(h);

            // Selection must be 1 or 2 and Level must be 0–127. Level 5 with Selection 2 gives
            // 0x85. Decode recovers 0x85 & 0x7F = 5 and (0x85 >> 7) + 1 = 2.
            byte l = 0x00;
            l += this.Level;
            l += (byte)((this.Selection - 1) << 7);
            Out.Write(l);
        }
    }
}
