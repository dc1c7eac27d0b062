using System;
namespace DRALEBEX
{
    /// <summary>
    /// The labels pair a display name with the member name. Implicit values 0 to 2 follow the
    /// declaration order.
    /// </summary>
    [Serializable]
    public enum E_SetStatusOperation
    {
        [EnumAttribute("清除缓存", "CLEAR")]
        CLEAR,
        [EnumAttribute("保存", "SAVE")]
        SAVE,
        [EnumAttribute("读取", "READ")]
        READ,
    }
    /// <summary>
    /// Plain int states. DEAD (3) is the last state.
    /// </summary>
    public static class E_FlyStatus
    {
        public const int LANDING = 0;
        public const int FLYING = 1;
        public const int DROPPING = 2;
        public const int DEAD = 3;
    }

    /// <summary>
    /// NONE (0) is the default, meaning no range applies.
    /// </summary>
    [Serializable]
    public enum E_Skill_Range
    {
        NONE,
        FIRE_RADIUS,
        SELECT_RADIUS,
        SELECT_WIDTH,
        SPUTTERING_RADIUS,
    }
    /// <summary>
    /// Implicit values 0 to 9 index the points in order. NULL is a real last member meaning no
    /// point, not a null reference.
    /// </summary>
    public enum E_AttachPoint
    {
        HEAD,
        FIRE,
        BODY_1,
        BODY_2,
        BODY_3,
        BODY_4,
        BODY_5,
        BODY_6,
        BODY_7,
        NULL
    }

    /// <summary>
    /// NONE (0) is the default for an attack of unknown source.
    /// </summary>
    public static class E_AtkType
    {
        public const int NONE = 0;
        public const int NORMAL = 1;
        public const int SKILL = 2;
    }

    #region 技能行为相关
    /// <summary>
    /// Ids 1 to 12 are fixed; stored or transmitted ids depend on them. A new behaviour takes the
    /// next free number rather than renumbering.
    /// </summary>
    public static class E_SkillActions
    {
        public const int SkPointDownShoot = 1;//按下单点射击
        public const int SkContinueShoot = 2;//长按持续射击
        public const int SkPointUpStopShoot = 3;//按下 然后松手停止射击
        public const int SkPointUpShoot = 4;//按下单点保持射击
        public const int SkPointDownStopShoot = 5;//单点按下后停止射击

        public const int SkCancel = 6;   //取消

        public const int SkManual = 7; //手指滑动修改朝向

        public const int SkPointUpShoot_2 = 8; //按下单点射击,释放后二段释放

        public const int SkSwitcher = 9;//开关类技能

        public const int SkSwitcherInfinite = 10;//开关类技能 无限时间

        public const int SkPointUpShoot_3 = 11;//按下单点射击,释放后三段释放

        public const int SkUpdate = 12; //更新数值
    }
    #endregion

    /// <summary>
    /// ALIVE starts at 1, so 0 matches neither state.
    /// </summary>
    public static class E_BulletState
    {
        public const int ALIVE = 1;
        public const int DEAD = 2;
    }

    #region 子弹速度 状态
    /// <summary>
    /// Implicit values 0 to 2 follow the declaration order.
    /// </summary>
    [Serializable]
    public enum E_CommonBulletSpeedType
    {
        [EnumAttribute("固定速度", "CONSTANT")]
        CONSTANT,
        [EnumAttribute("渐增速度", "ACCELERATE")]
        ACCELERATE,
        [EnumAttribute("固定时间", "CONSTANTTIME")]
        CONSTANTTIME

    }
    #endregion

    #region 炸弹大王 炸弹实体类型
    /// <summary>
    /// NONE (0) means no tower. 1 to 3 belong to side A and 4 to 6 to side B, main tower first.
    /// </summary>
    [Serializable]
    public enum E_BastionBombEntity
    {
        NONE = 0,
        [EnumAttribute("主塔A", "BASTION_ID_MAIN_A")]
        BASTION_ID_MAIN_A = 1,
        [EnumAttribute("副塔A1", "BASTION_ID_DEPUTY_A1")]
        BASTION_ID_DEPUTY_A1 = 2,
        [EnumAttribute("副塔A2", "BASTION_ID_DEPUTY_A2")]
        BASTION_ID_DEPUTY_A2 = 3,
        [EnumAttribute("主塔B", "BASTION_ID_MAIN_B")]
        BASTION_ID_MAIN_B = 4,
        [EnumAttribute("副塔B1", "BASTION_ID_DEPUTY_B1")]
        BASTION_ID_DEPUTY_B1 = 5,
        [EnumAttribute("副塔B2", "BASTION_ID_DEPUTY_B2")]
        BASTION_ID_DEPUTY_B2 = 6,
        SELF,
    }
    #endregion

    #region  动作行为的类型 
    /// <summary>
    /// Action type ids, grouped by range. 0 is the base action and 1 to 61 with 100 form the older
    /// set. 1000s are new general actions, 2000s helper actions, 3000s hero-specific actions and
    /// 4000s event-handling actions. The ids are keys, so existing numbers must never change, and a
    /// new action takes an unused number in its group's range.
    /// </summary>
    public static class E_KActionType
    {

        /// <summary>
        ///基础行为 -
        /// </summary>
        public const int KBaseAction = 0;


        #region 英雄常用行为

        /// <summary>
        /// 入口
        /// </summary>
        public const int KSkillEntry = 100;
        /// <summary>
        /// 发射前延迟
        /// </summary>
        public const int OpPrepare = 1;
        /// <summary>
        /// 开火
        /// </summary>
        public const int OpAttack = 2;
        /// <summary>
        /// 子弹 直线飞行
        /// </summary>
        public const int OpBullet = 3;
        /// <summary>
        /// 命中回调
        /// </summary>
        public const int OpHit = 4;
        /// <summary>
        ///加Buff行为 
        /// </summary>
        public const int KOpBuff = 5;
        /// <summary>
        ///死亡行为 
        /// </summary>
        public const int KOpDead = 6;
        /// <summary>
        ///掉落行为 
        /// </summary>
        public const int OpDrop = 7;
        /// <summary>
        ///随机播放行为 
        /// </summary>
        public const int BaseSelector = 8;
        /// <summary>
        ///隐身操作 
        /// </summary>
        public const int OpDisappear = 60;
        /// <summary>
        ///变身操作 
        /// </summary>
        public const int OpShapeshifting = 10;
        /// <summary>
        ///爆炸行为 
        /// </summary>
        public const int OpExplosion = 11;
        /// <summary>
        ///直线闪现行为 
        /// </summary>
        public const int OpFlickerMove = 12;
        /// <summary>
        ///爆炸命中行为 
        /// </summary>
        public const int OpExplosionHit = 15;
        /// <summary>
        ///子弹命中行为 
        /// </summary>
        public const int OpBullectHit = 16;
        /// <summary>
        ///飞行行为 
        /// </summary>
        public const int OpFly = 17;
        /// <summary>
        ///风火轮行为 
        /// </summary>
        public const int OpWindBullet = 18;
        /// <summary>
        ///符文复活行为 
        /// </summary>
        public const int KOpResurgence = 19;
        /// <summary>
        ///射火矛行为 
        /// </summary>
        public const int KOpFireSpear = 20;
        /// <summary>
        ///无尽行为 
        /// </summary>
        public const int OpEternal = 21;
        /// <summary>
        ///火球术 
        /// </summary>
        public const int OpFireBall = 22;
        /// <summary>
        ///护盾 
        /// </summary>
        public const int OpShield = 23;
        /// <summary>
        ///冲击波 
        /// </summary>
        public const int OpImpact = 24;
        /// <summary>
        ///子弹爆炸开始 
        /// </summary>
        public const int OpBullectExplosion = 25;
        /// <summary>
        ///子弹爆炸行为 
        /// </summary>
        public const int OpBullectExplosionHit = 26;
        /// <summary>
        ///火球术开火 
        /// </summary>
        public const int OpFireBallAttack = 27;
        /// <summary>
        ///火球术子弹命中 
        /// </summary>
        public const int OpFireBallBullectHit = 28;
        /// <summary>
        ///延迟buff处理行为 
        /// </summary>
        public const int OpDelayBuffHandler = 29;
        /// <summary>
        ///特效附加 
        /// </summary>
        public const int KOpAttachEffect = 30;
        /// <summary>
        ///激素 
        /// </summary>
        public const int OpHormone = 45;
        /// <summary>
        ///激素被动 
        /// </summary>
        public const int OpHormonePassive = 46;
        /// <summary>
        /// 维克多被动技能
        /// </summary>
        public const int OpViktorSprint = 48;
        /// <summary>
        /// 猎鹰技能1
        /// </summary>
        public const int OpFireSupport = 49;
        /// <summary>
        /// 猎鹰技能2
        /// </summary>
        public const int OpFireSupportBoom = 50;
        /// <summary>
        /// 维克多技能1
        /// </summary>
        public const int OpViktorShootAttack = 51;
        /// <summary>
        /// 维克多技能1
        /// </summary>
        public const int OpViktorShootBullet = 52;
        /// <summary>
        /// 手雷技能
        /// </summary>
        public const int OpHandGrenadesStart = 53;
        /// <summary>
        /// Bullet stage of the grenade group that starts at 53. The hit follows at 55.
        /// </summary>
        public const int OpHandGrenadesBullet = 54;
        /// <summary>
        /// Hit stage of the grenade group, after the bullet at 54.
        /// </summary>
        public const int OpHandGrenadesHit = 55;
        /// <summary>
        /// Further fire-support stages continue from 49 and 50 at 56 to 59.
        /// </summary>
        public const int OpFireSupport2 = 56;
        /// <summary>
        /// Move stage that pairs with OpFireSupport2.
        /// </summary>
        public const int OpFireSupportMove = 57;
        /// <summary>
        /// Third fire-support stage.
        /// </summary>
        public const int OpFireSupport3 = 58;
        /// <summary>
        /// Move stage that pairs with OpFireSupport3.
        /// </summary>
        public const int OpFireSupportMove3 = 59;
        /// <summary>
        /// Second grenade bullet. 60 is already OpDisappear, so this takes 61.
        /// </summary>
        public const int OpHandGrenadesBullet2 = 61;

        #endregion

        #region 新版

        /***********  英雄常用行为 ********/
        /// <summary>
        /// 简单入口
        /// </summary>
        public const int KOpSimpleEntrance = 1000;
        /// <summary>
        ///发射开始
        /// </summary>
        public const int KOpAttackStart = 1001;
        /// <summary>
        /// 通用子弹行为 基础的子弹 可设置结束的规则 有 击中结束， 子弹超出距离 结束
        /// </summary>
        public const int KOpCommonBullet = 1002;
        /// <summary>
        ///命中有效则附加 BUFF
        /// </summary>
        public const int KOpCommonAddBuff = 1003;
        /// <summary>
        ///圆范围目标选择器
        /// </summary>
        public const int KOpCircleRange = 1004;
        /// <summary>
        ///复合顺序执行行为
        /// </summary>
        public const int KOpCommonPluralAction = 1005;

        /// <summary>
        ///通用特效表现
        /// </summary>
        public const int KOpCommonEffect = 1006;
        /// <summary>
        ///动作表现
        /// </summary>
        public const int KOpModelEffect = 1007;
        /// <summary>
        ///按时间一次性发射多个子弹行为
        /// </summary>
        public const int KOpMomentBullet = 1008;

        /// <summary>
        /// 释放剩余的动作
        /// </summary>
        public const int KOpUseRemainPluralAction = 1009;
        /// <summary>
        /// 控制主角色位移
        /// </summary>
        public const int KOpHeroMove = 1010;

        /// <summary>
        ///激光表现
        /// </summary>
        public const int KOpLaserEffect = 1011;

        /// <summary>
        ///复合多阶段顺序手
        /// </summary>
        public const int KOpMultyPhase = 1012;
        /// <summary>
        /// 播放技能动画
        /// </summary>
        public const int KOpPlayAction = 1013;
        /// <summary>
        /// 通用的护盾
        /// </summary>
        public const int KOpCommonShield = 1014;
        /// <summary>
        /// 执行序列延迟
        /// </summary>
        public const int KOpUpdateAction = 1015;

        /// <summary>
        /// 数字倒计时
        /// </summary>
        public const int KOpCommonCountDown = 1016;

        /// <summary>
        /// 抛物线子弹
        /// </summary>
        public const int KOpParabolicBullet = 1017;

        /// <summary>
        /// 特效表现延迟结束
        /// </summary>
        public const int KOpEffectDelayEnd = 1018;

        /// <summary>
        /// 通用灵活可改变的子弹
        /// </summary>
        public const int KOpCommonFlexibleBullet = 1019;

        /// <summary>
        /// 光束
        /// </summary>
        public const int KOpLightBeam = 1021;

        /// <summary>
        /// 达到一定数量则移除
        /// </summary>
        public const int KOpLimitSummonCount = 1022;

        /// <summary>
        /// 击飞
        /// </summary>
        public const int KOpCommonBlowFly = 1023;

        /// <summary>
        /// 改变材质
        /// </summary>
        public const int KOpStartChangeMaterial = 1024;

        /// <summary>
        /// 重置材质
        /// </summary>
        public const int KOpResetMaterial = 1025;

        /// <summary>
        /// 等待技能结束
        /// </summary>
        public const int KOpWaitSkillStop = 1026;
        /// <summary>
        /// 同步召唤物移动消息
        /// </summary>
        public const int KOpActiveCountDown = 1028;

        /// <summary>
        /// 召唤物 移除
        /// </summary>
        public const int KOpSummonRemoveLogic = 1029;

        /// <summary>
        /// 序列穿越
        /// </summary>
        public const int KOpTraversing = 1030;

        /// <summary>
        /// 障碍
        /// </summary>
        public const int KOpObstacle = 1031;

        /// <summary>
        /// 带有拖拽的
        /// </summary>
        public const int KOpDrag = 1032;

        /// <summary>
        /// 扇形
        /// </summary>
        public const int KOpSectorRange = 1033;

        /// <summary>
        /// 改变血量
        /// </summary>
        public const int KOpChangeHpMax = 1034;


        /// <summary>
        /// 改变默认动作
        /// </summary>
        public const int KOpChangeDefaultAction = 1035;

        /// <summary>
        /// 模型缩放
        /// </summary>
        public const int KOpModelScale = 1036;
        /// <summary>
        /// 模型特效绑点
        /// </summary>
        public const int KOpModelTeamEffect = 1037;

        /// <summary>
        /// 隐身
        /// </summary>
        public const int KOpHiding = 1038;

        /// <summary>
        /// 方向性特效
        /// </summary>
        public const int OpCameraPlaneEffect = 1039;

        /// <summary>
        /// 同步HP到召唤物
        /// </summary>
        public const int KOpSyncOwerHpMsgToSummon = 1040;
        /// <summary>
        /// 加速度道具
        /// </summary>
        public const int KOpCommonDisplacement = 1041;

        /// <summary>
        /// Camera action in the 1000s group, between the displacement at 1041 and the buff state at
        /// 1043.
        /// </summary>
        public const int KOpPullUpCamera = 1042;
        /// <summary>
        /// 通用BUFF状态
        /// </summary>
        public const int KOpBuffState = 1043;
        /// <summary>
        /// 继续执行行为
        /// </summary>
        public const int KOpContinueExecute = 1044;
        /// <summary>
        /// 开火行为
        /// </summary>
        public const int KOpFiringAction = 1045;
        /// <summary>
        /// 改变buff附加值
        /// </summary>
        public const int KOpChangeBuffValue = 1046;
        /// <summary>
        /// 派发combo次数
        /// </summary>
        public const int KOpComboValue = 1047;
        /// <summary>
        /// 按伤害动态改变
        /// </summary>
        public const int KOpAccordingHurt = 1048;
        /// <summary>
        /// 特效动态改变
        /// </summary>
        public const int KOpChainEffectBack = 1049;
        /// <summary>
        /// 通用音效
        /// </summary>
        public const int KOpAudio = 1050;
        /// <summary>
        /// 垂直方向位移移动
        /// </summary>
        public const int KOpHeroMoveVertical = 1051;
        /// <summary>
        /// 充能
        /// </summary>
        public const int KOpStorage = 1052;
        /// <summary>
        /// 通用复活
        /// </summary>
        public const int KOpCommonResurgence = 1053;
        /// <summary>
        /// 矩形
        /// </summary>
        public const int KOpRectangleRange = 1054;
        /// <summary>
        /// 改变灵能消耗方式
        /// </summary>
        public const int KOpChangePowerCostRatio = 1055;

        /// <summary>
        /// 吸附
        /// </summary>
        public const int KOpAdsorption = 1056;

        /// <summary>
        /// 通用扇形子弹
        /// </summary>
        public const int KOpCommonSectorBullet = 1059;

        /// <summary>
        /// 修改护甲
        /// </summary>
        public const int KOpModifyArmor = 1060;

        /// <summary>
        /// 闪光弹
        /// </summary>
        public const int KOpFlashBang = 1057;


        /// <summary>
        /// 改变buff持续时间
        /// </summary>
        public const int KOpChangeBuffDuring = 1058;

        /// <summary>
        /// 检查是否溢出护盾
        /// </summary>
        public const int KOpCheckOverCure = 1061;

        /// <summary>
        /// 特效飞向自身
        /// </summary>
        public const int KOpEffectFlyToTarget = 1062;
        /// <summary>
        /// 开下投掷物技能后移除护甲
        /// </summary>
        public const int KOpRecoverOffArmor = 1063;

        /// <summary> 
        /// 特效渐变
        /// </summary>
        public const int KOpEffectToTarget = 1064;

        /// <summary>
        /// 传播伤害
        /// </summary>
        public const int KOpSpreadDamage = 1065;


        /// <summary>
        /// 跳跃
        /// </summary>
        public const int KOpJump = 1066;

        /// <summary>
        /// 判断当前技能阶段
        /// </summary>
        public const int KOpJudgeSkillStage = 1067;

        /// <summary>
        /// 寻找开放技能方向
        /// </summary>
        public const int KOpFindFireDirection = 1068;

        /// <summary>
        /// 改变当前动作
        /// </summary>
        public const int KOpResetDefaultAction = 1069;

        /// <summary>
        /// 最后命中动作
        /// </summary>
        public const int KOpLastHitAction = 1070;

        /// <summary>
        /// 大招有效释放
        /// </summary>
        public const int KOpExAtkWhenMarked = 1071;

        /***********  基础辅助行为 ********/

        /// <summary>
        /// 寻找距离最近的敌人
        /// </summary>
        public const int KOpFindNearest = 2001;

        /// <summary>
        /// 寻找血量最少的敌人
        /// </summary>
        public const int KOpFindHp = 2002;

        /// <summary>
        /// 从列表中随机选择一个元素
        /// </summary>
        public const int KOpRandomChoose = 2003;

        /// <summary>
        /// 子弹飞行比例后命中
        /// </summary>
        public const int KOpBulletMovePercentHit = 2004;

        /// <summary>
        /// 描述信息
        /// </summary>
        public const int KOpDescInfoPosition = 2005;

        /// <summary>
        /// 子弹击中
        /// </summary>
        public const int KOpBulletHitEffect = 2006;

        /// <summary>
        /// 移除BUFF
        /// </summary>
        public const int KOpRemoveBuff = 2007;


        /// <summary>
        /// 消耗灵能
        /// </summary>
        public const int KOpConsumePower = 2008;


        /// <summary>
        /// 重置CD
        /// </summary>
        public const int KOpResetCD = 2009;

        /// <summary>
        /// 即刻播放动作
        /// </summary>
        public const int KOpPlayActionInstant = 2010;

        /// <summary>
        /// 即刻停止动作
        /// </summary>
        public const int KOpStopActionInstant = 2011;

        /// <summary>
        /// 计算命中
        /// </summary>
        public const int KOpCommonCalculateHit = 2012;

        /// <summary>
        /// 判断Buff是否存在
        /// </summary>
        public const int KOpHaveBuff = 2014;
        /// <summary>
        /// 停止技能
        /// </summary>
        public const int KOpStopSkill = 2015;

        /// <summary>
        /// 计算传送门方向
        /// </summary>
        public const int KOpCalculateSignBuff = 2016;

        /// <summary>
        /// 显示游戏对象
        /// </summary>
        public const int KOpShowGameObject = 2017;

        /// <summary>
        /// 判断死亡
        /// </summary>
        public const int KOpCommonIsDead = 2018;
        /// <summary>
        /// 通用嫁接行为
        /// </summary>
        public const int KOpCommonGrafting = 2019;

        /// <summary>
        /// 创建召唤物
        /// </summary>
        public const int KOpCreateSummon = 2020;

        /// <summary>
        /// 派发召唤物协议
        /// </summary>
        public const int KOpSendSummonSkillMsg = 2021;

        /// <summary>
        /// 停止召唤物
        /// </summary>
        public const int KOpSummonDeactive = 2022;
        /// <summary>
        /// 调整位置
        /// </summary>
        public const int KOpAdjustPos = 2023;
        /// <summary>
        /// 计算受击方向
        /// </summary>
        public const int KOpCalculateBlowDir = 2024;

        /// <summary>
        /// 随机方向
        /// </summary>
        public const int KOpRandomDirection = 2025;

        /// <summary>
        /// 行为并行执行
        /// </summary>
        public const int KOpPluralInstant = 2026;

        /// <summary>
        /// Foreach
        /// </summary>
        public const int KOpForeach = 2027;


        /// <summary>
        /// 选择周围位置
        /// </summary>
        public const int KOpSelectSurroundPos = 2028;

        /// <summary>
        /// 看向目标
        /// </summary>
        public const int KOpLookAtTarget = 2029;

        /// <summary>
        /// 资源加载完成
        /// </summary>
        public const int OpResourceLoading = 2030;


        /// <summary>
        /// 获得血量百分比值
        /// </summary>
        public const int KOpHpPercentValue = 2031;

        /// <summary>
        /// 减少CD
        /// </summary>
        public const int KOpReduceCD = 2032;

        /// <summary>
        /// 比较数值
        /// </summary>
        public const int KOpCompareNumber = 2033;

        /// <summary>
        /// 拥有卡牌状态
        /// </summary>
        public const int KOpCardEffectState = 2034;
        /// <summary>
        /// 按距离造成眩晕
        /// </summary>
        public const int KOpVertigoByDistance = 2035;

        /// <summary>
        /// 按距离造成眩晕（旧版）
        /// </summary>
        public const int OpVertigoByDistanceOld = 2036;


        /// <summary>
        /// 技能击杀
        /// </summary>
        public const int KOpSkillKillHero = 2037;

        /// <summary>
        /// Helper action at 2038. It sits beside KOpConsumePower (2008) and KOpGainPowerPerValue
        /// (2078).
        /// </summary>
        public const int KOpAddPower = 2038;
        /// <summary>
        /// 被动使用技能
        /// </summary>
        public const int KOpPassivityUseSkill = 2039;
        /// <summary>
        /// 子弹个数
        /// </summary>
        public const int KOpCommonBulletCount = 2040;

        /// <summary>
        /// 通用击破护盾
        /// </summary>
        public const int KOpCommonBreakShield = 2041;

        /// <summary>
        /// 判断是否拥有卡牌
        /// </summary>
        public const int KOpCheckHaveCard = 2042;

        /// <summary>
        /// 销毁ActionMap 的
        /// </summary>
        public const int KOpCtrlActionMap = 2043;
        /// <summary>
        /// 控制Action 的参数
        /// </summary>
        public const int KOpCtrlActionParam = 2044;

        /// <summary>
        /// 设置 英雄到 目标位置
        /// </summary>
        public const int KOpSetHeroToTargetPoint = 2045;
        /// <summary>
        /// 执行I 动作
        /// </summary>
        public const int KOpExecuteIAction = 2046;
        /// <summary>
        /// 替换技能ID
        /// </summary>
        public const int KOpChangeSkill = 2047;
        /// <summary>
        ///  子弹百分比击中
        /// </summary>
        public const int KOpBulletHpPercentHit = 2049;

        /// <summary>
        /// 设置上下文选择的Idx为当前值
        /// </summary>
        public const int KOpSetContextSelectIdx = 2050;

        /// <summary>
        /// 停止总控制技能执行
        /// </summary>
        public const int KOpStopAllSkills = 2051;

        /// <summary>
        /// 召唤物设置等级，血量
        /// </summary>
        public const int KOpSummonSetLevelHp = 2061;


        /// <summary>
        /// 击破护盾
        /// </summary>
        public const int KOpCommonBlink = 2062;

        /// <summary>
        /// 寻找目标
        /// </summary>
        public const int KOpFindTarget = 2063;

        /// <summary>
        /// 运行CD状态
        /// </summary>
        public const int KOpRunCD = 2064;

        /// <summary>
        /// 修改血条
        /// </summary>
        public const int KOpModifyLifeBar = 2065;


        /// <summary>
        /// 设置技能边界
        /// </summary>
        public const int KOpSetSkillBorder = 2066;
        /// <summary>
        /// 判断是否有强化能量
        /// </summary>
        public const int KOpCheckIsStrengthPower = 2067;


        /// <summary>
        /// 计算倾斜角度
        /// </summary>
        public const int KOpCalculateInclination = 2068;


        /// <summary>
        /// 判断数字是否在范围内
        /// </summary>
        public const int KOpCheckNumberInRange = 2069;


        /// <summary>
        /// Helper action ids 2070 to 2072 are consecutive; the next id after them is 2073.
        /// </summary>
        public const int KOpFindEntityInRange = 2070;


        /// <summary>
        /// Takes 2071, between the range finder and the cooldown check.
        /// </summary>
        public const int KOpFindTargetByList = 2071;


        /// <summary>
        /// Takes 2072.
        /// </summary>
        public const int KOpCheckSkillCDState = 2072;

        /// <summary>
        /// 检测是否站立
        /// </summary>
        public const int KOpCheckMoving = 2073;


        /// <summary>
        /// Takes 2074, after KOpCheckMoving.
        /// </summary>
        public const int KOpRandomTrigger = 2074;


        /// <summary>
        /// 调整技能目标位置
        /// </summary>
        public const int KOpAdjustSkillTargetPos = 2075;


        /// <summary>
        /// Ids 2076 to 2078 are consecutive helper actions.
        /// </summary>
        public const int KOpInstantCircleRange = 2076;


        /// <summary>
        /// Takes 2077.
        /// </summary>
        public const int KOpInstantMove = 2077;


        /// <summary>
        /// Takes 2078, before KOpCreateSkill at 2079.
        /// </summary>
        public const int KOpGainPowerPerValue = 2078;

        /// <summary>
        /// 创建技能
        /// </summary>
        public const int KOpCreateSkill = 2079;


        /// <summary>
        /// Storage and power checks take 2080 and 2081.
        /// </summary>
        public const int KOpCheckStorage = 2080;

        /// <summary>
        /// Takes 2081.
        /// </summary>
        public const int KOpCheckPower = 2081;

        /// <summary>
        /// 退出隐身攻击
        /// </summary>
        public const int KOpExitHidingAttack = 2082;


        /// <summary>
        /// Takes 2083, after KOpExitHidingAttack.
        /// </summary>
        public const int KOpCheckHaveTalent = 2083;


        /// <summary>
        /// 躲避圆范围目标选择器
        /// </summary>
        public const int KOpInstantEvieCircleRange = 2084;

        /// <summary>
        /// 限制伤害数值
        /// </summary>
        public const int KOpLimitDamage = 2085;

        /// <summary>
        /// 锁定动作类型选择
        /// </summary>
        public const int KOPLockAutoActionType = 2086;

        /// <summary>
        /// 根据动画移动速度调整移动速度值
        /// </summary>
        public const int KOPAnimationSpeedAdaptMoveSpeed = 2087;

        /// <summary>
        /// 增加子弹
        /// </summary>
        public const int KOpIncreaseBullet = 2088;

        /// <summary>
        /// 获取指定目标的战争迷雾视野
        /// </summary>
        public const int KOpGetEnemyFowVision = 2089;

        /// <summary>
        /// 修改指定目标战争迷雾视野范围
        /// </summary>
        public const int KOpModifyFowVisionRange = 2090;

        /// <summary>
        /// 检查是否拥有指定类型的buff
        /// </summary>
        public const int KOpHaveBuffs = 2091;

        /// <summary>
        /// 选择指定类型的特效物体播放
        /// </summary>
        public const int KOpSelectEffect = 2092;

        /// <summary>
        /// 动态修改元素过滤列表
        /// </summary>
        public const int KOpChangeAdaptiveFiltList = 2093;

        /// <summary>
        /// 在指定位置切换战争迷雾选项
        /// </summary>
        public const int KOpSwitchFowVisionAtPosition = 2094;

        /// <summary>
        /// 对伤害数值进行pecent的修改
        /// </summary>
        public const int KOpDamagePercentValue = 2095;

        /// <summary>
        /// 查询目标物体的隐身状态
        /// </summary>
        public const int KOpCheckHiding = 2096;

        /// <summary>
        /// 检查指定数值，并做出选择
        /// </summary>
        public const int KOpCheckValue = 2097;

        /// <summary>
        /// 停止行为控制的音效
        /// </summary>
        public const int KOpStopAudio = 2098;

        /// <summary>
        /// 设置局外包括技能的状态（不消耗灵能、不可击破护盾、不会看到指示箭头）
        /// </summary>
        public const int KOpSetStatusCommon = 2099;

        /// <summary>
        /// 转移父控制器
        /// </summary>
        public const int KOpConvertParent = 2100;

        /***********  英雄特化行为 ********/
        /// <summary>
        /// 安卓UIMSG
        /// </summary>
        public const int KOpAndroxusUIMSG = 3001;

        /// <summary>
        /// 粘性充能移动
        /// </summary>
        public const int KOpStickyChargeMove = 3002;

        /// <summary>
        /// 召唤物添加到队列中
        /// </summary>
        public const int KOpAddSummonToQueue = 3003;

        /// <summary>
        /// 添加位置
        /// </summary>
        public const int KOpSwapShadowPos = 3004;

        /// <summary>
        /// 从队列中移除召唤物
        /// </summary>
        public const int KOpRemoveFirstSummonFromQueue = 3005;

        /// <summary>
        /// 移动到目标位置
        /// </summary>
        public const int KOpMoveToTarget = 3006;

        /// <summary>
        /// 计算范围伤害
        /// </summary>
        public const int KOpCalculateHurtValue = 3007;

        /// <summary>
        /// 计时器移除召唤物
        /// </summary>
        public const int KOpTimeoutRemoveSummon = 3008;

        /// <summary>
        /// 避障圆形检查
        /// </summary>
        public const int KOpPersistentlyCircleChecking = 3009;

        /// <summary>
        /// 搜索敌人目标
        /// </summary>
        public const int KOpSearchTarget = 3010;

        /// <summary>
        /// 设置状态
        /// </summary>
        public const int KOpSetStatus = 3011;

        /// <summary>
        /// 设置殒材质
        /// </summary>
        public const int KOpSetYingMaterials = 3012;

        /// <summary>
        /// 添加徽章进度
        /// </summary>
        public const int KOpYingExp = 3013;

        /// <summary>
        /// 炸弹炸炸被动类
        /// </summary>
        public const int KOpBombKingPassiveness = 3014;

        /// <summary>
        /// 锁定目标
        /// </summary>
        public const int KOpLockTarget = 3015;

        /// <summary>
        /// 获得状态
        /// </summary>
        public const int KOpGetStatus = 3016;

        /// <summary>
        /// 设置箭弹状态
        /// </summary>
        public const int KOpSetArrowStatus = 3017;

        /// <summary>
        ///  卡西 接触到目标
        /// </summary>
        public const int KOpCassieTag = 3018;

        /// <summary>
        /// 卡西 接触到特效
        /// </summary>
        public const int KOpCassieAddTag = 3019;

        /// <summary>
        /// 猎鹰隐藏
        /// </summary>
        public const int KOpFalconHide = 3020;

        /// <summary>
        /// 维克多被动
        /// </summary>
        public const int KOpViktorSprintPassive = 3021;

        /// <summary>
        /// Second passive of the same hero, numbered right after KOpViktorSprintPassive (3021).
        /// </summary>
        public const int OpVikotrSprintPassive2 = 3022;

        /// <summary>
        /// 范围检查
        /// </summary>
        public const int KOpRangleChecker = 3023;
        /// <summary>
        /// 炸弹移动
        /// </summary>
        public const int KOpDeathCountBombMove = 3024;
        /// <summary>
        /// 炸弹造成伤害
        /// </summary>
        public const int KOpDeathCountBombDamage = 3025;
        /// <summary>
        /// 切换感知视角
        /// </summary>
        public const int KOpPipChangeView = 3026;
        /// <summary>
        /// 感知恢复视角
        /// </summary>
        public const int KOpPipResetView = 3027;
        /// <summary>
        /// 压迫者移动
        /// </summary>
        public const int KOpOppressorMove = 3028;
        /// <summary>
        /// 婕拉传送
        /// </summary>
        public const int KOpKinessaTransmit = 3029;
        /// <summary>
        /// 婕拉超越伤害
        /// </summary>
        public const int KOpKinessaSinpeHurt = 3030;
        /// <summary>
        /// 婕拉视野控制
        /// </summary>
        public const int KOpKinessaLineOfSight = 3031;
        /// <summary>
        /// 玛芙镜头效果
        /// </summary>
        public const int KOpMaeveCameraEffect = 3032;
        /// <summary>
        /// 范围检查的扩展版
        /// </summary>
        public const int KOpRangleCheckerExt = 3033;
        /// <summary>
        /// Takes 3034 in the hero-specific range.
        /// </summary>
        public const int KOpCommonMoveEffect = 3034;
        /// <summary>
        /// 艾维之冰石伤害
        /// </summary>
        public const int KOpEvieIceStoneHurt = 3035;
        /// <summary>
        /// 艾许时间累加
        /// </summary>
        public const int KOpAshAccumulateTime = 3036;
        /// <summary>
        /// 扔下一个可攻击子弹
        /// </summary>
        public const int KOpDrogozAssailableBullet = 3037;
        /// <summary>
        /// 德罗戈兹攻击子弹
        /// </summary>
        public const int KOpDrogozAttackBullet = 3038;
        /// <summary>
        /// 关闭掉落的炸弹
        /// </summary>
        public const int KOpDrogozShutdown = 3039;
        /// <summary>
        /// Takes 3040, between the 3039 and 3041 actions.
        /// </summary>
        public const int KOpEffectOnPath = 3040;
        /// <summary>
        /// 德罗戈兹发射随机数量多子弹随机位置
        /// </summary>
        public const int KOpDrogozRandomBullet = 3041;
        /// <summary>
        /// 德罗戈兹同时开启多个子弹（不同位置）
        /// </summary>
        public const int KOpDrogozMultiBulletRandomTarget = 3042;
        /// <summary>
        /// 瓷安缓存敌人
        /// </summary>
        public const int KOpZhinCacheEnemy = 3043;
        /// <summary>
        /// 天赋分类
        /// </summary>
        public const int KOpTalentDispatch = 3044;
        /// <summary>
        /// 炸弹大王炸弹攻击
        /// </summary>
        public const int KOpBastionBomb = 3045;
        /// <summary>
        /// 炸弹大王退出隐身
        /// </summary>
        public const int KOpBombExitHiding = 3046;
        /// <summary>
        /// 炸弹大王开启状态
        /// </summary>
        public const int KOpBombActive = 3047;
        /// <summary>
        /// The last hero-specific ids, 3048 to 3050.
        /// </summary>
        public const int KOpFlyDis = 3048;
        /// <summary>
        /// Takes 3049.
        /// </summary>
        public const int KOpStrixSkillChange = 3049;
        /// <summary>
        /// Takes 3050, the highest id in the 3000s group.
        /// </summary>
        public const int KOpCheckIsInDistance = 3050;
        #endregion

        /***********  事件处理常用行为 ********/
        /// <summary>
        /// 通用事件处理入口
        /// </summary>
        public const int KOpCommonPassive = 4001;
        /// <summary>
        /// 接受并处理事件消息
        /// </summary>
        public const int KOpCommonAcceptEvent = 4002;
        /// <summary>
        /// 回合开始减少符文CD
        /// </summary>
        public const int KOpRuneHPRecover = 4003;
        /// <summary>
        /// 通用分发事件
        /// </summary>
        public const int KOpCommonDispatchEvent = 4004;
        /// <summary>
        /// 监听婕拉阴影状态
        /// </summary>
        public const int KOpKinessaSnipeStateCheck = 4005;
        /// <summary>
        /// 检查目标灵能状态
        /// </summary>
        public const int KOpCheckPowerPassive = 4006;
        /// <summary>
        /// 婕拉阴影-灵能
        /// </summary>
        public const int KOpKinessaSnipeConsumePower = 4007;
        /// <summary>
        /// 被动检查HP值
        /// </summary>
        public const int KOpCheckHp = 4008;
        /// <summary>
        /// 执行指定的子控件
        /// </summary>
        public const int KOpExecuteSubActions = 4009;
        /// <summary>
        /// 玛芙检查敌人数量
        /// </summary>
        public const int KOpMaeveCheckEnemy = 4010;
        /// <summary>
        /// 伤害转换为buff
        /// </summary>
        public const int KOpCalculateDPSToBuff = 4011;
        /// <summary>
        /// 检查灵能回复阶段
        /// </summary>
        public const int KOpCheckPowerRecover = 4012;
        /// <summary>
        /// 天赋事件处理
        /// </summary>
        public const int KOpTalentEvent = 4013;
        /// <summary>
        /// 华慕兰攻击目标
        /// </summary>
        public const int KOpHuamulanAttackHero = 4014;
        /// <summary>
        /// 计算平均伤害
        /// </summary>
        public const int KOpCalculateAverageHurt = 4015;
        /// <summary>
        /// 收听事件并停止行为
        /// </summary>
        public const int KOpListenEventsAndStopAction = 4016;
    }
    #endregion
}
