/*
 * Editor configuration for a random direction, tagged E_ActionType.RandomDirection. The start
 * direction is given either as a V2 (StartVec) or as a Rot (StartRot), plus a ± range in degrees.
 * The help text says only one of the two start forms needs filling. Timing 1 fires after the roll,
 * and parameters 1 (Rot) and 2 (V3 vector) carry the result.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 随机方向(详见Action的Memo)
    /// </summary>
    [Serializable]
    public class RandomDirectionActionInfo : EditorInfoNew
    {
        /// <summary>
        /// StartVec and StartRot stay null, and Range stays 0, until set in the editor.
        /// </summary>
        public RandomDirectionActionInfo()
        : base()
        {
            mId = E_ActionType.RandomDirection;
        }

        [ActionAttribute("原始方向(V2 逻辑)", "coder", "StartVec", E_EditType.INPUT, null)]
        public string StartVec { get; set; }

        [ActionAttribute("原始方向(Rot 逻辑)", "coder", "StartRot", E_EditType.INPUT, null)]
        public string StartRot { get; set; }

        /// <summary>
        /// By its ± label, 30 means up to 30 degrees on either side of the start direction, a
        /// 60-degree window.
        /// </summary>
        [ActionAttribute("浮动范围±(单位度)", "coder", "Range", E_EditType.INPUT, null)]
        public int Range { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                {
                    "原始方向参数，两种类型只需填一种即可",
                    "",
                    "时机id:",
                    "   id = 1 : 随机完成后",
                    "",
                    "参数id:",
                    "   id = 1 : 随机方向的Rot值(Rot)",
                    "   id = 2 : 随机方向的向量方向(V3)"
                };

                return opportunity;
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
