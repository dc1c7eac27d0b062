/*
 * Holds the editor settings for a common effect action. They cover where the effect spawns and
 * whether it follows, attaches to or turns with a target, which effect paths load for own and
 * enemy skills, and how long it lasts. They also cover the red/blue warning circle, the diffusion
 * effect and who may see it. Designers and coders edit the ActionAttribute-tagged properties. The
 * constructor fills defaults, and opportunityExplain returns the help text for the trigger and
 * parameter ids. OnSave runs the base save first, then rebuilds three int lists from their string
 * fields and registers both effect paths as resources through AddRes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CommonEffectActionInfo : EditorInfoNew
    {
        [ActionAttribute("独立于技能存在", "coder", "PutInActionRoot", E_EditType.INPUT)]
        public bool PutInActionRoot { get; set; }

        [ActionAttribute("跟随目标（表现DescInfo）", "coder", "FollowTarget", E_EditType.INPUT)]
        public string FollowTarget { get; set; }

        [ActionAttribute("跟随显示目标（表现DescInfo）", "coder", "FollowShowTarget", E_EditType.INPUT)]
        public string FollowShowTarget { get; set; }


        [ActionAttribute("不捆绑到跟随目标上", "coder", "NotAttachToTarget", E_EditType.INPUT)]
        public bool NotAttachToTarget { get; set; }

        [ActionAttribute("是否仅可见自己身上的特效", "coder", "OnlySelfSee", E_EditType.INPUT)]
        public bool OnlySelfSee { get; set; }

        [ActionAttribute("捆绑时不跟随方向", "coder", "NotFollowRot", E_EditType.INPUT)]
        public bool NotFollowRot { get; set; }

        [ActionAttribute("捆绑时跟随目标(Y永远在地面)", "coder", "AttachToTarget", E_EditType.INPUT)]
        public bool AttachToTarget { get; set; }

        [ActionAttribute("特效绑点(DynamicShow)", "coder", "BindPointIndex", E_EditType.INPUT)]
        public int BindPointIndex { get; set; }

        [ActionAttribute("Get特效位置（表现Vec3）", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos { get; set; }

        [ActionAttribute("Get特效旋转（表现Rot）", "coder", "StartRot", E_EditType.INPUT)]
        public string StartRot { get; set; }

        [ActionAttribute("偏移量", "coder", "mDeltaPosition", E_EditType.INPUT)]
        public Serializable_Vector3 mDeltaPosition { get; set; }

        [ActionAttribute("偏移角", "coder", "mDeltaAngle", E_EditType.INPUT)]
        public int mDeltaAngle { get; set; }
        /// <summary>
        /// Reads mDeltaPosition through its Get() as a Vec3; the constructor never assigns
        /// mDeltaPosition, so it holds whatever the loaded data put there.
        /// </summary>
        public Vec3 DeltaPosition { get { return mDeltaPosition.Get(); } }


        [ActionAttribute("特效路径", "designer", "Effect", E_EditType.EFFECT)]
        public string Effect { get; set; }

        [ActionAttribute("敌方特效路径(敌人的技能不同效果)", "designer", "Enemy_Effect", E_EditType.EFFECT)]
        public string Enemy_Effect { get; set; }

        [ActionAttribute("特效高度类型", "designer", "HightType", E_EditType.ENUM)]
        public EffectHightType HightType { get; set; }

        [ActionAttribute("使用配置时间", "designer", "UseConfigTime", E_EditType.INPUT)]
        public bool UseConfigTime { get; set; }

        [ActionAttribute("持续时间", "designer", "time", E_EditType.INPUT)]
        public LFixed time { get; set; }

        [ActionAttribute("持续时间卡牌效果", "designer", "TimeCardEffect", E_EditType.INPUT)]
        public string TimeCardEffect { get; set; }

        /// <summary>
        /// Has no ActionAttribute; OnSave fills it from TimeCardEffect, so its contents only match
        /// that string after a save.
        /// </summary>
        public List<int> TimeCardCIDList { get; set; }

        [ActionAttribute("持续时间天赋效果(天赋id)", "designer", "TalentID", E_EditType.INPUT)]
        public int TalentID { get; set; }

        [ActionAttribute("持续时间天赋效果", "designer", "TimeTalent", E_EditType.INPUT)]
        public string TimeTalent { get; set; }
        /// <summary>
        /// Derived from TimeTalent in OnSave, in the same way TimeCardCIDList is derived from
        /// TimeCardEffect.
        /// </summary>
        public List<int> TimeTalentIDList { get; set; }

        [ActionAttribute("是否立刻Release", "coder", "ImmediatelyRelease", E_EditType.INPUT)]
        public bool ImmediatelyRelease { get; set; }

        [ActionAttribute("是否显示红圈", "designer", "showRedCircle", E_EditType.INPUT)]
        public bool showRedCircle { get; set; }

        [ActionAttribute("是否显示蓝圈", "designer", "showBlueCircle", E_EditType.INPUT)]
        public bool showBlueCircle { get; set; }

        [ActionAttribute("红蓝圈大小", "designer", "CircleSize", E_EditType.INPUT)]
        public LFixed CircleSize { get; set; }
        [ActionAttribute("红蓝圈大小天赋效果", "designer", "CircleSizeTalent", E_EditType.INPUT)]
        public string CircleSizeTalent { get; set; }
        /// <summary>
        /// Derived from CircleSizeTalent in OnSave; it is not edited directly.
        /// </summary>
        public List<int> CircleSizeTalentIDList { get; set; }

        [ActionAttribute("预警宽度", "designer", "RectWidth", E_EditType.INPUT)]
        public LFixed RectWidth { get; set; }

        [ActionAttribute("特效缩放[LFixed]（从父原子继承）", "designer", "EffectScale", E_EditType.INPUT)]
        public string EffectScale { get; set; }
        [ActionAttribute("特效是否需要扩散效果", "designer", "NeedDiffuseEffect", E_EditType.INPUT)]
        public bool NeedDiffuseEffect { get; set; }//需要让这个特效进行扩散效果
        [ActionAttribute("技能范围特效最大尺寸", "designer", "RangeEffectMaxSzie", E_EditType.INPUT)]
        public LFixed RangeEffectMaxSzie { get; set; }
        [ActionAttribute("是否y始终为1", "designer", "IgnoreY", E_EditType.INPUT)]
        public bool IgnoreY { get; set; } //这个特效是否是y始终为1的特效，比如说绿色巨浪那种 
        [ActionAttribute("特效变换延迟时间", "designer", "A2BEffectDelayTime", E_EditType.INPUT)]
        public LFixed A2BEffectDelayTime { get; set; } //切换延迟时间
        [ActionAttribute("扩散时长", "designer", "DiffusionDuration", E_EditType.INPUT)]
        public LFixed DiffusionDuration { get; set; } //扩散时长
        [ActionAttribute("敌方不可见", "designer", "EnemyCantSee", E_EditType.INPUT)]
        public bool EnemyCantSee { get; set; } //敌方不可见
        [ActionAttribute("己方不可见", "designer", "TeamCantSee", E_EditType.INPUT)]
        public bool TeamCantSee { get; set; } //己方不可见
        [ActionAttribute("自己不可见", "designer", "SelfCantSee", E_EditType.INPUT)]
        public bool SelfCantSee { get; set; } //自己不可见

        [ActionAttribute("特效缩放[LFixed]（会覆盖上面父原子继承的）", "designer", "ShowScale", E_EditType.INPUT)]
        public LFixed ShowScale { get; set; }
        [ActionAttribute("子原子由自己驱动（慎用）", "coder", "UseSelfAsParent", E_EditType.INPUT)]
        public bool UseSelfAsParent { get; set; }

        [ActionAttribute("保存到VO", "coder", "SaveToVO_Key", E_EditType.INPUT)]
        public string SaveToVO_Key { get; set; }

        /// <summary>
        /// Properties not set here keep C# defaults: FollowShowTarget, TimeCardEffect, TimeTalent
        /// and CircleSizeTalent start as null, and time, CircleSize and RectWidth keep LFixed's
        /// default. BindPointIndex starts at -1, while RangeEffectMaxSzie, DiffusionDuration and
        /// A2BEffectDelayTime start at LFixed.one. ShowScale starts at zero.
        /// </summary>
        public CommonEffectActionInfo()
        {
            mId = 1006;
            FollowTarget = string.Empty;
            BindPointIndex = -1;
            StartPos = string.Empty;
            StartRot = string.Empty;
            Effect = string.Empty;
            Enemy_Effect = string.Empty;
            NotAttachToTarget = false;
            AttachToTarget = false;
            NotFollowRot = false;
            PutInActionRoot = false;
            UseConfigTime = false;
            NeedDiffuseEffect = false;//需要让这个特效进行扩散效果
            RangeEffectMaxSzie = LFixed.one;
            DiffusionDuration = LFixed.one;//扩散时长
            IgnoreY = false;//这个特效是否是y始终为1的特效，比如说绿色巨浪那种
            TeamCantSee = false;//己方不可见
            EnemyCantSee = false; //敌方不可见
            SelfCantSee = false;//自己不可见
            A2BEffectDelayTime = LFixed.one;
            ShowScale = LFixed.zero;
            EffectScale = string.Empty;
            TalentID = 0;
            OnlySelfSee = false;
            SaveToVO_Key = string.Empty;
        }
        /// <summary>
        /// Builds a new array on every get. The trigger ids are 1 to 3 and the parameter ids 1 to
        /// 7, and the text notes that the position is absolute only when no follow target is set.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id:",
                    "   id = 1 : 特效持续时间到",
                    "   id = 2 : 原子start时",
                    "   id = 3 : 原子reset时",
                    "参数id:",
                    "   id = 1 : 特效逻辑位置（V3 逻辑表现不明）",
                    "   id = 2 : 配置的跟随目标逻辑位置（Vec3）",
                    "   id = 3 : 配置的跟随目标",
                    "   id = 4 : 配置的偏移量",
                    "   id = 5 : 原子自身引用",
                    "   id = 6 : startRot，特效的旋转(Rot)",
                    "   id = 7 : startPos，特效的位置(Vec3)",
					"说明：",
                    "   当没有跟随目标时，特效位置为绝对位置。",
                    "   当有跟随目标时，特效位置无效。",
                };
                return help;
            }
        }

        /// <summary>
        /// base.OnSave runs before the lists are rebuilt and the resources registered. Each of the
        /// three lists follows the same steps: create it if null, otherwise clear it, then replace
        /// it when its string is filled. If TimeCardEffect is unfilled, TimeCardCIDList ends up
        /// empty and keeps no ids from an earlier save.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            // The null check leaves the list non-null after every save, even when TimeCardEffect
            // has nothing in it.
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
                // Assigns a new list instead of filling the cleared one, so any holder of the old
                // reference keeps an empty list.
                TimeCardCIDList = TimeCardEffect.SplitToIntList();
            }

            if (TimeTalentIDList == null)
            {
                TimeTalentIDList = new List<int>();
            }
            else
            {
                TimeTalentIDList.Clear();
            }
            if (TimeTalent.Filled())
            {
                TimeTalentIDList = TimeTalent.SplitToIntList();
            }

            if (CircleSizeTalentIDList == null)
            {
                CircleSizeTalentIDList = new List<int>();
            }
            else
            {
                CircleSizeTalentIDList.Clear();
            }
            if (CircleSizeTalent.Filled())
            {
                CircleSizeTalentIDList = CircleSizeTalent.SplitToIntList();
            }

            // Effect and Enemy_Effect are each registered on their own, so both the own-side and
            // the enemy-side path are gathered.
            AddRes(Effect);

            AddRes(Enemy_Effect);
        }

        /// <summary>
        /// Adds a name to mSkillRes and then passes it to AddSkillEffectConfig, in that order;
        /// names that Filled() rejects are skipped by both.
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
