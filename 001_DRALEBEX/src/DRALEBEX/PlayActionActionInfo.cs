/*
 * Editor-side configuration for a play-animation skill action. The constructor tags the record
 * with E_ActionType.PlayAction and sets its defaults. The ActionAttribute-marked properties are
 * the fields an editor exposes, and opportunityExplain supplies help text for the timing ids.
 * OnSave only defers to the base save step.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 播放动作
    /// </summary>
    [Serializable]
    public class PlayActionActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Fields not assigned here keep C# defaults: Priority holds the enum's zero value, and
        /// PlayDown, NoPlayOnDead and StopOnMove are false. ActionTime starts at LFixed.minus
        /// rather than zero; its label says a blank entry means the default duration.
        /// </summary>
        public PlayActionActionInfo() : base()
        {
            mId = E_ActionType.PlayAction;
            ActionName = string.Empty;
            ActionTime = LFixed.minus;
            NoCallEnd = false;
            SetFiringStatus = false;
            NeedStartTiming = false;
        }

        /// <summary>
        /// Matches timing id 2 in opportunityExplain, the moment the animation starts playing.
        /// </summary>
        public const int T_Start = 2;

        [ActionAttribute("需要播放的动作", "artist", "ActionName", E_EditType.ANIMATION, null)]
        public string ActionName { get; set; }

        [ActionAttribute("动作时长(不填为默认时长)", "designer", "ActionTime", E_EditType.INPUT, null)]
        public LFixed ActionTime { get; set; }

        [ActionAttribute("动作优先级", "coder", "Priority", E_EditType.ENUM, null)]
        public E_ActionPriority Priority { get; set; }

        [ActionAttribute("是否播下半身动作", "designer", "PlayDown", E_EditType.INPUT, null)]
        public bool PlayDown { get; set; }

        [ActionAttribute("死亡时不播此动作", "designer", "NoPlayOnDead", E_EditType.INPUT, null)]
        public bool NoPlayOnDead { get; set; }

        [ActionAttribute("是否不需要刻意结束", "designer", "NoCallEnd", E_EditType.INPUT, null)]
        public bool NoCallEnd { get; set; }

        [ActionAttribute("移动时停止动作", "designer", "StopOnMove", E_EditType.INPUT, null)]
        public bool StopOnMove { get; set; }

        [ActionAttribute("是否这个原子生命周期内将Firing设置为true", "designer", "SetFiringStatus", E_EditType.INPUT, null)]
        public bool SetFiringStatus { get; set; }

        [ActionAttribute("是否触发Start时机", "designer", "NeedStartTiming", E_EditType.INPUT, null)]
        public bool NeedStartTiming { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                // A new array is built on each get, so a caller that changes it does not affect
                // later reads.
                string[] opportunity =
                {
                "时机id:",
                "id = 1 ：动作播放完毕时",
                "id = 2 ：动作开始播放的时候"
            };
                return opportunity;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Records a resource name in mSkillRes and passes it to AddSkillEffectConfig, but only
        /// when StringExt.Filled accepts it.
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
