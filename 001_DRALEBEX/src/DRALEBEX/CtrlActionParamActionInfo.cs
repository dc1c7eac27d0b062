/*
 * Configures an action that stores, looks up or resets a value passed in from outside. CtrlAction
 * picks the operation (1 store, 2 find, 3 reset), CtrlParam the value kind (only 1, Vec3, is
 * listed), and GetParamValue names where the value is read from. Triggers fire on a successful
 * store or find, and parameter 1 returns the Vec3.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{/*
  * 储存外部传来结果
  */
    [System.Serializable]
    public class CtrlActionParamActionInfo : EditorInfoNew
    {
        public CtrlActionParamActionInfo()
        {
            mId = 2044;
            // All three start at 0 or empty, which matches none of the documented operations or
            // value kinds.
            CtrlAction = 0;
            CtrlParam = 0;
            GetParamValue = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "操作类型：",
                        "1 储存操作",
                        "2 查找操作",
                        "3 重置操作",
                    "操作参数：",
                        "1 Vec3",
                    "参数：",
                        "1 返回Param Evc3",
                    "时机：",
                        "1 储存成功",
                        "2 查找成功"
                };
                return arr;
            }
        }
        [Action("操作类型", EditorInfo.EditIndex.designer)]
        public int CtrlAction
        {
            get;
            set;
        }

        [Action("操作参数", EditorInfo.EditIndex.designer)]
        public int CtrlParam
        {
            get;
            set;
        }

        [Action("待操作参数取值", EditorInfo.EditIndex.designer)]
        public string GetParamValue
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
