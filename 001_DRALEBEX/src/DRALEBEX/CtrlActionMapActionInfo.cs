/*
 * Configures an action that stores, looks up or removes action references in a table indexed by
 * Key, with CtrlAction 1, 2 or 3 choosing the operation. ActionValue names where the action
 * reference comes from. Per the help text, each operation has a matching trigger, and only store
 * and lookup pass the reference on as parameter 1.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /*
     * 储存原子引用 查找原子引用 释放
     */
    [System.Serializable]
    public class CtrlActionMapActionInfo : EditorInfoNew
    {
        public CtrlActionMapActionInfo()
        {
            mId = 2043;
            Key = string.Empty;
            // 0 is none of the three documented operations, so a designer has to choose one.
            CtrlAction = 0;
            ActionValue = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "操作类型：",
                    "1 储存新的原子引用",
                    "2 查找在表中的原子引用",
                    "3 移除在表中的原子引用",
                    "时机：",
                    "1 储存完成",
                    "2 查找到锁对应KEY的原子",
                    "3 移除完成",
                    "参数：",
                    "1 储存到表或查找到的原子引用",
                    "注意：",
                    "只有操作类型为1和2参数才会有用"
                };
                return arr;
            }
        }

        [Action("Key", EditorInfo.EditIndex.designer)]
        public string Key
        {
            get;
            set;
        }
        [Action("原子取值", EditorInfo.EditIndex.designer)]
        public string ActionValue
        {
            get;
            set;
        }

        [Action("操作类型", EditorInfo.EditIndex.designer)]
        public int CtrlAction
        {
            get;
            set;
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Registers a filled resource name in mSkillRes and the skill effect config.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
