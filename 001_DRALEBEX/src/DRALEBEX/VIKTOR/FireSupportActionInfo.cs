/*
 * Holds editor data for a fire-support skill split into stages, plus a hand grenade bullet. The
 * stages cover a start action with a head effect and own-side and enemy markers, bomb drops, and a
 * moving shadow. Each class sets its own mId and defaults in its constructor. On save, each calls
 * base.OnSave and then registers its effect names in mSkillRes and through AddSkillEffectConfig,
 * mostly through a private AddRes copy that each class keeps. In every class here, each property
 * marked E_EditType.EFFECT is registered in OnSave and no animation name is, so a new effect
 * property needs its own registration call.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX.VIKTOR
{

    /// <summary>
    /// The fullest fire-support start stage. It carries the head effect, both markers, the drop
    /// count and interval, and the shadow's fly and stay effects, and it saves all five effect
    /// names.
    /// </summary>
    [System.Serializable]
    public class FireSupportActionInfo : EditorInfo
    {
        public FireSupportActionInfo()
        {
            // Sets mId to 49, with three drops, an interval of Fix.ToFix(1.5), and the head effect
            // on E_AttachPoint.HEAD.
            mId = 49;
            StartActionName = string.Empty;
            AttachEffectName = string.Empty;
            AttachEffectPoint = E_AttachPoint.HEAD;
            EffectName_TM = string.Empty;
            EffectName_ENEMY = string.Empty;
            BoomCount = 3;
            OnceTime = Fix.ToFix(1.5);
            FlyEffectName = string.Empty;
            StayEffectName = string.Empty;
        }

        /// <summary>施放技能前摇动作</summary>
        [ActionAttribute("施放技能前摇动作", "designer", "StartActionName", E_EditType.ANIMATION)]
        public string StartActionName { get; set; }

        /// <summary>火力支援头顶特效</summary>
        [ActionAttribute("火力支援头顶特效名称", "designer", "AttachEffectName", E_EditType.EFFECT, null)]
        public string AttachEffectName { get; set; }

        [ActionAttribute("火力支援头顶特效挂载点", "designer", "AttachEffectPoint", E_EditType.ENUM, null)]
        public E_AttachPoint AttachEffectPoint { get; set; }

        [ActionAttribute("火力支援标记(我方)特效名称", "designer", "EffectName_TM", E_EditType.EFFECT)]
        public string EffectName_TM { get; set; }

        [ActionAttribute("火力支援标记(敌方)特效名称", "designer", "EffectName_ENEMY", E_EditType.EFFECT)]
        public string EffectName_ENEMY { get; set; }

        /// <summary>释放多变</summary>
        [ActionAttribute("火力支援释放炸弹总次数", "designer", "BoomCount", E_EditType.INPUT)]
        public int BoomCount { get; set; }

        /// <summary>释放多变时间</summary>
        [ActionAttribute("火力支援每次释放炸弹间隔", "designer", "OnceTime", E_EditType.INPUT)]
        public LFixed OnceTime { get; set; }

        [ActionAttribute("阴影移动特效名称", "designer", "FlyEffectName", E_EditType.EFFECT)]
        public string FlyEffectName { get; set; }

        /// <summary>阴影停留特效</summary>
        [ActionAttribute("阴影停留特效名称", "designer", "StayEffectName", E_EditType.EFFECT)]
        public string StayEffectName { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // The five effects are registered in a fixed order: head effect, own-side marker,
            // enemy marker, shadow fly effect, shadow stay effect.
            AddRes(AttachEffectName);
            AddRes(EffectName_TM);
            AddRes(EffectName_ENEMY);
            AddRes(FlyEffectName);
            AddRes(StayEffectName);
        }

        /// <summary>
        /// Adds resName to mSkillRes and hands it to AddSkillEffectConfig only when
        /// StringExt.Filled accepts it. Every effect in OnSave goes through here, so the check
        /// lives in one place.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

    /// <summary>
    /// A variant without the shadow effects but with FirstTime, a separate wait before the first
    /// drop. Its other fields and defaults match FireSupportActionInfo.
    /// </summary>
    [System.Serializable]
    public class FireSupportActionInfo2 : EditorInfo
    {
        public FireSupportActionInfo2()
        {
            // Sets mId to 56 and FirstTime to LFixed.one. BoomCount and OnceTime keep the same
            // defaults of 3 and Fix.ToFix(1.5) as FireSupportActionInfo.
            mId = 56;
            StartActionName = string.Empty;
            AttachEffectName = string.Empty;
            AttachEffectPoint = E_AttachPoint.HEAD;
            EffectName_TM = string.Empty;
            EffectName_ENEMY = string.Empty;
            BoomCount = 3;
            OnceTime = Fix.ToFix(1.5);
            FirstTime = LFixed.one;
        }

        /// <summary>施放技能前摇动作</summary>
        [ActionAttribute("施放技能前摇动作", "designer", "StartActionName", E_EditType.ANIMATION)]
        public string StartActionName { get; set; }

        /// <summary>火力支援头顶特效</summary>
        [ActionAttribute("火力支援头顶特效名称", "designer", "AttachEffectName", E_EditType.EFFECT, null)]
        public string AttachEffectName { get; set; }

        [ActionAttribute("火力支援头顶特效挂载点", "designer", "AttachEffectPoint", E_EditType.ENUM, null)]
        public E_AttachPoint AttachEffectPoint { get; set; }

        [ActionAttribute("火力支援标记(我方)特效名称", "designer", "EffectName_TM", E_EditType.EFFECT)]
        public string EffectName_TM { get; set; }

        [ActionAttribute("火力支援标记(敌方)特效名称", "designer", "EffectName_ENEMY", E_EditType.EFFECT)]
        public string EffectName_ENEMY { get; set; }

        /// <summary>释放多变</summary>
        [ActionAttribute("火力支援释放炸弹总次数", "designer", "BoomCount", E_EditType.INPUT)]
        public int BoomCount { get; set; }

        /// <summary>释放多变时间</summary>
        [ActionAttribute("火力支援每次释放炸弹间隔", "designer", "OnceTime", E_EditType.INPUT)]
        public LFixed OnceTime { get; set; }

        /// <summary>释放炸弹首次释放等待时间</summary>
        [ActionAttribute("火力支援第一次释放炸弹间隔", "designer", "FirstTime", E_EditType.INPUT)]
        public LFixed FirstTime { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // Registers only the head effect and the two markers, since this class has no shadow
            // effect fields.
            AddRes(AttachEffectName);
            AddRes(EffectName_TM);
            AddRes(EffectName_ENEMY);
        }

        /// <summary>
        /// Uses the same filter as FireSupportActionInfo.AddRes: a name reaches mSkillRes and
        /// AddSkillEffectConfig only when StringExt.Filled accepts it.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

    /// <summary>
    /// A variant with FirstTime and an action sound but without the own-side and enemy markers. Its
    /// only effect property is AttachEffectName.
    /// </summary>
    [System.Serializable]
    public class FireSupportActionInfo3 : EditorInfo
    {
        public FireSupportActionInfo3()
        {
            // Sets mId to 58 and uses the same drop defaults as the other variants. The action
            // sound starts empty, with no delay and no loop.
            mId = 58;
            StartActionName = string.Empty;
            AttachEffectName = string.Empty;
            AttachEffectPoint = E_AttachPoint.HEAD;
            BoomCount = 3;
            OnceTime = Fix.ToFix(1.5);
            FirstTime = LFixed.one;
            ActionAudio = string.Empty;
            ActionAudioDelay = LFixed.zero;
            ActionAudioIsLoop = false;
        }

        /// <summary>施放技能前摇动作</summary>
        [ActionAttribute("施放技能前摇动作", "designer", "StartActionName", E_EditType.ANIMATION)]
        public string StartActionName { get; set; }

        /// <summary>火力支援头顶特效</summary>
        [ActionAttribute("火力支援头顶特效名称", "designer", "AttachEffectName", E_EditType.EFFECT, null)]
        public string AttachEffectName { get; set; }

        [ActionAttribute("火力支援头顶特效挂载点", "designer", "AttachEffectPoint", E_EditType.ENUM, null)]
        public E_AttachPoint AttachEffectPoint { get; set; }

        /// <summary>释放多变</summary>
        [ActionAttribute("火力支援释放炸弹总次数", "designer", "BoomCount", E_EditType.INPUT)]
        public int BoomCount { get; set; }

        /// <summary>释放多变时间</summary>
        [ActionAttribute("火力支援每次释放炸弹间隔", "designer", "OnceTime", E_EditType.INPUT)]
        public LFixed OnceTime { get; set; }

        /// <summary>释放炸弹首次释放等待时间</summary>
        [ActionAttribute("火力支援第一次释放炸弹间隔", "designer", "FirstTime", E_EditType.INPUT)]
        public LFixed FirstTime { get; set; }


        [ActionAttribute("动作播放声音", "coder", "ActionAudio", E_EditType.INPUT)]
        public string ActionAudio { get; set; }
        [ActionAttribute("延迟播放动作播放声音", "coder", "ActionAudioDelay", E_EditType.INPUT)]
        public LFixed ActionAudioDelay { get; set; }
        [ActionAttribute("是否重复播放动作声音", "coder", "ActionAudioIsLoop", E_EditType.INPUT)]
        public bool ActionAudioIsLoop { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // AddRes is called once, for the head effect, and that one call also handles
            // ActionAudio.
            AddRes(AttachEffectName);
        }

        /// <summary>
        /// Unlike the other AddRes copies, this one also adds ActionAudio to ActionVoiceRes when it
        /// is filled, whatever resName is. OnSave calls it once, so the sound is added once per
        /// save; each extra call would add the sound again.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
            if (StringExt.Filled(ActionAudio))
            {
                ActionVoiceRes.Add(ActionAudio);
            }
        }
    }

    /// <summary>
    /// Settings for each dropped bomb: its effect, its blast radius, the delay from landing to
    /// explosion, and how long after exploding it stops dealing damage.
    /// </summary>
    [System.Serializable]
    public class FireSupportBoomActionInfo : EditorInfo
    {
        public FireSupportBoomActionInfo()
        {
            // Sets mId to 50, HitRadius to Fix.ToFix(4.31), ExplosionTime to LFixed._02 and
            // HitAfterTime to LFixed._06.
            mId = 50;
            EffectName = string.Empty;
            HitRadius = Fix.ToFix(4.31);
            ExplosionTime = LFixed._02;
            HitAfterTime = LFixed._06;
        }

        /// <summary>技能效果使用预制体名称</summary>
        [ActionAttribute("炸弹特效名称", "designer", "EffectName", E_EditType.EFFECT)]
        public string EffectName { get; set; }

        /// <summary>炸弹命中伤害范围</summary>
        [ActionAttribute("炸弹爆炸伤害范围", "designer", "HitRadius", E_EditType.INPUT)]
        public LFixed HitRadius { get; set; }

        /// <summary>炸弹落下到爆炸间隔时间</summary>
        [ActionAttribute("炸弹落下到爆炸间隔时间", "designer", "ExplosionTime", E_EditType.INPUT)]
        public LFixed ExplosionTime { get; set; }

        [ActionAttribute("炸弹爆炸多久后不会产生伤害", "designer", "HitAfterTime", E_EditType.INPUT)]
        public LFixed HitAfterTime { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // This class checks and registers EffectName inline rather than through an AddRes
            // helper, using the same StringExt.Filled test.
            if (StringExt.Filled(EffectName))
            {
                mSkillRes.Add(EffectName);
                AddSkillEffectConfig(EffectName);
            }
        }
    }

    /// <summary>
    /// Settings for the moving shadow: its effect, how far back from its start point it appears,
    /// and how far it keeps flying past the target point.
    /// </summary>
    [System.Serializable]
    public class FireSupportMoveInfo : EditorInfo
    {
        public FireSupportMoveInfo()
        {
            // Sets mId to 57, with both StartOffset and MoveExtDis at LFixed.zero.
            mId = 57;
            FlyEffectName = string.Empty;
            StartOffset = LFixed.zero;
            MoveExtDis = LFixed.zero;
        }

        [ActionAttribute("阴影移动特效名称", "designer", "FlyEffectName", E_EditType.EFFECT)]
        public string FlyEffectName { get; set; }

        [ActionAttribute("阴影出现位置向后偏移值", "designer", "StartOffset", E_EditType.INPUT)]
        public LFixed StartOffset { get; set; }

        [ActionAttribute("飞到目标点后继续飞行距离", "designer", "MoveExtDis", E_EditType.INPUT)]
        public LFixed MoveExtDis { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            AddRes(FlyEffectName);
        }

        /// <summary>
        /// Uses the same Filled-guarded registration as the other AddRes copies; here it only ever
        /// receives FlyEffectName.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

    /// <summary>
    /// Combines FireSupportMoveInfo's shadow settings with the own-side and enemy markers and an
    /// attack area, HitArea.
    /// </summary>
    [System.Serializable]
    public class FireSupportMoveInfo3 : EditorInfo
    {
        public FireSupportMoveInfo3()
        {
            // Sets mId to 59. HitArea defaults to Fix.ToFix(4.31), the same value that
            // FireSupportBoomActionInfo uses for HitRadius.
            mId = 59;
            EffectName_TM = string.Empty;
            EffectName_ENEMY = string.Empty;
            FlyEffectName = string.Empty;
            HitArea = Fix.ToFix(4.31);
            StartOffset = LFixed.zero;
            MoveExtDis = LFixed.zero;
        }

        [ActionAttribute("火力支援标记(我方)特效名称", "designer", "EffectName_TM", E_EditType.EFFECT)]
        public string EffectName_TM { get; set; }

        [ActionAttribute("火力支援标记(敌方)特效名称", "designer", "EffectName_ENEMY", E_EditType.EFFECT)]
        public string EffectName_ENEMY { get; set; }

        [ActionAttribute("阴影移动特效名称", "designer", "FlyEffectName", E_EditType.EFFECT)]
        public string FlyEffectName { get; set; }

        [ActionAttribute("攻击范围", "designer", "HitArea", E_EditType.INPUT)]
        public LFixed HitArea { get; set; }

        [ActionAttribute("阴影出现位置向后偏移值", "designer", "StartOffset", E_EditType.INPUT)]
        public LFixed StartOffset { get; set; }

        [ActionAttribute("飞到目标点后继续飞行距离", "designer", "MoveExtDis", E_EditType.INPUT)]
        public LFixed MoveExtDis { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // Registers the two markers before the shadow effect, each through a separate AddRes
            // call.
            AddRes(EffectName_TM);
            AddRes(EffectName_ENEMY);
            AddRes(FlyEffectName);
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

    /// <summary>
    /// The look and motion of a thrown grenade: a throw animation; bomb, trail and shadow effects;
    /// range and time limits; horizontal speed and gravity; decay constants in the air, in place
    /// and after touching the ground; a spin range; a throw height; and special landing overrides.
    /// </summary>
    [System.Serializable]
    public class HandGrenadesBulletInfo : EditorInfo
    {
        public HandGrenadesBulletInfo()
        {
            // Sets mId to 54 and the numeric defaults through Fix.ToFix, for example Gravity 9.8,
            // MoveSpeed 2.0 and ThrowStartHeight 2.8. DecayRatio and DecayRatioAfterHitGround both
            // start at LFixed._02, and InsituDecayRatio starts at LFixed.half.
            mId = 54;
            StartUseActionName = string.Empty;
            BombEffectName = string.Empty;
            TuoWeiEffect = string.Empty;
            ShadowEffect = string.Empty;
            DestroyDistance = Fix.ToFix(10.0);
            DestroyTime = Fix.ToFix(3.0);
            MoveSpeed = Fix.ToFix(2.0);
            Gravity = Fix.ToFix(9.8);
            DecayRatio = LFixed._02;
            InsituDecayRatio = LFixed.half;
            // RotateMin starts below RotateMax, 1.5 against 4.0, but nothing in this class keeps
            // that order if either value is edited.
            RotateMin = Fix.ToFix(1.5);
            RotateMax = Fix.ToFix(4.0);
            ThrowStartHeight = Fix.ToFix(2.8);
            MoveSpeedAfterHitGround = Fix.ToFix(10.0);
            DecayRatioAfterHitGround = LFixed._02;
            SpecialDistance = string.Empty;
            SpecialDecayRatio = string.Empty;
            SpecialMoveSpeed = string.Empty;
        }


        /// <summary>动作名称</summary>
        [ActionAttribute("使用手雷的动作", "designer", "StartUseActionName", E_EditType.ANIMATION)]
        public string StartUseActionName { get; set; }

        /// <summary>技能效果使用预制体名称</summary>
        [ActionAttribute("手雷的特效名称", "designer", "BombEffectName", E_EditType.EFFECT)]
        public string BombEffectName { get; set; }

        /// <summary>拖尾特效名称</summary>
        [ActionAttribute("手雷的拖尾特效", "designer", "TuoWeiEffect", E_EditType.EFFECT)]
        public string TuoWeiEffect { get; set; }

        /// <summary>移动的最远距离</summary>
        [ActionAttribute("手雷飞出去可移动的最远距离", "designer", "DestroyDistance", E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }

        /// <summary>移动的最长时间</summary>
        [ActionAttribute("手雷飞出去到爆炸的最长时间", "designer", "DestroyTime", E_EditType.INPUT)]
        public LFixed DestroyTime { get; set; }

        /// <summary>水平速度</summary>
        [ActionAttribute("水平方向的移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }

        /// <summary>重力系数</summary>
        [ActionAttribute("重力系数", "designer", "Gravity", E_EditType.INPUT)]
        public LFixed Gravity { get; set; }

        /// <summary>衰减常数</summary>
        [ActionAttribute("扔出去没落到地面前的衰减常数", "designer", "DecayRatio", E_EditType.INPUT)]
        public LFixed DecayRatio { get; set; }

        //-- 原地发射 衰减常数  
        [ActionAttribute("原地释放的衰减常数", "designer", "InsituDecayRatio", E_EditType.INPUT)]
        public LFixed InsituDecayRatio { get; set; }
        
        /// <summary>水最低转速</summary>
        [ActionAttribute("手雷每次旋转变化的最小值", "designer", "RotateMin", E_EditType.INPUT)]
        public LFixed RotateMin { get; set; }

        /// <summary>水最高转速</summary>
        [ActionAttribute("手雷每次旋转变化的最大值", "designer", "RotateMax", E_EditType.INPUT)]
        public LFixed RotateMax { get; set; }

        /// <summary>发射高度</summary>
        [ActionAttribute("手雷扔出去初始高度", "designer", "ThrowStartHeight", E_EditType.INPUT)]
        public LFixed ThrowStartHeight { get; set; }


        [ActionAttribute("碰到地面以后的水平速度", "designer", "MoveSpeedAfterHitGround", E_EditType.INPUT)]
        public LFixed MoveSpeedAfterHitGround { get; set; }
        [ActionAttribute("碰到地面以后的衰减常数", "designer", "DecayRatioAfterHitGround", E_EditType.INPUT)]
        public LFixed DecayRatioAfterHitGround { get; set; }

        /// <summary>
        /// The three Special values are plain strings rather than LFixed. OnSave neither parses nor
        /// checks them, so any bad text stays as entered.
        /// </summary>
        [ActionAttribute("落点特殊情况距离判定", "designer", "SpecialDistance", E_EditType.INPUT)]
        public string SpecialDistance { get; set; }
       
        [ActionAttribute("落点特殊情况衰减常数", "designer", "SpecialDecayRatio", E_EditType.INPUT)]
        public string SpecialDecayRatio { get; set; }

        [ActionAttribute("落点特殊情况水平速度", "designer", "SpecialMoveSpeed", E_EditType.INPUT)]
        public string SpecialMoveSpeed { get; set; }

        [ActionAttribute("手雷的阴影特效", "designer", "ShadowEffect", E_EditType.EFFECT)]
        public string ShadowEffect { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // StartUseActionName is an animation and is not registered. The three effect names are
            // added in the order bomb, trail, shadow.
            AddRes(BombEffectName);
            AddRes(TuoWeiEffect);
            AddRes(ShadowEffect);
        }

        /// <summary>
        /// Registers resName only when StringExt.Filled accepts it, as in the other classes here.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
