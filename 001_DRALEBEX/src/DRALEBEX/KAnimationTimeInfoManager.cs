/*
 * Loads per-hero animation timing tables from encrypted .at files under the persistent data path
 * and caches them by hero name. LoadInfo decodes the file with Encryption.DecodeFile, deserializes
 * a KAnimationTimeInfo with SerializeTool and stores it. When no file exists it stores null, so
 * the name is still recorded. GetInfo only reads that cache and returns null both for names never
 * loaded and for names whose file was missing. KAnimationTimeInfo maps action names to durations
 * and keeps per-layer lists of action names.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace DRALEBEX
{
    public class KAnimationTimeInfoManager
    {
        private string mAtPath = string.Empty;
        private XDictionary<string, KAnimationTimeInfo> sMap = new XDictionary<string, KAnimationTimeInfo>(64);
        public XDictionary<string, KAnimationTimeInfo> Map
        {
            get { return sMap; }
        }

        public KAnimationTimeInfo LoadInfo(string heroName)
        {
            mAtPath = string.Format("{0}/{1}.at", DirTool.PersistantPath, heroName);

            if (System.IO.File.Exists(mAtPath))
            {
                var content = Encryption.DecodeFile(mAtPath);
                KAnimationTimeInfo info = SerializeTool.ReadData<KAnimationTimeInfo>(content);
                sMap.Add(heroName, info);
                return info;
            }

            sMap.Add(heroName, null);
            return null;
        }

        public KAnimationTimeInfo GetInfo(string heroName, bool a)
        {
            if (sMap.ContainsKey(heroName))
            {
                return sMap[heroName];
            }
            return null;
        }
    }

	[System.Serializable]
    public class KAnimationTimeInfo
    {
        public KAnimationTimeInfo()
        {
            mMap = new Dictionary<string, LFixed>();
            actionNameMap = new Dictionary<int, List<string>>();
            actionNameMap.Add(0,new List<string>());
            actionNameMap.Add(1, new List<string>());
        }

        /// <summary>
        /// An unknown action name returns zero instead of throwing. Use HasAction to tell that case
        /// apart from a real zero duration.
        /// </summary>
        public LFixed this[string actionName]
        {
            get
            {
                LFixed time;
                if (!mMap.TryGetValue(actionName, out time))
                {
                    time = LFixed.zero;
                }
                return time;
            }
        }

        public bool HasAction(string actionName)
        {
            return mMap.ContainsKey(actionName);
        }

        public bool HasActionInLayer(string actionName,int layer)
        {
            // The constructor creates only layers 0 and 1. Any other layer throws
            // KeyNotFoundException unless the map was replaced with one that holds it.
            return actionNameMap[layer].Contains(actionName);
        }


        public Dictionary<string, LFixed> mMap { get; set; }
        public Dictionary<int, List<string>> actionNameMap { get; set; }
    }
}
