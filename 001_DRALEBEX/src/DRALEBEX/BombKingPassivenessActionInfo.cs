/*
 * Editor settings holding two buff ids: BuffID, which its label calls a buff that blocks skill
 * use, and SignBuffID, labelled as a stealth buff id. The help text is empty, and OnSave adds
 * nothing beyond the base save.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    [Serializable]
    public class BombKingPassivenessActionInfo : EditorInfoNew
    {
        public BombKingPassivenessActionInfo()
            : base()
        {
            mId = 3014;

            // SignBuffID is not set here and stays 0.
            BuffID = 0;
		}

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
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

        [Action("添加的不可释放技能的Buff的ID", "designer", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }

        [Action("是否有隐身Buff的ID", "designer", "SignBuffID", E_EditType.INPUT)]
        public int SignBuffID { get; set; }
    }
}
