using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DRALEBEX
{
    public class Encryption
    {
        /// <summary>
        /// Overlays an int and its four bytes at the same offsets, so writing i and reading b1 to
        /// b4 splits it, and the reverse joins it, in the machine's byte order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        public struct DisassembleInt32
        {
            [FieldOffset(0)]
            public int i;
			
            [FieldOffset(0)]
            public byte b1;
			
            [FieldOffset(1)]
            public byte b2;
			
            [FieldOffset(2)]
            public byte b3;
			
            [FieldOffset(3)]
            public byte b4;
        }

        private static readonly byte[] sCode;
        private static byte[] seed = {
            1, 11, 3, 7, 19, 23, 13, 17
        };


        static Encryption()
        {
            // Placeholder key bytes (must all be non-zero).
            sCode = new byte[]{
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
                0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10
            };
        }

        public static void EncodeFile(string FullName)
        {
            byte[] data = StreamTool.OpenRead(FullName, null);

            int iKey = CalKey(data);

            // Unity's integer Random.Range excludes its upper bound, so each selector falls in 0
            // to 254.
            byte a = (byte)UnityEngine.Random.Range(0, 0xff);
            byte b = (byte)UnityEngine.Random.Range(0, 0xff);
            byte c = (byte)UnityEngine.Random.Range(0, 0xff);

            byte[] encodedata = new byte[7 + data.Length];

            data = Encryption.Encode(data, a, b, c);


            // Header order is c, a, b, then the checksum bytes; DecodeFile depends on this exact
            // layout.
            encodedata[0] = c;
            encodedata[1] = a;
            encodedata[2] = b;

            DisassembleInt32 DisassembleByte = new DisassembleInt32();
            DisassembleByte.i = iKey;

            encodedata[3] = DisassembleByte.b1;
            encodedata[4] = DisassembleByte.b2;
            encodedata[5] = DisassembleByte.b3;
            encodedata[6] = DisassembleByte.b4;


            Array.Copy(data, 0, encodedata, 7, data.Length);

            using (StreamTool mStreamTool = new StreamTool(FullName, true))
            {
                mStreamTool.Clear();
                mStreamTool.Out.Write(encodedata, 0, encodedata.Length);
                mStreamTool.Flush();
            }
        }

        /// <summary>
        /// Order-sensitive checksum: each byte is added, and when it is not a multiple of the seed
        /// at its position, the sum is XORed with the remainder. For data {5, 5}: 5 % 1 = 0 gives
        /// total 5; then 5 % 11 = 5 gives 10, and 10 ^ 5 = 15.
        /// </summary>
        private static int CalKey(byte[] data)
        {
            int total = 0;
            int len = seed.Length;

            for (int i = 0, dlen = data.Length; i < dlen; i++)
            {
                byte b = data[i];
                int pos = i % len;

                int d = b % seed[pos];
                if (d == 0)
                {
                    total += b;
                }
                else
                {
                    total += b;
                    total ^= d;
                }
            }

            return total;
        }

        public static byte[] DecodeFile(string FullName)
        {
            byte[] data = StreamTool.OpenRead(FullName, null);

            // The header was written as c, a, b, so these locals hold a in b, b in c and c in a.
            // The call Decode(dataDecode, b, c, a) therefore passes the selectors back in Encode's
            // order.
            byte b = data[1];
            byte c = data[2];
            byte a = data[0];

            DisassembleInt32 DisassembleObj = new DisassembleInt32();

            DisassembleObj.b1 = data[3];
            DisassembleObj.b2 = data[4];
            DisassembleObj.b3 = data[5];
            DisassembleObj.b4 = data[6];
            int iKey = DisassembleObj.i;

            byte[] dataDecode = new byte[data.Length - 7];
            Array.Copy(data, 7, dataDecode, 0, dataDecode.Length);

            dataDecode = Decode(dataDecode, b, c, a);

            int checkKey = CalKey(dataDecode);

            // Any body whose recomputed checksum differs from the stored one yields null instead
            // of bytes.
            if (iKey != checkKey)
                return null;
            else
                return dataDecode;
        }

        /// <summary>
        /// Each byte gets sourceFix (length modulo the table size) added and table byte a
        /// subtracted. Every index that is a multiple of table byte b also gets table byte c added,
        /// index 0 included, and all sums wrap modulo 256. With a 20-byte source and a 16-byte
        /// table, sourceFix is 4.
        /// </summary>
        public static byte[] Encode(byte[] source, byte sa, byte sb, byte sc)
        {
            byte[] target = new byte[source.Length];
            int source_length = source.Length;
            int sCode_length = sCode.Length;
            byte sourceFix = (byte)(source.Length % sCode_length);
            byte a = sCode[sa % sCode_length];
            byte b = sCode[sb % sCode_length];
            byte c = sCode[sc % sCode_length];

            for (int i = 0; i < source_length; i++)
            {
                target[i] = (byte)(source[i] + sourceFix - a);

                if (i % b == 0)
                {
                    target[i] += c;
                }
            }

            return target;
        }

        /// <summary>
        /// Undoes Encode step for step in reverse; the lengths match, so sourceFix is the same, and
        /// the wrapping arithmetic cancels exactly.
        /// </summary>
        public static byte[] Decode(byte[] source, byte sa, byte sb, byte sc)
        {
            byte[] target = new byte[source.Length];
            int source_length = source.Length;
            int sCode_length = sCode.Length;
            byte sourceFix = (byte)(source.Length % sCode_length);
            byte a = sCode[sa % sCode_length];
            byte b = sCode[sb % sCode_length];
            byte c = sCode[sc % sCode_length];


            for (int i = 0; i < source_length; i++)
            {
                target[i] = (byte)(source[i] - sourceFix + a);

                if (i % b == 0)
                {
                    target[i] -= c;
                }
            }

            return target;
        }




        public static string Encode(string src, byte a, byte b, byte c)
        {
            byte[] srcbytes = Encoding.ASCII.GetBytes(src);
            byte[] encodebytes = Encode(srcbytes, a, b, c);

            return BytesToHexString(encodebytes);
        }

        public static string Decode(string src, byte a, byte b, byte c)
        {
            byte[] srcbytes = HexStringToBytes(src);
            byte[] decodebytes = Decode(srcbytes, a, b, c);

            return Encoding.ASCII.GetString(decodebytes);
        }

        private static string BytesToHexString(byte[] src)
        {
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0, count = src.Length; i < count; i++)
            {
                stringBuilder.AppendFormat("{0:x2}", src[i]);
            }

            return stringBuilder.ToString().ToLower();
        }

        /// <summary>
        /// An odd-length string loses its last character, as only src.Length / 2 pairs are read.
        /// </summary>
        private static byte[] HexStringToBytes(string src)
        {
            src = src.ToLower();

            byte[] srcbytes = new byte[src.Length / 2];

            for (int i = 0, count = srcbytes.Length; i < count; i++)
            {
                srcbytes[i] = (byte)(System.Convert.ToInt32(src.Substring(i * 2, 2), 16));
            }

            return srcbytes;
        }
    }
}
