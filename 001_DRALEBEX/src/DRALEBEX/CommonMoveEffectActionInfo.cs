/*
 * Configures an effect that travels from a start position to an end position at MoveSpeed. It can
 * fly MoveExtDis further past the target, and it can add an appear effect with its own offset and
 * a tail effect. Timing comes from time or UseConfigTime, with an optional per-check interval in
 * OnceTime. The help text lists four trigger ids and seven parameter ids, including the effect
 * reference. OnSave runs the base save, rebuilds TimeCardCIDList from TimeCardEffect, and then
 * registers the appear, main, enemy and tail effect paths in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CommonMoveEffectActionInfo : EditorInfoNew
    {

        [ActionAttribute("独立于技能存在", "coder", "PutInActionRoot", E_EditType.INPUT)]
        public bool PutInActionRoot { get; set; }

        [ActionAttribute("不捆绑到跟随目标上", "coder", "NotAttachToTarget", E_EditType.INPUT)]
        public bool NotAttachToTarget { get; set; }

        [ActionAttribute("Get特效初始位置（表现Vec3）", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos { get; set; }

        [ActionAttribute("Get特效初始旋转（表现Rot）", "coder", "StartRot", E_EditType.INPUT)]
        public string StartRot { get; set; }

        [ActionAttribute("Get特效移动目标位置（表现Vec3）", "coder", "EndPos", E_EditType.INPUT)]
        public string EndPos { get; set; }

        [ActionAttribute("特效移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }

        [ActionAttribute("偏移量", "coder", "mDeltaPosition", E_EditType.INPUT)]
        public Serializable_Vector3 mDeltaPosition { get; set; }

        [ActionAttribute("偏移角", "coder", "mDeltaAngle", E_EditType.INPUT)]
        public int mDeltaAngle { get; set; }

        /// <summary>
        /// Reads mDeltaPosition through its Get() as a Vec3.
        /// </summary>
        public Vec3 DeltaPosition { get { return mDeltaPosition.Get(); } }

        [ActionAttribute("特效出现位置偏移值", "designer", "StartOffset", E_EditType.INPUT)]
        public LFixed StartOffset { get; set; }

        [ActionAttribute("飞到目标点后继续飞行距离", "designer", "MoveExtDis", E_EditType.INPUT)]
        public LFixed MoveExtDis { get; set; }

        [ActionAttribute("出现时的特效", "artist", "AppearEffect", E_EditType.EFFECT)]
        public string AppearEffect { get; set; }

        [ActionAttribute("出现时偏移量", "coder", "mAppearDeltaPosition", E_EditType.INPUT)]
        public Serializable_Vector3 mAppearDeltaPosition { get; set; }

        /// <summary>
        /// Reads mAppearDeltaPosition through its Get(); it is kept apart from DeltaPosition, so
        /// the appear effect can use a different offset from the moving effect.
        /// </summary>
        public Vec3 AppearDeltaPosition { get { return mAppearDeltaPosition.Get(); } }

        [ActionAttribute("特效路径", "designer", "Effect", E_EditType.EFFECT)]
        public string Effect { get; set; }

        [ActionAttribute("拖尾特效", "artist", "TailEffect", E_EditType.EFFECT)]
        public string TailEffect { get; set; }

        [ActionAttribute("敌方特效路径(敌人的技能不同效果)", "designer", "Enemy_Effect", E_EditType.EFFECT)]
        public string Enemy_Effect { get; set; }

        [ActionAttribute("使用配置时间", "designer", "UseConfigTime", E_EditType.INPUT)]
        public bool UseConfigTime { get; set; }//是否使用配置时间

        [ActionAttribute("持续时间", "designer", "time", E_EditType.INPUT)]
        public LFixed time { get; set; }//持续时间

        [ActionAttribute("持续时间卡牌效果", "designer", "TimeCardEffect", E_EditType.INPUT)]
        public string TimeCardEffect { get; set; }
        /// <summary>
        /// Has no ActionAttribute and is rebuilt from TimeCardEffect in OnSave.
        /// </summary>
        public List<int> TimeCardCIDList { get; set; }

        [ActionAttribute("是否立刻Release", "coder", "ImmediatelyRelease", E_EditType.INPUT)]
        public bool ImmediatelyRelease { get; set; }



        [ActionAttribute("是否需要检测每次时间", "designer", "NeedCheckOnceTime", E_EditType.INPUT)]
        public bool NeedCheckOnceTime { get; set; }//是否需要检测每次时间，而不是当做总时间流逝
        [ActionAttribute("每次检测时间", "designer", "OnceTime", E_EditType.INPUT)]
        public LFixed OnceTime { get; set; }//每次检测时间
        [ActionAttribute("特效变换延迟时间", "designer", "A2BEffectDelayTime", E_EditType.INPUT)]
        public LFixed A2BEffectDelayTime { get; set; } //切换延迟时间

        /// <summary>
        /// A2BEffectDelayTime defaults to zero here, whereas CommonEffectActionInfo defaults it to
        /// LFixed.one. AppearEffect, TailEffect, EndPos and TimeCardEffect are not set and stay
        /// null.
        /// </summary>
        public CommonMoveEffectActionInfo()
        {
            mId = 3034;

            StartPos = string.Empty;
            StartRot = string.Empty;
            Effect = string.Empty;
            Enemy_Effect = string.Empty;

            NotAttachToTarget = false;
            PutInActionRoot = false;
            UseConfigTime = false;

            MoveSpeed = LFixed.zero;
            StartOffset = LFixed.zero;
            MoveExtDis = LFixed.zero;

            NeedCheckOnceTime = false;//是否需要检测每次时间，而不是当做总时间流逝
            OnceTime = LFixed.zero;//每次检测时间
            A2BEffectDelayTime = LFixed.zero; //切换延迟时间

        }
        /// <summary>
        /// Builds a new array on every get. Trigger id 4 fires once per timed check, and parameter
        /// ids 5 and 6 give the start and end positions as Vec3.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id：",
                    "   id = 1 : 特效持续时间到",
                    "   id = 2 : 原子start时",
                    "   id = 3 : 原子reset时",
                    "   id = 4 : 每触发一次计时",
                    "参数id：",
                    "   id = 1 : 特效逻辑位置",
                    "   id = 2 : 配置的偏移量",
                    "   id = 3 : 原子自身引用",
                    "   id = 4 : startRot，特效的旋转(Rot)",
                    "   id = 5 : startPos，特效的开始位置(Vec3)",
                    "   id = 6 : endPos，特效的结束位置(Vec3)",
                    "   id = 7 : 特效引用",
                };
                return help;
            }
        }

        /// <summary>
        /// base.OnSave runs first. If TimeCardEffect is unfilled, the list is left empty instead of
        /// holding ids from a previous save.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            // The list is created when null and cleared otherwise, so it is always non-null after
            // a save.
            if (TimeCardCIDList == null)
            {
                TimeCardCIDList = new List<int>();
            }
            else
            {
                TimeCardCIDList.Clear();
            }
            if (TimeCardEffect.Filled())
            {
                // Replaces the cleared list with the one SplitToIntList returns, so old references
                // to the list are not updated.
                TimeCardCIDList = TimeCardEffect.SplitToIntList();
            }

            // All four effect paths go through AddRes, so any that are unfilled are simply
            // skipped.
            AddRes(AppearEffect);

            AddRes(Effect);

            AddRes(Enemy_Effect);

            AddRes(TailEffect);
        }

        /// <summary>
        /// Adds a filled name to mSkillRes and then passes it to AddSkillEffectConfig.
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
