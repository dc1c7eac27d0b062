/*
 * Editor settings for a bullet skill: its spawn and flight (BullectActionInfo), its explosion
 * (BullectExpAction), the hit taken from that explosion (BullectExplosionHit), a plain hit
 * (BullectHitInfo), and a field-less attached-effect entry (AttachEffectInfo). Each constructor
 * pins the class's own mId and seeds defaults, and each editable property carries an Action
 * attribute whose third argument repeats the property name. Every OnSave override calls
 * base.OnSave first. Then each effect string that passes Filled() goes to mSkillRes and to
 * AddSkillEffectConfig. The bullet's minimap icon is the one string added to mSkillRes alone.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 子弹生成动作配置
    /// </summary>
    [Serializable]
    public class BullectActionInfo : EditorInfo
    {
        #region 构造函数
        /// <summary>
        /// Defaults to mId 3, empty effect names, no camera follow, DIRECTION path, FIRE attach
        /// point and both range-source selectors at NONE. HitPawn through HitAiQiang and
        /// AutoExplosion are not assigned here, so they start false. MapIconRes starts null.
        /// </summary>
        public BullectActionInfo()
        {
            mId = 3;
            AppearEffect = string.Empty;
            BullectEffect = string.Empty;
            DisappearEffect = string.Empty;
            TailEffect = string.Empty;
            CameraIsFollow = false;
            MoveSpeed = LFixed.half;
            BulletPath = E_BulletPath.DIRECTION;
            AttachPoint = E_AttachPoint.FIRE;
            DeltaDistance = LFixed.zero;
            // Starts at 1 rather than 0, because the property label below reserves 0 for unlimited
            // piercing.
            PierceCount = 1;
            // Must be assigned before the next line, because FadeoutDistance is computed from this
            // default of 10.
            DestroyDistance = Fix.ToFix(10);
            // Computed once, as 10 scaled by LFixed._09. Editing DestroyDistance later does not
            // touch FadeoutDistance, so it keeps the value derived from 10 unless it is edited as
            // well.
            FadeoutDistance = DestroyDistance * LFixed._09;
            BullectCheckerRadius = LFixed.zero;
            NeetVertigoEffect = false;
            DistanceGetValue = E_Skill_Range.NONE;
            BullectCRGetValue = E_Skill_Range.NONE;
            BulletNeedShowMap = false;
        }
        #endregion

        #region 字段属性
        [Action("子弹出现时的特效", "artist", "AppearEffect", E_EditType.EFFECT)]
        public string AppearEffect { get; set; }

        [Action("弹道特效", "artist", "BullectEffect", E_EditType.EFFECT)]
        public string BullectEffect { get; set; }

        [Action("弹道特效检测半径", "designer", "BullectCheckerRadius", E_EditType.INPUT)]
        public LFixed BullectCheckerRadius { get; set; }

        /// <summary>
        /// Paired with BullectCheckerRadius, as DistanceGetValue is with DestroyDistance and
        /// CheckRangeGetValue with CheckRange. The constructors set every such selector to NONE.
        /// </summary>
        [Action("弹道特效检测半径取值字段", "designer", "BullectCRGetValue",E_EditType.ENUM)]
        public E_Skill_Range BullectCRGetValue { get; set; }

        [Action("拖尾特效", "artist", "TailEffect", E_EditType.EFFECT)]
        public string TailEffect { get; set; }
        
        [Action("子弹消失时的特效", "artist", "DisappearEffect", E_EditType.EFFECT)]
        public string DisappearEffect { get; set; }
        
        [Action("摄像机是否跟随弹道", "designer", "CameraIsFollow", E_EditType.INPUT)]
        public bool CameraIsFollow { get; set; }
        
        [Action("弹道移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }
        
        [Action("锁定目标类型", "designer", "BulletPath", E_EditType.ENUM)]
        public E_BulletPath BulletPath { get; set; }
        
        [Action("挂接点类型", "artist", "AttachPoint", E_EditType.ENUM)]
        public E_AttachPoint AttachPoint { get; set; }
        
        [Action("子弹的可穿透次数，0表示可以无限穿透", "designer", "PierceCount", E_EditType.INPUT)]
        public int PierceCount { get; set; }
        /// <summary>
        /// The constructor leaves these hit flags unset, so each one starts false until it is
        /// switched on in the editor.
        /// </summary>
        [Action("子弹是否可以打到小兵", "designer", "HitPawn", E_EditType.INPUT)]
        public bool HitPawn { get; set; }
        [Action("子弹是否可以打到炮塔", "designer", "HitTower", E_EditType.INPUT)]
        public bool HitTower { get; set; }
        [Action("子弹是否可以打到英雄", "designer", "HitHero", E_EditType.INPUT)]
        public bool HitHero { get; set; }
        [Action("子弹是否可以打到野怪", "designer", "HitMonster", E_EditType.INPUT)]
        public bool HitMonster { get; set; }
        [Action("子弹是否可以打到墙壁", "designer", "HitWall", E_EditType.INPUT)]
        public bool HitWall { get; set; }
        [Action("子弹是否可以打到边界", "designer", "HitEdge", E_EditType.INPUT)]
        public bool HitEdge { get; set; }
        [Action("子弹飞行结束后自动爆炸", "designer", "AutoExplosion",E_EditType.INPUT)]
        public bool AutoExplosion { get; set; }
        [Action("子弹是否可以打到障碍", "designer", "HitObstacle", E_EditType.INPUT)]
        public bool HitObstacle { get; set; }
        
        [Action("子弹是否可以打到矮墙", "designer", "HitAiQiang", E_EditType.INPUT)]
        public bool HitAiQiang { get; set; }
        
        [Action("子弹飞行多远距离会消失", "designer", "DestroyDistance", E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }
        
        [Action("子弹飞行多远距离取值字段", "designer", "DistanceGetValue", E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }
        
        [Action("子弹飞行多远距离以后开始淡出", "designer", "FadeoutDistance", E_EditType.INPUT)]
        public LFixed FadeoutDistance { get; set; }
        
        [Action("发射的时候距离发射点的距离", "designer", "DeltaDistance", E_EditType.INPUT)]
        public LFixed DeltaDistance { get; set; }
        
        [Action("是否需要受击眩晕", "artist", "NeetVertigoEffect", E_EditType.EFFECT)]
        public bool NeetVertigoEffect { get; set; }
        
        [Action("技能弹道是否在小地图上显示", "artist", "BulletNeedShowMap", E_EditType.INPUT)]
        public bool BulletNeedShowMap { get; set; }
        
        [Action("子弹在小地图上的图标", "artist", "MapIconRes", E_EditType.EFFECT)]
        public string MapIconRes { get; set; }
        #endregion

        #region 功能函数
        /// <summary>
        /// Checks the appear, flight, disappear and tail effects in that fixed order, so they enter
        /// mSkillRes in that order. A string that fails Filled() is skipped without affecting the
        /// others.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (AppearEffect.Filled())
            {
                mSkillRes.Add(AppearEffect);
                AddSkillEffectConfig(AppearEffect);
            }

            if (BullectEffect.Filled())
            {
                mSkillRes.Add(BullectEffect);
                AddSkillEffectConfig(BullectEffect);
            }

            if (DisappearEffect.Filled())
            {
                mSkillRes.Add(DisappearEffect);
                AddSkillEffectConfig(DisappearEffect);
            }

            if (TailEffect.Filled())
            {
                mSkillRes.Add(TailEffect);
                AddSkillEffectConfig(TailEffect);
            }
            
            // The minimap icon is recorded as a skill resource only. Unlike the four effects
            // above, it is not passed to AddSkillEffectConfig.
            if (MapIconRes.Filled())
            {
                mSkillRes.Add(MapIconRes);
            }
        }
        #endregion
    }

    /// <summary>
    /// 子弹爆炸表现动作配置
    /// </summary>
    [Serializable]
    public class BullectExpAction : EditorInfo
    {
        #region 构造函数
        /// <summary>
        /// Defaults to mId 25 and empty effects. The character-hit effect attaches at BODY_2, and
        /// the physics check range is 0.5 from Fix.ToFix, with its source selector at NONE.
        /// </summary>
        public BullectExpAction()
        {
            mId = 25;
            Effect = string.Empty;
            ObstacleEffect = string.Empty;
            EffectAttachPoint = E_AttachPoint.BODY_2;
            CheckRange = Fix.ToFix(0.5);
            CheckRangeGetValue = E_Skill_Range.NONE;
        }
        #endregion

        #region 字段属性
        [Action("爆炸阶段挂载特效", "artist", "Effect", E_EditType.EFFECT)]
        public string Effect { get; set; }

        [Action("爆炸物理检测范围", "designer", "CheckRange",
            E_EditType.INPUT)]
        public LFixed CheckRange { get; set; }
        
        [Action("爆炸物理检测范围取值", "designer", "CheckRangeGetValue", E_EditType.ENUM)]
        public E_Skill_Range CheckRangeGetValue { get; set; }

        [Action("击中人物挂载位置", "artist", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }

        [Action("爆炸障碍挂载特效", "artist", "ObstacleEffect", E_EditType.EFFECT)]
        public string ObstacleEffect { get; set; }

        #endregion

        #region 功能函数
        /// <summary>
        /// Registers the explosion effect before the obstacle effect. Either one may be left empty,
        /// and the Filled() check then skips it.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (Effect.Filled())
            {
                mSkillRes.Add(Effect);
                AddSkillEffectConfig(Effect);
            }
            if (ObstacleEffect.Filled())
            {
                mSkillRes.Add(ObstacleEffect);
                AddSkillEffectConfig(ObstacleEffect);
            }
        }
        #endregion
    }

    /// <summary>
    /// 子弹爆炸受击动作配置
    /// </summary>
    [Serializable]
    public class BullectExplosionHit : EditorInfo
    {
        #region 构造函数
        public BullectExplosionHit()
        {
            mId = 26;
            IsPlayHitAction = false;
            HitEffect = string.Empty;
            CreateNextTime = LFixed.zero;
        }
        #endregion

        #region 字段属性
        [Action("是否播放受击动作","designer", "IsPlayHitAction", E_EditType.INPUT)] 
        public bool IsPlayHitAction { get; set; }

        [Action("爆炸受击阶段挂载特效", "artist", "HitEffect", E_EditType.EFFECT)]
        public string HitEffect { get; set; }

        [Action("创建下一阶段时间", "designer", "CreateNextTime", E_EditType.INPUT)] 
        public LFixed CreateNextTime { get; set; }
        #endregion

        #region 功能函数
        /// <summary>
        /// HitEffect is the only resource registered here. IsPlayHitAction and CreateNextTime,
        /// which default to false and zero, are not added to mSkillRes.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (HitEffect.Filled())
            {
                mSkillRes.Add(HitEffect);
                AddSkillEffectConfig(HitEffect);
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Hit-stage settings with mId 16. It mirrors BullectExplosionHit without CreateNextTime and
    /// adds an effect attach point that defaults to BODY_2.
    /// </summary>
    [Serializable]
    public class BullectHitInfo : EditorInfo
    {
        #region 构造函数

        public BullectHitInfo()
        {
            mId = 16;
            IsPlayHitAction = false;
            HitEffect = string.Empty;
            HitEffectPoint = E_AttachPoint.BODY_2;
        }

        #endregion

        #region 字段属性
        [Action("是否播发受击动作", "designer", "IsPlayHitAction", E_EditType.INPUT)]
        public bool IsPlayHitAction { get; set; }
        
        [Action("特效挂接点", "artist", "HitEffectPoint", E_EditType.ENUM)]
        public E_AttachPoint HitEffectPoint { get; set; }
        
        [Action("受击阶段挂载特效", "artist", "HitEffect", E_EditType.EFFECT)]
        public string HitEffect { get; set; }
        #endregion

        #region 功能函数
        public override void OnSave()
        {
            base.OnSave();
            if (HitEffect.Filled())
            {
                mSkillRes.Add(HitEffect);
                AddSkillEffectConfig(HitEffect);
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Carries no fields of its own: the constructor only sets mId to 30, opportunityExplain
    /// returns null, and OnSave just defers to the base.
    /// </summary>
    [Serializable]
    public class AttachEffectInfo : EditorInfoNew
    {
        #region 构造函数

        public AttachEffectInfo()
        {
            mId = 30;
        }

        #endregion
        public override string[] opportunityExplain => null;
        
        public override void OnSave()
        {
            base.OnSave();
        }
        
    }
}
