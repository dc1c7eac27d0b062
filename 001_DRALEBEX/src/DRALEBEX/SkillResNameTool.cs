using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{

    [Serializable]
    public class SkillResRecord
    {
        public const int Hight = 3;
        public const int Low = 1;

        public const int Friend = 1;
        public const int Enemy = 2;
        public const int Self = 3;

        public string BasicName;
        public string GroupName;
        public string FullName;

        public int Skin;
        public int Quality;
        public int Eye;

        /// <summary>
        /// 模型匹配度，0 为不匹配，否则从 1 开始：
        /// 眼神相同加 1000，皮肤相同加 100，品质相同加 10
        /// </summary>
        public int MatchedDegree(int Skin, int Quality, int Eye)
        {
            if (this.Eye != Eye && this.Eye != 1) return 0;

            if (this.Skin != Skin && this.Skin != 1) return 0;

            int iRet = 1; //匹配结果

            //眼神相同
            if (this.Eye == Eye)
                iRet += 1000;

            if (this.Skin == Skin)
                iRet += 100;

            if (this.Quality == Quality)
                iRet += 10;

            return iRet;

        }

    }


    [Serializable]
    public class SkillResData
    {
        [Serializable]
        public class SkillResGroup
        {
            /// <summary>
            /// 最大皮肤数
            /// </summary>
            int SkinCount = 0;

            /// <summary>
            /// 数据
            /// </summary>
            List<SkillResRecord> mData = new List<SkillResRecord>();

            /// <summary>
            /// 映射map
            /// </summary>
            Dictionary<int, int> mMap = null;

            int CalculateKey(int Skin, int Quality, int Eye)
            {
                if (Skin <= 0) Skin = 1;
                int iKey = Skin * 100 + Quality * 10 + Eye;
                return iKey;
            }



            public void AddRecord(SkillResRecord record)
            {
                mData.Add(record);
            }

            public SkillResRecord GetRecord(int Skin, int Quality, int Eye)
            {
                int iKey = 0;

                try
                {
                    iKey = CalculateKey(Skin, Quality, Eye);
                    int iIndex = 0;

                    if (mMap.ContainsKey(iKey))
                    {
                        iIndex = mMap[iKey];
                    }
                    else
                    {
                        //认为这是皮肤一，建立索引
                        iKey = CalculateKey(1, Quality, Eye);
                        iIndex = mMap[iKey];
                    }

                    var record = mData[iIndex];
                    return record;


                }
                catch (Exception e)
                {
                    return default(SkillResRecord);
                }
            }
        }

        Dictionary<string, SkillResGroup> mData = new Dictionary<string, SkillResGroup>();

        static public SkillResData current = null;

        public string GetSkillResPath(string GroupName, int Skin, int Quality, int Eye)
        {
            if (!GroupName.StartsWith("Skill")) return GroupName;

            GroupName = SkillResNameTool.GetGroupName(GroupName);

            if (mData.ContainsKey(GroupName))
            {
                var group = mData[GroupName];
                var record = group.GetRecord(Skin, Quality, Eye);
                return record != null ? record.FullName : null;
            }
            else
            {
#if UNITY_EDITOR
                UnityEngine.Debug.LogWarning("SkillResPath:" + GroupName + ",获取失败，原始值获得");
#endif
                return null;
            }
        }
    }

    /// <summary>
    /// 技能资源名字工具
    /// </summary>
    public static class SkillResNameTool
    {
        public static SkillResData GetSkillResData()
        {
            if (SkillResData.current == null)
            {
                //加载数据表
                string path = DirTool.PersistantPath + "/SkillResData.bytes";
                byte[] bytes = Encryption.DecodeFile(path);

                SkillResData data = SerializeTool.ReadData<SkillResData>(bytes);

                SkillResData.current = data;
            }

            return SkillResData.current;
        }

        public static SkillResRecord DiscernSkillResFullName(string skillResFullName)
        {
            int index = skillResFullName.LastIndexOf("/");

            string dir = skillResFullName.Substring(0, index);
            string name = skillResFullName.Substring(index + 1);

            var Record = DiscernSkillResName(name);
            if (Record == null) return null;
            Record.GroupName = dir + "/" + Record.BasicName;
            Record.FullName = skillResFullName;

            return Record;
        }

        public static SkillResRecord DiscernSkillResName(string skillResName)
        {
            SkillResRecord Record = new SkillResRecord();

            int index = GetTrueIndex(skillResName, "_v", 1);

            if (index >= 0)
            {
                //有皮肤

                string V = skillResName.Substring(index + 2, 1);
                Record.Skin = int.Parse(V);

                if (!Record.BasicName.Filled())
                    Record.BasicName = skillResName.Substring(0, index);
            }
            else
            {
                //没有皮肤
                Record.Skin = 1;
            }


            index = GetTrueIndex(skillResName, "_l", 0);
            if (index >= 0)
            {
                Record.Quality = 1; //低品质

                if (skillResName.Length > index + 2 && skillResName[index + 2] != '_')
                {
                }

            }
            else
            {
                index = GetTrueIndex(skillResName, "_h", 0);

                if (index >= 0)
                {
                    Record.Quality = 3;
                }
                else
                {
#if UNITY_EDITOR
                    Debug.LogWarning("检测资源错误:" + skillResName + ",默认为高画质，继续");
#endif
                    return null;
                }
            }

            if (index >= 0 && !Record.BasicName.Filled())
                Record.BasicName = skillResName.Substring(0, index);

            index = GetTrueIndex(skillResName, "_e", 1);

            if (index >= 0)
            {
                string V = skillResName.Substring(index + 2, 1);

                if (V == "f")
                {
                    Record.Eye = SkillResRecord.Friend;
                }
                else if (V == "e")
                {
                    Record.Eye = SkillResRecord.Enemy;
                }
                else if (V == "s")
                {
                    Record.Eye = SkillResRecord.Self;
                }
                else
                {
#if UNITY_EDITOR
                    Debug.LogWarning("检测资源错误:" + skillResName + ",默认为高画质，敌对。继续");
#endif
                }

                if (!Record.BasicName.Filled())
                    Record.BasicName = skillResName.Substring(0, index);
            }
            else
            {
                Record.Eye = SkillResRecord.Friend;
            }

            if (!Record.BasicName.Filled()) Record.BasicName = skillResName;

            return Record;
        }

        public static string GetGroupName(string fullName)
        {
            int ihigh = GetTrueIndex(fullName, "_h", 0);
            int ilow = GetTrueIndex(fullName, "_l", 0);
            int iskin = GetTrueIndex(fullName, "_v", 1);
            int ieye = GetTrueIndex(fullName, "_e", 1);
            ihigh = ihigh < 0 ? int.MaxValue : ihigh;
            ilow = ilow < 0 ? int.MaxValue : ilow;
            iskin = iskin < 0 ? int.MaxValue : iskin;
            ieye = ieye < 0 ? int.MaxValue : ieye;

            int index = System.Math.Min(System.Math.Min(System.Math.Min(ihigh, ilow), iskin), ieye);

            string ret = fullName;

            if (index != int.MaxValue)
            {
                ret = fullName.Substring(0, index);
            }
            return ret;
        }

        public static int GetTrueIndex(string skillResName, string value, int backCount)
        {
            int start = 0;

            while (true)
            {
                int index = skillResName.IndexOf(value, start);
                if (index < 0) return index;

                if (index + value.Length + backCount >= skillResName.Length) return index;

                if (skillResName[index + value.Length + backCount] == '_') return index;

                start = index + value.Length;
            }
        }

    }
}
