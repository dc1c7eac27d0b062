/*
 * Turns delimited strings into lists of bytes, ints, fixed-point values or strings, keyed by the
 * whole source string. The int, fixed-point and string getters parse on the first request and
 * store the result, so later calls with the same string return the same instance, and every caller
 * using that key shares it. Entries that fail to parse are skipped rather than reported to the
 * caller. GetListInt and GetActionListInt share one int cache, so whichever parses a string first
 * decides its list for both.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KStringSplitManager
    {
        Dictionary<string, List<byte>> Dic_List_Byte = new Dictionary<string, List<byte>>();
        Dictionary<string, List<int>> Dic_List_Int = new Dictionary<string, List<int>>();
        Dictionary<string, List<LFixed>> Dic_List_LFixed = new Dictionary<string, List<LFixed>>();
        Dictionary<string, string[]> Dic_List_String = new Dictionary<string, string[]>();

        public KStringSplitManager()
        {
        }

        /// <summary>
        /// Uses byte.TryParse, so items outside 0 to 255 or holding other text are left out. An
        /// unfilled key gives an empty list.
        /// </summary>
        public List<byte> GetListByte(string key, char splitKey = ',')
        {
            List<byte> tList;

            if (!Dic_List_Byte.TryGetValue(key, out tList))
            {
                tList = new List<byte>();

                if (key.Filled())
                {
                    string[] tSplitStrArr = key.Split(splitKey);

                    byte parsed;
                    foreach (string data in tSplitStrArr)
                    {
                        if (byte.TryParse(data, out parsed))
                        {
                            tList.Add(parsed);
                        }
                        else
                        {
                            // Logs the whole source string, not the item that failed.
                            Logger.LogSubError("GetListByte传入的字符串格式不对：{0}.", key);
                        }
                    }
                }
            }
            return tList;
        }

        public List<int> GetListInt(string key, char splitKey = ',')
        {
            List<int> tList;

            if (!Dic_List_Int.TryGetValue(key, out tList))
            {
                tList = new List<int>();

                if (key.Filled())
                {
                    string[] tSplitStrArr = key.Split(splitKey);

                    int parsed = 0;
                    for (int i = 0, n = tSplitStrArr.Length; i < n; i++)
                    {
                        string data = tSplitStrArr[i];
                        // Items that are not plain integers, such as "3.5" or values beyond int
                        // range, are dropped silently.
                        if (int.TryParse(data, out parsed))
                        {
                            tList.Add(parsed);
                        }
                        else
                        {
                        }
                    }
                }

                // Added only after TryGetValue missed, so Add never meets a duplicate key.
                Dic_List_Int.Add(key, tList);
            }



            return tList;
        }

        /// <summary>
        /// Expands repeat notation: with the defaults, "5x3,7" splits into "5x3" and "7" and yields
        /// [5,5,5,7]. A count of zero or less adds nothing. Parts with more than one separator, or
        /// with the separator at index 0, are dropped.
        /// </summary>
        public List<int> GetActionListInt(string key, char splitKey = ',', char splitkeySecondary = 'x')
        {

            // Shares Dic_List_Int with GetListInt, so a string first parsed there comes back here
            // without repeat expansion, and the same holds the other way round.
            if (!Dic_List_Int.ContainsKey(key))
            {
                bool tStatus1 = false;
                int tValue1 = 0;
                bool tStatus2 = false;
                int tValue2 = 0;

                List<int> tList = new List<int>();

                if (key.Filled())
                {
                    string[] tSplitStrArr = key.Split(splitKey);
                    for (int i = 0, n = tSplitStrArr.Length; i < n; i++)
                    {
                        string data = tSplitStrArr[i];
                        if (data.Filled())
                        {
                            // IndexOf > 0 requires a value before the separator; "x3" falls to the
                            // plain-integer branch and fails to parse.
                            if (data.IndexOf(splitkeySecondary) > 0)
                            {
                                string[] tStr = data.Split(splitkeySecondary);
                                if (tStr.Length == 2)
                                {
                                    tStatus1 = int.TryParse(tStr[0], out tValue1);
                                    tStatus2 = int.TryParse(tStr[1], out tValue2);
                                    if (tStatus1 && tStatus2)
                                    {
                                        for (int j = 0; j < tValue2; j++)
                                        {
                                            tList.Add(tValue1);
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                            }
                            else
                            {
                                tStatus1 = int.TryParse(data, out tValue1);
                                if (tStatus1)
                                {
                                    tList.Add(tValue1);
                                }
                            }

                        }
                    }
                }
                Dic_List_Int.Add(key, tList);
            }

            return Dic_List_Int[key];


        }

        public List<LFixed> GetListLFixed(string key, char splitKey = ',')
        {
            List<LFixed> tList;

            if (!Dic_List_LFixed.TryGetValue(key, out tList))
            {
                tList = new List<LFixed>();

                if (key.Filled())
                {
                    string[] tSplitStrArr = key.Split(splitKey);

                    // Values pass through float before Fix.ToFix, so they carry float precision.
                    // float.TryParse also follows the current culture's number format.
                    float parsed = 0f;
                    for (int i = 0, n = tSplitStrArr.Length; i < n; i++)
                    {
                        string data = tSplitStrArr[i];
                        if (data.Filled() && float.TryParse(data, out parsed))
                        {
                            tList.Add(Fix.ToFix(parsed));
                        }
                        else
                        {
                        }
                    }
                }
                Dic_List_LFixed.Add(key, tList);
            }
            return tList;
        }

        public string[] GetListString(string key, char splitKey = ',')
        {
            if (!Dic_List_String.ContainsKey(key))
            {
                // Parts are kept exactly as split, empty ones included, so "a,,b" gives three
                // entries. The cached array itself is returned, so any change a caller makes shows
                // up in later lookups.
                string[] tStr = key.Split(splitKey);

                Dic_List_String.Add(key, tStr);
            }
            return Dic_List_String[key];
        }
    }

}
