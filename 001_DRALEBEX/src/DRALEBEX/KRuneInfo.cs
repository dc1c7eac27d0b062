/*
 * Applies rune bonuses to an entity's properties. InitRune takes a player's rune data and looks up
 * config rows, either per slot from array levels or per rune ID. It scales each value (percent to
 * fraction, plus an optional skin bonus) and passes it to AddRuneValue. AddRuneValue routes the
 * value by attribute type, either to sibling property objects on Parent or to ratio properties on
 * this object that keep adding up. InitSummonRune does the same for a summoned entity from its
 * owner's match record, but keeps only attack and base HP, scaled by the summon rates. Three
 * attribute types also create observer helpers that buff the hit target; Reset and Dispose release
 * them.
 */
using System.Collections.Generic;
using proto;
using TBL;
using X_RuneV3_Hero = TBL.X_RuneV3_Hero;
using X_RuneV3_Occupation = TBL.X_RuneV3_Occupation;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    /// <summary>
    /// 符文
    /// </summary>
    public class KRuneInfo : KProperty
    {
        /// <summary>
        /// Set only at the end of a successful InitRune; InitSummonRune never sets it, and a null
        /// rune record leaves it false.
        /// </summary>
        public bool HasInitRune = false;
        /// <summary>
        /// Sum of rune levels gathered by InitRune: each array's culture level in stage 0, or one
        /// config constant per counted rune in the rune-ID stage. Nothing here clears it, so a
        /// second InitRune call adds on top.
        /// </summary>
        public int TotalLevel = 0;

        /// <summary>
        /// The three helpers are created lazily by AddRuneValue the first time their attribute type
        /// appears, and are released and nulled by Reset and Dispose.
        /// </summary>
        private RuneDecreaseAtk         mDecreaseAtkLocic;
        private RuneDecreaseSelfRecover mDecreaseTargetRecoverLocic;
        private RuneAddSelfHurt         mAddTargetHurtLocic;

        private bool mDisposed = false;

        public KRuneInfo()
            : base()
        {
        }

        /// <summary>
        /// Summon进来随机birth符文
        /// </summary>
        public void InitSummonRune(KernalEntity summonEntity, List<int> summonRateDatas)
        {
            // The parent entity's model ID is the index into the match record list, so a summon
            // reads its owner's hero, rune and skin data.
            int pos = summonEntity.GetParentEntity().Model.ID;
            MatchHeroInfo matchHeroInfo = VMConfig.HeroInfo;
            // Without match hero info there is no record to read, and the summon gets no rune
            // bonuses.
            if (matchHeroInfo == null)
                return;
            MatchHeroInfo.Record record = matchHeroInfo.VecRecord[pos];
            uint heroId = record.BattleInfo.hero_id;
            PbGameRuneV3Info rune_v3_info = record.BattleInfo.rune_v3_info;
            int skinId = (int)(record.BattleInfo.skin_id);
            X_Skin.Data.Values skinValue = null;
            LFixed skinRatio = LFixed.zero;
            // Skin rune_addition is stored in units of 10000. For example, 500 gives a ratio of
            // 0.05, which later becomes a factor of 1.05. A missing skin or a zero addition leaves
            // the ratio at zero.
            if (X_Skin.Data.map.TryGetValue(skinId, out skinValue))
            {
                if (skinValue.rune_addition != 0)
                {
                    skinRatio = Fix.ToFix(skinValue.rune_addition) / LFixed._10000;
                }
            }

            // AddSummonRuneValue reads index 0 for attack and index 1 for base HP, so a list with
            // fewer than two rates stops here before any bonus is added.
            if (summonRateDatas.Count < 2)
                return;

            if (rune_v3_info != null)
            {
                long cnt = 0;
                // Stage 0 builds bonuses from per-array culture levels spread over slots; any
                // other stage reads an explicit list of rune IDs.
                if (rune_v3_info.stage == 0)
                {
                    List<uint> rune_level_list = rune_v3_info.level_list;
                    for (int i = 0, cntI = rune_level_list.Count; i < cntI; ++i)
                    {
                        uint rune_culture_level = rune_level_list[i];
                        // Rune arrays are numbered from 1 in the occupation config, so list
                        // position 0 is array 1.
                        int rune_array_id = i + 1;
                        // Splits the array's total level over the slots. A sixth entry, present
                        // only when the average level is above zero, is the super slot.
                        List<int> rune_slot_level_list = GetRuneLevelList((int)rune_culture_level);
                        for (int j = 0, cntJ = rune_slot_level_list.Count; j < cntJ; ++j)
                        {
                            int rune_slot_level = rune_slot_level_list[j];

                            X_RuneV3_Occupation.Data.Values data = RuneConfigExt.GetRuneOccupationConfig(rune_array_id, (int)heroId, rune_slot_level);
                            if (data != null)
                            {
                                int attrType = data.attr_type;
                                // A row with attribute type zero carries no bonus and is skipped.
                                if (attrType == 0)
                                {
                                    continue;
                                }

                                // Index 5 is the extra entry that GetRuneLevelList adds. It reads
                                // super_attr_value instead of attr_value.
                                bool is_super = j == 5;
                                int attrAddType = data.attr_add_type;
                                LFixed value = is_super ? Fix.ToFix(data.super_attr_value) : Fix.ToFix(data.attr_value);
                                // Percent values are stored as whole numbers, so 15 becomes the
                                // fraction 0.15. Absolute values pass through unchanged.
                                LFixed size_value = attrAddType == E_Rune_Value_Type.PERCENT ? value / LFixed._100 : value;

                                AddSummonRuneValue(attrType, summonRateDatas, size_value, skinRatio, attrAddType);
                            }
                        }
                    }
                }
                else
                {
                    // In this stage each rune ID maps directly to one hero config row, with no
                    // level spreading and no super slot.
                    List<uint> rune_id_list = rune_v3_info.rune_id_list;

                    for (int j = 0, cntJ = rune_id_list.Count; j < cntJ; ++j)
                    {
                        uint rune_id = rune_id_list[j];
                        X_RuneV3_Hero.Data.Values data = RuneConfigExt.GetRuneHeroConfig((int)rune_id);
                        if (data != null)
                        {
                            X_RuneV3_Hero.Data.Values hero_Data = data as X_RuneV3_Hero.Data.Values;
                            if (hero_Data != null)
                            {
                                int attrType = hero_Data.attr_type;
                                if (attrType == 0)
                                {
                                    continue;
                                }

                                int attrAddType = hero_Data.attr_add_type;
                                LFixed value = Fix.ToFix(hero_Data.attr_value);
                                LFixed size_value = attrAddType == E_Rune_Value_Type.PERCENT ? value / LFixed._100 : value;
                                AddSummonRuneValue(attrType, summonRateDatas, size_value, skinRatio, attrAddType);
                                cnt += size_value.L;
                            }
                        }
                    }
                }

                // Raising base HP does not raise current HP, so current is set to the new base
                // total and the summon starts at full health.
                if (Parent.HP != null)
                {
                    Parent.HP.SetCurrent(Parent.HP.GetBaseTotal());
                }
            }
        }

        /// <summary>
        /// Summon进来随机birth符文
        /// </summary>
        /// <param name="type"></param>
        /// <param name="summonRateDatas"></param>
        /// <param name="value"></param>
        /// <param name="skinRatio"></param>
        private void AddSummonRuneValue(int type, List<int> summonRateDatas, LFixed value, LFixed skinRatio, int fnValueType = E_Rune_Value_Type.ABSOLUTE)
        {
            // Summons only take attack and base HP. Every other attribute type matches no case and
            // is dropped.
            switch (type)
            {
                case E_Rune_Type.ADD_ATK:
                    // Worked example: value 0.15, rate 50 and skin ratio 0.05 give 0.15 * 50 / 100
                    // * 1.05 = 0.07875. Unlike InitRune, the skin factor is always applied; a zero
                    // ratio just multiplies by one.
                    value = value * (summonRateDatas[0]) / LFixed._100 * (LFixed.one + skinRatio);
                    RuneAddATK(value);
                    break;
                case E_Rune_Type.ADD_BASE_HP:
                    // Base HP uses the second rate and keeps the add type, so RuneAddBaseHp can
                    // turn a percent back to whole numbers.
                    value = value * (summonRateDatas[1]) / LFixed._100 * (LFixed.one + skinRatio);
                    RuneAddBaseHp(value, fnValueType);
                    break;
            }
        }

        /// <summary>
        /// 符文的属性相加
        /// </summary>
        public void InitRune(PbGameRuneV3Info runeData, int heroId, LFixed SkinRatio)
        {
            // Adds every bonus in the rune data through AddRuneValue, then sets HasInitRune and
            // refills HP. All targets add with +=, so calling this twice doubles every bonus. Null
            // rune data returns before any state changes.
            long cnt = 0;
            if (runeData == null)
                return;

            if (runeData.stage == 0)
            {
                List<uint> rune_level_list = runeData.level_list;
                for (int i = 0, cntI = rune_level_list.Count; i < cntI; ++i)
                {
                    int rune_culture_level = (int)rune_level_list[i];
                    int rune_array_id = i + 1;
                    // The culture level is added before slot lookup, so it counts even when every
                    // slot row is missing or has type zero.
                    TotalLevel += rune_culture_level;
                    // Example: a culture level of 17 yields slot levels [4,4,3,3,3,3], and each
                    // slot is looked up by array ID, hero ID and its own level.
                    List<int> rune_slot_level_list = GetRuneLevelList(rune_culture_level);

                    for (int j = 0, cntJ = rune_slot_level_list.Count; j < cntJ; ++j)
                    {
                        int rune_slot_level = rune_slot_level_list[j];

                        X_RuneV3_Occupation.Data.Values data = RuneConfigExt.GetRuneOccupationConfig(rune_array_id, heroId, rune_slot_level);

                        if (data != null)
                        {
                            int attrType = data.attr_type;
                            if (attrType == 0)
                            {
                                continue;
                            }

                            bool is_super = j == 5;
                            int attrAddType = data.attr_add_type;
                            LFixed value = is_super ? Fix.ToFix(data.super_attr_value) : Fix.ToFix(data.attr_value);
                            LFixed size_value = attrAddType == E_Rune_Value_Type.PERCENT ? value / LFixed._100 : value;
                            // Only a positive skin ratio scales the value; zero or negative leaves
                            // it unchanged. Example: 0.15 with ratio 0.05 becomes 0.1575.
                            if (SkinRatio > LFixed.zero)
                            {
                                size_value *= (LFixed.one + SkinRatio);
                            }
                            cnt += size_value.L;
                            AddRuneValue(attrType, size_value, attrAddType);
                        }
                    }
                }

            }
            else
            {
                List<uint> rune_id_list = runeData.rune_id_list;

                for (int j = 0, cntJ = rune_id_list.Count; j < cntJ; ++j)
                {
                    uint rune_id = rune_id_list[j];
                    X_RuneV3_Hero.Data.Values data = RuneConfigExt.GetRuneHeroConfig((int)rune_id);
                    if (data != null)
                    {
                        X_RuneV3_Hero.Data.Values hero_Data = data as X_RuneV3_Hero.Data.Values;
                        if (hero_Data != null)
                        {
                            int attrType = hero_Data.attr_type;
                            if (attrType == 0)
                            {
                                continue;
                            }
                            // Each rune with a nonzero attribute type adds the same config
                            // constant to TotalLevel. Skipped or missing runes add nothing.
                            TotalLevel += E_ConstantValue.GetIntValue(133);

                            int attrAddType = hero_Data.attr_add_type;
                            LFixed value = Fix.ToFix(hero_Data.attr_value);
                            LFixed size_value = attrAddType == E_Rune_Value_Type.PERCENT ? value / LFixed._100 : value;
                            if (SkinRatio > LFixed.zero)
                            {
                                size_value *= (LFixed.one + SkinRatio);
                            }
                            cnt += size_value.L;
                            AddRuneValue(attrType, size_value, attrAddType);
                        }
                    }
                }
            }
            // Set after both branches, so it is true even when no row produced a bonus.
            HasInitRune = true;
            if (Parent.HP != null)
            {
                // Same reason as for summons: base HP may have grown, so current HP is raised to
                // match and the entity starts full.
                Parent.HP.SetCurrent(Parent.HP.GetBaseTotal());
            }
        }

        /// <summary>
        /// 单个符文加具体的属性
        /// </summary>
        /// <param name="type">符文header表定义的attr_type字段</param>
        /// <param name="value">符文attr_value字段</param>
        private void AddRuneValue(int type, LFixed value, int addType = E_Rune_Value_Type.ABSOLUTE)
        {
            // The switch dispatches on the table's attr_type, and types with no case are ignored.
            // Most cases add to a ratio property on this object. Speed, crit, defense and HP go to
            // sibling property objects on Parent and do nothing when that object is null. Only
            // base HP uses the add type.
            switch (type)
            {
                case E_Rune_Type.ADD_ATK:
                    RuneAddATK(value);
                    break;
                case E_Rune_Type.ADD_SPEED:
                    RuneAddSpeed(value);
                    break;
                case E_Rune_Type.ADD_CRITICAL_RAND:
                    RuneAddCriticalRand(value);
                    break;
                case E_Rune_Type.ADD_DEFENSE:
                    RuneAddDefense(value);
                    break;
                case E_Rune_Type.ADD_BASE_HP:
                    RuneAddBaseHp(value, addType);
                    break;
                case E_Rune_Type.ADD_CRITICAL_POW:
                    RuneAddCriticalPow(value);
                    break;
                case E_Rune_Type.ADD_CURE_RATIO:
                    RuneAddCureRatio(value);
                    break;
                case E_Rune_Type.ADD_B_CURE_RATIO:
                    RuneAddBCureRatio(value);
                    break;
                case E_Rune_Type.ADD_SKILL_POWER_TIME_SPEED:
                    RuneAddPowerReloadSpeedR(value);
                    break;
                case E_Rune_Type.REDUCE_SKILL_CD:
                    RuneAddReduceCDRatio(value);
                    break;
                case E_Rune_Type.REDUCE_CTRL_TIME:
                    RuneAddReduceCtrlTime(value);
                    break;
                case E_Rune_Type.TIME_RECOVER_HP:
                    RuneAddTimeRecoverHp(value);
                    break;
                case E_Rune_Type.ADD_NORMAL_ATTACK:
                    SetRuneNormalAtkIncRatio(value);
                    break;
                case E_Rune_Type.ADD_SKILL_ATTACK:
                    SetRuneSkillAtkIncRatio(value);
                    break;
                case E_Rune_Type.ADD_ATTACK_TO_SHIELD:
                    SetRuneShieldInRatio(value);
                    break;
                case E_Rune_Type.REDUCE_NORMAL_ATK_HURT:
                    SetRuneReduceNormalAtkInRatio(value);
                    break;
                case E_Rune_Type.REDUCE_SKILL_RANGE_ATK_HURT:
                    SetRuneReduceSkillRangeAtkInRatio(value);
                    break;
                case E_Rune_Type.ADD_NORMAL_ATTACK_POWER:
                    SetRuneAddNmlPowerInRatio(value);
                    break;
                case E_Rune_Type.ADD_NORMAL_ATTACK_SUCK:
                    SetRuneADDNmlSuckInRatio(value);
                    break;
                case E_Rune_Type.ADD_SKILL_ATTACK_SUCK:
                    SetRuneADDSkillSuckInRatio(value);
                    break;
                case E_Rune_Type.ADD_ESCAPE_FIGHT_RECOVER:
                    SetRuneADDRecoverEscapeFightInRatio(value);
                    break;
                case E_Rune_Type.REDUCE_OTHER_TARGET_OUTPUT:
                    // The helper is built once. Later runes of the same type only raise the ratio,
                    // which the helper reads again each time it fires.
                    if (mDecreaseAtkLocic == null)
                    {
                        mDecreaseAtkLocic = new RuneDecreaseAtk(this);
                    }
                    SetRuneDecreaseOtherAtkInRatio(value);
                    break;
                case E_Rune_Type.REDUCE_OTHER_TARGET_RECOVER:
                    if (mDecreaseTargetRecoverLocic == null)
                    {
                        mDecreaseTargetRecoverLocic = new RuneDecreaseSelfRecover(this);
                    }
                    SetRuneDecreaseOtherRecoverInRatio(value);
                    break;
                case E_Rune_Type.ADD_AMP_DAMAGE:
                    if (mAddTargetHurtLocic == null)
                    {
                        mAddTargetHurtLocic = new RuneAddSelfHurt(this);
                    }
                    SetRuneAddOtherHurtInRatio(value);
                    break;
                case E_Rune_Type.REDUCE_SKILL_DAMAGE:
                    SetRuneReduceSkillAtkInRatio(value);
                    break;
            }
        }


        /// <summary>
        /// 符文-攻击力加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddATK(LFixed value)
        {
            // The attack bonus is not pushed to another property; it stays in RuneAtkIncRatio on
            // this object.
            SetRuneAtkIncRatio(value);
        }

        /// <summary>
        /// 符文-生命值加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddBaseHp(LFixed value, int addType = E_Rune_Value_Type.ABSOLUTE)
        {
            if (Parent.HP != null)
            {
                // InitRune divided percent values by 100, so they are multiplied back (0.15
                // becomes 15) before HP receives them along with the add type.
                if (addType == E_Rune_Value_Type.PERCENT)
                    value *= LFixed._100;
                Parent.HP.AddHpRatioElement(value, addType);
            }
        }

        /// <summary>
        /// 符文-暴击伤害加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddCriticalPow(LFixed value)
        {
            if (Parent.CriticleInfo != null)
            {
                // The critical-hit property stores the power bonus; with no such property on
                // Parent the bonus is lost.
                Parent.CriticleInfo.SetRunePow(value);
            }
        }

        /// <summary>
        /// 符文-暴击概率加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddCriticalRand(LFixed value)
        {
            if (Parent.CriticleInfo != null)
            {
                // The critical-hit chance goes to the same critical property through its separate
                // rate setter.
                Parent.CriticleInfo.SetRuneRand(value);
            }
        }

        /// <summary>
        /// 符文-护甲加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddDefense(LFixed value)
        {
            if (Parent.PDefenseInfo != null)
            {
                // The defense bonus is stored on the defense property, when Parent has one.
                Parent.PDefenseInfo.SetRuneDefense(value);
            }
        }

        /// <summary>
        /// 符文-移动速度加成
        /// </summary>
        /// <param name="value"></param>
        private void RuneAddSpeed(LFixed value)
        {
            if (Parent.SpeedData != null)
            {
                // The speed property adds the value up and multiplies it by base speed when it
                // recalculates speed.
                Parent.SpeedData.SetRuneSpeed(value);
            }
        }

        //回复效果加成
        public LFixed RuneCureRatio { get; private set; }
        /// <summary>
        /// Accumulates, so several cure runes sum their ratios.
        /// </summary>
        private void RuneAddCureRatio(LFixed value)
        {
            RuneCureRatio += value;
        }

        //能量恢复加成
        public LFixed RunePowerReloadSpeedR { get; private set; }
        private void RuneAddPowerReloadSpeedR(LFixed value)
        {
            RunePowerReloadSpeedR += value;
        }

        //减少技能CD时间
        public LFixed RuneReduceCDRatio { get; private set; }
        /// <summary>
        /// Public, so other code can also add to the total; this class only ever adds to it.
        /// </summary>
        public void RuneAddReduceCDRatio(LFixed value)
        {
            RuneReduceCDRatio += value;
        }

        //减少韧性值
        public LFixed RuneReduceCtrlTime { get; private set; }
        public void RuneAddReduceCtrlTime(LFixed value)
        {
            RuneReduceCtrlTime += value;
        }

        //回复效果加成
        public LFixed RuneBCureRatio { get; private set; }
        public void RuneAddBCureRatio(LFixed value)
        {
            RuneBCureRatio += value;
        }

        //缓慢回复值
        public LFixed RuneTimeRecoverHpValue { get; private set; }
        public void RuneAddTimeRecoverHp(LFixed value)
        {
            RuneTimeRecoverHpValue += value;
        }

        //全攻击伤害倍率
        public LFixed RuneAtkIncRatio { get; set; }
        /// <summary>
        /// Despite the Set prefix, each call adds to the current ratio. The property also has a
        /// public setter, so other code can overwrite the sum.
        /// </summary>
        public void SetRuneAtkIncRatio(LFixed value)
        {
            RuneAtkIncRatio += value;
        }

        //普通攻击伤害倍率
        public LFixed RuneNormalAtkIncRatio { get; set; }
        public void SetRuneNormalAtkIncRatio(LFixed value)
        {
            RuneNormalAtkIncRatio += value;
        }

        //技能攻击伤害倍率
        public LFixed RuneSkillAtkIncRatio { get; set; }
        public void SetRuneSkillAtkIncRatio(LFixed value)
        {
            RuneSkillAtkIncRatio += value;
        }

        //区域伤害转化为护盾倍率
        public LFixed RuneShieldInRatio { get; set; }
        public void SetRuneShieldInRatio(LFixed value)
        {
            RuneShieldInRatio += value;
        }

        //普攻伤害减免
        public LFixed RuneReduceNormalAtkInRatio { get; set; }
        public void SetRuneReduceNormalAtkInRatio(LFixed value)
        {
            RuneReduceNormalAtkInRatio += value;
        }

        //区域伤害减免
        public LFixed RuneReduceSkillRangeAtkInRatio { get; set; }
        public void SetRuneReduceSkillRangeAtkInRatio(LFixed value)
        {
        }

        //技能伤害减免
        public LFixed RuneReduceSkillAtkInRatio { get; set; }
        public void SetRuneReduceSkillAtkInRatio(LFixed value)
        {
            RuneReduceSkillAtkInRatio += value;
        }

        //普攻造成夺取怒气转化为输出倍率
        public LFixed RuneAddNmlPowerInRatio { get; set; }
        public void SetRuneAddNmlPowerInRatio(LFixed value)
        {
            RuneAddNmlPowerInRatio += value;
        }

        //普通攻击伤害吸血百分比
        public LFixed RuneADDNmlSuckInRatio { get; set; }
        public void SetRuneADDNmlSuckInRatio(LFixed value)
        {
            RuneADDNmlSuckInRatio += value;
        }

        //技能攻击伤害吸血百分比
        public LFixed RuneADDSkillSuckInRatio { get; set; }
        public void SetRuneADDSkillSuckInRatio(LFixed value)
        {
            RuneADDSkillSuckInRatio += value;
        }

        //脱战生命回复
        public LFixed RuneADDRecoverEscapeFightInRatio { get; set; }
        public void SetRuneADDRecoverEscapeFightInRatio(LFixed value)
        {
            RuneADDRecoverEscapeFightInRatio += value;
        }

        //减少目标输出伤害
        public LFixed RuneDecreaseOtherAtkInRatio { get; set; }
        /// <summary>
        /// Read by RuneDecreaseAtk each time it applies its buff, so increases after the helper is
        /// created still take effect.
        /// </summary>
        public void SetRuneDecreaseOtherAtkInRatio(LFixed value)
        {
            RuneDecreaseOtherAtkInRatio += value;
        }

        //减少目标治疗效果
        public LFixed RuneDecreaseOtherRecoverInRatio { get; set; }
        public void SetRuneDecreaseOtherRecoverInRatio(LFixed value)
        {
            // Read by RuneDecreaseSelfRecover when it builds its buff on a target.
            RuneDecreaseOtherRecoverInRatio += value;
        }

        //增加目标受到伤害
        public LFixed RuneAddOtherHurtInRatio { get; set; }
        public void SetRuneAddOtherHurtInRatio(LFixed value)
        {
            // Read by RuneAddSelfHurt when it builds its buff on a target.
            RuneAddOtherHurtInRatio += value;
        }

        /// <summary>
        /// 返回5个符文的等级
        /// </summary>
        /// <param name="TotalLev"> 符文五件等级之和</param>
        /// <returns></returns>
        public List<int> GetRuneLevelList(int TotalLev)
        {
            List<int> list = new List<int>();
            // Worked example with TotalLev 17: the base is 3 and the remainder 2, so the first two
            // slots become 4, giving [4,4,3,3,3].
            int runeBase = TotalLev / 5;  //平均等级
            list.Add(runeBase);
            list.Add(runeBase);
            list.Add(runeBase);
            list.Add(runeBase);
            list.Add(runeBase);
            int leftlevel = TotalLev % 5;
            for (int i = 0; i < leftlevel; ++i)
            {
                // The remainder, 0 to 4, goes one level each to the leading slots, so the five
                // entries always sum to TotalLev.
                list[i]++;
            }
            // A total under 5 gives a base of 0 and no sixth entry (4 gives [1,1,1,1,0]), so there
            // is no super slot. For 17 a sixth entry of 3 is added.
            if (runeBase > 0)
                list.Add(runeBase);
            return list;
        }

        /// <summary>
        /// After the base reset, each helper observer is disposed, which removes its notifier
        /// registration, and then nulled. The next AddRuneValue of that type therefore builds a
        /// fresh one.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (mDecreaseAtkLocic != null)
            {
                mDecreaseAtkLocic.Dispose();
                mDecreaseAtkLocic = null;
            }

            if (mDecreaseTargetRecoverLocic != null)
            {
                mDecreaseTargetRecoverLocic.Dispose();
                mDecreaseTargetRecoverLocic = null;
            }

            if (mAddTargetHurtLocic != null)
            {
                mAddTargetHurtLocic.Dispose();
                mAddTargetHurtLocic = null;
            }
        }

        /// <summary>
        /// After the base cleanup, releases the same three helpers as Reset, disposing each and
        /// clearing its field.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (!mDisposed)
            {
                mDisposed = true;

                if (mDecreaseAtkLocic != null)
                {
                    mDecreaseAtkLocic.Dispose();
                    mDecreaseAtkLocic = null;
                }
            }

            if (mDecreaseTargetRecoverLocic != null)
            {
                mDecreaseTargetRecoverLocic.Dispose();
                mDecreaseTargetRecoverLocic = null;
            }

            if (mAddTargetHurtLocic != null)
            {
                mAddTargetHurtLocic.Dispose();
                mAddTargetHurtLocic = null;
            }
        }

        /// <summary>
        /// Attribute codes that match attr_type in the rune config tables; AddRuneValue and
        /// AddSummonRuneValue dispatch on them.
        /// </summary>
        public class E_Rune_Type
        {
            public const int ADD_ATK = 1;
            public const int ADD_SPEED = 2;
            public const int ADD_CRITICAL_RAND = 3;
            public const int ADD_DEFENSE = 4;
            public const int ADD_BASE_HP = 5;
            public const int ADD_CRITICAL_POW = 6;
            public const int ADD_CURE_RATIO = 7;
            public const int ADD_B_CURE_RATIO = 8;
            public const int ADD_SKILL_POWER_TIME_SPEED = 9;
            public const int REDUCE_SKILL_CD = 10;
            public const int REDUCE_CTRL_TIME = 11;
            public const int TIME_RECOVER_HP = 12;
            public const int ADD_NORMAL_ATTACK = 13;
            public const int ADD_SKILL_ATTACK = 14;
            public const int ADD_ATTACK_TO_SHIELD = 15;
            public const int REDUCE_NORMAL_ATK_HURT = 16;
            public const int REDUCE_SKILL_RANGE_ATK_HURT = 17;
            public const int ADD_NORMAL_ATTACK_POWER = 18;
            public const int ADD_NORMAL_ATTACK_SUCK = 19;
            public const int ADD_SKILL_ATTACK_SUCK = 20;
            public const int ADD_ESCAPE_FIGHT_RECOVER = 21;
            public const int REDUCE_OTHER_TARGET_OUTPUT = 22;
            public const int REDUCE_OTHER_TARGET_RECOVER = 23;
            public const int ADD_AMP_DAMAGE = 24;
            public const int REDUCE_SKILL_DAMAGE = 25;
        }

        /// <summary>
        /// Codes for attr_add_type. PERCENT values are divided by 100 when read, and HP multiplies
        /// them back.
        /// </summary>
        public class E_Rune_Value_Type
        {
            public const int ABSOLUTE = 1;
            public const int PERCENT = 2;
        }
    }

    /// <summary>
    /// Registers on the owning entity's notifier for event "20". On each message it replaces buff
    /// 9020 on the entity in the message with one whose target value is the current
    /// RuneDecreaseOtherAtkInRatio scaled to units of 10000.
    /// </summary>
    public class RuneDecreaseAtk : System.IDisposable, IObserver
    {
        private bool mDisposed = false;

        private const int BUFF_ID = 9020;

        private KRuneInfo mParent;

        public RuneDecreaseAtk(KRuneInfo info)
        {
            mParent = info;
            // Construction needs Parent and its Entity in place, since registration happens right
            // away.
            FastNotifier notifier = mParent.Parent.Entity.KNotifier;
            notifier.Regist("20", this);
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;

                // The flag stops a second Remove, and the null check lets Dispose run even after
                // the owner has been detached.
                if (mParent != null && mParent.Parent != null)
                {
                    FastNotifier notifier = mParent.Parent.Entity.KNotifier;
                    notifier.Remove("20", this);
                }
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            OnAtkHurt(ref e);
        }

        private void OnAtkHurt(ref EventArgumentsF msg)
        {
            // The message parameter is taken as the hit entity; the as cast yields null for any
            // other type.
            KernalEntity target = msg.param as KernalEntity;

            KernalEntityModel targetModel = target.Model;

            KBuffData allBuffs = targetModel.AllBuffs;
            // Removing first keeps at most one copy of this buff on the target, and refreshes it
            // with the current ratio.
            allBuffs.RemoveByID(BUFF_ID);

            allBuffs.AddBuffWithoutSkillInfo(BUFF_ID, ExecuteBeforeAddBuff);
        }

        private void ExecuteBeforeAddBuff(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            // Scales the ratio to units of 10000 and rounds it, so 0.12 becomes 1200. The ratio is
            // read when the buff is added, so bonuses gained later apply on the next hit.
            buff.TargetValue = (mParent.RuneDecreaseOtherAtkInRatio * LFixed._10000).round;
        }
    }

    /// <summary>
    /// Works like RuneDecreaseAtk, but with buff 9021 and RuneAddOtherHurtInRatio as the target
    /// value.
    /// </summary>
    public class RuneAddSelfHurt : System.IDisposable, IObserver
    {
        private bool mDisposed = false;

        private const int BUFF_ID = 9021;

        private KRuneInfo mParent;

        public RuneAddSelfHurt(KRuneInfo info)
        {
            mParent = info;
            FastNotifier notifier = mParent.Parent.Entity.KNotifier;
            notifier.Regist("20", this);
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;

                if (mParent != null && mParent.Parent != null)
                {
                    FastNotifier notifier = mParent.Parent.Entity.KNotifier;
                    notifier.Remove("20", this);
                }
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            OnAtkHurt(ref e);
        }

        private void OnAtkHurt(ref EventArgumentsF msg)
        {
            KernalEntity target = msg.param as KernalEntity;

            KernalEntityModel targetModel = target.Model;

            KBuffData allBuffs = targetModel.AllBuffs;
            allBuffs.RemoveByID(BUFF_ID);

            allBuffs.AddBuffWithoutSkillInfo(BUFF_ID, ExecuteBeforeAddBuff);
        }

        private void ExecuteBeforeAddBuff(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            // Same scaling: a ratio of 0.05 gives a target value of 500.
            buff.TargetValue = (mParent.RuneAddOtherHurtInRatio * LFixed._10000).round;
        }
    }

    /// <summary>
    /// Works like RuneDecreaseAtk, but with buff 9019 and RuneDecreaseOtherRecoverInRatio as the
    /// target value.
    /// </summary>
    public class RuneDecreaseSelfRecover : System.IDisposable, IObserver
    {
        private bool mDisposed = false;

        private const int BUFF_ID = 9019;

        private KRuneInfo mParent;

        public RuneDecreaseSelfRecover(KRuneInfo info)
        {
            mParent = info;
            FastNotifier notifier = mParent.Parent.Entity.KNotifier;
            notifier.Regist("20", this);
        }

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;

                if (mParent != null && mParent.Parent != null)
                {
                    FastNotifier notifier = mParent.Parent.Entity.KNotifier;
                    notifier.Remove("20", this);
                }
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            OnAtkHurt(ref e);
        }

        private void OnAtkHurt(ref EventArgumentsF msg)
        {
            KernalEntity target = msg.param as KernalEntity;

            KernalEntityModel targetModel = target.Model;

            KBuffData allBuffs = targetModel.AllBuffs;
            allBuffs.RemoveByID(BUFF_ID);

            allBuffs.AddBuffWithoutSkillInfo(BUFF_ID, ExecuteBeforeAddBuff);
        }

        private void ExecuteBeforeAddBuff(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            // Same scaling: a ratio of 0.3 gives a target value of 3000.
            buff.TargetValue = (mParent.RuneDecreaseOtherRecoverInRatio * LFixed._10000).round;
        }
    }
}
