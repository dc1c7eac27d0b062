/*
 * Editor settings for a screen shake atom that has no settings of its own and empty help text.
 * OnSave adds nothing beyond the base save.
 */
using System;
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 震屏原子
    /// </summary>
    [Serializable]
    public class CameraPlaneEffectActionInfo : EditorInfoNew
    {
        public CameraPlaneEffectActionInfo()
            : base()
        {
            mId = 1039;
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
    }
}
