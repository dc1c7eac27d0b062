/*
 * Writes a string as an Int32 that counts a trailing zero byte, then its ASCII bytes and that
 * zero, e.g. "ab" writes 3 followed by 'a', 'b', 0.
 */
using System;
using System.IO;
using System.Text;

namespace DRALEBEX
{
    public static class BinaryWritterExt2
    {
        public static void WriteAsciiString(this BinaryWriter bw, string str)
        {
            bw.Write(str.Length + 1);

            byte[] chars = Encoding.ASCII.GetBytes(str);

            byte[] buf = new byte[chars.Length + 1];
            Buffer.BlockCopy(chars, 0, buf, 0, chars.Length);

            bw.Write(buf, 0, buf.Length);
        }
    }
}
