/*
 * Static helpers used across the game: a low-memory check, file and line reading, Chinese numerals
 * for 0 to 9, array extension methods, swapping UI materials under a GameObject, a hex dump to the
 * Unity log, table-driven CRC32, regex checks chosen by ENUM_STRING_TYPE, and time and IP
 * formatting. The clone, concat and delete helpers build new arrays, while Random reorders the
 * array it is given. CRC32 reads a lookup table built once when the class initializes. VailedCheck
 * sends each string type to its private validator, and null or empty input is rejected before any
 * regex runs.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public static class Util
    {
        public static bool AwaysSmallMem;

		public static bool IsSmallMem()
		{
			// systemMemorySize is in megabytes, so 512 counts as small and 1024 does not, unless
			// AwaysSmallMem forces true.
			return AwaysSmallMem || (SystemInfo.systemMemorySize > 550 ? false : true);
		}

        public static string ReadAllText(string path)
        {
            // FileShare.ReadWrite allows the read while another handle has the file open for
            // writing. The text is decoded as UTF-16 little-endian unless a byte-order mark says
            // otherwise.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(fs, Encoding.Unicode))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        public static string[] BIG_NUM_ARRAY =  { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九"};
        public static string ToBigNum(int num)
        {
            string str = string.Empty;
            // Only 0 to 9 map to a numeral; for example, 3 gives "三", while 10 or -1 give an empty
            // string.
            if (num >= BIG_NUM_ARRAY.Length || num < 0)
            {
                return str;
            }
            return BIG_NUM_ARRAY[num];
        }

        public static List<string> StrToLines(string content)
        {
            var lines = new List<string>();
            using (StringReader reader = new StringReader(content))
            {
                string line;
                // ReadLine strips "\n" and "\r\n", so a trailing newline adds no empty entry, and
                // an empty string gives an empty list.
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }
            return lines;
        }

        // Clone an array
        public static T[] ArrayClone<T>(this T[] srcArr)
        {
            // Shallow copy: for reference types, both arrays point to the same element objects.
            int size = srcArr.Length;
            T[] newArr = new T[size];
            for (int i = 0; i < srcArr.Length; i++)
            {
                newArr[i] = srcArr[i];
            }
            return newArr;
        }

        // Concats two arrays
        public static T[] ArrayConcat<T>(this T[] srcArr, T[] addArr)
        {
            int size = srcArr.Length;
            // Elements of addArr are placed after the source elements by offsetting with size; for
            // example, [1,2] with [3] gives [1,2,3].
            T[] newArr = new T[size + addArr.Length];
            for (int i = 0; i < srcArr.Length; i++)
            {
                newArr[i] = srcArr[i];
            }
            for (int i = 0; i < addArr.Length; i++)
            {
                newArr[i + size] = addArr[i];
            }
            return newArr;
        }

        // Return a new array with new item being concated to old array
        public static T[] ArrayConcat<T>(this T[] srcArr, T add)
        {
            return ArrayConcat(srcArr, new T[] { add });
        }

        // Delete element at certain position
        public static T[] ArrayDelete<T>(this T[] srcArr, int index)
        {
            // An empty source returns an empty array rather than trying to allocate length -1.
            if (srcArr.Length == 0)
                return new T[0];

            T[] newArr = new T[srcArr.Length - 1];
            // Items before index keep their position and later ones shift left by one; for
            // example, [a,b,c,d] with index 1 gives [a,c,d].
            for (int i = 0; i < newArr.Length; i++)
            {
                if (i < index)
                {
                    newArr[i] = srcArr[i];
                }
                else
                {
                    newArr[i] = srcArr[i + 1];
                }
            }
            return newArr;
        }

        // Randomize the array in place
        public static void Random<T>(this T[] srcArr)
        {
            // Each inner step swaps a randomly chosen element with the last slot, so a length-4
            // array goes through 3+2+1+0 = 6 swaps.
            for (int i = srcArr.Length - 1; i >= 0; i--)
            {
                for (int j = 0; j < i; j++)
                {
                    int randomIndex = UnityEngine.Random.Range(0, srcArr.Length);
                    T temp = srcArr[randomIndex];
                    srcArr[randomIndex] = srcArr[srcArr.Length - 1];
                    srcArr[srcArr.Length - 1] = temp;
                }
            }
        }

        public static Material GrayMaterial()
        {
            return null;
        }

        public static Material GrayFontMaterial()
        {
            return null;
        }

        public static void SetGoGrayShader(GameObject go, bool isGray = true)
        {
            if (go == null)
            {
                return;
            }
            // The true argument includes inactive children. Each Graphic receives the gray
            // material or null, and null makes Unity fall back to the Graphic's default material.
            var text = go.GetComponentsInChildren<Graphic>(true);
            for (int i = 0; i < text.Length; i++)
            {
                if (isGray)
                {
                    Material mat = GrayMaterial();
                    text[i].material = mat;
                }
                else
                {
                    text[i].material = null;
                }
            }
        }

        public static void SetGrayShader(Component graphic)
        {
            var mat = GrayMaterial();
            var graphics = graphic.GetComponentsInChildren<Graphic>(true);
            foreach (var g in graphics)
            {
                g.material = mat;
            }
        }

        public static void SetNormalShader(Component graphic)
        {
            var graphics = graphic.GetComponentsInChildren<Graphic>(true);
            foreach (var g in graphics)
            {
                g.material = null;
                if (g is Text)
                {
                    g.material = null;
                }
            }
        }

        // 输出内存数据
        public static void DumpBytes(byte[] bdata, int len)
        {
            // Logs len bytes in rows of 16. Hex pairs are inserted at val*3, ahead of the
            // character column, and whitespace or control bytes show as '.'. len must not exceed
            // bdata.Length.
            int i;
            int val = 0;
            char ch;
            StringBuilder builer = new StringBuilder("        ", 72);
            for (i = 0; i < len; i++)
            {
                builer.Insert(val * 3, string.Format("{0:X2} ", bdata[i]));
                ch = (char)bdata[i];
                if (char.IsWhiteSpace(ch) || char.IsControl(ch))
                    ch = '.';
                builer.Append(ch);
                val++;
                if (val == 16)
                {
                    Debug.Log(builer);
                    builer.Length = 0;
                    builer.Append("        ");
                    val = 0;
                }// if
            } // for
            // Logs a final row when len is not a multiple of 16.
            if (val > 0)
            {
                for (i = val; i < 16; i++)
                    builer.Insert(val * 3, "   ");
                Debug.Log(builer);
            }// if
        }

        /// <summary>
        /// Builds the reflected CRC-32 table for polynomial 0xEDB88320. Each entry runs its index
        /// through eight right shifts, XORing the polynomial whenever the bit shifted out was 1.
        /// </summary>
        static private uint[] MakeCRC32Table()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint index = i;
                for (int j = 0; j < 8; j++)
                {
                    if ((index % 2) == 0)
                        index >>= 1;
                    else
                        index = (index >> 1) ^ 0xedb88320;
                    table[i] = index;
                }// j
            }// i
            return table;
        }

        /// <summary>
        /// A static initializer fills the table once, before CRC32 can read it.
        /// </summary>
        static private readonly uint[] CRC32_TABLE = MakeCRC32Table();

        /// <summary>
        /// === CRC32计算函数 ===
        /// (1) 初始化 crc32 = 0xffffffff;
        /// (2) 对每个文件字节 b, 执行操作 crc32 = CRC32_TABLE((crc32 & 0xff) ^ b) ^ (crc32 >> 8);
        /// (3) 重复(2), 直到处理完整个文件. 这时的crc32变量就是CRC32值.
        /// </summary>
        public static uint CRC32( byte[] bytes )
        {
            // Starts from all ones and inverts at the end, as standard CRC-32 does; the ASCII
            // bytes "123456789" give 0xCBF43926.
            uint crc32 = uint.MaxValue;
            for (int i = 0; i < bytes.Length; i++)
            {
                crc32 = CRC32_TABLE[(crc32 & 0xFF) ^ bytes[i]] ^ (crc32 >> 8);
            }
            return ~crc32;
        }

        public static string CRC32String( byte[] bytes )
        {
            // Uppercase hex without leading zeros, so 0x0000ABCD gives "ABCD" and the length
            // varies from 1 to 8.
            return CRC32(bytes).ToString("X");
        }

        public static bool VailedCheck(string str, ENUM_STRING_TYPE type)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            bool result = false;
            switch (type)
            {
                case ENUM_STRING_TYPE.eStr_PhoneNumber:
                    {
                        result = __IsPhoneNumber(str);
                    }
                    break;
                case ENUM_STRING_TYPE.eStr_EMail:
                    {
                        result = __IsEmail(str);
                    }
                    break;
                case ENUM_STRING_TYPE.eStr_URL:
                    {
                        result = __IsURL(str);
                    }
                    break;
                case ENUM_STRING_TYPE.eStr_PassWord:
                    {
                        result = __IsPassWord(str);
                    }
                    break;
                case ENUM_STRING_TYPE.eStr_Chinese:
                    {
                        result = __IsChinese(str);
                    }
                    break;
                case ENUM_STRING_TYPE.eStr_VerifyCode:
                    {
                        result = __IsVerifyCode(str);
                    }
                    break;
                // Any type without a validator is rejected.
                default:
                    result = false;
                    break;
            }

            return result;
        }


        ///检查手机号码
        private static bool __IsPhoneNumber(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // Strings shorter than 11 characters are rejected early. The pattern then needs a
            // leading 1, one character from the class and nine digits, exactly 11 in all.
            if (11 > str.Length)
            {
                return false;
            }
            string strRegex = @"^1[3|4|5|7|8][0-9]\d{8}$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(str);
        }

        ///检查邮箱
        private static bool __IsEmail(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // Local part of word characters, dots and hyphens. The domain is either the first
            // three octets of a bracketed IPv4 address or dotted labels, ending in 2 to 4 letters
            // or 1 to 3 digits plus an optional ']'.
            string strRegex = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(str);
        }

        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        ///检查网址
        private static bool __IsURL(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            string strRegex = @"^[a-zA-Z]+://(\w+(-\w+)*)(\.(\w+(-\w+)*))*(\?\S*)?$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(str);
        }

        // 提取出第一个超链接文本
        public static string GetHyperlink(string str)
        {
            string res = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                System.Text.RegularExpressions.Match m = s_HrefRegex.Match(str);
                if (m.Success)
                {
                    // $1 is the inner text of the first anchor, not its href; the lazy match stops
                    // at the first "</a>", so "<a href='x'>Go</a>" gives "Go".
                    res = m.Result("$1");
                }
            }
            return res;
        }

        /// <summary>
        /// Built once and case-insensitive, so "&lt;A&gt;" tags match too.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex s_HrefRegex =
            new System.Text.RegularExpressions.Regex(@"<a\s*[^>]*>([\s\S]+?)</a>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        // 检查密码
        private static bool __IsPassWord(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // Needs 6 to 18 characters from the class: "abc123" passes, while "abc12" (too short)
            // and any string with a space fail.
            string strRegex = @"^[0-9a-zA-Z`~!@#$%\^&*()_+-={}|\[\]:\"";'<>?,.]{6,18}$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(str);
        }

        // 验证码
        private static bool __IsVerifyCode(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // Only the length is checked, so any 4 characters such as "ab!9" pass.
            if (4 != str.Length)
            {
                return false;
            }
            return true;
        }

        //检验中文      
        private static bool __IsChinese(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // Every character must be in U+4E00 to U+9FBB, so a single space, digit or Latin
            // letter makes the string fail.
            string strRegex = @"^[\u4e00-\u9fbb]+$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(str);
        }
        public static string FloatToTime(float t)
        {
            // The fraction is truncated: 3725.9 gives "01:02:05", and values of 86400 or more add
            // a day part such as "1.00:00:00".
            TimeSpan ts = new TimeSpan(0, 0, (int)t);
            return ts.ToString();
        }

        public static string IntToIp(long ipInt)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((ipInt & 0xFF)).Append(".");
            sb.Append((ipInt >> 8) & 0xFF).Append(".");
            sb.Append((ipInt >> 16) & 0xFF).Append(".");
            sb.Append((ipInt >> 24) & 0xFF);
            return sb.ToString();
        }
    }
}
