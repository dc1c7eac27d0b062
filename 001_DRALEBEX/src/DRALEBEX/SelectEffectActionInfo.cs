/*
 * Holds settings for showing one of up to six configured effects. They cover the available paths,
 * which index to show, whether to follow a target, a bind point, start position and rotation
 * parameters, a position and angle offset, a height type, and release and buff options. On save,
 * each of the six paths passes through AddRes in slot order, so only filled paths reach mSkillRes
 * and AddSkillEffectConfig. opportunityExplain lists three timings and several parameter ids. Its
 * note says the position is absolute when there is no follow target and is ignored when there is
 * one.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class SelectEffectActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SelectEffectActionInfo()
        {
            mId = 2092;
            FollowTarget = string.Empty;
            // The bind point starts at -1. The follow target, every effect path and the shown
            // index start empty, and the action is not placed in the action root.
            BindPointIndex = -1;
            Effect1 = string.Empty;
            Effect2 = string.Empty;
            Effect3 = string.Empty;
            Effect4 = string.Empty;
            Effect5 = string.Empty;
            Effect6 = string.Empty;
            PutInActionRoot = false;
            ShowEffectIndex = string.Empty;
        }

        //时机
        public override string[] opportunityExplain
        {
            get
            {
                // A new array is built on every read.
                string[] explain = new string[]
                {
                    "时机id:" ,
                    "   id = 1 : 特效持续时间到",
                    "   id = 2 : 原子start时",
                    "   id = 3 : 原子reset时",
                    "参数id:",
                    "   id = 1 : 特效逻辑位置（V3 逻辑表现不明）",                
                    "   id = 3 : 配置的跟随目标",
                    "   id = 4 : 配置的偏移量",
                    "   id = 5 : 原子自身引用",
                    "   id = 6 : startRot，特效的旋转(Rot)",
                    "   id = 7 : startPos，特效的位置(Vec3)",
                    "说明：",
                    "   当没有跟随目标时，特效位置为绝对位置。",
                    "   当有跟随目标时，特效位置无效。",
                };
                return explain;
            }
        }


        /// <summary>
        /// Per its label, when true the effect exists apart from the skill.
        /// </summary>
        [Action("独立于技能存在", "coder", "PutInActionRoot", E_EditType.INPUT)]
        public bool PutInActionRoot { get; set; }

        /// <summary>
        /// Holds a parameter name, not a resolved target; when it is filled, the notes in
        /// opportunityExplain make StartPos irrelevant.
        /// </summary>
        [Action("跟随目标（表现DescInfo）", "coder", "FollowTarget", E_EditType.INPUT)]
        public string FollowTarget { get; set; }

        [Action("特效绑点(DynamicShow)", "coder", "BindPointIndex", E_EditType.INPUT)]
        public int BindPointIndex { get; set; }

        [Action("Get特效位置（表现Vec3）", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos { get; set; }

        [Action("Get特效旋转（表现Rot）", "coder", "StartRot", E_EditType.INPUT)]
        public string StartRot { get; set; }

        //偏移
        [Action("偏移量", "coder", "mDeltaPosition", E_EditType.INPUT)]
        public Serializable_Vector3 mDeltaPosition { get; set; }
        /// <summary>
        /// Converts mDeltaPosition through Get on each read, with no caching.
        /// </summary>
        public Vec3 DeltaPosition { get { return mDeltaPosition.Get(); } }

        [Action("偏移角", "coder", "mDeltaAngle", E_EditType.INPUT)]
        public int mDeltaAngle { get; set; }

        /// <summary>
        /// NotAttachToTarget, NotFollowRot and AttachToTarget are separate flags. None is set in
        /// the constructor, so all start false.
        /// </summary>
        [Action("不捆绑到跟随目标上", "coder", "NotAttachToTarget", E_EditType.INPUT)]
        public bool NotAttachToTarget { get; set; }

        [Action("捆绑时不跟随方向", "coder", "NotFollowRot", E_EditType.INPUT)]
        public bool NotFollowRot { get; set; }

        [Action("捆绑时跟随目标(Y永远在地面)", "coder", "AttachToTarget", E_EditType.INPUT)]
        public bool AttachToTarget { get; set; }
        

        [Action("特效1路径", "designer", "Effect1", E_EditType.EFFECT)]
        public string Effect1 { get; set; }

        [Action("特效2路径", "designer", "Effect2", E_EditType.EFFECT)]
        public string Effect2 { get; set; }

        [Action("特效3路径", "designer", "Effect3", E_EditType.EFFECT)]
        public string Effect3 { get; set; }

        [Action("特效4路径", "designer", "Effect4", E_EditType.EFFECT)]
        public string Effect4 { get; set; }

        [Action("特效5路径", "designer", "Effect5", E_EditType.EFFECT)]
        public string Effect5 { get; set; }

        [Action("特效6路径", "designer", "Effect6", E_EditType.EFFECT)]
        public string Effect6 { get; set; }

        [Action("特效高度类型", "designer", "HightType", E_EditType.ENUM)]
        public EffectHightType HightType { get; set; }

        /// <summary>
        /// ImmediatelyRelease and CheckBuffId have no constructor default, so they start at false
        /// and 0.
        /// </summary>
        [Action("是否立刻Release", "coder", "ImmediatelyRelease", E_EditType.INPUT)]
        public bool ImmediatelyRelease { get; set; }

        [Action("特效绑定的buffid", "coder", "CheckBuffId", E_EditType.INPUT)]
        public int CheckBuffId { get; set; }

        /// <summary>
        /// Kept as text rather than as an int like BindPointIndex, and starts empty.
        /// </summary>
        [Action("要显示的特效序号(逻辑)", "coder", "ShowEffectIndex", E_EditType.INPUT)]
        public string ShowEffectIndex { get; set; }

        #endregion



        /// <summary>
        /// Registers Effect1 through Effect6 in order after the base save. AddRes skips empty
        /// slots, so filling only Effect3 registers just that one.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(Effect1);
            AddRes(Effect2);
            AddRes(Effect3);
            AddRes(Effect4);
            AddRes(Effect5);
            AddRes(Effect6);
        }

        /// <summary>
        /// Filled names go into mSkillRes and to AddSkillEffectConfig.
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
