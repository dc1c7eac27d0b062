/*
 * Editor settings for a state atom that checks a buff stacking condition on Target, a description
 * string. Timing 1 fires when that state is detected to hold.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
	/// <summary>
	/// 检测Buff加层的状态原子
	/// </summary>
	[Serializable]
    public class BuffStateActionInfo : EditorInfoNew
    {
        public BuffStateActionInfo()
            : base()
        {
            mId = 1043;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
                        "时机id:",
                        "   id = 1 : 检测到状态成立时"
					};
				return result;
			}
		}

		public override void OnSave()
		{
			base.OnSave();



        }

        /// <summary>
        /// Records a resource name that passes Filled() in both mSkillRes and AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        [Action("检测目标(DescInfo 逻辑)", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }
    }
}
