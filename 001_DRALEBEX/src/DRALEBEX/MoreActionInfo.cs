/*
 * Editor settings for a batch of skill actions, all deriving from EditorInfoNew. Each constructor
 * pins its own mId and seeds some defaults; fields a constructor skips keep their C# type default.
 * opportunityExplain builds a new help-text array on every read, listing the timing ids and
 * parameter ids an action exposes. Where constants such as T_Finish exist, the text interpolates
 * them so the listed ids follow the constants. Every OnSave override here calls base.OnSave first,
 * and only AddPowerActionInfo does more, turning its comma-separated card-effect text into an int
 * list.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    //根据伤害数值类型原子
    [Serializable]
    public class AccordingHurtActionInfo : EditorInfoNew
    {
        #region 构造方法

        /// <summary>
        /// Starts with both buff checks off and their buff ids at 0, pairing each Need flag with
        /// the id beside it. The attacker and defender descriptions are empty, and the finish time
        /// is zero.
        /// </summary>
        public AccordingHurtActionInfo()
        {
            mId = 1048;
            AttackerDesc = string.Empty;
            DefenderDesc = string.Empty;
            FinishTime = LFixed.zero;
            NeedCheckAttackerBuff = false;
            AttackerBuffID = 0;
            NeedCheckDenfenderBuff = false;
            DefenderBuffID = 0;
        }

        #endregion

        #region 属性

        /// <summary>
        /// Lists four timings and three parameters. The ids are written as literal text rather than
        /// interpolated constants, so changing an id means editing these strings directly.
        /// </summary>
        public override string[] opportunityExplain => new[]
        {
            "时机id：",
            "    id = 1 : 开始时",
            "    id = 2 : 结束时",
            "    id = 3 : 攻击方身上没有Buff了",
            "    id = 4 : 受击方身上没有Buff了",
            "参数id：",
            "    id = 1 : 攻击者(desc)",
            "    id = 2 : 受击者(desc)",
            "    id = 3 : 统计的值(int)",
        };

        [Action("攻击方(desc)", "coder", "AttackerDesc", E_EditType.INPUT)]
        public string AttackerDesc { get; set; }

        [Action("受击方(desc)", "coder", "DefenderDesc", E_EditType.INPUT)]
        public string DefenderDesc { get; set; }

        [Action("结束时间", "coder", "FinishTime", E_EditType.INPUT)]
        public LFixed FinishTime { get; set; }
        
        [Action("是否检测攻击方身上Buff", "designer", "NeedCheckAttackerBuff", E_EditType.INPUT)]
        public bool NeedCheckAttackerBuff { get; set; }
        
        [Action("攻击方身上BuffID", "designer", "AttackerBuffID", E_EditType.INPUT)]
        public int AttackerBuffID { get; set; }
        
        [Action("是否检测受击方身上Buff", "designer", "NeedCheckDenfenderBuff", E_EditType.INPUT)]
        public bool NeedCheckDenfenderBuff { get; set; }
        
        [Action("受击身上BuffID", "designer", "DefenderBuffID", E_EditType.INPUT)]
        public int DefenderBuffID { get; set; }
        #endregion
    }

    //开始倒计时
    [Serializable]
    public class ActiveCountDownActionInfo : EditorInfoNew
    {
        #region construct

        /// <summary>
        /// Only mId and OriginTime are assigned. Duration keeps its type default, BuffType stays 0,
        /// and NotFinishWhenDead and TriggerStop start false.
        /// </summary>
        public ActiveCountDownActionInfo()
        {
            mId = 1028;
            OriginTime = string.Empty;
        }

        #endregion

        #region interface

        /// <summary>
        /// Returns an empty array, not null, so this action lists no timings or parameters.
        /// </summary>
        public override string[] opportunityExplain => new string[] { };

        [Action("持续时长", "coder", "Duration", E_EditType.INPUT)]
        public LFixed Duration { get; set; }
        
        [Action("父原子传递的时间", "coder", "OriginTime", E_EditType.INPUT)]
        public string OriginTime { get; set; }
        
        [Action("从buff中读取", "designer", "BuffType", E_EditType.INPUT)]
        public int BuffType { get; set; }
        
        [Action("死亡时不移除", "designer", "NotFinishWhenDead", E_EditType.INPUT)]
        public bool NotFinishWhenDead { get; set; }
        
        [Action("能否被事件停止", "coder", "TriggerStop", E_EditType.INPUT)]
        public bool TriggerStop { get; set; }

        #endregion
    }

    //增加能量值原子
    [Serializable]
    public class AddPowerActionInfo : EditorInfoNew
    {
        #region construct

        /// <summary>
        /// Creates PowerCardEffectIDL here, so the list is non-null even before the first save.
        /// </summary>
        public AddPowerActionInfo()
        {
            mId = 2038;
            PowerID = 0;
            PowerValue = LFixed.zero;
            PowerCardEffect = string.Empty;
            PowerCardEffectIDL = new List<int>();
        }

        #endregion

        #region interface

        public override string[] opportunityExplain => new string[] { };

        [Action("将要被增加能量的ID", "designer", "PowerID", E_EditType.INPUT)]
        public int PowerID { get; set; }

        [Action("增加能量的值", "designer", "PowerValue", E_EditType.INPUT)]
        public LFixed PowerValue { get; set; }

        [Action("能量值卡牌效果", "designer", "PowerCardEffect", E_EditType.INPUT)]
        public string PowerCardEffect { get; set; }

        /// <summary>
        /// Has no Action attribute, unlike its source PowerCardEffect. OnSave rebuilds it from that
        /// string.
        /// </summary>
        public List<int> PowerCardEffectIDL { get; set; }
        
        /// <summary>
        /// Recreates the list if it is null and then empties it. When PowerCardEffect passes
        /// Filled(), it replaces the list with the result of SplitToIntList(',') on that text.
        /// Otherwise the list stays empty.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (PowerCardEffectIDL == null)
            {
                PowerCardEffectIDL = new List<int>();
            }

            // Without this clear, an empty PowerCardEffect would leave the ids from an earlier
            // save in place.
            PowerCardEffectIDL.Clear();
            if (PowerCardEffect.Filled())
            {
                // Assigns a new list rather than filling the cleared one, so any other holder of
                // the old list keeps seeing it empty.
                PowerCardEffectIDL = PowerCardEffect.SplitToIntList(',');
            }
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }

    [Serializable]
    public class AddSummonToQueueActionInfo : EditorInfoNew
    {
        #region construct

        public AddSummonToQueueActionInfo()
        {
            mId = 3003;
        }

        #endregion

        public const int T_AfterInitparam = 1;

        #region interface

        /// <summary>
        /// Interpolating T_AfterInitparam keeps the help text and the timing id it describes in
        /// agreement.
        /// </summary>
        public override string[] opportunityExplain =>
            new[]
            {
                "时机:",
                $" id:{T_AfterInitparam} 初始化参数完成的时候"
            };

        [Action("要添加到队列的Summon（GameEntity）", "coder", "ParamSummon", E_EditType.INPUT)]
        public string ParamSummon { get; set; }
        
        #endregion

        #region func
       
        public override void OnSave()
        {
            base.OnSave();

        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }

    [Serializable]
    public class AdjustPosActionInfo : EditorInfoNew
    {
        /// <summary>
        /// T_Finish and ID_DestPos are both 1 but index separate lists, timings and parameters, in
        /// opportunityExplain, so the shared value is not a clash.
        /// </summary>
        public const int T_Finish = 1;
        public const int ID_DestPos = 1;

        #region construct

        /// <summary>
        /// Radius defaults to LFixed.half and MinDistance to 1.2 via Fix.ToFix.
        /// </summary>
        public AdjustPosActionInfo()
        {
            mId = 2023;
            Radius = LFixed.half;
            MinDistance = Fix.ToFix(1.2);
        }

        #endregion

        #region interface

        public override string[] opportunityExplain =>
            new[]
            {
                "时机id:",
                $"   id = {T_Finish} : 原子生效时",
                "参数id:",
                $"   id = {ID_DestPos} : 转换后的位置(Vec3)"
            };

        [Action("Get原始位置(Vec3)", "coder", "ParamID", E_EditType.INPUT)]
        public string ParamID { get; set; }
        [Action("最小距离", "designer", "MinDistance", E_EditType.INPUT)]
        public LFixed MinDistance { get; set; }
        [Action("检测半径", "designer", "Radius", E_EditType.INPUT)]
        public LFixed Radius { get; set; }
        #endregion

        #region func

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }

    /// <summary>
    /// Uses the same timing and parameter layout as AdjustPosActionInfo. A single OffsetDistance,
    /// defaulting to zero, takes the place of the distance and radius pair.
    /// </summary>
    [Serializable]
    public class AdjustSkillTargetPosActionInfo : EditorInfoNew
    {
        public const int T_Finish = 1;
        public const int ID_DestPos = 1;

        #region construct

        public AdjustSkillTargetPosActionInfo()
        {
            mId = 2075;
            OffsetDistance = LFixed.zero;
        }

        #endregion

        #region interface

        public override string[] opportunityExplain =>
            new[]
            {
                "时机id:",
                $"   id = {T_Finish} : 原子生效时",
                "参数id:",
                $"   id = {ID_DestPos} : 转换后的位置(Vec3)"
            };

        [Action("Get原始位置(Vec3)", "coder", "ParamID", E_EditType.INPUT)]
        public string ParamID { get; set; }
        
        [Action("偏移距离", "designer", "OffsetDistance", E_EditType.INPUT)]
        public LFixed OffsetDistance { get; set; }

        #endregion

        #region func

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }

    //暗网乌鸦赋予UI标记时间
    [Serializable]
    public class AndroxusUIMSGActionInfo : EditorInfoNew
    {
        #region construct

        /// <summary>
        /// Sets only mId, so BuffID stays 0 until it is chosen.
        /// </summary>
        public AndroxusUIMSGActionInfo()
        {
            mId = 3001;
        }

        #endregion

        #region interface

        public override string[] opportunityExplain => new string[] { };

        [Action("标记buff的ID", "designer", "BuffID", E_EditType.INPUT)]
        public int BuffID { get; set; }

        #endregion

        #region func

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }
    
    [Serializable]
    public class AnimationSpeedAdaptMoveSpeedInfo : EditorInfoNew
    {
        #region construct

        /// <summary>
        /// Sets only mId. IsEnableAnimationSpeedAdapt starts false, and AnimationRepresentSpeed
        /// keeps its type default.
        /// </summary>
        public AnimationSpeedAdaptMoveSpeedInfo()
        {
            mId = 2087;
        }

        #endregion
        
        /// <summary>
        /// The help text holds a timing header with no ids listed under it.
        /// </summary>
        public override string[] opportunityExplain => new[]
        {
            "时机id：",
            " 暂时没有"
        };

        #region interface
        [Action("目标[KernalEntity]", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [Action("是否开始动画速度匹配", "coder", "IsEnableAnimationSpeedAdapt", E_EditType.INPUT)]
        public bool IsEnableAnimationSpeedAdapt { get; set; }
        
        [Action("动画正常播放速度表现的移动速度", "coder", "AnimationRepresentSpeed", E_EditType.INPUT)]
        public LFixed AnimationRepresentSpeed { get; set; }

        #endregion
    }

    [Serializable]
    public class AshAccumulateTimeActionInfo : EditorInfoNew
    {
        #region construct

        /// <summary>
        /// Only the move-time pair gets LFixed.one as a default. The fly-time and damage pairs keep
        /// their type default.
        /// </summary>
        public AshAccumulateTimeActionInfo()
        {
            mId = 3036;
            BaseMoveTime = LFixed.one;
            MaxMoveTime = LFixed.one;
        }
        #endregion
        #region interface
        public override string[] opportunityExplain =>
            new[]
            {
                "时机：",
                "1：Start结束时",
                "参数：",
                "1: 移动时间",
                "1: 飞行时间",
                "1: 伤害",
            };

        /// <summary>
        /// Properties come in Base and Max pairs for move time, fly time and damage.
        /// </summary>
        [Action("基础位移时间", "coder", "BaseMoveTime", E_EditType.INPUT)]
        public LFixed BaseMoveTime { get; set; }

        
        [Action("最大位移时间", "coder", "MaxMoveTime", E_EditType.INPUT)]
        public LFixed MaxMoveTime { get; set; }
        
        [Action("基础击飞时间", "coder", "BaseFlyTime", E_EditType.INPUT)]
        public LFixed BaseFlyTime { get; set; }

        
        [Action("最大击飞时间", "coder", "MaxFlyTime", E_EditType.INPUT)]
        public LFixed MaxFlyTime { get; set; }


        [Action("基础击中伤害", "coder", "BaseDamage", E_EditType.INPUT)]
        public LFixed BaseDamage { get; set; }
        
        [Action("最大击击中伤害", "coder", "MaxDamage", E_EditType.INPUT)]
        public LFixed MaxDamage { get; set; }
        #endregion
        #region func
        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
        #endregion
    }
}
