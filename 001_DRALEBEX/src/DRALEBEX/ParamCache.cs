/*
 * Parses a server string of '|'-separated records into pooled Record objects and serializes them
 * as Int32 pairs. SetData only parses while mOriginInfo is null; nothing here resets it, so later
 * calls return the instance unchanged. Each piece is either "Skill:" plus a number, stored as
 * T_SKILL, or a bare number, stored as T_ACTION. Encode writes the count and then each type and
 * val; Decode reads the same order back, replacing the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{

    /// <summary>
    /// 服务器通过常量参数传来的一维数组进行类型转换后的数据，缓存在此类里面方便被查询解析
    /// </summary>
    public class ParamCache : IEncodable
    {
        /// <summary>
        /// 服务器过来的属性解析中会用到的常量
        /// </summary>
        private const string SKILL = "Skill:";

        public ParamCache()
        {
            mList = new List<Record>(4);
        }

        /// <summary>
        /// 休习时转换后转换的记录方便视图表现用到
        /// </summary>
        public List<Record> mList { get; private set; }

        /// <summary>
        /// 每次释放以后清空一次
        /// </summary>
        private void ClearRecordList()
        {
            // Records go back to the pool before the list is cleared, so callers must not keep
            // using them afterwards.
            if (mList.Count > 0)
            {
                for (int i = 0, len = mList.Count; i < len; i++)
                {
                    mList[i].Release();
                }
                mList.Clear();
            }
        }

        /// <summary>
        /// 原始的服务器传来的数据拷贝备份
        /// </summary>
        public string mOriginInfo { get; private set; }

        /// <summary>
        /// 解析服务器过来的参数
        /// </summary>
        public ParamCache SetData(string data)
        {
            if (mOriginInfo == null)
            {
                //先释放上次的数据
                ClearRecordList();

                mOriginInfo = data;

                // Example: "Skill:3|1005" splits into a T_SKILL record with val 3 and a T_ACTION
                // record with val 1005, with only pieces passing Filled() parsed. A string with no
                // '|' becomes a single record.
                if (mOriginInfo.IndexOf('|') > -1)       // 可能包含多个充能方式记录
                {
                    string[] recordArray = mOriginInfo.Split('|');
                    for (int i = 0, len = recordArray.Length; i < len; i++)
                    {
                        string str = recordArray[i];
                        if (str.Filled())
                        {
                            MakeRecord(str);
                        }
                    }
                }
                else
                {
                    MakeRecord(data);
                }

            }
            return this;
        }

        void MakeRecord(string str)
        {
            Record chengRecord = Record.Get();

            if (str.IndexOf(SKILL) > -1)
            {
                chengRecord.type = Record.T_SKILL;
                // Strips as many characters as the prefix length from the front; int.Parse then
                // throws on anything not numeric.
                str = str.Substring(SKILL.Length);
                chengRecord.val = int.Parse(str);
            }
            else
            {
                chengRecord.type = Record.T_ACTION;
                chengRecord.val = int.Parse(str);
            }

            mList.Add(chengRecord);
        }


        /// <summary>
        /// 编码发送自定义数据
        /// </summary>
        /// <param name="Out"></param>
        public void Encode(BinaryWriter Out)
        {
            // The count is written first so Decode knows how many pairs follow.
            Out.Write(mList.Count);
            for (int i = 0, len = mList.Count; i < len; i++)
            {
                Record record = mList[i];
                Out.Write(record.type);
                Out.Write(record.val);
            }
        }

        /// <summary>
        /// 解码接收自定义数据
        /// </summary>
        /// <param name="In"></param>
        public void Decode(BinaryReader In)
        {
            int recordCount = In.ReadInt32();

            // Clearing happens after the count is read and leaves mOriginInfo untouched.
            ClearRecordList();

            for (int i = 0; i < recordCount; i++)
            {
                Record record = Record.Get();
                record.type = In.ReadInt32();
                record.val = In.ReadInt32();

                mList.Add(record);
            }
        }

        /// <summary>
        /// 用于特殊参数解析的内部类
        /// </summary>
        public class Record
        {
            /// <summary>
            /// 需要释放
            /// </summary>
            private bool mReleased;

            /// <summary>
            /// 分类的类型，0 无效，1 能量充能方式， 2 技能action id
            /// </summary>
            public int type;

            /// <summary>
            /// 如果 type 为 1 则说明是 skill index 技能类型，否则为 action id 
            /// </summary>
            public int val;

            public const int T_SKILL = 1;
            public const int T_ACTION = 2;

            /// <summary>
            /// mReleased stops a second Release from putting the same object into the pool twice.
            /// </summary>
            public void Release()
            {
                if (mReleased) return;
                mReleased = true;

                KernalCache.Instance.PoolManager.ParamCache_Record_Pool.Put(this);
            }

            /// <summary>
            /// Pooled objects may carry old values, so every Get resets the fields.
            /// </summary>
            public static Record Get()
            {
                Record m = KernalCache.Instance.PoolManager.ParamCache_Record_Pool.Get();
                m.mReleased = false;
                m.type = 0;
                m.val = 0;

                return m;
            }
        }
    }
}
