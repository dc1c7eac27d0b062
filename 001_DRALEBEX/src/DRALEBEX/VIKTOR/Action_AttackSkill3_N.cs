/*
 * Configuration records for a grenade skill and a hormone action. Each class derives from
 * EditorInfo, sets its mId to its own E_SkillActionType value in the constructor, and gives its
 * properties editor defaults. The ActionAttribute description argument carries a role string that
 * matches the Compiler constants "designer" and "artist". Where OnSave is overridden, it first
 * calls the base method and then records each effect name that passes the Filled check in
 * mSkillRes and through AddSkillEffectConfig.
 */
namespace DRALEBEX.VIKTOR
{
    [System.Serializable]
    public class HandGrenadesBulletInfo2 : EditorInfo
    {
        public HandGrenadesBulletInfo2()
        {
            // The action-type id is what SequenceModel uses as the mId key.
            mId = (int)E_SkillActionType.HandGrenadesBullet2;
            StartUseActionName = string.Empty;
            BombEffectName = string.Empty;
            TuoWeiEffect = string.Empty;
            ShadowEffect = string.Empty;
            // Defaults are a 3.0 flight time and a 2.0 horizontal speed, both converted by
            // Fix.ToFix.
            DestroyTime = Fix.ToFix(3.0);
            MoveSpeed = Fix.ToFix(2.0);
            ParamA = LFixed.zero;
            
            // These three are kept as raw text. Nothing in this class parses them.
            GroundPercentRanges = string.Empty;
            GroundSpeed = string.Empty;
            SpeedDecreaseInfos = string.Empty;
        }

        [ActionAttribute("使用手雷的动作", "designer", "StartUseActionName", E_EditType.ANIMATION)]
        public string StartUseActionName { get; set; }

        [ActionAttribute("手雷的特效名称", "designer", "BombEffectName", E_EditType.EFFECT)]
        public string BombEffectName { get; set; }

        [ActionAttribute("手雷的拖尾特效", "designer", "TuoWeiEffect", E_EditType.EFFECT)]
        public string TuoWeiEffect { get; set; }

        [ActionAttribute("手雷的阴影特效", "designer", "ShadowEffect", E_EditType.EFFECT)]
        public string ShadowEffect { get; set; }

        [ActionAttribute("手雷出手点偏移值", "designer", "StartOffset", E_EditType.INPUT)]
        public Serializable_Vector3 StartOffset { get; set; }

        [ActionAttribute("手雷飞出去到爆炸的最长时间", "designer", "DestroyTime", E_EditType.INPUT)]
        public LFixed DestroyTime { get; set; }

        [ActionAttribute("水平方向的移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }

        [ActionAttribute("手雷落点百分比", "designer", "GroundPercentRanges", E_EditType.INPUT)]
        public string GroundPercentRanges { get; set; }

        [ActionAttribute("落地以后水平速度", "designer", "GroundSpeed", E_EditType.INPUT)]
        public string GroundSpeed { get; set; }

        [ActionAttribute("落地以后速度每帧衰减", "designer", "SpeedDecreaseInfos", E_EditType.INPUT)]
        public string SpeedDecreaseInfos { get; set; }

        [ActionAttribute("公式参数A", "designer", "ParamA", E_EditType.INPUT)]
        public LFixed ParamA { get; set; }

        /// <summary>
        /// Registers only the three effect names. The animation name is not added as a resource.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(BombEffectName);
            AddRes(TuoWeiEffect);
            AddRes(ShadowEffect);
        }

        /// <summary>
        /// Skips any name that fails Filled, so an empty effect field adds nothing to mSkillRes.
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

    [System.Serializable]
    public class HandGrenadesHitInfo : EditorInfo
    {
        public HandGrenadesHitInfo()
        {
            mId = (int)E_SkillActionType.HandGrenadesHit;
            EffectName = string.Empty;
            HitAfterTime = LFixed.one;
            // Defaults self-damage to 0.25 of the hit, which is one quarter.
            HitSelfPercent = Fix.ToFix(0.25);
            CardID = 0;
        }


        [ActionAttribute("炸弹爆炸特效", "designer", "EffectName", E_EditType.EFFECT)]
        public string EffectName { get; set; }

        [ActionAttribute("炸弹爆炸多久后不会产生伤害", "designer", "HitAfterTime", E_EditType.INPUT)]
        public LFixed HitAfterTime { get; set; }

        [ActionAttribute("炸到自己的伤害比例", "designer", "HitSelfPercent", E_EditType.INPUT)]
        public LFixed HitSelfPercent { get; set; }

        [ActionAttribute("卡牌ID,升级成烟雾弹", "designer", "CardID", E_EditType.INPUT)]
        public int CardID { get; set; }

        public override void OnSave()
        {
            // Base OnSave runs first, then the explosion effect is registered if it is filled.
            base.OnSave();
            if (EffectName.Filled())
            {
                mSkillRes.Add(EffectName);
                AddSkillEffectConfig(EffectName);
            }

        }
    }

    [System.Serializable]
    public class HandGrenadesStartInfo : EditorInfo
    {
        public HandGrenadesStartInfo()
        {
            // Only StartUseActionName is given a default here; StartUseActionName2 is not assigned
            // in the constructor.
            mId = (int)E_SkillActionType.HandGrenadesStart;
            StartUseActionName = string.Empty;
        }
        [ActionAttribute("持有手雷的动作", "designer", "StartUseActionName", E_EditType.ANIMATION)]
        public string StartUseActionName { get; set; }
        [ActionAttribute("持有手雷的动作", "designer", "StartUseActionName2", E_EditType.ANIMATION)]
        public string StartUseActionName2 { get; set; }
    }

    [System.Serializable]
    public class HormoneActionInfo : EditorInfo
    {
        public HormoneActionInfo()
        {
            // A single animation setting, edited under the artist role.
            mId = (int)E_SkillActionType.HormoneAction;
            StartUseActionName = string.Empty;
        }

        [ActionAttribute("使用激素动作", "artist", "StartUseActionName", E_EditType.ANIMATION)]
        public string StartUseActionName { get; set; }
    }
}
