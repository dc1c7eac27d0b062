/*
 * Configuration records for Viktor's shooting attack, its bullets and a sprint action. Each class
 * derives from EditorInfo and sets mId to its action type in the constructor. OnSave calls the
 * base method and then registers filled effect names in mSkillRes and through
 * AddSkillEffectConfig. The bullet record also turns its ComboInterval text into ComboIntervalList
 * on every save, so that list is a derived value. The editor does not edit the list directly; it
 * carries no ActionAttribute.
 */
using System.Collections.Generic;

namespace DRALEBEX.VIKTOR
{
    [System.Serializable]
    public class ViktorShootAttackInfo : EditorInfo
    {
        public ViktorShootAttackInfo()
        {
            // Defaults attach the attack effect to the FIRE point, allow no interruption and set
            // no fire interval.
            mId = (int)E_SkillActionType.ShootAttack;
            AttackActionName = string.Empty;
            AttackActionName2 = string.Empty;
            AttackEffect = string.Empty;
            CreateNextTime = LFixed.zero;
            IsInterrupt = false;
            EffectAttachPoint = E_AttachPoint.FIRE;
        }

        [ActionAttribute("攻击动作名称", "artist", "AttackActionName", E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }
        [ActionAttribute("使用瞄准镜时候的动作", "artist", "AttackActionName2", E_EditType.ANIMATION)]
        public string AttackActionName2 { get; set; }
        [ActionAttribute("攻击阶段挂载特效", "artist", "AttackEffect", E_EditType.EFFECT)]
        public string AttackEffect { get; set; }
        [ActionAttribute("攻击阶段挂载点", "artist", "EffectAttachPoint", E_EditType.ENUM)]
        public E_AttachPoint EffectAttachPoint { get; set; }
        [ActionAttribute("子弹射击频率", "designer", "CreateNextTime", E_EditType.INPUT)]
        public LFixed CreateNextTime { get; set; }

        [ActionAttribute("是否能被打断", "designer", "IsInterrupt", E_EditType.INPUT)]
        public bool IsInterrupt { get; set; }

        /// <summary>
        /// Only the attack effect is a resource; the two animation names are not registered.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (AttackEffect.Filled())
            {
                mSkillRes.Add(AttackEffect);
                AddSkillEffectConfig(AttackEffect);
            }
        }

    }

    [System.Serializable]
    public class ViktorShootBulletInfo : EditorInfo
    {
        public ViktorShootBulletInfo()
        {
            // ComboInterval starts as three pairs, and ComboIntervalList stays empty until the
            // first OnSave fills it.
            mId = (int)E_SkillActionType.ShootBullet;
            BullectEffect = string.Empty;
            TailEffect = string.Empty;
            MoveSpeed = LFixed.half;
            BulletDelta = new Serializable_Vector3(Vec3.up);
            BulletDelta2 = new Serializable_Vector3(Vec3.up);
            HeroHitEffect = string.Empty;
            OtherHitEffect = string.Empty;
            ComboInterval = "5_12,10_25,15_40";
            ComboIntervalList = new List<int[]>();
        }
        [ActionAttribute("弹道特效", "artist", "BullectEffect", E_EditType.EFFECT)]
        public string BullectEffect { get; set; }

        [ActionAttribute("拖尾特效", "artist", "TailEffect", E_EditType.EFFECT)]
        public string TailEffect { get; set; }

        [ActionAttribute("打到人的特效", "designer", "HeroHitEffect", E_EditType.EFFECT)]
        public string HeroHitEffect { get; set; }
        [ActionAttribute("打到障碍的特效", "designer", "OtherHitEffect", E_EditType.EFFECT)]
        public string OtherHitEffect { get; set; }

        [ActionAttribute("弹道移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }
        [ActionAttribute("子弹随机角度范围", "designer", "ComboInterval", E_EditType.INPUT)]
        public string ComboInterval { get; set; }
        [ActionAttribute("正常偏移", "artist", "BulletDelta", E_EditType.INPUT)]
        public Serializable_Vector3 BulletDelta { get; set; }
        /// <summary>
        /// Converts the stored serializable vector through Get each time it is read.
        /// </summary>
        public Vec3 BulletDelta_V3
        {
            get
            {
                return BulletDelta.Get();
            }
        }
        [ActionAttribute("瞄准镜下偏移", "artist", "BulletDelta2", E_EditType.INPUT)]
        public Serializable_Vector3 BulletDelta2 { get; set; }
        public Vec3 BulletDelta2_V3
        {
            get
            {
                return BulletDelta2.Get();
            }
        }
        public List<int[]> ComboIntervalList { get; set; }
        /// <summary>
        /// Registers the four effects, then rebuilds ComboIntervalList, so the list always matches
        /// the text as it was at save time.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(BullectEffect);
            AddRes(TailEffect);
            AddRes(HeroHitEffect);
            AddRes(OtherHitEffect);
            SaveComboIntervalList();
        }
        /// <summary>
        /// Splits the text at ',' into pairs and each pair at '_' into two ints. For example,
        /// "5_12,10_25,15_40" gives [5,12], [10,25] and [15,40]. The list is cleared first, so
        /// repeated saves do not stack duplicates. A pair without '_' or with a non-number makes
        /// the parse throw, and so does an empty string.
        /// </summary>
        private void SaveComboIntervalList()
        {
            ComboIntervalList.Clear();
            var items = ComboInterval.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                var pair = items[i];
                var kvp = pair.Split('_');
                var item = new int[2];
                item[0] = int.Parse(kvp[0]);
                item[1] = int.Parse(kvp[1]);
                ComboIntervalList.Add(item);
            }
        }

        /// <summary>
        /// Same rule as in the other records: names that fail Filled are skipped.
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
    public class ViktorSprintActionInfo : EditorInfo
    {
        public ViktorSprintActionInfo()
        {
            mId = (int)E_SkillActionType.SprintAction;
            // Defaults to becoming interruptible after half a unit of time; RunActionName is not
            // set here.
            InterruptTime = LFixed.half;
        }

        [ActionAttribute("冲刺动作名称", "designer", "RunActionName", E_EditType.ANIMATION)]
        public string RunActionName { get; set; }
        [ActionAttribute("释放多久后能被打断", "designer", "InterruptTime", E_EditType.INPUT)]
        public LFixed InterruptTime { get; set; }
    }
}
