/*
 * Editor configuration for raising or lowering the camera, tagged E_ActionType.PullUpCamera,
 * holding a speed, a total height and a direction flag.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 拉高摄像机
    /// </summary>
    [Serializable]
    public class PullUpCameraActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Speed and height start at LFixed.zero and IsUp starts at true, so a new record points
        /// upward with no speed or height set.
        /// </summary>
        public PullUpCameraActionInfo() : base()
        {
            mId = E_ActionType.PullUpCamera;
            PullUpSpeed = LFixed.zero;
            TotalHeight = LFixed.zero;
            IsUp = true;
        }

        [ActionAttribute("拉高摄像机速度", "coder", "PullUpSpeed", E_EditType.INPUT, null)]
        public LFixed PullUpSpeed { get; set; }

        [ActionAttribute("总高度", "coder", "TotalHeight", E_EditType.INPUT, null)]
        public LFixed TotalHeight { get; set; }

        [ActionAttribute("上升true,下降false", "coder", "IsUp", E_EditType.INPUT, null)]
        public bool IsUp { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                // A new array is built on each get; it holds only a note on the direction, not
                // timing ids.
                string[] opportunity =
                {
                "说明: ",
                    "0上升1下降"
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
