/*
 * Applies card effects to an entity model's skills, power bars and buffs, choosing the behaviour
 * from each record's fn_type constant. Equip-time effects are pushed once through
 * EquipHeroNumericalCardEffect. It records the IDs it can undo, so that
 * DischargeHeroNumericalCardEffect can reverse them from the same list. The battle-time hooks
 * GetCardValue, ModificationBuffList, FinishedRemoveBuffList and ResetBuffElapsedTime find the
 * caster's card by effect ID. All but FinishedRemoveBuffList resolve a hero caster to its parent
 * entity first. Per-level values are read as card_level_effect[level - 1], and several types
 * divide the table integer by 1000 or 100 before use.
 */
using System.Collections.Generic;
using TBL;
using X_Buff = TBL.X_Buff;
using X_CardEffect = TBL.X_CardEffect;

namespace DRALEBEX
{
    /// <summary>
    /// 卡牌管理
    /// </summary>
    public class KCardUtil
    {
        #region 内部功能类型
        #region 卡牌相关

        /// <summary> 修正：短时间提升/下降类型, 百分比 </summary>
        public const int PERCENT = 1;
        /// <summary> 修正：短时间提升/下降类型, 绝对值(如果是缩短时间buff,需要先转成秒) </summary>
        public const int ABSOLUTE = 2;
        /// <summary> 修正：即时加成，替换增益类型 </summary>
        public const int ADD_BUFF_REPLACE_INSTANT_VALUE = 3;
        /// <summary> 修正：即时加成, 替换增益类型, 百分比 </summary>
        public const int ADD_BUFF_REPLACE_INSTANT_VALUE_P = 4;
        /// <summary> 修正：战力条上限 </summary>
        public const int ADD_POWER_UPPER_LIMIT = 5;
        /// <summary> 修正：总增加时间，增益替换类型 </summary>
        public const int ADD_BUFF_REPLACE_DURING = 6;
        /// <summary> 修正：战力条充能速度，百分比 </summary>
        public const int ADD_POWER_RELOAD_SPEED_P = 7;
        /// <summary> 修正：击中技能类型 </summary>
        public const int HIT_REDUCE_CD = 8;
        /// <summary> 修正：击杀技能类型 </summary>
        public const int KILL_REDUCE_CD = 9;
        /// <summary> 修正：立即缩短技能最大CD好，持续生效战斗类型 </summary>
        public const int REDUCE_SKILL_MAX_CD = 10;
        /// <summary> 修正：吸血、溅射等比例 </summary>
        public const int MODIFICATION_BUFF_SUCK_RATIO = 11;
        /// <summary> 修正：Buff持续时间，绝对值 </summary>
        public const int MODIFICATION_BUFF_DURING = 12;
        /// <summary> 修正：原始值百分比提升值 </summary>
        public const int ORIGINAL_PERCENT = 13;
        /// <summary> 修正：增益已经过的时间 </summary>
        public const int RESET_BUFF_ELAPSED_TIME = 14;
        /// <summary> 修正：移除额外加的增益 </summary>
        public const int REMOVE_ADD_BUFF = 15;
        /// <summary> 绝对值，不做缩放 </summary>
        public const int ABSOLUTE_INT = 16;
        /// <summary> 添加技能的施放距离 </summary>
        public const int ADD_SKILL_RANGE = 17;
        /// <summary> 添加技能的最大cd时间，不受hit和kill的影响 </summary>
        public const int ADD_SKILL_MAX_CD = 18;
        /// <summary> 更换英雄的技能 </summary>
        public const int SWOP_HERO_INIT_SKILL = 19;
        /// <summary> 更换技能的选中光圈大小 </summary>
        public const int ADD_SKILL_SELECT_RADUIS = 20;
        /// <summary>替换玩家可用的技能，在触控界面上增加对应的按钮：具体走技能介绍，使用技能的相关逻辑 </summary>
        public const int ReplaceSkillCanUseInControl = 21;
        /// <summary>恢复吸血 </summary>
        public const int ADD_BUFF_COMBO_TIMES_REPLACE_INSTANT_VALUE = 22;
        /// <summary> 添加技能的选中光圈大小 </summary>
        public const int ADD_SKILL_SELECT_WIDTH = 23;
        /// <summary>护盾技能可以恢复生命值</summary>
        public const int SHIELD_ADD_HP = 24;

        #endregion
        #endregion

        public KCardUtil()
        {

        }

        #region 卡牌调用方法

        #region 玩家生存情况下的调整效果

        /// <summary>
        /// 玩家的数值改变类卡牌在初始化的时候发挥效果, 并且不是只有出兵升级的时候才会出发, 所以必须是进游戏就发挥效果
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="equipList"></param>
        public void EquipHeroNumericalCardEffect(KernalEntityModel gm, ref List<int> equipList)
        {
            // The list is cleared first, so it only holds IDs from this pass. Only the power upper
            // limit and power reload speed cases add to it, and only when the effect found its
            // power bar.
            equipList.Clear();
            List<KBattleCardRecord> cs = gm.CardInfo.Cards;
            for (int i = 0, cnt = cs.Count; i < cnt; ++i)
            {
                KBattleCardRecord kcr = cs[i];
                // Slots with CardID 0, or with lists not built by Init, are skipped.
                if (kcr.CardID != 0 && kcr.CEIDList != null && kcr.CERecordList != null)
                {
                    for (int j = 0, jMax = kcr.CERecordList.Count; j < jMax; ++j)
                    {
                        X_CardEffect.Data.Values record = kcr.CERecordList[j];
                        switch (record.fn_type)
                        {
                            // Types 6, 8 and 9 are recognised but do nothing at equip time; fn
                            // types with no case are ignored.
                            case ADD_BUFF_REPLACE_DURING:
                                break;
                            case HIT_REDUCE_CD:
                                break;
                            case KILL_REDUCE_CD:
                                break;
                            case ADD_POWER_UPPER_LIMIT:
                                if (AddPowerUpperLimit(gm, record, kcr.Level))
                                {
                                    equipList.Add(record.id);
                                }
                                break;
                            case ADD_POWER_RELOAD_SPEED_P:
                                if (AddPowerReloadSpeedP(gm, record, kcr.Level))
                                {
                                    equipList.Add(record.id);
                                }
                                break;
                            // The skill helpers from here on change skill data directly and their
                            // results are never added to equipList, so the discharge pass does not
                            // reverse them.
                            case REDUCE_SKILL_MAX_CD:
                                // 立即减少技能cd
                                ReduceSkillMaxCD(gm, record, kcr.Level);
                                break;
                            case ADD_SKILL_MAX_CD:
                                // 立即增加技能cd
                                AddSkillMaxCD(gm, record, kcr.Level);
                                break;
                            case ADD_SKILL_SELECT_RADUIS:
                                // 增加技能的选中光圈
                                AddSkillSelectRadius(gm, record, kcr.Level);
                                break;
                            case ADD_SKILL_SELECT_WIDTH:
                                // 增加技能的选中光圈的宽度
                                AddSkillSelectWidth(gm, record, kcr.Level);
                                break;
                            case ADD_SKILL_RANGE:
                                // 增加技能的施放距离
                                AddSkillFireRadius(gm, record, kcr.Level);
                                break;
                            case SWOP_HERO_INIT_SKILL:
                                // 更换英雄的初始技能
                                ReplaceSkill(gm, record, kcr.Level);
                                break;
                                //SHIELD_ADD_HP不需要在这边运行
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 卸下玩家已装备的数值改变类卡牌效果
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="equipList"></param>
        public void DischargeHeroNumericalCardEffect(KernalEntityModel gm, List<int> equipList)
        {
            // Each recorded ID is looked up again through the current cards. If that card or
            // record is gone, the effect is not reversed. The list is emptied at the end either
            // way.
            for (int i = 0, cnt = equipList.Count; i < cnt; ++i)
            {
                int effectID = equipList[i];
                KBattleCardRecord kcr = gm.CardInfo.GetBattleCard(effectID);
                if (kcr != null && kcr.CERecordList != null)
                {
                    X_CardEffect.Data.Values record = kcr.GetEffectRecord(effectID);
                    // Only the power upper limit, power reload speed and skill max CD types are
                    // reversed; other types stay applied.
                    switch (record.fn_type)
                    {
                        case ADD_POWER_UPPER_LIMIT:
                            RemovePowerUpperLimit(gm, record);
                            break;
                        case ADD_POWER_RELOAD_SPEED_P:
                            RemovePowerReloadSpeedP(gm, record);
                            break;
                        case REDUCE_SKILL_MAX_CD:
                            RemoveReduceSkillMaxCD(gm, record);
                            break;
                    }
                }
            }
            equipList.Clear();
        }

        /// <summary>
        /// Stores the level's value as the skill's select radius. Returns false in every case, so
        /// the equip pass never records it.
        /// </summary>
        private bool AddSkillSelectRadius(KernalEntityModel gm, X_CardEffect.Data.Values record, int cardLevel)
        {
            if (record.skill_id != 0)
            {
                KSkillInfo info = gm.SkillStatusInfo.GetSkillInfoBySkillID(record.skill_id);
                if (info != null)
                {
                    info.CardSelectRadius = Fix.ToFix(record.card_level_effect[cardLevel - 1]);
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern as the radius helper, writing CardSelectWidth instead.
        /// </summary>
        private bool AddSkillSelectWidth(KernalEntityModel gm, X_CardEffect.Data.Values record, int cardLevel)
        {
            if (record.skill_id != 0)
            {
                KSkillInfo info = gm.SkillStatusInfo.GetSkillInfoBySkillID(record.skill_id);
                if (info != null)
                {
                    info.CardSelectWidth = Fix.ToFix(record.card_level_effect[cardLevel - 1]);
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern again, writing CardFireRadius; a skill_id of 0 or an unknown skill changes
        /// nothing.
        /// </summary>
        private bool AddSkillFireRadius(KernalEntityModel gm, X_CardEffect.Data.Values record, int cardLevel)
        {
            if (record.skill_id != 0)
            {
                KSkillInfo info = gm.SkillStatusInfo.GetSkillInfoBySkillID(record.skill_id);
                if (info != null)
                {
                    info.CardFireRadius = Fix.ToFix(record.card_level_effect[cardLevel - 1]);
                }
            }
            return false;
        }

        /// <summary>
        /// 更换英雄的初始技能框中的英雄
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="record"></param>
        /// <param name="cardLevel"></param>
        /// <returns></returns>
        private bool ReplaceSkill(KernalEntityModel gm, X_CardEffect.Data.Values record, int cardLevel)
        {
            // Hands skill_id and the level's table value to ChangeCtrlSkill; a skill_id of 0 means
            // no replacement.
            if (record.skill_id != 0)
            {
                gm.SkillStatusInfo.ChangeCtrlSkill(record.skill_id, record.card_level_effect[cardLevel - 1]);
            }
            return false;
        }

        /// <summary>
        /// 施加战力条上限类型的卡牌效果
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="record"></param>
        /// <param name="cardLevel"></param>
        /// <returns></returns>
        private bool AddPowerUpperLimit(KernalEntityModel gm, X_CardEffect.Data.Values record, int cardLevel)
        {
            // CardValue is set before UpdateMaxValue so that the new maximum includes it. Returns
            // true only when the power bar exists, which is what makes the caller record the
            // effect.
            if (record.power_id != 0 && gm.SkillStatusInfo != null)
            {
                KSkillPowerInfo pinfo = gm.SkillStatusInfo.GetPowerInfo(record.power_id);
                if (pinfo != null)
                {
                    pinfo.CardValue = Fix.ToFix(record.card_level_effect[cardLevel - 1]);
                    pinfo.UpdateMaxValue();

                    if (pinfo.PowerID == 1)
                    {
                        // 如果是初始回兽魂，只改变上限
                        // 更改玩家的回兽魂效果导致玩家当前的回兽魂暴增到上限, 属于非正常情况, 忽略
                        pinfo.SetCurrent(LFixed.zero);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 战斗结束的时候，进行还原
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="record"></param>
        private void RemovePowerUpperLimit(KernalEntityModel gm, X_CardEffect.Data.Values record)
        {
            // Sets CardValue back to zero and recomputes the maximum. This check also requires
            // ConfigData and HeroConfig, unlike the apply path, so without them the card value
            // stays in place.
            if (record.power_id != 0 && gm.SkillStatusInfo != null && gm.ConfigData != null && gm.ConfigData.HeroConfig != null)
            {
                KSkillPowerInfo pinfo = gm.SkillStatusInfo.GetPowerInfo(record.power_id);
                if (pinfo != null)
                {
                    pinfo.CardValue = LFixed.zero;
                    pinfo.UpdateMaxValue();
                }
            }
        }

        /// <summary>
        /// Unlike the other helpers, the raw table integer is stored without Fix conversion. Both
        /// the power bar and its time logic must exist; otherwise this returns false and nothing is
        /// recorded.
        /// </summary>
        private bool AddPowerReloadSpeedP(KernalEntityModel gm, X_CardEffect.Data.Values effectRecord, int cardLevel)
        {
            if (effectRecord.power_id != 0 && gm.SkillStatusInfo != null)
            {
                KSkillPowerInfo pInfo = gm.SkillStatusInfo.GetPowerInfo(effectRecord.power_id);
                if (pInfo != null)
                {
                    KPowerLogicTime timePower = pInfo.GetPowerTimeLogic();
                    if (timePower != null)
                    {
                        timePower.CardValue = effectRecord.card_level_effect[cardLevel - 1];
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Undoes the reload-speed effect through ResetB on the bar's time logic, rather than by
        /// writing CardValue back.
        /// </summary>
        private void RemovePowerReloadSpeedP(KernalEntityModel gm, X_CardEffect.Data.Values record)
        {
            if (record.power_id != 0 && gm.SkillStatusInfo != null)
            {
                KSkillPowerInfo pInfo = gm.SkillStatusInfo.GetPowerInfo(record.power_id);
                if (pInfo != null)
                {
                    KPowerLogicTime timePower = pInfo.GetPowerTimeLogic();
                    if (timePower != null)
                    {
                        timePower.ResetB();
                    }
                }
            }
        }

        /// <summary>
        /// 采取固定减少技能最大CD的策略
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="effectRecord"></param>
        /// <param name="cardLevel"></param>
        private void ReduceSkillMaxCD(KernalEntityModel gm, X_CardEffect.Data.Values effectRecord, int cardLevel)
        {
            // The table value is divided by 1000 before the subtraction. The result is measured
            // from the table cd rather than the current maximum, so applying it twice does not
            // stack. Example: cd 10 and effect 2000 give 10 - 2 = 8.
            if (effectRecord.skill_id != 0)
            {
                KSkillInfo skillInfo = gm.SkillStatusInfo.GetSkillInfoBySkillID(effectRecord.skill_id);
                if (skillInfo != null)
                {
                    KSkillCDLogic cdLogic = skillInfo.CD;
                    if (cdLogic != null && skillInfo.Record != null)
                    {
                        LFixed reduceNum = Fix.ToFix(skillInfo.Record.cd) - Fix.ToFix(effectRecord.card_level_effect[cardLevel - 1]) / (LFixed)1000;
                        cdLogic.SetMaxCD(reduceNum);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the maximum to the table cd, dropping any card change to it.
        /// </summary>
        private void RemoveReduceSkillMaxCD(KernalEntityModel gm, X_CardEffect.Data.Values effectRecord)
        {
            if (effectRecord.skill_id != 0)
            {
                KSkillInfo skillInfo = gm.SkillStatusInfo.GetSkillInfoBySkillID(effectRecord.skill_id);
                if (skillInfo != null)
                {
                    KSkillCDLogic cdLogic = skillInfo.CD;
                    if (cdLogic != null && skillInfo.Record != null)
                    {
                        cdLogic.SetMaxCD(Fix.ToFix(skillInfo.Record.cd));
                    }
                }
            }
        }
        /// <summary>
        /// 采取固定增加技能最大CD的策略
        /// </summary>
        /// <param name="gm"></param>
        /// <param name="effectRecord"></param>
        /// <param name="cardLevel"></param>
        private void AddSkillMaxCD(KernalEntityModel gm, X_CardEffect.Data.Values effectRecord, int cardLevel)
        {
            // Mirror of ReduceSkillMaxCD: cd 10 and effect 2000 give 10 + 2 = 12. It is also based
            // on the table cd, so repeated calls do not stack.
            if (effectRecord.skill_id != 0)
            {
                KSkillInfo skillInfo = gm.SkillStatusInfo.GetSkillInfoBySkillID(effectRecord.skill_id);
                if (skillInfo != null)
                {
                    KSkillCDLogic cdLogic = skillInfo.CD;
                    if (cdLogic != null && skillInfo.Record != null)
                    {
                        LFixed addNum = Fix.ToFix(skillInfo.Record.cd) + Fix.ToFix(effectRecord.card_level_effect[cardLevel - 1]) / (LFixed)1000;
                        cdLogic.SetMaxCD(addNum);
                    }
                }
            }
        }

        #endregion

        #region 已经执行后激活的效果

        /// <summary>
        /// 用卡牌去修正技能对buff的作用值, 如果卡牌没有修正效果, 它返回原始值
        /// </summary>
        /// <param name="effectID"></param>
        /// <param name="skillCaster"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public LFixed GetCardValue(int effectID, KernalEntity skillCaster, LFixed value)
        {
            // A hero's card data lives on its parent entity, so a hero caster is resolved through
            // ParentEntity.Lock() before the lookup.
            KernalEntityModel casterModel = null;
            if (skillCaster != null)
            {
                if (skillCaster.EntityType == E_KernalEntityType.HERO)
                {
                    casterModel = skillCaster.ParentEntity.Lock().Model;
                }
                else
                {
                    casterModel = skillCaster.Model;
                }
            }

            if (casterModel != null)
            {
                var card = casterModel.CardInfo.GetBattleCard(effectID);
                // Level 0 is rejected here because the table is indexed from level 1.
                if (card != null && card.Level != 0 && card.CERecordList != null)
                {
                    X_CardEffect.Data.Values record = card.GetEffectRecord(effectID);
                    int config = record.card_level_effect[card.Level - 1];
                    // Worked cases with value 200 and config 20: PERCENT gives 200 + 200 * 0.2 =
                    // 240, and ORIGINAL_PERCENT gives 200 * 0.2 = 40. ABSOLUTE ignores value and
                    // gives config / 1000, so 1500 gives 1.5. ABSOLUTE_INT returns config
                    // unchanged. The radius and range types add config to value.
                    switch (record.fn_type)
                    {
                        case PERCENT:
                            //直接施加卡牌的效果
                            return CalPercentValue(value, config);
                        case ABSOLUTE:
                            return CalAbsoluteValue(config);
                        case ORIGINAL_PERCENT:
                            return CalOriginalPercentValue(value, config);
                        case ABSOLUTE_INT:
                            return Fix.ToFix(config);
                        case ADD_SKILL_SELECT_RADUIS:
                            return value + Fix.ToFix(config);
                        case ADD_SKILL_RANGE:
                            return value + Fix.ToFix(config);
                    }
                }
            }
            // Reached with no caster, no matching card, or an fn type without a case; the input
            // then passes through unchanged.
            return value;
        }

        /// <summary>
        /// 此方法仅供造成伤害后调用, 不然可能会影响到已经剩余buff对伤害的计算 (除非你确定没有冲突)
        /// </summary>
        /// <param name="effectID"></param>
        /// <param name="target"></param>
        /// <param name="caster"></param>
        /// <param name="removeBuffList"></param>
        public void FinishedRemoveBuffList(int effectID, KernalEntity target, KernalEntity caster, List<int> removeBuffList)
        {
            if (!ModificationPrepareCheckEntity(target, caster))
            {
                return;
            }

            KernalEntityModel casterModel = caster.Model;
            KernalEntityModel targetModel = target.Model;
            // The card lookup uses caster.Model directly, with no hero-to-parent step. The card's
            // own removal runs first, and the caller's removeBuffList is still applied afterwards
            // whether or not a card matched.
            var card = casterModel.CardInfo.GetBattleCard(effectID);
            if (card != null && card.CERecordList != null)
            {
                X_CardEffect.Data.Values record = card.GetEffectRecord(effectID);
                if (record != null)
                {
                    // A finished_remove_buff of 0 means the card asks for no removal.
                    if (record.finished_remove_buff != 0)
                    {
                        RemoveBuff(targetModel, record.finished_remove_buff);
                    }
                }
            }

            //处理技能、效果需要移除的buff
            RemoveBuff(targetModel, removeBuffList);
        }

        /// <summary>
        /// Removes only the first buff with this ID that HasBuff finds. ForceRemove is set before
        /// the buff leaves the container.
        /// </summary>
        void RemoveBuff(KernalEntityModel model, int buffID)
        {
            KBuffData pdata = model.AllBuffs;
            KOpBuff buff = HasBuff(pdata, buffID);
            if (buff != null)
            {
                buff.ForceRemove = true;
                pdata.Remove(buff);
            }
        }

        /// <summary>
        /// One matching buff is removed per listed ID; IDs not present on the target are skipped.
        /// </summary>
        void RemoveBuff(KernalEntityModel model, List<int> buffs)
        {
            KBuffData pdata = model.AllBuffs;
            for (int i = 0, iMax = buffs.Count; i < iMax; ++i)
            {
                int tbuff = buffs[i];
                KOpBuff buff = HasBuff(pdata, tbuff);
                if (buff != null)
                {
                    buff.ForceRemove = true;
                    pdata.Remove(buff);
                }
            }
        }

        /// <summary>
        /// Searches only the bucket for the buff's buff_type from the table, so an ID with no
        /// X_Buff row returns null without scanning. Null slots in the bucket are skipped, and the
        /// first ID match wins.
        /// </summary>
        KOpBuff HasBuff(KBuffData D, int id)
        {
            X_Buff.Data.map.TryGetValue(id, out X_Buff.Data.Values value);
            if (value == null)
            {
                return null;
            }

            int type = value.buff_type;
            XFragmentList<KOpBuff> attrs = D.GetBuffByType(type);
            if (attrs != null && attrs.Count > 0)
            {
                for (int i = 0; i < attrs.Count; ++i)
                {
                    KOpBuff b = attrs[i];
                    if (b == null) continue;
                    if (b.BuffId == id)
                    {
                        return b;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 检测是否可以进入某个卡牌效果
        /// </summary>
        /// <param name="target"></param>
        /// <param name="caster"></param>
        /// <returns></returns>
        bool ModificationPrepareCheckEntity(KernalEntity target, KernalEntity caster)
        {
            // Returns false for a null target, a target without a model, or a null caster.
            if (target == null)
            {
                return false;
            }
            if (target.Model == null)
            {
                return false;
            }
            if (caster == null)
            {
                return false;
            }
            if (target.Model == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 一个游戏模式下只能有一个同类型的卡牌，如果有不同级别的同种卡牌，最终只执行了第一级的玩意
        /// </summary>
        /// <param name="cardEffectID"></param>
        /// <param name="casterModel"></param>
        /// <param name="buffList"></param>
        /// <param name="efRecord"></param>
        /// <returns></returns>
        KBattleCardRecord GetCardRecord(int cardEffectID, KernalEntityModel casterModel, List<KOpBuff> buffList, out X_CardEffect.Data.Values efRecord)
        {
            KBattleCardRecord card = casterModel.CardInfo.GetBattleCard(cardEffectID);
            if (card != null)
            {
                efRecord = card.GetEffectRecord(cardEffectID);
                if (efRecord != null)
                {
                    // Runs before the caller adds new buffs, so a buff that the card replaces
                    // leaves the pending list before the new one is added.
                    if (efRecord.remove_buff != 0 && buffList != null)
                    {
                        //如果有移除buff要求，先移除移除要求的buff 再添加新的
                        RemoveBuffForList(buffList, efRecord.remove_buff);
                    }
                    return card;
                }
            }
            // Both outputs are null whenever the card or its effect record is missing.
            efRecord = null;
            return null;
        }

        /// <summary>
        /// 用卡牌效果去修改一个即将应用buff列表, 比如攻击伤害列表, 此方法一般用于攻击效果结束后触发的效果
        /// sInfo只是用于向车施加buff的时候的添加进去...暂时没用传KOpBuff进来使用
        /// </summary>
        /// <param name="cardEffectID"></param>
        /// <param name="target"></param>
        /// <param name="ctlBuffList"></param>
        /// <param name="sInfo"></param>
        public void ModificationBuffList(int cardEffectID, KernalEntity target, List<KOpBuff> ctlBuffList, KSkillInfo sInfo, bool removeByDead)
        {
            //skilllInfo必传，因为替换技能那边要用到
            if (sInfo == null)
            {
                return;
            }
            if (!ModificationPrepareCheckEntity(target, sInfo.Entity))
            {
                return;
            }

            // The skill's own entity may be a hero, in which case cards are read from its parent
            // entity.
            KernalEntity caster = sInfo.Entity;
            if (caster.EntityType == E_KernalEntityType.HERO)
            {
                caster = caster.ParentEntity.Lock();
            }

            KernalEntityModel targetModel = target.Model;
            KernalEntityModel casterModel = caster.Model;
            X_CardEffect.Data.Values er = null;
            var card = GetCardRecord(cardEffectID, casterModel, ctlBuffList, out er);
            if (card != null && er != null)
            {
                // Adding runs before ChangeBuff, so a change_buff equal to add_buff can match the
                // buff this same call just appended.
                if (er.add_buff != 0)
                {
                    //添加一个新的buff 
                    AddCardEffectBuff(target, er, sInfo, card.Level, ref ctlBuffList, removeByDead);
                }
                if (er.change_buff != 0)
                {
                    ChangeBuff(er, card.Level, ctlBuffList);
                }
            }
        }

        public void ResetBuffElapsedTime(int effectID, KernalEntity target, KSkillInfo sInfo)
        {
            //skilllInfo必传，因为替换技能那边要用到
            if (sInfo == null)
            {
                return;
            }
            if (!ModificationPrepareCheckEntity(target, sInfo.Entity))
            {
                return;
            }

            KernalEntity caster = sInfo.Entity;
            if (caster.EntityType == E_KernalEntityType.HERO)
            {
                caster = caster.ParentEntity.Lock();
            }

            KernalEntityModel targetModel = target.Model;
            KernalEntityModel casterModel = caster.Model;
            X_CardEffect.Data.Values er = null;
            // No list is passed, so the record's remove_buff is ignored here.
            var card = GetCardRecord(effectID, casterModel, null, out er);
            if (card != null && er != null)
            {
                if (er.change_buff != 0)
                {
                    // Acts on the target's live buff container rather than a pending list, and
                    // does nothing if the buff is absent.
                    KOpBuff buff = targetModel.AllBuffs.GetBuff(er.change_buff);
                    if (buff == null)
                    {
                        return;
                    }
                    buff.mElapsedTime = LFixed.zero;
                }
            }
        }

        /// <summary>
        /// 此方法只修改已经添加进来的buff, 所以它属于功能添加类型的卡牌效果.
        /// </summary>
        /// <param name="er"></param>
        /// <param name="level"></param>
        /// <param name="ctlBuffList"></param>
        private void ChangeBuff(X_CardEffect.Data.Values er, int level, List<KOpBuff> ctlBuffList)
        {
            // Only the first buff in the list whose ID equals change_buff is changed; without a
            // match nothing happens.
            KOpBuff buff = null;
            for (int i = 0, cnt = ctlBuffList.Count; i < cnt; ++i)
            {
                KOpBuff kb = ctlBuffList[i];
                if (kb.BuffId == er.change_buff)
                {
                    buff = kb;
                    break;
                }
            }
            if (buff != null)
            {
                switch (er.fn_type)
                {
                    case MODIFICATION_BUFF_SUCK_RATIO:
                        // SuckRatio takes the raw level value as a fixed-point number, without
                        // scaling.
                        buff.SuckRatio = Fix.ToFix(er.card_level_effect[level - 1]);
                        break;
                    case MODIFICATION_BUFF_DURING:
                        // The level value is divided by 1000, so 3000 becomes 3.
                        buff.SetBuffDuring(Fix.ToFix(er.card_level_effect[level - 1]) / 1000);
                        break;
                    case RESET_BUFF_ELAPSED_TIME:
                        buff.mElapsedTime = LFixed.zero;
                        break;
                }
            }
        }

        void AddCardEffectBuff(KernalEntity target, X_CardEffect.Data.Values er, KSkillInfo sInfo, int cardLevel, ref List<KOpBuff> ctlBuffList, bool removeByDead)
        {
            X_Buff.Data.Values buffInfo = null;
            if (X_Buff.Data.map.TryGetValue(er.add_buff, out buffInfo))
            {
                KOpBuff kb = null;
                // Stacking path: if a stackable buff is already on the target, it gains one stack
                // unless at its limit and its elapsed time restarts. Nothing is added to
                // ctlBuffList in that case.
                if (buffInfo.overlying_count > 0)
                {
                    KBuffData buffData = target.Model.AllBuffs;
                    if (buffData != null)
                    {
                        kb = buffData.GetBuff(er.add_buff);
                        if (kb != null)
                        {
                            //叠加过程：发现身上有buff叠加，而且可以叠加就叠加，如果不能叠加，重置时间即可
                            if (!kb.IsMaxOverlying)
                            {
                                kb.SetOverLyingCount(kb.OverLyingCount + 1, true);
                            }
                            kb.mElapsedTime = LFixed.zero;
                            return;
                        }
                    }
                }

                // Otherwise a new buff comes from the ActionReflector factory and is appended to
                // ctlBuffList. The level value is applied by fn_type; other fn types keep the
                // table values.
                kb = (KOpBuff)KernalCache.Instance.ActionReflector.Get((int)FactoryType.OpBuff);
                kb.RemoveByDead = removeByDead;
                kb.BuffId = er.add_buff;
                int buffID = er.add_buff;
                X_Buff.Data.map.TryGetValue(buffID, out X_Buff.Data.Values value);
                if (value == null)
                {
                    return;
                }
                kb.BuffType = value.buff_type;
                kb.SetSkillInfo(sInfo);
                kb.DefenderInfo = target;
                LFixed ins = Fix.ToFix(er.card_level_effect[cardLevel - 1]);
                switch (er.fn_type)
                {
                    case ADD_BUFF_REPLACE_INSTANT_VALUE:
                        kb.IsUseTargetValue = true;
                        // The level value is truncated to int and replaces the buff's instant
                        // value.
                        kb.TargetValue = (int)ins;
                        break;
                    case ADD_BUFF_REPLACE_INSTANT_VALUE_P:
                        kb.IsUseTargetValue = true;
                        // The percentage is taken over the buff's table instant value for this
                        // target. Base 100 with ins 30 gives p = 0.3 and 100 + 30 = 130, rounded
                        // to an int.
                        LFixed p = ins / 100;
                        LFixed bv = Fix.ToFix(BuffInstantValueHelper.GetBuffTableInstantValue(buffInfo, target, null, null));
                        //加成=加成前值*(1+加成百分比)
                        kb.TargetValue = (bv + bv * p).round;
                        break;
                    case ADD_BUFF_REPLACE_DURING:
                        kb.SetBuffDuring(ins / 1000);
                        break;
                    case ADD_BUFF_COMBO_TIMES_REPLACE_INSTANT_VALUE:
                        // 增加增加增益持续时间的都先使用TargetValue + 是否连击来完成(关于秒数的就是直接换算成Millisecond传到这即可)
                        kb.IsUseTargetValue = true;
                        // Scales by the skill's combo count, so ins 50 with Combo 3 gives 150,
                        // truncated to int.
                        kb.TargetValue = (int)(ins * sInfo.Combo);
                        break;
                }
                ctlBuffList.Add(kb);
            }
        }



        /// <summary>
        /// Removes only the first buff with buffID. ForceStop runs before RemoveAt, and i still
        /// holds that index because the loop breaks on the match.
        /// </summary>
        void RemoveBuffForList(List<KOpBuff> list, int buffID)
        {
            KOpBuff found = null;
            int i = 0;
            for (int cnt = list.Count; i < cnt; ++i)
            {
                KOpBuff kb = list[i];
                if (kb.BuffId == buffID)
                {
                    found = kb;
                    break;
                }
            }
            if (found != null)
            {
                found.ForceStop();
                list.RemoveAt(i);
                found = null;
            }
        }

        #endregion

        #region 实际内嵌功能调用

        /// <summary>
        /// 计算百分比应用的情况， 它已经被发挥作用免伤害的伤害了 不能直接二次削减... 舍弃
        /// </summary>
        /// <param name="resValue"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        LFixed CalPercentValue(LFixed resValue, int percent)
        {
            // percent / 100 is added on top of the value, so 200 with 20 gives 240; a negative
            // percent lowers the value.
            LFixed p = (LFixed)percent / 100;
            return resValue + resValue * p;
        }

        /// <summary>
        /// 原始数值百分比效果，在不改变buff的实际效果值的情况下，进行了一些百分比的调理
        /// </summary>
        /// <param name="resValue"></param>
        /// <param name="percent"></param>
        /// <returns></returns>
        LFixed CalOriginalPercentValue(LFixed resValue, int percent)
        {
            // Returns only the percentage part, so 200 with 20 gives 40, not 240.
            LFixed p = (LFixed)percent / 100;
            return resValue * p;
        }

        /// <summary>
        /// 计算绝对值应用的情况
        /// </summary>
        /// <param name="configValue"></param>
        /// <returns></returns>
        LFixed CalAbsoluteValue(int configValue)
        {
            // Takes no incoming value; 1500 gives 1.5.
            LFixed v = (LFixed)configValue / 1000;
            return v;
        }

        /// <summary>
        /// 替换英雄init状态下的技能
        /// </summary>
        /// <param name="skills"></param>
        /// <param name="cardEffectRecord"></param>
        public void ReplaceHeroInitSkill(List<int> skills, X_CardEffect.Data.Values cardEffectRecord)
        {
            // remove_buff and add_buff are matched against entries of skills, and both must be
            // nonzero.
            if (cardEffectRecord.remove_buff == 0) return;
            if (cardEffectRecord.add_buff == 0) return;
            int addIndex = skills.IndexOf(cardEffectRecord.add_buff);
            int rmIndex = skills.IndexOf(cardEffectRecord.remove_buff);
            // When both IDs are present their positions swap: skills [5, 7, 9] with add_buff 9 and
            // remove_buff 5 become [9, 7, 5]. If either is missing, the list is unchanged.
            if (addIndex != -1 && rmIndex != -1)
            {
                skills[addIndex] = cardEffectRecord.remove_buff;
                skills[rmIndex] = cardEffectRecord.add_buff;
            }
        }

        #endregion

        /// <summary>
        /// 获取卡牌固定效果
        /// </summary>
        /// <param name="cardEffectID">卡牌效果ID</param>
        /// <param name="cardLevel">卡牌等级</param>
        /// <returns></returns>
        public LFixed GetCardEffect(int cardEffectID, int cardLevel)
        {
            // Reads the table directly for a given level, without any card lookup. An unknown ID
            // gives zero, and cardLevel must be at least 1.
            if (X_CardEffect.Data.map.TryGetValue(cardEffectID, out X_CardEffect.Data.Values record))
            {
                LFixed v = Fix.ToFix(record.card_level_effect[cardLevel - 1]);
                switch (record.fn_type)
                {
                    // These four types are divided by 1000 before the sign step below.
                    case REDUCE_SKILL_MAX_CD:
                    case MODIFICATION_BUFF_DURING:
                    case ABSOLUTE:
                    case ADD_BUFF_REPLACE_DURING:
                        v = v / 1000;
                        break;
                }
                // The sign is dropped, so a table value of -2000 for ABSOLUTE returns 2.
                if (v < 0)
                {
                    v = v.Abs;
                }

                return v;
            }
            return LFixed.zero;
        }

        #endregion
    }
}
