/*
 * Loads, edits and saves the ordered list of action configurations that make up one skill. A
 * SequenceModel keeps each EditorInfo in three places: a list in insertion order, a map keyed by
 * mId, and, for EditorInfoNew entries only, groups keyed by parent action and start event. Add and
 * ClearListAndDictionary keep these three in step. Save writes a binary file and Save2 writes a
 * text form to a separate temp file. Read loads the binary file and falls back to Read2, which
 * parses the text form. Both files live under a folder chosen by platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class E_SequenceType
    {
        public const int BaseSequence = 0;
    }

    public class SequenceConfig
    {
        public const int NORMAL_ATTACK = 1; //普通攻击
        /// <summary>
        /// Maps a sequence id to an ordered list of E_SkillActionType values stored as ints; the
        /// static constructor fills it once, before first use.
        /// </summary>
        public static readonly Dictionary<int, List<int>> sSkillMap = new Dictionary<int, List<int>>();

        static SequenceConfig()
        {
            // The normal-attack sequence lists five action types, and the list keeps them in the
            // order written here.
            sSkillMap.Add(NORMAL_ATTACK, new List<int>(){(int) E_SkillActionType.JudgeTargetKill, (int) E_SkillActionType.Delay,
                                                        (int) E_SkillActionType.AddBuff, (int) E_SkillActionType.InterruptAction,
                                                        (int) E_SkillActionType.PlaySkillLogic});
        }
    }

    [Serializable]
    public class SequenceModel
    {
        /// <summary>
        /// Picks the storage folder once per process: the persistent path on iOS and Android, the
        /// project's TmpRes/Skill folder everywhere else.
        /// </summary>
        static SequenceModel()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android)
            {
                Prefix = DirTool.PersistantPath + "/";
            }
            else
            {
                Prefix = Application.dataPath + "/TmpRes/Skill/";
            }
        }

        private static string Prefix { get; set; }

        /// <summary>
        /// '~' separates whole entries in the Save2 text and '#' separates the id, type name and
        /// payload inside one entry, as GetSave2Infos and Read2 use them.
        /// </summary>
        public const char EDITOR_INFO_SPLIT = '~';

        public const char EDITOR_INFO_MID_SPLIT = '#';

        public const char EDITOR_INFO_VARIABLE_SPLIT = '$';

        public const char EDITOR_INFO_PROPINFO_SPLIT = '%';

        public const char EDITOR_INFO_LIST_ITEM_SPILT = '&';

        public const char EDITOR_INFO_LIST_VALUE_SPILT = ';';

        public const char EDITOR_INFO_ENUM_VALUE_SPILT = '=';


        /// <summary>
        /// Lookup by mId, used by the indexer; Add and Remove keep it in step with mConfigs.
        /// </summary>
        public XDictionary<int, EditorInfo> mMap = new XDictionary<int, EditorInfo>();
        /// <summary>
        /// Insertion-ordered list that Save writes, Save2 joins and both Find methods scan.
        /// </summary>
        public List<EditorInfo> mConfigs = new List<EditorInfo>();

        /// <summary>
        /// Groups EditorInfoNew entries by (ParentActionID, StartEventID), compared with IntXY.Cmp;
        /// each group keeps the order in which Add received its entries.
        /// </summary>
        public XDictionary<IntXY, List<EditorInfoNew>> mMap2 = new XDictionary<IntXY, List<EditorInfoNew>>(new IntXY.Cmp());

        public SequenceModel(int skillID)
        {
            SkillID = skillID;
        }

        /// <summary>
        /// Scans the list rather than the map and returns the first entry whose mId matches, or
        /// null.
        /// </summary>
        public EditorInfo FindConfigByID(int id)
        {
            for (int i = 0, n = mConfigs.Count; i < n; i++)
            {
                var info = mConfigs[i];
                if (info.mId == id)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on ActionID, not mId, and skips every entry that is not an EditorInfoNew;
        /// returns null when none match.
        /// </summary>
        public EditorInfoNew FindNewInfoByID(int id)
        {
            for (int i = 0, n = mConfigs.Count; i < n; i++)
            {
                var info1 = mConfigs[i];
                var info = info1 as EditorInfoNew;
                if (info==null)
                {
                    continue;
                }
                if (info.ActionID == id)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up by mId through mMap and returns null, rather than throwing, when the id is
        /// absent.
        /// </summary>
        public EditorInfo this[int actionType]
        {
            get
            {
                EditorInfo target = null;
                if(!mMap.TryGetValue(actionType, out target))
                {
                    return null;
                }
                return target;
            }
        }

        public int SkillID { get; set; }

        /// <summary>
        /// Binary layout: the entry count as an int, then each entry in list order. Read expects
        /// exactly this layout.
        /// </summary>
        public void Save()
        {
            string filePath = Path;

            using (StreamTool f = new StreamTool(filePath, true))
            {
                var fs = f.Out;
                fs.Write(mConfigs.Count);
                for (int i = 0, n = mConfigs.Count; i < n; i++)
                {
                    EditorInfo ei = mConfigs[i];
                    // OnSave runs before Write so that fields derived from the editable
                    // properties, such as resource lists, are rebuilt before they are written.
                    ei.OnSave();
                    ei.Write(f);
                }
                f.Flush();
            }
        }

        /// <summary>
        /// Runs OnSave on every entry first, then writes all entries as one string to the temp
        /// path. Read2 reads that string back with ReadString.
        /// </summary>
        public void Save2()
        {
            string filePath = TempPath;

            using (StreamTool f = new StreamTool(filePath, true))
            {
                var fs = f.Out;

                for (int i = 0, n = mConfigs.Count; i < n; i++)
                {
                    EditorInfo ei = mConfigs[i];
                    ei.OnSave();
                }
                var s = GetSave2Infos(mConfigs);
                fs.Write(s);
                fs.Flush();
            }
        }
        /// <summary>
        /// Joins each entry's Save2 text with '~' and adds no trailing separator. For example,
        /// entries "a", "b" and "c" give "a~b~c", and an empty list gives an empty string.
        /// </summary>
        private string GetSave2Infos(List<EditorInfo> dataList)
        {

            string totalInfo = string.Empty;

            int length = dataList.Count;
            int spiteIndex = length - 1;

            for (var i = 0; i < length; i++)
            {
                var data = dataList[i];
                var value = data.GetSave2Info();
                if (i < spiteIndex)
                {
                    totalInfo += value + EDITOR_INFO_SPLIT;
                }
                else
                {
                    totalInfo += value;
                }
            }

            return totalInfo;
        }

        public void Clear()
        {
            ClearListAndDictionary();
        }

        /// <summary>
        /// Empties every group list before clearing mMap2, so a group list that some caller still
        /// holds is emptied as well.
        /// </summary>
        private void ClearListAndDictionary()
        {
            mMap.Clear();
            mConfigs.Clear();

            var list = mMap2.GetList();
            for(int i=0,count=list.Count;i<count;i++)
            {
                var item = list[i];
                var configs = item.Value;
                configs.Clear();
            }
            mMap2.Clear();
        }

        /// <summary>
        /// Registers the entry in the map, then the list, and then, for EditorInfoNew, in the group
        /// for its parent action and start event, creating that group on first use.
        /// </summary>
        public void Add(EditorInfo ei)
        {
            mMap.Add(ei.mId, ei);
            mConfigs.Add(ei);

            var ei2 = ei as EditorInfoNew;
            if (ei2!=null)
            {
                var keyInfo = new IntXY();
                keyInfo.x = ei2.ParentActionID;
                keyInfo.y = ei2.StartEventID;

                List<EditorInfoNew> subList = null;
                if (!mMap2.TryGetValue(keyInfo, out subList))
                {
                    subList = new List<EditorInfoNew>();
                    mMap2.Add(keyInfo, subList);
                }
                subList.Add(ei2);
            }
        }

        /// <summary>
        /// Drops the entry from the id map if it is there, then removes the first matching entry
        /// from the list.
        /// </summary>
        public void Remove(EditorInfo ei)
        {
            if (mMap.ContainsKey(ei.mId))
            {
                mMap.Remove(ei.mId);
            }
            mConfigs.Remove(ei);
        }

        /// <summary>
        /// For example, SkillID 1001 gives Prefix + "1001.skill"; TempPath gives Prefix +
        /// "1001_tmp.skill".
        /// </summary>
        private string Path
        {
            get
            {
                return string.Format("{0}{1}{2}", Prefix, SkillID, ".skill");
            }
        }

        private string TempPath
        {
            get
            {
                return string.Format("{0}{1}{2}", Prefix, SkillID, "_tmp.skill");
            }
        }

        /// <summary>
        /// When the binary file is missing, the current contents are left unchanged. Returns this
        /// in every case, even when Read2 returns null.
        /// </summary>
        public SequenceModel Read()
        {
            try
            {
                string path = Path;
                if (System.IO.File.Exists(path))
                {
                    // Clears the three collections before reading, so the loaded file replaces the
                    // old contents instead of adding to them.
                    ClearListAndDictionary();
                    using (StreamTool f = new StreamTool(path, false))
                    {
                        var fs = f.In;
                        var count = fs.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            // Each entry is rebuilt by EditorInfo.Read and gets OnRead before Add,
                            // which mirrors the OnSave-then-Write order of Save.
                            EditorInfo ei = EditorInfo.Read(f) as EditorInfo;
                            ei.OnRead();
                            this.Add(ei);
                        }
                    }
                }
                else
                {
                }
            }
            catch (Exception)
            {
                // Any failure during the binary load switches to the text form. Entries added
                // before the failure remain unless Read2 finds the temp file and clears them.
                Read2();
            }

            return this;
        }

        /// <summary>
        /// Only runs in the Windows editor and returns null on any other platform. An empty temp
        /// string splits into one empty entry, and int.Parse then throws on it.
        /// </summary>
        public SequenceModel Read2()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                return null;
            }

            string path = TempPath;
            if (System.IO.File.Exists(path))
            {
                ClearListAndDictionary();
                using (StreamTool f = new StreamTool(path, false))
                {
                    var fs = f.In;
                    var totalInfo = fs.ReadString();

                    // Each entry reads id#TypeName#payload. Only the type name and the payload are
                    // used to rebuild the entry.
                    var eiInfoList = totalInfo.Split(EDITOR_INFO_SPLIT);
                    var count = eiInfoList.Length;
                    for (var i = 0; i < count; i++)
                    {
                        var eiInfo = eiInfoList[i];

                        var eiInfoArray = eiInfo.Split(EDITOR_INFO_MID_SPLIT);
                        var eiId = int.Parse(eiInfoArray[0]);
                        var eiTypeName = eiInfoArray[1];
                        // Type.GetType needs a name it can resolve. An entry whose type it cannot
                        // find, or that is not an EditorInfo, is skipped without an error.
                        var eiType = Type.GetType(eiTypeName);
                        if (eiType != null)
                        {
                            var ei = Activator.CreateInstance(eiType) as EditorInfo;
                            if (ei!=null)
                            {
                                ei.Decode2(eiInfoArray[2]);
                                Add(ei);
                            }
                        }
                    }
                }
            }
            else
            {
            }

            return this;
        }

        /// <summary>
        /// Writes the raw temp-file string to the Unity console for inspection.
        /// </summary>
        private void PrintTempSkillData()
        {
            string path = TempPath;
            if (System.IO.File.Exists(path))
            {
                using (StreamTool f = new StreamTool(path, false))
                {
                    Debug.Log(f.In.ReadString());
                }
            }
        }
    }
}
