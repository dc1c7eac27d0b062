/*
 * Collects log lines in three static lists. When the U key is released, Update writes each
 * non-empty list as one Debug.Log message headed by its label, then clears that list. The first
 * call to L1, L2 or L3 creates a GameObject carrying this component, so that Update runs at all.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;
    using UnityEngine;

    public class LogCache : MonoBehaviour
    {
        private static LogCache sCur;
        private static List<string> sL1 = new List<string>();
        private static List<string> sL2 = new List<string>();
        private static List<string> sL3 = new List<string>();

        public static void L1(string str)
        {
            // Unity's overloaded equality also treats a destroyed component as null, so a fresh
            // one is created in that case.
            if (null == sCur)
            {
                GameObject tGameObject = new GameObject("LogCache");
                sCur = tGameObject.AddComponent<LogCache>();
            }
            sL1.Add(str);
        }
        public static void L2(string str)
        {
            if (null == sCur)
            {
                GameObject tGameObject = new GameObject("LogCache");
                sCur = tGameObject.AddComponent<LogCache>();
            }
            sL2.Add(str);
        }
        public static void L3(string str)
        {
            if (null == sCur)
            {
                GameObject tGameObject = new GameObject("LogCache");
                sCur = tGameObject.AddComponent<LogCache>();
            }
            sL3.Add(str);
        }

        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.U))
            {
                PrintList("L1:", sL1);
                PrintList("L2:", sL2);
                PrintList("L3:", sL3);
            }
        }
        private void PrintList(string str, List<string> L)
        {
            if (L.Count > 0)
            {
                System.Text.StringBuilder tBuffer = new System.Text.StringBuilder(CalLength(L) + 16);
                tBuffer.AppendLine(str);
                for (int i = 0, imax = L.Count; i < imax; i++)
                {
                    var tStr = L[i];
                    tBuffer.AppendLine(tStr);
                }
                Debug.Log(tBuffer);
                L.Clear();
            }
        }
        /// <summary>
        /// Estimates the StringBuilder capacity as each line's length plus 5, e.g. lines of 3 and 7
        /// characters give 20, and the caller adds 16 for the label.
        /// </summary>
        private int CalLength(List<string> L)
        {
            int tLen = 0;
            for (int i = 0, imax = L.Count; i < imax; i++)
            {
                var tStr = L[i];
                tLen += tStr.Length + 5;
            }
            return tLen;
        }
    }
}
