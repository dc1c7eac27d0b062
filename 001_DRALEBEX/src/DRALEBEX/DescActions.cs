/*
 * Serializable editor-side configuration classes for skill actions, each deriving from
 * EditorInfoNew and setting the inherited mId in its constructor to mark which action kind it
 * configures. Properties carry ActionAttribute with a Chinese label and a "coder" or "designer"
 * tag for the editor, and many string properties hold references written as text, with the
 * expected type named in the label. Each opportunityExplain getter returns help text listing the
 * trigger ids (时机) and parameter ids the action exposes. Several OnSave overrides call base.OnSave
 * first and then parse a delimited text property into an int list, so the parsed list is present
 * in saved data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Configures a nearest-target search. The help text lists trigger 1 for when a nearest target
    /// is found and trigger 2 for when none is. It lists parameters 1 to 4: the found target as
    /// DescInfo, that target's position as V3, the original position, and the parent's exclusion
    /// list.
    /// </summary>
    [System.Serializable]
    public class FindNearestInfo : EditorInfoNew
    {
        public FindNearestInfo()
            : base()
        {
            // The kind ids set by the constructors in this namespace are all distinct, and each is
            // assigned after base() has run, so the constructor's value is the one the instance
            // keeps.
            mId = 2001;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // A new array is built on every get, so a caller that edits the returned array
                // does not change later reads. The empty string only separates the trigger section
                // from the parameter section.
                string[] explain = new string[] {
                    "时机id:",
                    "   id = 1 : 找到最近目标时",
                    "   id = 2 : 未找到最近目标时",
                    "",

                    "参数id:",
                    "   id = 1 : 被找到的目标(DescInfo)",
                    "   id = 2 : 被找到的目标位置(V3)",
                    "   id = 3 : 原始位置",
                    "   id = 4 : 父原子排除目标列表"
                };

                return explain;
            }
        }


        /// <summary>
        /// StartPos, TargetList and ExceptDescList are text references, not values, and the labels
        /// name the types they must resolve to. The constructor does not set them, so they stay
        /// null until the editor or deserialization assigns them.
        /// </summary>
        [ActionAttribute("原始位置", "coder")]
        public string StartPos { get; set; }

        [ActionAttribute("目标列表List<DescInfo>", "coder")]
        public string TargetList { get; set; }

        [ActionAttribute("排除目标列表List<DescInfo>", "coder")]
        public string ExceptDescList { get; set; }
    }

    /// <summary>
    /// Configures a target search that can be narrowed by range, by vision and by four category
    /// filters: summons, turrets, bosses and supply points. The help text gives triggers 1 (found),
    /// 2 (not found) and 3 (at end), plus parameter 1, the target's desc.
    /// </summary>
    [System.Serializable]
    public class FindTargetActionInfo : EditorInfoNew
    {
        [ActionAttribute("指定寻找范围(0为默认)", "designer")]
        public LFixed SearchRange { get; set; }

        [ActionAttribute("是否使用视野范围", "designer")]
        public bool UseVisionField { get; set; }

        [ActionAttribute("是否赋值Context", "coder")]
        public bool SaveContext { get; set; }

        [ActionAttribute("是否过滤召唤物", "coder")]
        public bool IsFilterSummon { get; set; }

        [ActionAttribute("是否过滤炮塔", "coder")]
        public bool IsFilterBastion { get; set; }

        [ActionAttribute("是否过滤Boss", "coder")]
        public bool IsFilterBoss { get; set; }

        [ActionAttribute("是否过滤补给点", "coder")]
        public bool IsFilterSupply { get; set; }


        public FindTargetActionInfo()
            : base()
        {
            mId = 2063;

            // Per its label, a SearchRange of zero means the default range, so zero is a valid
            // setting here and not a missing value. Vision-field use starts enabled.
            this.SearchRange = LFixed.zero;
            this.UseVisionField = true;

            // By default the result is written to the context, and no category is filtered out.
            SaveContext = true;
            IsFilterSummon = false;
            IsFilterBastion = false;
            IsFilterBoss = false;
            IsFilterSupply = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] str = new string[] { "时机id", "  1：找到目标", "  2：没找到目标", "  3：结束时", "参数id", "  1：目标的desc" };
                return str;
            }
        }
    }

    /// <summary>
    /// Configures picking a result from a target list given by DescList. Trigger 1 fires when there
    /// is a target and trigger 2 when there is none; parameter 1 is the resulting target.
    /// </summary>
    [System.Serializable]
    public class FindTargetByListActionInfo : EditorInfoNew
    {
        public FindTargetByListActionInfo()
            : base()
        {
            mId = 2071;

            // DescList starts as an empty string rather than null, so string members can be called
            // on a fresh instance.
            DescList = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] str = new string[] { "时机id：", "    id = 1 : 有目标时", "    id = 2 : 没目标时", "参数id：", "    id = 1 : 结果的目标" };
                return str;
            }
        }

        [ActionAttribute("目标列表", "coder")]
        public string DescList { get; set; }
    }

    /// <summary>
    /// Action kind whose help text is empty, so the editor lists no trigger or parameter ids for
    /// it.
    /// </summary>
    [System.Serializable]
    public class FiringActionActionInfo : EditorInfoNew
    {
        public FiringActionActionInfo()
            : base()
        {
            mId = 1045;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // An empty array rather than null, so code that loops over the help text simply
                // gets no entries.
                string[] explain = new string[] {
                };

                return explain;
            }
        }


        /// <summary>
        /// No fields of this class need parsing, so saving is left entirely to the base class.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
        }

        /// -----处理资源数据参数
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }


    /// <summary>
    /// Configures iteration over entities chosen by team, summon and dead-state flags inside Range.
    /// The entities can be sorted by distance or by kill count. The help text gives four triggers
    /// (during iteration, after, before, and when the entity with most kills or least health is
    /// found) and two parameters.
    /// </summary>
    [System.Serializable]
    public class ForeachActionInfo : EditorInfoNew
    {
        /// <summary>
        /// These constants equal trigger ids 1 to 3 in the help text. Trigger 4 has no named
        /// constant.
        /// </summary>
        public const int T_Iterator = 1;
        public const int T_AfterIterate = 2;
        public const int T_BeforeIterate = 3;

        /// <summary>
        /// Equals parameter id 1, the current GameEntity.
        /// </summary>
        public const int ID_CurEntity = 1;

        public ForeachActionInfo()
            : base()
        {
            mId = 2027;
            // Defaults select only teammates, including the caster and excluding dead entities,
            // with distance sorting on and kill-count sorting off.
            CheckSummon = false;
            CheckEnemies = false;
            CheckTeamate = true;
            CheckDeadEntity = false;
            // Per the label, leaving this null makes the position come from the caster.
            ParamID_Basement = null;
            SortByDistance = true;

            this.FiltCaster = false;

            // The default range of 12 is converted by Fix.ToFix into the fixed-point form the
            // LFixed property holds.
            this.Range = Fix.ToFix(12);

            this.RangeCardEffect = string.Empty;
            // The list is created in the constructor, so it is non-null even before the first
            // save.
            this.RangeCardEffectIDL = new List<int>();

            this.SortByKillCount = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "触发时机:",
                    "   1:T_Iterator遍历时",
                    "   2:T_AfterIterate遍历完",
                    "   3:T_BeforeIterate遍历之前",
                    "   4: 找到击杀数最多或者血量最少的敌人时",
                    "可获取的参数:",
                    "   1:（GameEntity）当前的Entity",
                    "   2: 击杀数最多或者血量最少的Entity"
                };

                return explain;
            }
        }

        [ActionAttribute("Get用哪个位置，若不填用释放者", "coder")]
        public string ParamID_Basement { get; set; }

        [ActionAttribute("选择队友", "coder")]
        public bool CheckTeamate { get; set; }

        [ActionAttribute("排除释放者", "coder")]
        public bool FiltCaster { get; set; }

        [ActionAttribute("选择敌人", "coder")]
        public bool CheckEnemies { get; set; }

        [ActionAttribute("选择召唤物", "coder")]
        public bool CheckSummon { get; set; }

        [ActionAttribute("包含死亡的对象", "coder")]
        public bool CheckDeadEntity { get; set; }

        [ActionAttribute("根据距离排序", "coder")]
        public bool SortByDistance { get; set; }

        [ActionAttribute("根据击杀数排序", "coder")]
        public bool SortByKillCount { get; set; }

        [ActionAttribute("检测范围", "coder")]
        public LFixed Range { get; set; }

        [ActionAttribute("检测范围卡牌效果", "coder")]
        public string RangeCardEffect { get; set; }

        /// <summary>
        /// This has no ActionAttribute. It is not edited directly and is derived from
        /// RangeCardEffect in OnSave.
        /// </summary>
        public List<int> RangeCardEffectIDL { get; set; }

        /// <summary>
        /// OnSave first ensures RangeCardEffectIDL exists and is empty, then replaces it with the
        /// parsed list only when RangeCardEffect has text. For example, an empty RangeCardEffect
        /// saves an empty list instead of stale ids from an earlier save, while a filled one saves
        /// a freshly built list and discards the cleared one.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (RangeCardEffectIDL == null)
            {
                RangeCardEffectIDL = new List<int>();
            }
            else
            {
                RangeCardEffectIDL.Clear();
            }
            if (RangeCardEffect.Filled())
            {
                RangeCardEffectIDL = RangeCardEffect.SplitToIntList();
            }
        }

        /// -----处理资源数据参数
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

    /// <summary>
    /// Configures adding marks under PowerID. Per the labels, one mark is added for every TempValue
    /// of the value taken from the parent through ParentParam. The help text has trigger 1, fired
    /// when power is added, and an empty parameter section.
    /// </summary>
    [System.Serializable]
    public class GainPowerPerValueInfo : EditorInfoNew
    {
        [ActionAttribute("每多少值增加一个标记", "designer")]
        public int TempValue { get; set; }

        [ActionAttribute("父原子传来的具体值", "designer")]
        public string ParentParam { get; set; }

        [ActionAttribute("标记使用的PowerID", "designer")]
        public int PowerID { get; set; }

        public GainPowerPerValueInfo()
            : base()
        {
            // TempValue and PowerID are left at 0 and ParentParam at null, so a designer must fill
            // them in.
            mId = 2078;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id：",
                    "   id = 1 : 增加能量时",
                    "参数id："
                };

                return explain;
            }
        }
    }


    /// <summary>
    /// Configures granting sight into enemy fog for a target entity, with a range and a duration.
    /// Both start at zero, and the help text declares no triggers and no parameters.
    /// </summary>
    [System.Serializable]
    public class GetEnemyFowVisionActionInfo : EditorInfoNew
    {
        public GetEnemyFowVisionActionInfo()
            : base()
        {
            mId = 2089;

            getVisionRange = LFixed.zero;
            getVisionDuration = LFixed.zero;
        }

        [ActionAttribute("目标entity", "coder")]
        public string target { get; set; }

        [ActionAttribute("获取敌人迷雾视野范围", "coder")]
        public LFixed getVisionRange { get; set; }

        [ActionAttribute("获取敌人迷雾视野时间", "coder")]
        public LFixed getVisionDuration { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "调用时机:",
                    "   无",
                    "参数列表：",
                    "   无"
                };

                return explain;
            }
        }

        /// -----处理资源数据参数
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }


    /// <summary>
    /// Configures reading status values by key, from VO and from the context, and a fixed-point
    /// value through LFixedKeyVO. The help text lists triggers for a VO match, a context match and
    /// Start completion, plus parameter 1, the fetched LFixed value.
    /// </summary>
    [System.Serializable]
    public class GetStatusActionInfo : EditorInfoNew
    {
        /// <summary>
        /// These constants equal trigger ids 1 to 3 in the help text, and ID_LFixed equals
        /// parameter id 1.
        /// </summary>
        public const int T_MATCH_VO = 1;
        public const int T_MATCH_CONTEXT = 2;
        public const int T_StartFinish = 3;

        public const int ID_LFixed = 1;

        public GetStatusActionInfo()
            : base()
        {
            mId = 3016;

            // Keys start empty and values start at 0. LFixedKeyVO is not set here, so it starts
            // null.
            ParamKeyVO = string.Empty;
            ParamValueVO = 0;

            ParamKeyContext = string.Empty;
            ParamValueContext = 0;
        }



        /// <summary>
        /// Each key property is paired with the value property below it. By their names, the VO
        /// pair goes with trigger T_MATCH_VO and the Context pair with T_MATCH_CONTEXT.
        /// </summary>
        [ActionAttribute("(string)从VO获取的Key", "designer")]
        public string ParamKeyVO { get; set; }
        [ActionAttribute("(int)从VO获取的Value", "designer")]
        public int ParamValueVO { get; set; }

        [ActionAttribute("(string)从Context获取的Key", "designer")]
        public string ParamKeyContext { get; set; }
        [ActionAttribute("(int)从VO获取的Value", "designer")]
        public int ParamValueContext { get; set; }

        [ActionAttribute("(string)根据Key获取一个LFixed数", "designer")]
        public string LFixedKeyVO { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "调用时机:",
                    "   1：T_MATCH_VO",
                    "   2：T_MATCH_CONTEXT",
                    "   3：原子Start完成时机",
                    "参数列表：",
                    "   1:获取的LFixed值"
                };

                return explain;
            }
        }


        public override void OnSave()
        {
            base.OnSave();
        }

        /// -----处理资源数据参数
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }


    /// <summary>
    /// Configures a buff check on Target, optionally matched against Caster. Triggers 1 and 2 fire
    /// when the specific buff BuffID is present or absent, and triggers 3 and 4 fire when a buff of
    /// type BuffType is present or absent. Parameter 1 is the cached target, passed through
    /// TempDesc.
    /// </summary>
    [System.Serializable]
    public class HaveBuffActionInfo : EditorInfoNew
    {
        public HaveBuffActionInfo()
            : base()
        {
            mId = 2014;
            // Reference strings start empty rather than null. Caster is labelled optional, and
            // BuffType is not set here, so it stays 0.
            TempDesc = string.Empty;
            Target = string.Empty;
            Caster = string.Empty;
            BuffID = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id:",
                    "    id = 1 : 存在这个buff",
                    "    id = 2 : 不存在这个buff",
                    "    id = 3 : 存在这类buff",
                    "    id = 4 : 不存在这类buff",

                    "参数id:",
                    "    id = 1 : 缓存的目标(desc)"
                };

                return explain;
            }
        }


        [ActionAttribute("只用作传递用的Desc", "coder")]
        public string TempDesc { get; set; }

        [ActionAttribute("被检测的目标(Desc 逻辑)", "coder")]
        public string Target { get; set; }
        [ActionAttribute("匹配释放者(Desc 逻辑  非必填)", "coder")]
        public string Caster { get; set; }

        [ActionAttribute("检测的buff", "coder")]
        public int BuffID { get; set; }
        [ActionAttribute("检测的buff类型", "coder")]
        public int BuffType { get; set; }
    }


    /// <summary>
    /// Configures a check for several buffs at once. Trigger 1 fires when none are present, and
    /// triggers 2, 3 and 4 fire for the first, second and third listed buff. Parameter 2 is the
    /// buff id that was found.
    /// </summary>
    [System.Serializable]
    public class HaveBuffsActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Holds the parsed form of BuffIDs. Only OnSave assigns it, and the constructor does not,
        /// so it is null until a save parses non-empty text.
        /// </summary>
        public List<int> mBuffIds;

        public HaveBuffsActionInfo() : base()
        {
            mId = 2091;
            TempDesc = string.Empty;
            Target = string.Empty;
            Caster = string.Empty;
            BuffIDs = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id:",
                    "    id = 1 : 不存在这些buff",
                    "    id = 2 : 存在列表buff的第1个",
                    "    id = 3 : 存在列表buff的第2个",
                    "    id = 4 : 存在列表buff的第3个",

                    "参数id:",
                    "    id = 1 : 缓存的目标(desc)",
                    "    id = 2 : 存在的buffid(int)"
                };

                return explain;
            }
        }


        [ActionAttribute("只用作传递用的Desc", "coder")]
        public string TempDesc { get; set; }

        [ActionAttribute("被检测的目标(Desc 逻辑)", "coder")]
        public string Target { get; set; }
        [ActionAttribute("匹配释放者(Desc 逻辑  非必填)", "coder")]
        public string Caster { get; set; }

        /// <summary>
        /// The label says up to three ids are supported, which matches the three per-position
        /// triggers 2 to 4.
        /// </summary>
        [ActionAttribute("检测的buffs,目前支持3个", "coder")]
        public string BuffIDs { get; set; }

        /// <summary>
        /// The list is rebuilt only when BuffIDs has text. With empty text, mBuffIds keeps whatever
        /// value it already had, which is null on a fresh instance.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (BuffIDs.Filled())
            {
                mBuffIds = BuffIDs.SplitToIntList();
            }
        }
    }



    /// <summary>
    /// 英雄位移的action（冲刺、击飞等）
    /// </summary>
    [System.Serializable]
    public class HeroMoveActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Equals trigger id 8 (movement start) in the help text. Triggers 1 to 7 have no named
        /// constants.
        /// </summary>
        public const int T_MoveStart = 8;

        public HeroMoveActionInfo()
            : base()
        {
            // Defaults are zero speed and duration, an unlimited collision count, no stop at the
            // collision cap, no reversal and no angle setting.
            mId = 1010;
            MoveSpeed = 0;
            ContinueTime = LFixed.zero;
            MaxCollisionTimes = 0;
            StopWhenMaxCollision = false;
            ReserveDir = false;
            SetMoveAngle = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // The help text defines eight triggers: collisions with friends or enemies, end,
                // each frame, no hero hit, wall hit, interruption and start. It defines six
                // parameters, among them the last collided target and its position, all collided
                // targets, the mover and the remaining distance.
                string[] explain = new string[] {
                    "时机id:",
                    "   id = 1 : 碰撞到友方时",
                    "   id = 2 : 碰撞到敌方时",
                    "   id = 3 : 位移结束时",
                    "   id = 4 : 每帧移动时",
                    "   id = 5 : 未碰到任何英雄时",
                    "   id = 6 : 碰到墙时",
                    "   id = 7 : 被打断时",
                    "   id = 8 : 位移开始的时机",
                    "",

                    "参数id:",
                    "   id = 1 : 最近碰撞到的目标(KernalEntity 逻辑)",
                    "   id = 2 : 最近一帧的移动(Vec3 逻辑)",
                    "   id = 3 : 最近碰撞到的目标的逻辑位置（Vec3）",
                    "   id = 4 : 碰撞到的所有目标列表(DescInfoList)",
                    "   id = 5 : 执行位移的角色(KernalEntity)",
                    "   id = 6 : 剩余距离(LFixed)"
                };

                return explain;
            }
        }

        /// <summary>
        /// TargetEntity, MoveDir, MoveTarget and ContinueTimeParam are text references. Per the
        /// labels, MoveTarget is a V3 used when UseTargetPos is set, and ContinueTimeParam is a
        /// source for an LFixed duration.
        /// </summary>
        [ActionAttribute("执行移动的角色[KernalEntity]", "coder")]
        public string TargetEntity { get; set; }

        [ActionAttribute("位移方向(Vec3)", "designer")]
        public string MoveDir { get; set; }

        [ActionAttribute("是否反向位移", "designer")]
        public bool ReserveDir { get; set; }

        [ActionAttribute("是否使用指定位置", "designer")]
        public bool UseTargetPos { get; set; }

        [ActionAttribute("指定目标位置(V3)", "designer")]
        public string MoveTarget { get; set; }

        [ActionAttribute("移动速度", "designer")]
        public int MoveSpeed { get; set; }

        [ActionAttribute("移动速度 卡牌效果", "coder", "MoveSpeedCardEffect")]
        public string MoveSpeedCardEffect { get; set; }

        /// <summary>
        /// This has no ActionAttribute and is derived from MoveSpeedCardEffect in OnSave.
        /// </summary>
        public List<int> MoveSpeedCardEffectIDL { get; set; }

        [ActionAttribute("持续时间", "designer")]
        public LFixed ContinueTime { get; set; }

        [ActionAttribute("持续时间参数获取（LFiexd)", "coder")]
        public string ContinueTimeParam { get; set; }

        /// <summary>
        /// Despite the property name, the editor label asks whether the movement may pass through
        /// walls.
        /// </summary>
        [ActionAttribute("可否穿墙", "designer")]
        public bool NotUseAdjustMove { get; set; }

        [ActionAttribute("是否做碰撞检测", "designer")]
        public bool CollisionDetection { get; set; }

        [ActionAttribute("碰撞检测范围", "designer")]
        public LFixed DetectionRange { get; set; }

        /// <summary>
        /// Per the label, 0 means unlimited collision checks, which is the constructor's default.
        /// </summary>
        [ActionAttribute("最大碰撞检测次数（0表示无限次）", "designer")]
        public int MaxCollisionTimes { get; set; }

        [ActionAttribute("是否只碰撞到敌人", "designer")]
        public bool OnlyCollisionEnemy { get; set; }

        [ActionAttribute("是否只碰撞到队友", "designer")]
        public bool OnlyCollisionFriend { get; set; }

        [ActionAttribute("是否只碰撞到英雄", "designer")]
        public bool OnlyCollisionHero { get; set; }

        [ActionAttribute("达到最大碰撞次数是否停止位移", "designer")]
        public bool StopWhenMaxCollision { get; set; }

        [ActionAttribute("是否跳起", "designer")]
        public bool Takeoff { get; set; }

        [ActionAttribute("跳起高度", "designer")]
        public LFixed TakeoffHight { get; set; }

        [ActionAttribute("撞墙后是否停止移动", "designer")]
        public bool StopWhenHitWall { get; set; }

        [ActionAttribute("是否设置移动角度", "designer")]
        public bool SetMoveAngle { get; set; }

        public override void OnSave()
        {
            base.OnSave();

            // The current list is passed to the base helper and its result is stored back, so
            // after a save the property reflects the current MoveSpeedCardEffect text.
            MoveSpeedCardEffectIDL = SetCardEffectToList(MoveSpeedCardEffect, MoveSpeedCardEffectIDL);
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

    }


    /// <summary>
    /// 英雄垂直位移动画
    /// </summary>
    [System.Serializable]
    public class HeroMoveVerticalInfo : EditorInfoNew
    {
        /// <summary>
        /// Configures vertical movement of a KernalEntity taken from ParamA, with a speed, a
        /// duration and a direction flag. Trigger 1 fires when the movement ends and trigger 2 on
        /// reset.
        /// </summary>
        public HeroMoveVerticalInfo()
            : base()
        {
            mId = 1051;
            // This sets the inherited explain member. Inside opportunityExplain, a local variable
            // with the same name hides that member only within the getter.
            explain = "竖直位移移动";
            ParamA = null;
            MoveSpeed = LFixed.zero;
            ContinueTime = LFixed.zero;
            IsUp = true;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id:",
                    "   id = 1 : 位移结束时",
                    "   id = 2 : 重置时",
                    "参数id:",
                    "   id = 1 : KernalEntity A "
                };

                return explain;
            }
        }

        [ActionAttribute("持续时间", "designer")]
        public LFixed ContinueTime { get; set; }
        [ActionAttribute("移动速度", "designer")]
        public LFixed MoveSpeed { get; set; }
        [ActionAttribute("是否向上", "designer")]
        public bool IsUp { get; set; }

        [ActionAttribute("Get获取位置kernalEntity（kernalEntity）", "designer")]
        public string ParamA { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            
        }
    }


    /// <summary>
    /// Configures stealth for Target over Time. Per the labels, HideDistance is the distance for
    /// full invisibility, LimitAlpha is the alpha limit and FriendAlpha is the transparency shown
    /// to allies. Triggers 1 and 2 fire on entering and leaving stealth, and parameter 1 is the
    /// affected target.
    /// </summary>
    [System.Serializable]
    public class HidingActionInfo : EditorInfoNew { 
        public HidingActionInfo()
            : base()
        {
            mId = 1038;
            // All numeric settings start at zero and all flags start off, so stealth is not
            // refreshed by the same skill by default.
            CanSeeInDis = false;
            Refresh = false;
            Target = string.Empty;
            Time = LFixed.zero;
            HideDistance = LFixed.zero;
            LimitAlpha = LFixed.zero;
            FriendAlpha = LFixed.zero;
            CheckSummon = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id：",
                    "    id = 1 : 成功进入隐身时",
                    "    id = 2 : 脱离隐身时",
                    "参数id：",
                    "   1 : 作用的目标(desc)"
                };

                return explain;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// -----处理资源数据参数
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [ActionAttribute("隐身者(Desc 逻辑)", "coder")]
        public string Target { get; set; }

        [ActionAttribute("隐身时间", "coder")]
        public LFixed Time { get; set; }

        [ActionAttribute("完全隐身距离", "coder")]
        public LFixed HideDistance { get; set; }

        [ActionAttribute("透明度极限", "coder")]
        public LFixed LimitAlpha { get; set; }

        [ActionAttribute("对友方透明度", "coder")]
        public LFixed FriendAlpha { get; set; }

        [ActionAttribute("同技能隐身是否替换", "coder")]
        public bool Refresh { get; set; }
        [ActionAttribute("是否范围内现身", "coder")]
        public bool CanSeeInDis { get; set; }

        [ActionAttribute("是否检测召唤物", "designer")]
        public bool CheckSummon { get; set; }
    }



    /// <summary>
    ///  检查百分之v血
    /// </summary>
    [System.Serializable]
    public class HpPercentValueActionInfo : EditorInfoNew { 

        /// <summary>
        /// Configures a health-percentage calculation on Target. Trigger 1 fires when the
        /// calculation is done; parameter 1 is the target and parameter 2 the computed number.
        /// </summary>
        public HpPercentValueActionInfo()
            : base()
        {
            mId = 2031;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id:",
                    "   id = 1 : 计算完毕时",
                    "",

                    "参数id:",
                    "   id = 1 : 计算的目标",
                    "   id = 2 : 计算得到的数值"
                };

                return explain;
            }
        }

		public override void OnSave()
        {
            base.OnSave();
        }

        /// -----处理资源数据参数
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [ActionAttribute("计算的目标(DescInfo)", "coder")]
        public string Target { get; set; }

        /// <summary>
        /// The ENUM edit type with the property name as third argument lets the editor show
        /// E_HpPercentType as a choice list.
        /// </summary>
        [ActionAttribute("血量计算类型", "designer", "HpPercentType", E_EditType.ENUM)]
        public E_HpPercentType HpPercentType { get; set; }
            
        /// <summary>
        /// Per the label, the percentage is on a 0 to 100 scale rather than 0 to 1.
        /// </summary>
        [ActionAttribute("血量百分比(0-100)", "designer")]
        public LFixed Percent { get; set; }
    }

    /// <summary>
    /// Configures adjustments to a bullet action referenced by Target. These cover speed, absolute
    /// damage, radius, effect scale and maximum range. All start at zero, and the help text lists
    /// no trigger or parameter ids.
    /// </summary>
    [System.Serializable]
    public class IncreaseBulletInfo : EditorInfoNew { 
        public IncreaseBulletInfo()
            : base()
        {
            mId = 2088;

            MoveSpeed = LFixed.zero;
            AbsValue = LFixed.zero;
            BulletRadius = LFixed.zero;
            BulletScale = LFixed.zero;
            BulletMaxDistance = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id：",

                    "参数id："
                };

                return explain;
            }
        }

        [ActionAttribute("速度修正", "designer")]
        public LFixed MoveSpeed { get; set; }

        [ActionAttribute("绝对值伤害修正", "designer")]
        public LFixed AbsValue { get; set; }

        [ActionAttribute("子弹半径修正", "designer")]
        public LFixed BulletRadius { get; set; }

        [ActionAttribute("子弹特效缩放修正", "designer")]
        public LFixed BulletScale { get; set; }

        [ActionAttribute("子弹最大射程修正", "designer")]
        public LFixed BulletMaxDistance { get; set; }

        [ActionAttribute("KOpcommonBullet(原子)", "designer")]
        public string Target { get; set; }
    }

    /// <summary>
    /// Configures an instant circular hit check around CircleCenter with CircleRadius. Trigger 1
    /// fires when a friendly target is found and trigger 2 when an enemy is found. Parameter 2
    /// passes on the parent value read through TargetValue. The constructor sets no defaults, so
    /// every flag starts false and every string starts null.
    /// </summary>
    [System.Serializable]
    public class InstantCircleRangeInfo : EditorInfoNew { 
        public InstantCircleRangeInfo()
            : base()
        {
            mId = 2076;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id：",
                    "    id = 1 : 找到友方目标时",
                    "    id = 2 : 找到敌方目标时",
                    "参数id：",
                    "    id = 1 : 最近找到的目标(desc)",
                    "    id = 2 : 父原子传递过来的参数",
                };

                return explain;
            }
        }


        [ActionAttribute("圆心(V3 逻辑)", "coder")]
        public string CircleCenter { get; set; }

        [ActionAttribute("圆形半径", "designer")]
        public LFixed CircleRadius { get; set; }

        [ActionAttribute("从父原子获取的数值 (int 逻辑)", "coder")]
        public string TargetValue { get; set; }

        [ActionAttribute("是否会击中友方英雄", "designer")]
        public bool HitFriendHero { get; set; }

        [ActionAttribute("是否会击中友方召唤物", "designer")]
        public bool HitFriendSummon { get; set; }

        [ActionAttribute("是否会击中敌方英雄", "designer")]
        public bool HitEnemyHero { get; set; }

        [ActionAttribute("是否忽略Boss类型", "designer")]
        public bool IgnoreBoss { get; set; }

        [ActionAttribute("是否忽略炮塔类型", "designer")]
        public bool IgnoreBastion { get; set; }

        [ActionAttribute("是否只检测英雄单位", "designer")]
        public bool OnlyHero { get; set; }

        [ActionAttribute("是否穿盾", "designer")]
        public bool PierceSheld { get; set; }

        [ActionAttribute("是否会检测到盾牌", "designer")]
        public bool CheckSheld { get; set; }

        [ActionAttribute("是否判断可见性", "designer")]
        public bool DetectionCanSee { get; set; }

        [ActionAttribute("是否只选中ActiveEntity", "designer")]
        public bool OnlyActive { get; set; }

        [ActionAttribute("ExceptDescList是否把护盾视作目标", "designer")]
        public bool ShieldAsTarget { get; set; }
    }

    /// <summary>
    /// Configures an instant displacement of Target along MoveDir. Trigger 1 fires when the move is
    /// blocked by a wall or obstacle, and parameter 1 is the mover.
    /// </summary>
    [System.Serializable]
    public class InstantMoveInfo : EditorInfoNew { 
        public InstantMoveInfo()
            : base()
        {
            mId = 2077;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[] {
                    "时机id：",
                    "    1 : 移动遭受到阻碍时（墙、障碍等）",
                    "参数id：",
                    "    1 : 移动者（KernalEntity）"
                };

                return explain;
            }
        }

        [ActionAttribute("位移目标(KernalEntity)", "coder")]
        public string Target { get; set; }

        [ActionAttribute("移动方向(Vec3)", "designer")]
        public string MoveDir { get; set; }
    }

    /// <summary>
    /// 判断当前是不是某个阶段
    /// </summary>
    [System.Serializable]
    public class JudgeSkillStageActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Trigger id used when no buff matches. It is set at 100, separate from the trigger ids
        /// configured through TriggerList.
        /// </summary>
        public const int T_NO_MATCH_BUFF = 100;  //没有匹配的buff

        /// <summary>
        /// Holds the parsed form of TriggerList. Only OnSave assigns it, so it is null until a save
        /// parses non-empty text.
        /// </summary>
        public List<int> mTriggerList;

        public JudgeSkillStageActionInfo()
            : base()
        {
            // Both references start empty rather than null.
            mId = 1067;
            TargetEntity = string.Empty;
            TriggerList = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] str = new string[] { "时机：x根据TriggerList配置来触发", "      100没有任何匹配的buff的时候触发", "参数" };
                return str;
            }
        }

        [ActionAttribute("作用目标", "coder")]
        public string TargetEntity { get; set; }

        /// <summary>
        /// Per the label, the text alternates a buff id and a trigger id, for example buff,
        /// trigger, buff2, trigger2, so the parsed list should have an even count.
        /// </summary>
        [ActionAttribute("参数，如：buff,时机，buff2,时机2...", "coder")]
        public string TriggerList { get; set; }

        /// <summary>
        /// As in the other parsing overrides, an empty TriggerList leaves mTriggerList unchanged
        /// rather than clearing it.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (TriggerList.Filled())
            {
                mTriggerList = TriggerList.SplitToIntList();
            }
        }

        /// -----处理资源数据参数
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

}//Namespace
