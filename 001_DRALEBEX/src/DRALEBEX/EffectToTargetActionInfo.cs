/*
 * Configures a thrown effect that flies to EndPos at BulletSpeed and stays on the ground for
 * StayTime. The stay is extended by ExtTime when card CheckCardId is equipped, and the caster can
 * pick the effect back up within CheckRange. The T_ constants name trigger ids 1 to 4 and the ID_
 * constants name parameter ids 1 to 3, matching opportunityExplain, so code can refer to them
 * without literal numbers. Saving registers Effect as a resource.
 */
using System;

namespace DRALEBEX
{
    // 1064					投掷物体放下
    [Serializable]
    public class EffectToTargetActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Trigger id 1: the flight path has ended.
        /// </summary>
        public const int T_Toground = 1;

        // 持续时间达到的时候
        public const int T_DurationOver = 2;

        //特效被捡起来的的时候
        public const int T_PICKED_BY_CASTER = 3;

        // 特效开始的时候
        public const int T_EffectStart = 4;

        /// <summary>
        /// Parameter ids: 1 is the target position, 2 the effect entity, 3 the effect offset, as
        /// listed in opportunityExplain.
        /// </summary>
        public const int ID_TargetPos = 1;

        public const int ID_EffectEntity = 2;

        public const int ID_EffectOffset = 3;

        /// <summary>
        /// By default the range is 3, the extra duration 10 and the card id 0. Speed and stay time
        /// start at zero and strings start empty; Effect is left unset.
        /// </summary>
        public EffectToTargetActionInfo()
        {
            mId = 1064;
            BulletSpeed = LFixed.zero;
            EndPos = string.Empty;
            StayTime = LFixed.zero;
            CheckRange = Fix.ToFix(3);
            CheckCardId = 0;
            ExtTime = Fix.ToFix(10);
            RemoveTailEffect = string.Empty;
            EffectY = string.Empty;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机",
                    "  id = 1 : 弹道结束到",
                    "  id = 2 : 特效持续时间到",
                    "  id = 3 : 被释放者捡起来的时机",
                    "  id = 4 : 特效开始的时机",
                    "参数",
                    "  id = 1 : 目标位置(Vec3)",
                    "  id = 2 : 特效自身(KelnalEntity)",
                    "  id = 3 : 特效偏移值(Vec3)"
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("子弹斜边速度", "designer")]
        public LFixed BulletSpeed { get; set; }

        [ActionAttribute("特效结束位置（表现Vec3）", "coder")]
        public string EndPos { get; set; }

        [ActionAttribute("特效路径", "designer", "Effect", E_EditType.EFFECT, null)]
        public string Effect { get; set; }

        [ActionAttribute("地上持续时间", "designer")]
        public LFixed StayTime { get; set; }

        [ActionAttribute("装了卡牌后增加的持续时间", "designer")]
        public LFixed ExtTime { get; set; }

        [ActionAttribute("检测飞镖是否被捡起来的距离", "designer")]
        public LFixed CheckRange { get; set; }

        [ActionAttribute("卡牌ID", "designer")]
        public int CheckCardId { get; set; }

        [ActionAttribute("拖尾特效的key", "designer")]
        public string RemoveTailEffect { get; set; }

        [ActionAttribute("特效出手点的y坐标(父原子传递)", "designer")]
        public string EffectY { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();

            // 添加效果资源
            AddRes(Effect);
        }

        /// <summary>
        /// Only names that Filled() accepts are added, so an unset Effect registers nothing.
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
