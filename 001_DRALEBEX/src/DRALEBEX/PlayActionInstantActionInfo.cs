/*
 * Editor configuration for an instant play-animation action, tagged
 * E_ActionType.PlayActionInstant. It holds the animation name, a priority, and a nested PlayType
 * that chooses which body part plays. opportunityExplain returns an empty array, so no timing ids
 * are described for it.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 播放动作
    /// </summary>
    [Serializable]
    public class PlayActionInstantActionInfo : EditorInfoNew
    {
        /// <summary>
        /// ActionName is not assigned and stays null until the editor fills it.
        /// </summary>
        public PlayActionInstantActionInfo() : base()
        {
            mId = E_ActionType.PlayActionInstant;
            Priority = E_ActionPriority.Default;
            playType = PlayType.WholeBody;
        }

        [ActionAttribute("需要播放的动作", "artist", "ActionName", E_EditType.ANIMATION, null)]
        public string ActionName { get; set; }

        [ActionAttribute("动作优先级", "coder", "Priority", E_EditType.ENUM, null)]
        public E_ActionPriority Priority { get; set; }

        [ActionAttribute("播放类型", "artist", "playType", E_EditType.ENUM, null)]
        public PlayType playType { get; set; }

        /// <summary>
        /// WholeBody is the first member and so has value 0, which is also what an unassigned
        /// PlayType would hold.
        /// </summary>
        public enum PlayType
        {
            WholeBody,
            UpBody, //只播上半身，这个不会覆盖其他动作,但也不会不能被下半身动作覆盖
            Run, //跑步动作
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                {
                };
                return opportunity;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Adds the name to mSkillRes and to the effect config only when StringExt.Filled accepts
        /// it.
        /// </summary>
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
