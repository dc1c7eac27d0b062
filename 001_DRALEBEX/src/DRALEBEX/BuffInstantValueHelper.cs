/*
 * Computes a buff's instant value from the X_Buff table, adding amounts that scale with the
 * caster's current stats. A buff's add_value text is parsed by ParseAddValueString into (property
 * type, amount) pairs. These are cached per buff ID in addValueCacheDic, which both public paths
 * create lazily and share. CalculateInstantValue then adds one scaled stat per pair and rounds the
 * total once. EscapeSkillInfoFormat reads the same cache to return one raw amount divided by 100
 * for a bracketed three-part string.
 */
using System;
using System.Collections.Generic;

using TBL;
using UnityEngine;
using X_Buff = TBL.X_Buff;
using X_PromotionProperty = TBL.X_PromotionProperty;

namespace DRALEBEX
{
    public static class BuffInstantValueHelper
    {
        /// <summary>
        /// Expects text like "[1001,0,2]": the brackets are stripped and exactly three
        /// comma-separated parts are required, otherwise the result is 0. The first part is the
        /// buff ID, the third selects a pair, and the middle part is not read. Example:
        /// "[1001,0,2]" with add_value "1,250;2,300" gives index 1, so 300 / 100f = 3.
        /// </summary>
        public static float EscapeSkillInfoFormat(string escapeString)
        {
            escapeString = escapeString.Replace("[", string.Empty).Replace("]", string.Empty);
            string[] result = escapeString.Split(',');
            if (result.Length != 3)
            {
                return 0;
            }

            int buffID;
            if (int.TryParse(result[0], out buffID))
            {
                X_Buff.Data.Values buffConfig;
                // On a miss TryGetValue leaves buffConfig null, and that null is how an unknown ID
                // is detected.
                X_Buff.Data.map.TryGetValue(buffID, out buffConfig);
                if (buffConfig == null)
                {
                    return 0;
                }

                int mtype;
                if (int.TryParse(result[2], out mtype))
                {
                    BuffAddValueInfo[] addValueInfos = null;

                    if (addValueCacheDic == null)
                    {
                        addValueCacheDic = new Dictionary<int, BuffAddValueInfo[]>();
                    }

                    // Uses the same cache as GetBuffTableInstantValue. A buff with an empty
                    // add_value is stored as null, so its config string is not checked again.
                    if (!addValueCacheDic.ContainsKey(buffID))
                    {
                        string addValueString = buffConfig.add_value;
                        if (string.IsNullOrEmpty(addValueString))
                        {
                            addValueCacheDic.Add(buffID, null);
                            return 0;
                        }

                        addValueInfos = ParseAddValueString(addValueString);
                        addValueCacheDic.Add(buffID, addValueInfos);
                    }

                    addValueInfos = addValueCacheDic[buffID];
                    // mtype is 1-based and picks the parsed pair by its position in add_value, not
                    // by its property type. A null cache entry or an out-of-range index yields 0.
                    int index = mtype - 1;
                    if (addValueInfos != null && index >= 0 && index < addValueInfos.Length)
                    {
                        return addValueInfos[index].addValue / 100f;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 返回buff配置表上面的瞬间属性值，并且根据当前施法者对象刷新属性
        /// </summary>
        public static int GetBuffTableInstantValue(int id, KernalEntity casterEntity, KSkillInfo skillInfo = null, KOpBuff opBuff = null)
        {
            // An unknown ID yields 0; otherwise the work is delegated to the config overload.
            X_Buff.Data.Values buffConfig;
            X_Buff.Data.map.TryGetValue(id, out buffConfig);
            if (buffConfig == null)
            {
                return 0;
            }
            return GetBuffTableInstantValue(buffConfig, casterEntity, skillInfo, opBuff);
        }

        /// <summary>
        /// 返回buff配置表上面的瞬间属性值，并且根据当前施法者对象刷新属性
        /// </summary>
        public static int GetBuffTableInstantValue(X_Buff.Data.Values buffConfig, KernalEntity casterEntity, KSkillInfo skillInfo = null, KOpBuff opBuff = null)
        {
            // instant_value is the base. With no caster it is returned unchanged before the cache
            // is touched, so no parse happens in that case.
            int result = buffConfig.instant_value;
            if (casterEntity == null)
            {
                return result;
            }

            if (addValueCacheDic == null)
            {
                addValueCacheDic = new Dictionary<int, BuffAddValueInfo[]>();
            }

            BuffAddValueInfo[] addValueInfos;
            // TryGetValue also succeeds for buffs cached as null, and CalculateInstantValue treats
            // a null array as having no additions.
            if (!addValueCacheDic.TryGetValue(buffConfig.id, out addValueInfos))
            {
                string addValueString = buffConfig.add_value;
                if (string.IsNullOrEmpty(addValueString))
                {
                    addValueCacheDic.Add(buffConfig.id, null);
                    return result;
                }

                addValueInfos = ParseAddValueString(addValueString);
                addValueCacheDic.Add(buffConfig.id, addValueInfos);
            }

            return CalculateInstantValue(result, addValueInfos, casterEntity, skillInfo, opBuff);
        }


        /// <summary>
        /// Turns add_value text into pairs in their written order; for example "1,1500;7，200"
        /// becomes (Attack,1500),(DamageReduce,200) once the full-width comma is replaced. Pieces
        /// whose first two parts are not integers are dropped, and parts after the second are
        /// ignored.
        /// </summary>
        private static BuffAddValueInfo[] ParseAddValueString(string addValueString)
        {
            // 防止策划改中文字体符
            addValueString = addValueString.Replace('，', ',').Replace('；', ';');

            // 先拆分
            var divideStringArray = addValueString.Split(';');

            // tempInfoList is scratch space shared by all calls and cleared each time. ToArray at
            // the end copies it, so the cached arrays never refer to the list itself.
            if (tempInfoList == null)
            {
                tempInfoList = new List<BuffAddValueInfo>();
            }
            tempInfoList.Clear();

            for (int i = 0; i < divideStringArray.Length; ++i)
            {
                string s = divideStringArray[i];
                if (string.IsNullOrEmpty(s))
                {
                    continue;
                }

                // A piece without a comma has no value and is skipped.
                var array = s.Split(',');
                if (array.Length < 2)
                {
                    continue;
                }

                int mtypeInt;
                if (int.TryParse(array[0], out mtypeInt))
                {
                    // The cast does not check the range, so an unknown type number is kept here
                    // and later contributes nothing in CalculateInstantValue.
                    EffectInstantValuePropertyType mtype = (EffectInstantValuePropertyType)mtypeInt;

                    // 填充参数值
                    int addValue;
                    if (int.TryParse(array[1], out addValue))
                    {
                        tempInfoList.Add(new BuffAddValueInfo(mtype, addValue));
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }
            return tempInfoList.ToArray();
        }

        /// <summary>
        /// Accumulates one LFixed term per pair and rounds only the sum, so fractional terms from
        /// several pairs combine before rounding. Null pairs and types without a case in the switch
        /// add nothing. With no pairs or no entity, instantValue comes back unchanged.
        /// </summary>
        private static int CalculateInstantValue(int instantValue, BuffAddValueInfo[] addValueInfos, KernalEntity kernalEntity, KSkillInfo skillInfo, KOpBuff opBuff)
        {
            if (addValueInfos == null || addValueInfos.Length == 0 || kernalEntity == null)
            {
                return instantValue;
            }

            // The sum starts from zero in fixed point so each term can be added without converting
            // back to int.
            LFixed effectValue = LFixed.zero;
            for (int i = 0; i < addValueInfos.Length; ++i)
            {
                BuffAddValueInfo info = addValueInfos[i];
                if (info == null)
                {
                    continue;
                }

                switch (info.type)
                {
                    case EffectInstantValuePropertyType.Attack:
                        effectValue += GetAddValueEffectByBaseAttack(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.MaximumHp:
                        effectValue += GetAddValueEffectByMaximumHp(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.RemainderHp:
                        effectValue += GetAddValueEffectByRemainderHp(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.LostHp:
                        effectValue += GetAddValueEffectByLostHp(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.CriticalHitPercent:
                        effectValue += GetAddValueEffectByCriticalHitPercent(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.CriticalHitMultiplier:
                        effectValue += GetAddValueEffectByCriticalMultiplier(info.addValue, kernalEntity);
                        break;
                    case EffectInstantValuePropertyType.DamageReduce:
                        effectValue += GetAddValueEffectByDamageReduce(info.addValue, kernalEntity, skillInfo, opBuff);
                        break;
                    case EffectInstantValuePropertyType.MoveSpeed:
                        effectValue += GetAddValueEffectByMoveSpeed(info.addValue, kernalEntity);
                        break;
                }
            }

            return instantValue + effectValue.round;
        }

        /// <summary>
        /// Base attack comes from the X_PromotionProperty row whose heroID and level match the
        /// caster's hero config ID and current level. The row is found by a linear scan in which
        /// the first match wins, and no match gives zero.
        /// </summary>
        private static LFixed GetAddValueEffectByBaseAttack(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.PromotionInfo == null)
            {
                return LFixed.zero;
            }

            var heroConfigID = kernalEntity.Model.ConfigData.HeroConfig.id;
            var heroLevel = kernalEntity.Model.ExpInfo.Level;
            var heroConfigList = X_PromotionProperty.Data.list;
            X_PromotionProperty.Data.Values heroConfig = null;
            for (int i = 0; i < heroConfigList.Count; i++)
            {
                var config = heroConfigList[i];
                if (heroConfigID == config.heroID && heroLevel == config.level)
                {
                    heroConfig = config;
                    break;
                }
            }

            if (heroConfig == null)
            {
                return LFixed.zero;
            }

            int baseAttack = heroConfig.base_attack;

            // addValue is turned into a fixed-point value and divided by LFixed._10000 before it
            // scales baseAttack.
            return baseAttack * (Fix.ToFix(addValue) / LFixed._10000);
        }

        private static LFixed GetAddValueEffectByMaximumHp(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.HP == null)
            {
                return LFixed.zero;
            }

            // The scaled quantity is HP.BaseMaxHp.
            var baseMaxHp = kernalEntity.Model.HP.BaseMaxHp;

            return baseMaxHp * (addValue / LFixed._10000);
        }

        private static LFixed GetAddValueEffectByRemainderHp(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.HP == null)
            {
                return LFixed.zero;
            }

            var currentHp = kernalEntity.Model.HP.Current;

            // Uses the caster's HP at the moment of the call, so the same buff yields different
            // values as HP changes.
            return currentHp * (addValue / LFixed._10000);
        }
        private static LFixed GetAddValueEffectByLostHp(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.HP == null)
            {
                return LFixed.zero;
            }

            // Lost HP is measured against BaseMaxHp, as BaseMaxHp minus Current.
            LFixed lostHp = kernalEntity.Model.HP.BaseMaxHp - kernalEntity.Model.HP.Current;

            return lostHp * (addValue / LFixed._10000);
        }

        private static LFixed GetAddValueEffectByCriticalHitPercent(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.CriticleInfo == null)
            {
                return LFixed.zero;
            }

            // CriticleInfo.CurrentRand is the value scaled for this property type.
            var criticalHitPercent = kernalEntity.Model.CriticleInfo.CurrentRand;

            return criticalHitPercent * (addValue / LFixed._10000);
        }

        private static LFixed GetAddValueEffectByCriticalMultiplier(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.CriticleInfo == null)
            {
                return LFixed.zero;
            }

            // CriticleInfo.CurrentPow is the value scaled for this property type.
            var critcalMultiplier = kernalEntity.Model.CriticleInfo.CurrentPow;

            return critcalMultiplier * (addValue / LFixed._10000);
        }

        /// <summary>
        /// Scales the sum of physical defense Current, RuneDefense and the mBuffValue of each
        /// SPECIFIED_SKILL_INCREASE buff on the caster. When skillInfo is given, only buffs whose
        /// CheckImpactSkill accepts its SkillID count. With no skillInfo, every such buff counts.
        /// </summary>
        private static LFixed GetAddValueEffectByDamageReduce(int addValue, KernalEntity kernalEntity, KSkillInfo skillInfo, KOpBuff opbuff)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.PDefenseInfo == null)
            {
                return LFixed.zero;
            }

            var pdef = kernalEntity.Model.PDefenseInfo;
            LFixed damageReduce = Fix.ToFix(0);
            damageReduce += pdef.Current;
            damageReduce += pdef.RuneDefense;

            if (kernalEntity.Model.AllBuffs != null)
            {
                var allBuffData = kernalEntity.Model.AllBuffs;
                var configBuffSpecialReduce = allBuffData.GetBuffByType(E_BuffType.SPECIFIED_SKILL_INCREASE);
                if (configBuffSpecialReduce != null)
                {
                    for (int j = 0; j < configBuffSpecialReduce.Count; ++j)
                    {
                        KOpBuff ConfigSpecialReduce = configBuffSpecialReduce[j];
                        if (ConfigSpecialReduce == null)
                        {
                            // Null entries in the buff list are skipped rather than ending the
                            // sum.
                            continue;
                        }

                        if (skillInfo != null
                            && !ConfigSpecialReduce.CheckImpactSkill(skillInfo.SkillID))
                        {
                            continue;
                        }

                        damageReduce += ConfigSpecialReduce.mBuffValue;
                    }
                }
            }

            return damageReduce * (addValue / LFixed._10000);
        }

        private static LFixed GetAddValueEffectByMoveSpeed(int addValue, KernalEntity kernalEntity)
        {
            if (kernalEntity.Model == null || kernalEntity.Model.SpeedData == null)
            {
                return LFixed.zero;
            }

            // Scales SpeedData.CurrentSpeed as read at the moment of the call.
            var currentSpeed = kernalEntity.Model.SpeedData.CurrentSpeed;

            return currentSpeed * (addValue / LFixed._10000);
        }

        /// <summary>
        /// Numbers used as the first field of each add_value pair. ParseAddValueString casts table
        /// integers directly to this type, so these values have to match the table data.
        /// </summary>
        private enum EffectInstantValuePropertyType
        {
            Attack = 1,
            MaximumHp = 2,
            RemainderHp = 3,
            LostHp = 4,
            CriticalHitPercent = 5,
            CriticalHitMultiplier = 6,
            DamageReduce = 7,
            MoveSpeed = 8,
        }

        /// <summary>
        /// One parsed add_value pair: the caster stat to scale, and the raw integer amount. The
        /// amount is later divided by LFixed._10000, or by 100 in EscapeSkillInfoFormat.
        /// </summary>
        private class BuffAddValueInfo
        {
            public EffectInstantValuePropertyType type;
            public int addValue;
            public BuffAddValueInfo(EffectInstantValuePropertyType type, int addValue)
            {
                this.type = type;
                this.addValue = addValue;
            }
        }
        /// <summary>
        /// Created on first use and maps buff ID to its parsed pairs, where null means the buff has
        /// no add_value. Nothing here removes entries, so each buff's text is parsed at most once
        /// while the process runs.
        /// </summary>
        private static Dictionary<int, BuffAddValueInfo[]> addValueCacheDic;
        private static List<BuffAddValueInfo> tempInfoList;
    }

}
