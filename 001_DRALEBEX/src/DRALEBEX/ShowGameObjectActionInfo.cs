/*
 * Holds the settings for a step with ID 2017 that shows or hides one GameObject, chosen by index,
 * on the target named by a DescInfo. It lists no triggers or parameters, and saving defers to the
 * base class.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class ShowGameObjectActionInfo : EditorInfoNew
    {
        [ActionAttribute("目标所在的DescInfo", "coder", "TargetDescInfo", DRALEBEX.E_EditType.INPUT)]
		public string TargetDescInfo { get; set; }

        /// <summary>
        /// This is an index into the target's GameObjects. It defaults to 0, which is the first
        /// entry.
        /// </summary>
        [ActionAttribute("需要改变的GameObject索引", "coder", "GameObjectIndex", DRALEBEX.E_EditType.INPUT)]
        public int GameObjectIndex { get; set; }
        
        [ActionAttribute("是要显示还是隐藏", "coder", "IsShow", DRALEBEX.E_EditType.INPUT)]
        public bool IsShow { get; set; }

        public ShowGameObjectActionInfo()
        {
            mId = 2017;
            TargetDescInfo = string.Empty;
            GameObjectIndex = 0;
            // A new instance defaults to showing the object, so it has to be set to false before
            // the step hides anything.
            IsShow = true;
        }

		public override string[] opportunityExplain
		{
			get
			{
                // An empty array means the editor shows no trigger or parameter ids for this step.
                string[] s = new string[] { };
				return s;
			}
		}
		
        public override void OnSave()
		{
            base.OnSave();
		}
		
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
