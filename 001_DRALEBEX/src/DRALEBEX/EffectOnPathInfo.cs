/*
 * Configures effects laid along a path: copies of Effect spaced Space apart, each lasting
 * DisappearTime, for TotalTime overall. Every CheckInterval it looks within CheckRange for the
 * enemies, teammates or summons that the Hit flags allow. Trigger 1 fires on a teammate and
 * trigger 2 on an enemy; both pass the last detected unit as parameter 1. Saving registers a
 * filled Effect as a resource.
 */
namespace DRALEBEX
{
    using System;

    //3040  投放途径镭射
    [Serializable]
    public class EffectOnPathInfo : EditorInfoNew
    {
        /// <summary>
        /// Spacing and check range default to 5 and the check interval to 0.5. TotalTime,
        /// DisappearTime and the Hit flags keep their type defaults.
        /// </summary>
        public EffectOnPathInfo()
        {
            mId = 3040;
            Space = Fix.ToFix(5);
            CheckRange = Fix.ToFix(5);
            CheckInterval = Fix.ToFix(0.5f);
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机:",
                    "id = 1: 检测到队友时",
                    "id = 2: 检测到敌人时",
                    "参数:",
                    "id = 1: 最近一次检测到的单位",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("特效路径", "coder", "Effect", E_EditType.EFFECT, null)]
        public string Effect { get; set; }
        [ActionAttribute("特效间隔", "coder")]
        public LFixed Space { get; set; }
        [ActionAttribute("效果持续时间", "coder")]
        public LFixed TotalTime { get; set; }
        [ActionAttribute("单个特效持续时间", "coder")]
        public LFixed DisappearTime { get; set; }
        [ActionAttribute("碰撞检测间隔", "coder")]
        public LFixed CheckInterval { get; set; }
        [ActionAttribute("检测范围", "coder")]
        public LFixed CheckRange { get; set; }
        [ActionAttribute("是否检测敌人", "coder")]
        public bool HitEnemy { get; set; }
        [ActionAttribute("是否检测队友", "coder")]
        public bool HitFriend { get; set; }
        [ActionAttribute("是否检测召唤物", "coder")]
        public bool HitSummon { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
            if (Effect.Filled())
            {
                mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }
        }
    }
}
