using UnityEngine;
using UnityEditor;
using System;
using System.Xml.Serialization;
#if CLIENT
using Game.Data;
using SGF;
using SGF.Effect.Trigger;
using SGF.Audio;
using Game.Battle;



#endif

using Vec3 = SGF.Physics.LFloat3;


namespace DRALEBEX
{
	/// <summary>
	/// 抛物线弹道
	/// </summary>
	[Serializable]
	public partial class ParabolicBulletActionInfo : EditorInfoNew
	{
		public ParabolicBulletActionInfo()
		{
			this.mId = 1017;
			this.BombEffectName = string.Empty;
			this.TuoWeiEffect = string.Empty;
            this.TuoWeiAttachPoint = -1;
            this.ShadowEffect = string.Empty;
            this.IsHitWallEnd = false;
            this.IsReboundWhenHitHero = false;
            this.IsDestroyWhenEnd = true;
            this.IsFinishedWhenGrounded = true;
            this.IsQuickGounded = false;
            this.IsCrossShield = false;
            this.IsCrossTeammate = true;
            this.IsCrossEnemy = false;
            this.UseMaxFireRange = false;
            this.IsCrossSunkfence = true;
            this.MoveSpeed = Fix.ToFix (2.0);
            this.ParamA = LFixed.zero;
            this.HitRadius = LFixed.zero;
            this.DestroyTime = LFixed.zero;
            this.IsSecondMove = false;
            this.GroundPercentRanges = string.Empty;
            this.GroundSpeed = string.Empty;
            this.SpeedDecreaseInfos = string.Empty;
            this.StartActionIndex = 0;
            this.GroundedActionIndex = 0;
            IsUsedMapHeight = false;
		}

		/// <summary>
		/// 时机说明
		/// </summary>
		public override string[] opportunityExplain
		{
			get
			{
				string[]  info = {
									 "时机id:",
									 "    1 : 抛物线落地以后触发",
									 "    2 : 抛物线撞到人触发",
                                     "    3 : 抛物线撞到墙触发",
                                     "    4 : 抛物线消失时触发",
                                    "    5 : 抛物线开始时触发",
									 "参数id:",
								 "    1 : 抛物线的逻辑位置(V3)",
                                     "    2 : 抛物线撞到人的DescInfo",
                                     "    3 : 抛物线弹道引用",
                                     "    4 : 是否已经消失",
                                    "    5 : 抛物线的旋转角度",
                                    "    6 : 抛物线从开始到消失总时间"
								 };
				return info;
			}
		}
        /// <summary>
        /// 弹道特效名称
        /// </summary>
        [Action("弹道的特效名称", "coder", "BombEffectName", DRALEBEX.E_EditType.EFFECT)]
        public string BombEffectName {get; set;}

        /// <summary>
        /// 弹道的拖尾特效
        /// </summary>
        [Action("弹道的拖尾特效", "coder", "TuoWeiEffect", DRALEBEX.E_EditType.EFFECT)]
        public string TuoWeiEffect {get; set;}


        [Action("拖尾特效绑点", "designer", "TuoWeiAttachPoint", DRALEBEX.E_EditType.INPUT)]
        public int TuoWeiAttachPoint {get; set;}

        /// <summary>
        /// 弹道的阴影特效
        /// </summary>
        [Action("弹道的阴影特效", "coder", "ShadowEffect", DRALEBEX.E_EditType.EFFECT)]
        public string ShadowEffect {get; set;}

        /// <summary>
        ///出手的偏移值
        /// </summary>
        [Action("弹道出手点偏移值", "coder", "StartOffset", DRALEBEX.E_EditType.INPUT)]
        public Serializable_Vector3 StartOffset {get; set;}

        [Action("撞到墙是否要消失", "coder", "IsHitWallEnd", DRALEBEX.E_EditType.INPUT)]
        public bool IsHitWallEnd {get; set;}

        [Action("飞行结束后是否要消失", "coder", "IsDestroyWhenEnd", DRALEBEX.E_EditType.INPUT)]
        public bool IsDestroyWhenEnd {get; set;}

        [Action("是否使用最大攻击范围", "coder", "UseMaxFireRange", DRALEBEX.E_EditType.INPUT)]
        public bool UseMaxFireRange {get; set;}

        [Action("方向", "coder", "Rotation", DRALEBEX.E_EditType.INPUT)]
        public string Rotation {get; set;}

        /// <summary>
        /// 水平方向的移动速度
        /// </summary>
        [Action("水平方向的移动速度(移动时间0时生效）", "designer", "MoveSpeed", DRALEBEX.E_EditType.INPUT)]
        public LFixed MoveSpeed {get; set;}

        /// <summary>
        /// 移动时间
        /// </summary>
        [Action("移动时间（代替移动速度）", "designer", "MoveTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed MoveTime {get; set;}

        [Action("弹道半径", "designer", "HitRadius", DRALEBEX.E_EditType.INPUT)]
        public LFixed HitRadius {get; set;}

        [Action("是否能穿过护盾", "designer", "IsCrossShield", DRALEBEX.E_EditType.INPUT)]
        public bool IsCrossShield {get; set;}

        [Action("是否能穿过队友", "designer", "IsCrossTeammate", DRALEBEX.E_EditType.INPUT)]
        public bool IsCrossTeammate {get; set;}

        [Action("是否能穿过敌人", "designer", "IsCrossEnemy", DRALEBEX.E_EditType.INPUT)]
        public bool IsCrossEnemy {get; set;}

        [Action("是否能穿过矮墙", "designer", "IsCrossSunkfence", DRALEBEX.E_EditType.INPUT)]
        public bool IsCrossSunkfence {get; set;}

        [Action("撞到人是否要反弹", "designer", "IsReboundWhenHitHero", DRALEBEX.E_EditType.INPUT)]
        public bool IsReboundWhenHitHero {get; set;}

        [Action("落地以后是否结束", "coder", "IsFinishedWhenGrounded", DRALEBEX.E_EditType.INPUT)]
        public bool IsFinishedWhenGrounded {get; set;}

        [Action("落地后存在时间", "designer", "DestroyTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed DestroyTime {get; set;}

        [Action("撞到物体是否要快速落地", "designer", "IsQuickGounded", DRALEBEX.E_EditType.INPUT)]
        public bool IsQuickGounded {get; set;}

        [Action("是否使用地图高度", "designer", "IsUsedMapHeight", DRALEBEX.E_EditType.INPUT)]
        public bool IsUsedMapHeight {get; set;}

        [Action("公式参数A", "designer", "ParamA", DRALEBEX.E_EditType.INPUT)]
        public LFixed ParamA {get; set;}

        [Action("落地以后是否需要第二段", "designer", "IsSecondMove", DRALEBEX.E_EditType.INPUT)]
        public bool IsSecondMove {get; set;}

        [Action("手雷落点百分比", "designer", "GroundPercentRanges", DRALEBEX.E_EditType.INPUT)]
        public string GroundPercentRanges {get; set;}

        [Action("落地以后水平速度", "designer", "GroundSpeed", DRALEBEX.E_EditType.INPUT)]
        public string GroundSpeed {get; set;}

        [Action("落地以后速度每帧衰减", "designer", "SpeedDecreaseInfos", DRALEBEX.E_EditType.INPUT)]
        public string SpeedDecreaseInfos {get; set;}

        [Action("开始时动画", "designer", "StartActionIndex", DRALEBEX.E_EditType.INPUT)]
        public int StartActionIndex {get; set;}

        [Action("落地后动画", "designer", "GroundedActionIndex", DRALEBEX.E_EditType.INPUT)]
        public int GroundedActionIndex {get; set;}

        public override void OnSave()
        {
            base.OnSave();
            AddRes(this.BombEffectName);
            AddRes(this.TuoWeiEffect);
            AddRes(this.ShadowEffect);
        }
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
