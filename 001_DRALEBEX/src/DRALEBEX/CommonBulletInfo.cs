/*
 * Holds the editable settings of a common bullet action for a skill editor. Each property carries
 * an ActionAttribute that gives its editor label, the role that edits it (coder, designer or
 * artist) and how it is edited. The constructor fills in defaults, so a new instance starts as a
 * DIRECTION bullet at CONSTANT speed that can hit enemy heroes, walls and low fences.
 * opportunityExplain returns the help text for the trigger timings and parameter ids the bullet
 * exposes. OnSave runs the base save first and then passes the four effect names through AddRes,
 * which records each non-empty name as a skill resource.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class CommonBulletInfo : EditorInfoNew
    {
        //移动距离
        public const int ID_MovedDistance = 8;
        /// <summary>
        /// String settings that hold effect names start as string.Empty rather than null.
        /// Properties not assigned here, such as StartPos, BulletTarget, BulletMoveTarget,
        /// DistanceScale, Except and ReflectCount, stay null. Bools that are not listed, such as
        /// UseSkillTarget and BulletNotAttach, stay false.
        /// </summary>
        public CommonBulletInfo()
        {
            mId = 1002;
            AppearEffect = string.Empty;
            BullectEffect = string.Empty;
            BulletAttachPoint = 1;
            TailEffect = string.Empty;
            DisappearEffect = string.Empty;
            AbsHitValue = string.Empty;
            StartTime = LFixed.zero;
            // Vec3.up is wrapped in Serializable_Vector3 so the offset can be stored with the
            // class; BulletDelta_V3 unwraps it again through Get.
            BulletDelta = new Serializable_Vector3(Vec3.up);
            BulletType = E_CommonBulletType.DIRECTION;
            BulletSpeedType = E_CommonBulletSpeedType.CONSTANT;
            MoveSpeed = LFixed.half;
            AcceleratedSpeed = LFixed.zero;
            DestroyDistanceType = E_Skill_Range.NONE;
            // Fix.ToFix turns the integer 10 into the LFixed value DestroyDistance holds. With
            // these defaults, FadeoutDistance (9) sits one unit below DestroyDistance (10).
            DestroyDistance = Fix.ToFix(10);
            FadeoutDistance = Fix.ToFix(9);
            HitFriendHero = false;
            HitEnemyHero = true;
            HitWall = true;
            HitSunkfence = true;
            BulletRadius = LFixed.zero;
            RandomRangeValue = 0;
            RandomRangeValue_Y = 0;
            RangeValue = 0;
            IsPenetrate = false;
            IsUseParentRoot = false;
            HitHeroOnly = false;
            HitObstacle = false;
            IngoreOnShieldStateHero = false;
            CanHitBoss = false;
            IngoreShield = false;
            SnakeReverse = false;
            SwingValue = LFixed.one;
            SnakeMoveCycle = LFixed.one;
            RangeValueFromParent = string.Empty;
            IsGetEnemyFowVisionWhenHit = false;
            GetEnemyFowVisionRangeWhenHit = LFixed.zero;
            GetEnemyFowVisionDuration = LFixed.zero;
            TurnMoveSpeed = LFixed.zero;
        }

        /// <summary>
        /// A new array is built on every read, so a caller that changes the returned array does not
        /// affect later reads. The text lists timing ids 1 to 19, then parameter ids 1 to 19 and
        /// 99, separated by one empty line.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "   id = 1 : 弹道结束时（击中或未击中）",
                    "   id = 2 : 击中友方目标时",
                    "   id = 3 : 击中敌方目标时",
                    "   id = 4 : 击中墙壁时",
                    "   id = 5 : 击中边界时",
                    "   id = 6 : Lock追踪到目标时",
                    "   id = 7 : 击中物体时（无论是什么）",
                    "   id = 8 : 击中英雄时",
                    "   id = 9 : 强制停止时",
                    "   id = 10 : 弹道结束等待时间结束时",
                    "   id = 11 : 未击中英雄时",
                    "   id = 12 : 原子开始时（可获得子弹位置）",
                    "   id = 13 : 击中障碍",
                    "   id = 14 : 击中墙壁后，弹道结束等待时间结束时",
                    "   id = 15 : 击中友方后，弹道结束等待时间结束时",
                    "   id = 16 : 击中自己的盾牌时，用于子弹增强",
                    "   id = 17 : reset之前",
                    "   id = 18 : 反弹时",
                    "   id = 19 : 击中敌方目标时(除塔和能量塔)",
                    "",
                    "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                    "   id = 2 : 目标位置(V3 逻辑)",
                    "   id = 3 : 被击中目标(DescInfo 逻辑)",
                    "   id = 4 : 被击中目标位置(V3 逻辑)",
                    "   id = 5 : 飞行距离百分比(LFixed 逻辑)",
                    "   id = 6 : 子弹击中目标爆炸的位置(V3 逻辑)",
                    "   id = 7 : 当前时机子弹所在的位置(V3 逻辑)",
                    "   id = 8 : 当前子弹从开始到受击移动的距离(LFixed)",
                    "   id = 9 : 当前子弹的旋转角度(Rot 逻辑)",
                    "   id = 10 : 当前能量值(LFixed 逻辑)",
                    "   id = 11 : 最大能量值(LFixed 逻辑)",
                    "   id = 12 : 子弹特效实体",
                    "   id = 13 : 当前子弹的旋转角度(Vec3)",
                    "   id = 14 : 子弹碰到墙壁时的反射方向(Vec3)",
                    "   id = 15 : 反射点",
                    "   id = 16 : 子弹碰撞过的所有entity(HashSet<KernalEntity>)",
                    "   id = 17 : 自身原子KOpcommonBullet",
                    "   id = 18 : 子弹缩放",
                    "   id = 19 : 当前反弹次数",
                    "   id = 99 : 子弹伤害的绝对值(LFixed)",
                };
                return explain;
            }
        }

		/// opcode = 1002
        [ActionAttribute("是否跟随父原子Root", "coder", "IsUseParentRoot", E_EditType.INPUT)]
        public bool IsUseParentRoot { get; set; }                       // 是否跟随父原子
        [ActionAttribute("子弹开始位置(V3 逻辑)", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos { get; set; }                            // 开始位置
        [ActionAttribute("子弹目标方向(V3/Desc 逻辑)", "coder", "BulletTarget", E_EditType.INPUT)]
        public string BulletTarget { get; set; }                        // 子弹目标
        [ActionAttribute("子弹移动目标点(V3 逻辑)", "coder", "BulletMoveTarget", E_EditType.INPUT)]
        public string BulletMoveTarget { get; set; }                    // 子弹移动目标点
        [ActionAttribute("锁定目标时使用技能目标", "coder", "UseSkillTarget", E_EditType.INPUT)]
        public bool UseSkillTarget { get; set; }                        // 锁定目标时使用技能目标
        [ActionAttribute("子弹伤害绝对值", "coder", "AbsHitValue", E_EditType.INPUT)]
        public string AbsHitValue { get; set; }
        [ActionAttribute("子弹初始位置不挂到角色身上", "designer", "BulletNotAttach", E_EditType.INPUT)]
        public bool BulletNotAttach { get; set; }
        [ActionAttribute("子弹出现时的特效", "artist", "AppearEffect", E_EditType.EFFECT)]
        public string AppearEffect { get; set; }
        [ActionAttribute("弹道特效", "artist", "BullectEffect", E_EditType.EFFECT)]
        public string BullectEffect { get; set; }
        [ActionAttribute("使用弹道特效挂点", "coder", "UseBulletAttachPoint", E_EditType.INPUT)]
        public bool UseBulletAttachPoint { get; set; }
        [ActionAttribute("弹道特效挂点", "coder", "BulletAttachPoint", E_EditType.INPUT)]
        public int BulletAttachPoint { get; set; }
        [ActionAttribute("弹道特效是否检测草丛隐藏", "coder", "BullectCheckGrass", E_EditType.INPUT)]
        public bool BullectCheckGrass { get; set; }
        [ActionAttribute("拖尾特效", "artist", "TailEffect", E_EditType.EFFECT)]
        public string TailEffect { get; set; }
        [ActionAttribute("是否使用拖尾特效第二绑点", "designer", "IsUseTailEffectAttachPoint2", E_EditType.INPUT)]
        public bool IsUseTailEffectAttachPoint2 { get; set; }
        [ActionAttribute("拖尾特效第二绑点", "artist", "TailEffectAttachPoint2", E_EditType.ENUM)]
        public E_AttachPoint TailEffectAttachPoint2 { get; set; }
        [ActionAttribute("子弹消失时的特效", "artist", "DisappearEffect", E_EditType.EFFECT)]
        public string DisappearEffect { get; set; }
        [ActionAttribute("子弹出现时间点", "designer", "StartTime", E_EditType.INPUT)]
        public LFixed StartTime { get; set; }                           // 出现时间点
        [ActionAttribute("子弹相对偏移", "artist", "BulletDelta", E_EditType.INPUT)]
        public Serializable_Vector3 BulletDelta { get; set; }           // 子弹偏移
        /// <summary>
        /// Calls BulletDelta.Get on every read instead of caching the result, so it always reflects
        /// the current BulletDelta.
        /// </summary>
        public Vec3 BulletDelta_V3 { get { return BulletDelta.Get(); } }
        [ActionAttribute("锁定目标类型", "designer", "BulletType", E_EditType.ENUM)]
        public E_CommonBulletType BulletType { get; set; }              // 子弹类型
        [ActionAttribute("飞行速度类型", "designer", "BulletSpeedType", E_EditType.ENUM)]
        public E_CommonBulletSpeedType BulletSpeedType { get; set; }    // 子弹速度类型
        /// <summary>
        /// The default is LFixed.half.
        /// </summary>
        [ActionAttribute("弹道移动 速度/时间（依赖速度类型）", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }                           // 弹道移动速度/时间 (依赖速度类型)
        /// <summary>
        /// The default is zero, so even with the accelerating speed type the speed does not change
        /// until this is set.
        /// </summary>
        [ActionAttribute("弹道加速度（仅在 渐增速度 生效）", "designer", "AcceleratedSpeed", E_EditType.INPUT)]
        public LFixed AcceleratedSpeed { get; set; }                    // 弹道加速度， (仅在 渐增速度 生效)
        [ActionAttribute("最远距离 取值类型", "designer", "DestroyDistanceType", E_EditType.ENUM)]
        public E_Skill_Range DestroyDistanceType { get; set; }          // 最远距离 取值类型
        [ActionAttribute("子弹飞行多远距离会消失", "designer", "DestroyDistance", E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }                     // 子弹最远移动距离
        [ActionAttribute("子弹飞行多远距离以后开始淡出", "designer", "FadeoutDistance", E_EditType.INPUT)]
        public LFixed FadeoutDistance { get; set; }                     // 子弹飞行这个距离之后 开始淡出
        [ActionAttribute("最大距离缩放系数", "designer", "DistanceScale", E_EditType.INPUT)]
        public string DistanceScale { get; set; }
        [ActionAttribute("子弹是否可以打到友方英雄", "designer", "HitFriendHero", E_EditType.INPUT)]
        public bool HitFriendHero { get; set; }                         // 能打到的类型
        [ActionAttribute("子弹是否可以打到敌方英雄", "designer", "HitEnemyHero", E_EditType.INPUT)]
        public bool HitEnemyHero { get; set; }                          // 能打到的类型
        [ActionAttribute("是否具有穿透效果(打n个人)", "designer", "IsPenetrate", E_EditType.INPUT)]
        public bool IsPenetrate { get; set; }                           // 是否具有穿透效果
        [ActionAttribute("子弹是否可以打到墙壁", "designer", "HitWall", E_EditType.INPUT)]
        public bool HitWall { get; set; }                               // 能打到的类型
        [ActionAttribute("子弹是否可以打到矮墙", "designer", "HitSunkfence", E_EditType.INPUT)]
        public bool HitSunkfence { get; set; }                          // 能不能打到矮墙
        [ActionAttribute("子弹是否只能打到英雄", "designer", "HitHeroOnly", E_EditType.INPUT)]
        public bool HitHeroOnly { get; set; }                           // 是否只打到英雄
        /// <summary>
        /// The default is zero.
        /// </summary>
        [ActionAttribute("子弹半径", "designer", "BulletRadius", E_EditType.INPUT)]
        public LFixed BulletRadius { get; set; }                        // 子弹的半径 用于判定是否击中目标
        /// <summary>
        /// All three integer angle offsets start at 0, and RangeValueY is left at its default 0 as
        /// well.
        /// </summary>
        [ActionAttribute("随机偏移的角度", "designer", "RandomRangeValue", E_EditType.INPUT)]
        public int RandomRangeValue { get; set; }                       // 射击方向的随机角度偏移值
        [ActionAttribute("随机Y偏移的角度", "designer", "RandomRangeValue_Y", E_EditType.INPUT)]
        public int RandomRangeValue_Y { get; set; }                     // 射击方向的随机角度偏移值
        [ActionAttribute("固定偏移的角度", "designer", "RangeValue", E_EditType.INPUT)]
        public int RangeValue { get; set; }                             // 射击方向的偏移值
        [ActionAttribute("固定偏移的角度(父原子传递)", "designer", "RangeValueFromParent", E_EditType.INPUT)]
        public string RangeValueFromParent { get; set; }                // 射击方向的偏移值(父原子传递)
        [ActionAttribute("固定Y偏移的角度", "designer", "RangeValueY", E_EditType.INPUT)]
        public int RangeValueY { get; set; }                            // 射击方向的偏移值
        [ActionAttribute("弹道结束等待时间", "designer", "EndWaitTime", E_EditType.INPUT)]
        public LFixed EndWaitTime { get; set; }                         // 弹道结束等待时间
        [ActionAttribute("子弹是否可以打到障碍", "designer", "HitObstacle", E_EditType.INPUT)]
        public bool HitObstacle { get; set; }                           // 是否可以打到障碍
        [ActionAttribute("子弹是否忽略开盾的英雄", "designer", "IngoreOnShieldStateHero", E_EditType.INPUT)]
        public bool IngoreOnShieldStateHero { get; set; }               // 是否忽略开盾的英雄
        [ActionAttribute("子弹是否可以打到BOSS", "designer", "CanHitBoss", E_EditType.INPUT)]
        public bool CanHitBoss { get; set; }                            // 是否可以打到BOSS
        [ActionAttribute("子弹是否忽略盾牌", "designer", "IngoreShield", E_EditType.INPUT)]
        public bool IngoreShield { get; set; }                          // 是否可以忽略盾牌
        [ActionAttribute("特效是否立即清除", "coder", "DestroyImmediate", E_EditType.INPUT)]
        public bool DestroyImmediate { get; set; }                      // 子弹销毁时特效立即消除
        /// <summary>
        /// SwingValue and SnakeMoveCycle both default to LFixed.one.
        /// </summary>
        [ActionAttribute("S型运动振幅", "coder", "SwingValue", E_EditType.INPUT)]
        public LFixed SwingValue { get; set; }                          // S型运动的振幅
        [ActionAttribute("S型运动周期", "coder", "SnakeMoveCycle", E_EditType.INPUT)]
        public LFixed SnakeMoveCycle { get; set; }                      // S型运动的周期
        [ActionAttribute("S型反向运动", "coder", "SnakeReverse", E_EditType.INPUT)]
        public bool SnakeReverse { get; set; }                          // S型运动的方向
        [ActionAttribute("排除目标(Array[Desc 逻辑], '|'分割)", "coder", "Except", E_EditType.INPUT)]
        public string Except { get; set; }                              // 排除指定逻辑单位
        [ActionAttribute("击中敌方英雄时是否获取敌人迷雾视野", "coder", "IsGetEnemyFowVisionWhenHit", E_EditType.INPUT)]
        public bool IsGetEnemyFowVisionWhenHit { get; set; }
        [ActionAttribute("击中敌方英雄时获取敌人迷雾视野的范围", "coder", "GetEnemyFowVisionRangeWhenHit", E_EditType.INPUT)]
        public LFixed GetEnemyFowVisionRangeWhenHit { get; set; }
        [ActionAttribute("击中敌方英雄时获取敌人迷雾视野的持续时间", "coder", "GetEnemyFowVisionDuration", E_EditType.INPUT)]
        public LFixed GetEnemyFowVisionDuration { get; set; }
        [ActionAttribute("越变越大的最大尺寸", "coder", "MaxScale", E_EditType.INPUT)]
        public LFixed MaxScale { get; set; }                            // 越变越大的最大尺寸
        [ActionAttribute("弹道缩放", "coder", "BulletScale", E_EditType.INPUT)]
        public LFixed BulletScale { get; set; }                         // 弹道缩放
        /// <summary>
        /// The default is zero.
        /// </summary>
        [ActionAttribute("折返型弹道返回移动 速度/时间（依赖速度类型）", "designer", "TurnMoveSpeed", E_EditType.INPUT)]
        public LFixed TurnMoveSpeed { get; set; }                       // 折返型弹道返回移动 速度/时间 (依赖速度类型)
        [ActionAttribute("反弹次数", "designer", "ReflectCount", E_EditType.INPUT)]
        public string ReflectCount { get; set; }                        // 弹道反弹次数

		/// <summary>
		/// Calls the base save before adding resources, so the base class's own save work is done
		/// before the four effect names are added in this order: appear, bullet, disappear, tail.
		/// Other string settings, such as AbsHitValue or StartPos, are not added as resources.
		/// </summary>
		public override void OnSave()
		{
			base.OnSave();
			AddRes(AppearEffect);
			AddRes(BullectEffect);
			AddRes(DisappearEffect);
			AddRes(TailEffect);
		}
		/// <summary>
		/// Names that Filled rejects, including the string.Empty defaults set in the constructor,
		/// are skipped. Any other name is added to mSkillRes and also passed to
		/// AddSkillEffectConfig, so both calls always happen together.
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
