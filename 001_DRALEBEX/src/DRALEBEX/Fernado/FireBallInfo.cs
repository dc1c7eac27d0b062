/*
 * Editor data for a projectile: appear, head, tail and disappear effects, speed, targeting mode,
 * launch offset, a pierce limit, flags for which unit kinds it can hit, and optional time and
 * distance limits. Saving runs the base save and then passes each of the four effect names through
 * AddRes, which adds the names that pass Filled to mSkillRes and registers them with
 * AddSkillEffectConfig.
 */
using System;

namespace DRALEBEX.Fernado
{
    /// <summary>
    /// 范尼多火球技能原子
    /// </summary>
    [Serializable()]
    public class FireBallInfo : EditorInfo
    {
        public FireBallInfo()
        {
            mId = E_SkillAction.Fireball_Skill_Action;
            AppearEffect = string.Empty;
            BullectEffect = string.Empty;
            DisappearEffect = string.Empty;
            BullectTailEffect = string.Empty;
            CameraIsFollow = false;
            // MoveSpeed and TailDissapearTime both start at LFixed.half, and CheckerRange starts
            // at Fix.ToFix(0.8), which the label describes as the physics check size of the bullet
            // head.
            MoveSpeed = LFixed.half;
            BulletPath = E_BulletPath.DIRECTION;
            AttachPoint = E_AttachPoint.FIRE;
            DeltaDistance = LFixed.zero;

            // Four hit flags default to true; HitMonster is not set here and keeps the bool
            // default of false, so it stays off on a new instance until a designer enables it.
            HitShield = true;
            HitPawn = true;
            HitTower = true;
            HitHero = true;

            // According to the label, 0 means unlimited piercing, so the default of 1 sets a
            // finite limit of one.
            PierceCount = 1;
            TailDissapearTime = LFixed.half;
            CheckerRange = Fix.ToFix(0.8);

            DistanceGetValue = E_Skill_Range.NONE;
        }
        [Action("子弹出现时的特效", "artist", "AppearEffect", EditType: E_EditType.EFFECT)]
        public string AppearEffect { get; set; }
        [Action("弹道特效子弹头", "artist", "BullectEffect", EditType: E_EditType.EFFECT)]
        public string BullectEffect { get; set; }
        [Action("弹道弹头特效物理检测范围", "artist", "CheckerRange", EditType: E_EditType.INPUT)]
        public LFixed CheckerRange { get; set; }
        [Action("弹道特效子弹拖尾", "artist", "BullectTailEffect", EditType: E_EditType.EFFECT)]
        public string BullectTailEffect { get; set; }
        [Action("子弹拖尾特效消失的时间", "designer", "TailDissapearTime", EditType: E_EditType.INPUT)]
        public LFixed TailDissapearTime { get; set; }
        [Action("子弹消失时的特效", "artist", "DisappearEffect", EditType: E_EditType.EFFECT)]
        public string DisappearEffect { get; set; }
        [Action("摄像机是否跟随弹道", "designer", "CameraIsFollow", EditType: E_EditType.INPUT)]
        public bool CameraIsFollow { get; set; }
        [Action("弹道移动速度", "designer", "MoveSpeed", EditType: E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }
        [Action("锁定目标类型", "designer", "BulletPath", EditType: E_EditType.ENUM)]
        public E_BulletPath BulletPath { get; set; }
        [Action("挂接点类型", "artist", "AttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint AttachPoint { get; set; }
        [Action("子弹的可穿透次数，0表示可以无限穿透", "designer", "PierceCount", EditType: E_EditType.INPUT)]
        public int PierceCount { get; set; }
        [Action("子弹是否可以打到小兵", "designer", "HitPawn", EditType: E_EditType.INPUT)]
        public bool HitPawn { get; set; }
        [Action("子弹是否可以打到炮塔", "designer", "HitTower", EditType: E_EditType.INPUT)]
        public bool HitTower { get; set; }
        
        [Action("子弹是否可以打到英雄", "designer", "HitHero", EditType: E_EditType.INPUT)]
        public bool HitHero { get;set; }
        
        [Action("子弹是否可以打到野怪", "designer", "HitMonster", EditType: E_EditType.INPUT)]
        public bool HitMonster { get; set; }
        [Action("子弹是否可以打到盾牌", "designer", "HitShield", EditType: E_EditType.INPUT)]
        public bool HitShield { get; set; }
        /// <summary>
        /// DestroyTime and DestroyDistance are not set in the constructor and start at their type's
        /// default value; the labels treat 0 as no time limit and no distance limit.
        /// </summary>
        [Action("子弹多久后自动消失，0为不主动消失", "designer", "DestroyTime", EditType: E_EditType.INPUT)]
        public LFixed DestroyTime { get; set; }
        [Action("子弹飞行多远距离会消失，0为不无限距离", "designer", "DestroyDistance", EditType: E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }
        /// <summary>
        /// Selects where the DestroyDistance value comes from; the constructor sets it to NONE.
        /// </summary>
        [Action("子弹飞行多远距离取值字段", "designer", "DistanceGetValue", EditType: E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }
        [Action("发射的时候距离发射点的距离", "designer", "DeltaDistance", EditType: E_EditType.INPUT)]
        public LFixed DeltaDistance { get; set; }
        public override void OnSave()
        {
            base.OnSave();
            AddRes(AppearEffect);
            AddRes(BullectEffect);
            AddRes(BullectTailEffect);
            AddRes(DisappearEffect);
        }
        /// <summary>
        /// Called once for each effect field; a name that fails Filled is skipped, so an unset
        /// effect adds nothing to mSkillRes.
        /// </summary>
        private void AddRes(string res)
        {
            if (res.Filled())
            {
                //添加资源
                this.mSkillRes.Add(res);
                AddSkillEffectConfig(res);
            }
        }
    }
}
