/*
 * Instant action that resets a summon's HP either from the skill owner's HP or from a per-level
 * stat table. Start resolves the target from the parent action and returns silently unless the
 * target is a summon with a parent entity, a model and an HP info. Model.UseParentHp then chooses
 * between the two branches.
 */
using UnityEngine;
using System.Collections.Generic;
using static TBL.X_PromotionProperty.Data;

namespace DRALEBEX
{
    /// <summary>
    /// 根据主身等级设置召唤物血量
    /// </summary>
    public class KOpSummonSetLevelHp : KInstantAction
    {

        public SummonSetLevelHpActionInfo Model;
        public KOpSummonSetLevelHp()
        {

            Model = new SummonSetLevelHpActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSummonSetLevelHp>(ActionIndex.Instant_SummonSetLevelHp, "根据主身等级设置召唤物血量");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SummonSetLevelHpActionInfo;

        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);


            KernalEntity target;
            this.SetParamValue(parent, Model.Target, out target);

            if (target == null)
                return;

            if (target.EntityType != SummonType.SUMMON)
                return;

            if (target.ParentEntity == null)
                return;

            if (target.Model == null)
                return;

            KHpInfo hpInfo = target.Model.HP;
            if (hpInfo == null)
                return;

            //使用主身的血量
            if (this.Model.UseParentHp)
            {
                KHpInfo parentHp = this.SkillInfo.Parent.HP;
                if (parentHp == null)
                    return;
                // The source here is SkillInfo.Parent, not target.ParentEntity. For example, an
                // owner at 600 of 1000 with ExtendHpPercent 0.5 gives the summon a base max of
                // 1000 and a current of 300.
                LFixed resultHp = parentHp.Current * Model.ExtendHpPercent;
                hpInfo.SetBaseMaxHp(parentHp.GetTotal());
                hpInfo.SetCurrent(resultHp);
                return;
            }
            //使用自身等级
            Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> map = KCache.ExpConfigMap.GetMap();
            // The table key pairs the summon's hero config id (x) with the skill owner's level
            // (y).
            IntXY key;
            key.x = target.Model.ConfigData.HeroConfig.id;
            key.y = this.SkillInfo.Parent.ExpInfo.Level;
            // When the table has no row for that level, the row for level 1 is used instead. The
            // dictionary indexer throws if level 1 is missing too.
            if (!map.TryGetValue(key, out var data))
            {
                key.y = 1;
                data = map[key];
            }
            hpInfo.SetBaseMaxHp(Fix.ToFix(data.hp));
            // Current is set to the new base total, so the summon starts this branch at full base
            // HP.
            hpInfo.SetCurrent(hpInfo.GetBaseTotal());
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
