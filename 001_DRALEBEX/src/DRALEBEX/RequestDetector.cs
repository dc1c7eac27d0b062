/*
 * Keeps a rolling text log of the last eight command IDs, each marked as request or response, and
 * draws it on screen with Unity's immediate-mode GUI. Data is a lazily created static shared by
 * the recorder and View; destroying the View drops it, so the next GetData starts a fresh log.
 */
using System.Text;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace DRALEBEX
{
    public class RequestDetector
    {
        public class Data
        {
            const int MAX = 8;
            /// <summary>
            /// Command IDs in this list are never recorded.
            /// </summary>
            static readonly uint[] FILT_LIST = new uint[] {
                131076u,
                131077u,
                1000u
                };

            List<uint> mSeq = new List<uint>();
            List<bool> mMark = new List<bool>();
            StringBuilder mBuilder = new StringBuilder(512);

            public string Text;
            public string zonestr = "matching_zone>>>0";
            /// <summary>
            /// Adds the entry, drops the oldest while more than MAX remain (so a ninth entry pushes
            /// out the first), and rebuilds Text from scratch with one line per entry and a
            /// direction prefix.
            /// </summary>
            public void Add(uint cmd, bool request)
            {
                if (Array.IndexOf(FILT_LIST, cmd) >= 0)
                    return;
                mSeq.Add(cmd);
                mMark.Add(request);

                while (mSeq.Count > MAX)
                {
                    mSeq.RemoveAt(0);
                    mMark.RemoveAt(0);
                }

                mBuilder.Length = 0;
                for (int i = 0, imax = mSeq.Count; i < imax; i++)
                {
                    if (mMark[i])
                    {
                        mBuilder.Append("req>>>:\t");
                    }
                    else
                    {
                        mBuilder.Append("rsp<<<:\t");
                    }
                    mBuilder.Append(mSeq[i]).AppendLine();
                }

                Text = mBuilder.ToString();
            }


        }

        static Data sData;
        public static Data GetData()
        {

            if (sData == null)
            {
                sData = new Data();
            }
            return sData;
        }

        public class View : MonoBehaviour
        {
            public static void MakeView()
            {
            }

            /// <summary>
            /// Clearing the static data here means a later GetData creates a new, empty log.
            /// </summary>
            void OnDestroy()
            {
                sData = null;
                sGO = null;
            }
            static GameObject sGO;
            /// <summary>
            /// Draws nothing until sData exists and sData.Text.Filled() is true; zonestr is drawn
            /// in its own area to the right of the log.
            /// </summary>
            void OnGUI()
            {
                if (sData == null)
                    return;

                if (!sData.Text.Filled())
                    return;

                GUI.Label(mArea, sData.Text);
                GUI.Label(zoneArea, sData.zonestr);
            }

            Rect mArea = new Rect(30f, 30f, 150, 300);
            Rect zoneArea = new Rect(200f, 30f, 150, 100);

        }
    }
}
