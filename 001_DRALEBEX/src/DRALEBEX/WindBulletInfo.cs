/*
 * Configuration record for a wind bullet. It holds its effects, its flight and targeting settings,
 * which target kinds it can hit, and buffs to apply when it hits a teammate. The constructor sets
 * mId to WindBullet and fills defaults. OnSave registers the appear, bullet and disappear effects.
 * It then rebuilds two derived int lists from comma-separated text: buff ids for AddBuffRes and
 * card-effect ids for AddCardEffectBuffRes. The Hit flags have no constructor default, so as bool
 * auto-properties they start false.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class WindBulletInfo : EditorInfo
    {
        public WindBulletInfo()
        {
            mId = (int)E_SkillActionType.WindBullet;
            //子弹出现时的特效
            AppearEffect = string.Empty;

            //弹道特效
            BullectEffect = string.Empty;
            // Defaults the physics check range to 7 through Fix.ToFix.
            BullectCheckerRange = Fix.ToFix(7);

            //子弹消失时的特效
            DisappearEffect = string.Empty;

            //摄像机是否跟随弹道
            CameraIsFollow = false;

            //移动速度
            MoveSpeed = LFixed.half;

            //子弹飞行路径
            BulletPath = E_BulletPath.DIRECTION;

            //挂接点类型
            AttachPoint = E_AttachPoint.FIRE;

            //可穿透次数
            PierceCount = 1000;

            //打到队友添加Buff
            HitTeamMateBuff = string.Empty;

            // Derived from HitTeamMateBuff on each save. The editor does not set it directly.
            HitTeamMateBuffList = new List<int>();

            //打到队友添加Buff的卡牌效果属性
            HitTeamMateBuffCIDList = new List<int>();

            //子弹飞行多远距离取值字段
            DistanceGetValue = E_Skill_Range.FIRE_RADIUS;

            //发射出去到发射点的距离
            DeltaDistance = LFixed.zero;
        }

        /// <summary>
        /// The three effect names are the only resources this class registers directly; buffs go
        /// through the buff helpers instead.
        /// </summary>
        [ActionAttribute("子弹出现时的特效", "artist", "AppearEffect", E_EditType.EFFECT)]
        public string AppearEffect { get; set; }
        [ActionAttribute("弹道特效", "artist", "BullectEffect", E_EditType.EFFECT)]
        public string BullectEffect { get; set; }
        [ActionAttribute("弹道物理检测范围", "artist", "BullectCheckerRange", E_EditType.INPUT)]
        public LFixed BullectCheckerRange { get; set; }
        [ActionAttribute("子弹消失时的特效", "artist", "DisappearEffect", E_EditType.EFFECT)]
        public string DisappearEffect { get; set; }

        [ActionAttribute("摄像机是否跟随弹道", "designer", "CameraIsFollow", E_EditType.INPUT)]
        public bool CameraIsFollow { get; set; }

        [ActionAttribute("弹道移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }
        [ActionAttribute("锁定目标类型", "designer", "BulletPath", E_EditType.ENUM)]
        public E_BulletPath BulletPath { get; set; }
        [ActionAttribute("挂接点类型", "artist", "AttachPoint", E_EditType.ENUM)]
        public E_AttachPoint AttachPoint { get; set; }
        /// <summary>
        /// The constructor default is 1000 pierces.
        /// </summary>
        [ActionAttribute("子弹的可穿透次数，0表示可以无限穿透", "designer", "PierceCount", E_EditType.INPUT)]
        public int PierceCount { get; set; }
        [ActionAttribute("子弹是否可以打到小兵", "designer", "HitPawn", E_EditType.INPUT)]
        public bool HitPawn { get; set; }
        [ActionAttribute("子弹是否可以打到炮塔", "designer", "HitTower", E_EditType.INPUT)]
        public bool HitTower { get; set; }
        [ActionAttribute("子弹是否可以打到英雄", "designer", "HitHero", E_EditType.INPUT)]
        public bool HitHero { get; set; }
        [ActionAttribute("子弹是否可以打到护盾", "designer", "HitShield", E_EditType.INPUT)]
        public bool HitShield { get; set; }
        [ActionAttribute("子弹是否可以打到Boss", "designer", "HitBoss", E_EditType.INPUT)]
        public bool HitBoss { get; set; }
        [ActionAttribute("子弹是否可以打到队友", "designer", "HitTeamMate", E_EditType.INPUT)]
        public bool HitTeamMate { get; set; }


        [ActionAttribute("子弹打到队友添加Buff", "designer", "HitTeamMateBuff", E_EditType.INPUT)]
        public string HitTeamMateBuff { get; set ; }
        public List<int> HitTeamMateBuffList { get; set; }

        [ActionAttribute("子弹打到队友添加Buff卡牌效果", "designer", "HitTeamMateBuffCardEffect", E_EditType.INPUT)]
        public string HitTeamMateBuffCardEffect { get; set; }
        public List<int> HitTeamMateBuffCIDList { get; set; }

        [ActionAttribute("子弹多久后自动消失，0为不主动消失", "designer", "DestroyTime", E_EditType.INPUT)]
        public LFixed DestroyTime { get; set; }
        [ActionAttribute("子弹飞行多远距离会消失，0为不无限距离", "designer", "DestroyDistance", E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }
        /// <summary>
        /// Chooses which range value decides the flight distance; the default is FIRE_RADIUS.
        /// </summary>
        [ActionAttribute("子弹飞行多远距离取值字段", "designer", "DistanceGetValue", E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }
        [ActionAttribute("发射的时候距离发射点的距离", "designer", "DeltaDistance", E_EditType.INPUT)]
        public LFixed DeltaDistance { get; set; }

        /// <summary>
        /// Effect registration comes first, then the two buff lists are rebuilt from their text
        /// fields.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (BullectEffect.Filled())
            {
                mSkillRes.Add(BullectEffect);
                AddSkillEffectConfig(BullectEffect);
            }
            if (AppearEffect.Filled())
            {
                mSkillRes.Add(AppearEffect);
                AddSkillEffectConfig(AppearEffect);
            }

            if (DisappearEffect.Filled())
            {
                mSkillRes.Add(DisappearEffect);
                AddSkillEffectConfig(DisappearEffect);
            }
            // Makes sure the list exists and is empty. If HitTeamMateBuff is not filled, the list
            // stays empty instead of keeping ids from an earlier save.
            if (HitTeamMateBuffList == null)
            {
                HitTeamMateBuffList = new List<int>();
            }
            else
            {
                HitTeamMateBuffList.Clear();
            }
            if (HitTeamMateBuff.Filled())
            {
                // Replaces the cleared list with a fresh one split at ',' from the text and
                // registers those buff ids as resources.
                HitTeamMateBuffList = StringExt.SplitToIntList(HitTeamMateBuff, ',');
                AddBuffRes(HitTeamMateBuffList);
            }
            // Same reset rule for the card-effect list, so a cleared text field leaves it empty.
            if (HitTeamMateBuffCIDList == null)
            {
                HitTeamMateBuffCIDList = new List<int>();
            }
            else
            {
                HitTeamMateBuffCIDList.Clear();
            }
            if (HitTeamMateBuffCardEffect.Filled())
            {
                // Builds the card-effect id list from its comma-separated text and hands it to
                // AddCardEffectBuffRes.
                HitTeamMateBuffCIDList = StringExt.SplitToIntList(HitTeamMateBuffCardEffect, ',');
                AddCardEffectBuffRes(HitTeamMateBuffCIDList);
            }
        }
    }
}
