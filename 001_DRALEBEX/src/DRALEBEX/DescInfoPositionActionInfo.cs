/*
 * Stores what a position-conversion action needs: DescInfo names where the desc info comes from,
 * and mDeltaPosition holds an offset, read as a Vec3 through DeltaPosition. Its trigger fires when
 * conversion is done, giving parameter 1 at the desc's logic height and parameter 2 with its
 * display height added.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{ 
    /// <summary>
    /// 过渡原子，把DescInfo逻辑位置转换成Position并减去换算后的高度
    /// </summary>
    [System.Serializable]
    public class DescInfoPositionActionInfo : EditorInfoNew
    {
        public DescInfoPositionActionInfo()
        {
            mId = 2005;
            this.DescInfo = string.Empty;
            // The offset starts at zero, so DeltaPosition returns a zero vector if it is never
            // edited.
            mDeltaPosition = Serializable_Vector3.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id:",
                    "   id = 1 : 转换完成",
                    "参数id:",
                    "   id = 1 : 转换后的V3值（Desc逻辑高度一般为0）",
                    "   id = 2 : 转换后的V3值（叠加Desc表现高度）"
                };
                return arr;
            }
        }
        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("DescInfo值", EditorInfo.EditIndex.coder)]
        public string DescInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The serializable form is what the editor edits and saves; code reads it converted
        /// through DeltaPosition.
        /// </summary>
        [Action("偏移量", EditorInfo.EditIndex.coder)]
        public Serializable_Vector3 mDeltaPosition
        {
            get;
            set;
        }

        public Vec3 DeltaPosition
        {
            get { return mDeltaPosition.Get(); }
        }
    }
}
