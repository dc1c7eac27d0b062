/*
 * Holds a skill's action configs and saves or loads them in two formats. Add indexes each config
 * three ways: by mId in mMap, in insertion order in mConfigs, and in mMap2 under the pair of
 * ParentActionID and StartEventID. Save writes binary to Prefix + SkillID + ".skill", and Save2
 * writes one delimited text string to the matching "_tmp.skill" file. Read loads the binary file
 * and, if reading throws, falls back to Read2, which parses the text form and works only in the
 * Windows editor.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 技能配置
    /// </summary>
    [System.Serializable]
    public class KSequenceModel
    {
        public int RootPassiveID = 0;
        /// <summary>
        /// Set once by the static constructor: TmpRes/Skill/ under dataPath in the Windows or macOS
        /// editor, otherwise the persistent path plus "/".
        /// </summary>
        private static readonly string Prefix;
        /// <summary>
        /// 编辑器临时保存技能原子序列的拼接字符
        /// </summary>
        public const char EDITOR_INFO_SEQVAR_SPLIT = '^';
        /// <summary>
        /// 编辑器临时保存技能原子序列的拼接字符
        /// </summary>
        public const char EDITOR_INFO_SEQ_SPLIT = '~';
        /// <summary>
        /// 编辑器临时保存原子信息的拼接字符
        /// </summary>
        public const char EDITOR_INFO_MID_SPLIT = '#';
        /// <summary>
        /// 编辑器临时保存原子信息的拼接字符
        /// </summary>
        public const char EDITOR_INFO_VARIABLE_SPLIT = '$';
        /// <summary>
        /// 编辑器临时保存原子信息属性与属性值以及枚举值的拼接字符
        /// </summary>
        public const char EDITOR_INFO_PROPINFO_SPLIT = '%';
        /// <summary>
        /// 编辑器临时保存原子信息属性列表时对列表项进行区分分割字符
        /// </summary>
        public const char EDITOR_INFO_LIST_ITEM_SPILT = '&';
        /// <summary>
        /// 编辑器临时保存原子信息属性列表项对属性值当中的列表项以及枚举值当中多选的项进行区别分割字符
        /// </summary>
        public const char EDITOR_INFO_LIST_VALUE_SPILT = ';';
        /// <summary>
        /// 编辑器临时保存原子信息属性枚举属性的分割
        /// </summary>
        public const char EDITOR_INFO_ENUM_VALUE_SPILT = '=';
        /// <summary>
        /// 编辑器临时保存技能信息时用文本打开方便查看修改时的编辑格式
        /// </summary>
        public const string EDITOR_FORMAT = "\r\n";

        static KSequenceModel()
        {
            UnityEngine.RuntimePlatform platform = UnityEngine.Application.platform;
            if (platform == UnityEngine.RuntimePlatform.WindowsEditor || platform == UnityEngine.RuntimePlatform.OSXEditor)
            {
                Prefix = UnityEngine.Application.dataPath + "/TmpRes/Skill/";
            }
            else
            {
                Prefix = DirTool.PersistantPath + "/";
            }
        }

        /// <summary>
        /// Keyed by mId. FindNewInfoByType searches mConfigs on the same field.
        /// </summary>
        public XDictionary<int, EditorInfoNew> mMap = new XDictionary<int, EditorInfoNew>();
        private List<EditorInfoNew> mConfigs = new List<EditorInfoNew>();

        /// <summary>
        /// Groups configs under the pair of ParentActionID and StartEventID, with IntXY.Cmp
        /// supplying key equality.
        /// </summary>
        public XDictionary<IntXY, List<EditorInfoNew>> mMap2 = new XDictionary<IntXY, List<EditorInfoNew>>(new IntXY.Cmp());

        public KSequenceModel(int skillID)
        {
            SkillID = skillID;
        }

        public List<EditorInfoNew> GetConfigs()
        {
            return mConfigs;
        }

        public int ConfigCount
        {
            get { return mConfigs.Count; }
        }
        public EditorInfoNew At(int i)
        {
            return mConfigs[i];
        }

        /// <summary>
        /// A linear scan that returns the first match in insertion order, skips null entries and
        /// returns null when nothing matches.
        /// </summary>
        public EditorInfoNew FindNewInfoByID(int id)
        {
            for (int i = 0, count = mConfigs.Count; i < count; i++) {
                var v = mConfigs[i];
                var info = v;
                if (info == null) {
                    continue;
                }
                if (info.ActionID == id) {
                    return info;
                }
            }
            return null;
        }

        public EditorInfoNew FindNewInfoByType(int type)
        {
            for (int i = 0, count = mConfigs.Count; i < count; i++) {
                var v = mConfigs[i];
                var info = v;
                if (info == null) {
                    continue;
                }
                if (info.mId == type) {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Despite the parameter name, the lookup is by mId in mMap. Returns null when the key is
        /// absent.
        /// </summary>
        public EditorInfoNew this[int actionType]
        {
            get
            {
                EditorInfoNew info = null;
                if (!mMap.TryGetValue(actionType, out info))
                    return null;
                return info;
            }
        }

        public int SkillID { get; set; }

        /// <summary>
        /// The layout is an Int32 RootPassiveID, an Int32 count, then each config written after its
        /// OnSave. Read must consume exactly this order.
        /// </summary>
        public void Save()
        {
            string fileName = Path;
            using (StreamTool st = new StreamTool(fileName, true))
            {
                BinaryWriter Out = st.Out;
                Out.Write(RootPassiveID);
                Out.Write(mConfigs.Count);
                for (int i = 0, count = mConfigs.Count; i < count; i++)
                {
                    EditorInfoNew info = mConfigs[i];
                    info.OnSave();
                    info.Write(st);
                }

                st.Flush();
            }
        }

        public void Save2()
        {
            string fileName = TempPath;
            using (StreamTool st = new StreamTool(fileName, true))
            {
                BinaryWriter Out = st.Out;

                string saveInfos = GetSave2Infos();
                Out.Write(saveInfos);

                Out.Flush();
            }
        }

        /// <summary>
        /// Runs OnSave on every config before building the string. For example, RootPassiveID 7
        /// with configs A and B gives "7^\r\nA~\r\nB", and the last entry gets no separator.
        /// </summary>
        private string GetSave2Infos()
        {
            for (int i = 0, cnt = mConfigs.Count; i < cnt; i++) {
                EditorInfoNew info = mConfigs[i];
                info.OnSave();
            }
            string str = RootPassiveID.ToString() + EDITOR_INFO_SEQVAR_SPLIT.ToString() + EDITOR_FORMAT;
            int info_count = mConfigs.Count;
            int count = info_count - 1;
            for (int i = 0; i < info_count; i++)
            {
                EditorInfoNew info = mConfigs[i];
                string saveInfo = info.GetSave2Info();

                if (i < count)
                {
                    str += saveInfo + EDITOR_INFO_SEQ_SPLIT.ToString() + EDITOR_FORMAT;
                }
                else
                {
                    str += saveInfo;
                }
            }
            return str;
        }



        public void Clear()
        {
            ClearListAndDictionary();
        }

        /// <summary>
        /// Each bucket list in mMap2 is emptied before the dictionary is cleared, so a bucket still
        /// referenced elsewhere is emptied too.
        /// </summary>
        private void ClearListAndDictionary()
        {
            mMap.Clear();
            mConfigs.Clear();

            XList<KeyValuePair<IntXY, List<EditorInfoNew>>> list = mMap2.GetList();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                var v = list[i];
                List<EditorInfoNew> infos = v.Value;
                infos.Clear();
            }
            mMap2.Clear();
        }

        /// <summary>
        /// All three indexes must stay in step, so configs should only be added through here. A
        /// missing bucket is created on first use.
        /// </summary>
        public void Add(EditorInfoNew ei)
        {
            mMap.Add(ei.mId, ei);
            mConfigs.Add(ei);

            EditorInfoNew info = ei;

            IntXY key = new IntXY();
            key.x = info.ParentActionID;
            key.y = info.StartEventID;

            List<EditorInfoNew> list = null;
            if (!mMap2.TryGetValue(key, out list))
            {
                list = new List<EditorInfoNew>();
                mMap2.Add(key, list);
            }
            list.Add(info);
        }

        /// <summary>
        /// Removes the entry from mMap, mConfigs and its mMap2 bucket.
        /// </summary>
        public void Remove(EditorInfoNew ei)
        {
            // A config absent from mMap is tolerated. An emptied bucket stays in mMap2.
            if (mMap.ContainsKey(ei.mId))
                mMap.Remove(ei.mId);
            mConfigs.Remove(ei);

            IntXY key = new IntXY();
            key.x = ei.ParentActionID;
            key.y = ei.StartEventID;
            List<EditorInfoNew> list = null;
            if (mMap2.TryGetValue(key, out list))
                list.Remove(ei);
        }
        private string Path
        {
            get
            {
                return string.Format("{0}{1}.skill", Prefix, SkillID);
            }
        }

        private string TempPath
        {
            get
            {
                return string.Format("{0}{1}_tmp.skill", Prefix, SkillID);
            }
        }
        /// <summary>
        /// 读取一个技能配置
        /// 文件路径  TmpRes/Skill/技能ID.skill
        /// </summary>
        public KSequenceModel Read()
        {
            // Returns null only when the binary file is missing; existing configs are cleared
            // before loading. Any exception calls Read2 and still returns this. Outside the
            // Windows editor Read2 does nothing, which leaves whatever was loaded before the
            // failure.
            try
            {
                string fileName = Path;
                if (File.Exists(fileName))
                {
                    ClearListAndDictionary();
                    using (StreamTool st = new StreamTool(fileName, false))
                    {
                        BinaryReader In = st.In;
                        RootPassiveID = In.ReadInt32();
                        int count = In.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            EditorInfoNew info = EditorInfoNew.ReadFromStream(st);
                            info.OnRead();
                            Add(info);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                Read2();
            }

            return this;
        }

        public KSequenceModel Read2()
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor) {
                return null;
            }

            string fileName = TempPath;
            if (File.Exists(fileName))
            {
                ClearListAndDictionary();
                using (StreamTool st = new StreamTool(fileName, false))
                {
                    BinaryReader In = st.In;

                    // Removes the line breaks after '^' and '~' so the splits yield clean pieces.
                    // For example, "7^\r\nA~\r\nB" becomes "7^A~B", which splits into "7" and
                    // "A~B" and then into items A and B.
                    string saveInfos = In.ReadString();
                    saveInfos = saveInfos.Replace(EDITOR_INFO_SEQVAR_SPLIT.ToString() + EDITOR_FORMAT, EDITOR_INFO_SEQVAR_SPLIT.ToString());
                    saveInfos = saveInfos.Replace(EDITOR_INFO_SEQ_SPLIT.ToString() + EDITOR_FORMAT, EDITOR_INFO_SEQ_SPLIT.ToString());

                    string[] seqInfos = saveInfos.Split(new char[] { EDITOR_INFO_SEQVAR_SPLIT });
                    string rootPassiveIDStr = seqInfos[0];
                    // If parsing fails, TryParse leaves RootPassiveID at 0.
                    int.TryParse(rootPassiveIDStr, out RootPassiveID);
                    string[] infos = seqInfos[1].Split(new char[] { EDITOR_INFO_SEQ_SPLIT });

                    int count = infos.Length;
                    for (int i = 0; i < count; i++)
                    {
                        EditorInfoNew info = DecodeItem(infos[i]);
                        if (info == null) {
                            // Loading stops at the first item that cannot be decoded, and the
                            // items before it stay loaded.
                            break;
                        }
                        Add(info);
                    }
                }
            }

            return this;

        }

        /// <summary>
        /// An item has the form "atomID#typeName#data", with line breaks after '#' removed first.
        /// It yields null when the first field is not an integer, Type.GetType cannot resolve the
        /// name, or the type is not an EditorInfoNew. The parsed atomID serves only as that check.
        /// </summary>
        public static EditorInfoNew DecodeItem(string itemInfo)
        {
            EditorInfoNew instance = null;
            bool canCreate = true;
            itemInfo = itemInfo.Replace(EDITOR_INFO_MID_SPLIT.ToString() + EDITOR_FORMAT, EDITOR_INFO_MID_SPLIT.ToString());
            string[] infoNodes = itemInfo.Split(new char[] { EDITOR_INFO_MID_SPLIT});

            int atomID = 0;
            if (!Int32.TryParse(infoNodes[0], out atomID))
            {
                canCreate = false;
            }

            if (canCreate)
            {
                string enumTypeName = infoNodes[1];
                Type t = System.Type.GetType(enumTypeName);

                if (t != null)
                {
                    instance = System.Activator.CreateInstance(t) as EditorInfoNew;
                    if (instance != null) {
                        instance.Decode2(infoNodes[2]);
                        instance.OnRead();
                    }
                }
            }

            return instance;
        }

        private void PrintTempSkillData()
        {
            string fileName = TempPath;
            if (File.Exists(fileName))
            {
                using (StreamTool st = new StreamTool(fileName, false))
                {
                }
            }
        }
    }
}
