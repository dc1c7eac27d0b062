using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// String helpers for table values and resource paths, and the table that gives each
    /// resource name a short id (ResToInt) and back (IntToPath); id 0 is the empty name.
    /// </summary>
    public static class StringExt
    {
        static readonly List<string> sPaths = new List<string> { string.Empty };
        static readonly Dictionary<string, short> sIds = new Dictionary<string, short>();

        public static bool Filled(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Like Filled, but a table's "0" (nothing chosen) counts as empty too.
        /// </summary>
        public static bool Filled2(this string s)
        {
            return !string.IsNullOrEmpty(s) && s.Trim() != "0";
        }

        /// <summary>
        /// "1,2,3" gives [1, 2, 3]; empty parts are skipped.
        /// </summary>
        public static List<int> SplitToIntList(this string s, char sep = ',')
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(s))
            {
                return list;
            }
            string[] parts = s.Split(sep);
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.Length > 0)
                {
                    list.Add(int.Parse(p));
                }
            }
            return list;
        }

        /// <summary>
        /// The id of the resource name, given out on first use.
        /// </summary>
        public static short ResToInt(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return 0;
            }
            lock (sPaths)
            {
                short id;
                if (!sIds.TryGetValue(path, out id))
                {
                    id = (short)sPaths.Count;
                    sPaths.Add(path);
                    sIds.Add(path, id);
                }
                return id;
            }
        }

        /// <summary>
        /// The resource name of the id, or the empty name for an unknown id.
        /// </summary>
        public static string IntToPath(this short id)
        {
            lock (sPaths)
            {
                if (id <= 0 || id >= sPaths.Count)
                {
                    return string.Empty;
                }
                return sPaths[id];
            }
        }

        /// <summary>
        /// The text after the last sign: "Skill/Fire/ball.prefab" at "/" gives "ball.prefab".
        /// </summary>
        public static string SubStrAt(this string s, string sign)
        {
            int i = s.LastIndexOf(sign);
            return i < 0 ? s : s.Substring(i + sign.Length);
        }

        /// <summary>
        /// The text before the last sign: "ball.prefab" at "." gives "ball".
        /// </summary>
        public static string BeforeAt(this string s, string sign)
        {
            int i = s.LastIndexOf(sign);
            return i < 0 ? s : s.Substring(0, i);
        }

        /// <summary>
        /// The text up to and with the last sign: "Lua/a/b.txt" to "/" gives "Lua/a/"; no sign gives
        /// the empty text.
        /// </summary>
        public static string BeforeTo(this string s, string sign)
        {
            int i = s.LastIndexOf(sign);
            return i < 0 ? string.Empty : s.Substring(0, i + sign.Length);
        }

        /// <summary>
        /// The text between the last start sign and the end sign after it: "Skill/ball.prefab"
        /// between "/" and "." gives "ball".
        /// </summary>
        public static string BtweenSign(string s, string start, string end)
        {
            return BeforeAt(SubStrAt(s, start), end);
        }

        /// <summary>
        /// The text after the first sign: "Assets/Resources/ui/main" after "Assets/Resources/" gives
        /// "ui/main".
        /// </summary>
        public static string StringAfter(this string s, string sign)
        {
            int i = s.IndexOf(sign);
            return i < 0 ? s : s.Substring(i + sign.Length);
        }

        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// The text from the first sign on: "C:/a/Character_Show/x" from "Character_Show" gives
        /// "Character_Show/x".
        /// </summary>
        public static string StringFrom(string s, string sign)
        {
            int i = s.IndexOf(sign);
            return i < 0 ? s : s.Substring(i);
        }
    }
}
