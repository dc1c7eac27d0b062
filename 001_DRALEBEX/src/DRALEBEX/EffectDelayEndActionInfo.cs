/*
 * Configures an effect that is stopped after a delay. It holds the effect name and whether the end
 * time comes from the effect's own config or from EndTime. It also sets optional Animator playback
 * and audio, a start-to-end scale, and the references the parent action passes in: effect,
 * position, disappear flag and rotation. When the time runs out, trigger 1 fires with the effect's
 * logical position as parameter 1. Saving registers EffectName as a resource.
 */
namespace DRALEBEX
{
    using System;

    // 1018				特效延迟后停止播放
    [Serializable]
    public class EffectDelayEndActionInfo : EditorInfoNew
    {
        /// <summary>
        /// By default the config time and Animator are off, audio is on, EndTime is zero and both
        /// scales are one. Every string starts empty rather than null.
        /// </summary>
        public EffectDelayEndActionInfo()
        {
            mId = 1018;
            EffectName = string.Empty;
            AnimatorIndex = -1; // 不使用动画
            OriginEffect = string.Empty;
            OriginPos = string.Empty;
            OriginIsDisappear = string.Empty;
            OriginRot = string.Empty;
            UseEffectConfigTime = false;
            UseAnimatorEffect = false;
            UseEffectAudio = true;
            EndTime = LFixed.zero;
            StartScale = LFixed.one;
            EndScale = LFixed.one;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "    1 : 时间结束时触发",
                    "参数id:",
                    "    1 : 特效的逻辑位置(Vec3)",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("特效名称", "coder", "EffectName", E_EditType.EFFECT, null)]
        public string EffectName { get; set; }

        [ActionAttribute("是否使用配置时间作为结束", "coder")]
        public bool UseEffectConfigTime { get; set; }

        [ActionAttribute("结束时间", "coder")]
        public LFixed EndTime { get; set; }

        [ActionAttribute("是否使用Animator动画", "coder")]
        public bool UseAnimatorEffect { get; set; }

        [ActionAttribute("是否播放动画音效", "coder")]
        public bool UseEffectAudio { get; set; }

        [ActionAttribute("Animator动作索引", "coder")]
        public int AnimatorIndex { get; set; }

        [ActionAttribute("开始时候的缩放比例", "coder")]
        public LFixed StartScale { get; set; }

        [ActionAttribute("结束时候的缩放比例", "coder")]
        public LFixed EndScale { get; set; }

        /// <summary>
        /// These four strings name values handed down by the parent action, not literal data.
        /// </summary>
        [ActionAttribute("父原子传递特效引用", "coder")]
        public string OriginEffect { get; set; }

        [ActionAttribute("父原子传递位置", "coder")]
        public string OriginPos { get; set; }

        [ActionAttribute("父原子传递特效是否已经消失", "coder")]
        public string OriginIsDisappear { get; set; }

        [ActionAttribute("父原子传递旋转角度", "coder")]
        public string OriginRot { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();

            // 添加需要加载的资源
            AddRes(EffectName);
        }

        /// <summary>
        /// The name goes into mSkillRes and the effect config only when Filled() accepts it, so an
        /// empty EffectName registers nothing.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
