/*
 * Stores an entity's buffs as a list of buckets indexed by the buff_type from the X_Buff table. A
 * buff id is resolved to its configured type, and only that bucket is scanned. Add grows the outer
 * list on demand. The removal paths mark each buff with ForceRemove before taking it out, and null
 * slots in buckets are skipped throughout. Queries sum, count, find extremes or, through CalABCD,
 * fold values into additive, E, add-on and nonlinear factors. Update picks the highest-priority
 * buff and debuff for display, and OnBuffAdded relays to the registered handlers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	using Predicate = System.Predicate<KOpBuff>;

    /// <summary>
    /// Each element is the bucket for one buff type, and its index equals buff_type. Buckets may be
    /// empty, and every slot below the highest type used exists even if no buff of that type was
    /// ever added.
    /// </summary>
    public class KBuffData : XList<XFragmentList<KOpBuff>>, IKBuffHandler
    {
        /// <summary>
        /// AddBuffWithoutSkillInfo and CalculateHurtValue read this field, so SetParent must be
        /// called before either of them.
        /// </summary>
        public KernalEntityModel Parent;
        
        /// <summary>
        /// Display fields filled by Update. The icon and id are -1 when no active buff qualifies;
        /// in that case the During and ElapsedTime fields keep whatever they held before.
        /// </summary>
        public int ShowBuffIcon;
        public LFixed ShowBuffDuring;
        public LFixed ShowBuffElapsedTime;

        public int ShowDebuffId;
        public LFixed ShowDebuffDuring;
        public LFixed ShowDebuffElapsedTime;

        const int E_A = 1;
        const int E_B = 2;
        const int E_C = 3;
        const int E_D = 4;

        bool mHasBronSpeedBuff = false;

        /// <summary>
        /// Keeps the active buff with the strictly highest priority among those with buff_add_or_de
        /// 1 for the buff display, and separately among those with 2 for the debuff display. Both
        /// maxima start at 0, so a priority of 0 or less never shows, and on a tie the first one
        /// met wins. For priorities 3, 5, 5, the first buff with priority 5 is shown.
        /// </summary>
        public void Update()
        {
            int priority_buff = 0;
            int priority_debuff = 0;

            var L_KBuffs = this;
            
            ShowBuffIcon = -1;
            ShowDebuffId = -1;

            for (int i = 0; i < Count; i++)
            {
                var list_i = L_KBuffs[i];
                if (list_i == null || list_i.Count == 0) continue;

                list_i.Flush();
                for (int j = 0; j < list_i.Count; j++)
                {
                    KOpBuff buff = list_i[j];
                    if (buff == null || buff.mBuffInfo == null) continue;
                    if (!buff.Active) continue;

                    var buffInfo = buff.mBuffInfo;

                    if (buffInfo != null)
                    {
                        if (buffInfo.priority > priority_buff && buffInfo.buff_add_or_de == 1)
                        {
                            priority_buff = buffInfo.priority;
                            ShowBuffIcon = buffInfo.icon;
                            ShowBuffDuring = buff.mBuffDuring;
                            ShowBuffElapsedTime = buff.mElapsedTime;
                        }

                        if (buffInfo.priority > priority_debuff && buffInfo.buff_add_or_de == 2)
                        {
                            priority_debuff = buffInfo.priority;
                            ShowDebuffId = buffInfo.id;
                            ShowDebuffDuring = buff.mBuffDuring;
                            ShowDebuffElapsedTime = buff.mElapsedTime;
                        }
                    }
                }
            }
        }

        public KBuffData SetParent(KernalEntityModel kem)
        {
            Parent = kem;
            return this;
        }

        /// <summary>
        /// Returns null for a negative type or one beyond the buckets Add has created. An existing
        /// bucket may still be empty.
        /// </summary>
        public XFragmentList<KOpBuff> GetBuffByType(int type)
        {
            if (type < 0) return null;

			if (Count <= type)
			{
				return null;
			}
			return this[type];
        }

        /// <summary>
        /// Each buff's value is added or subtracted, according to isAdd, with its value type into
        /// property. A pooled KPropertyValue is taken when none is passed in; passing one in lets
        /// several types accumulate into one result. Buffs whose BuffType differs from the
        /// requested type are skipped.
        /// </summary>
        public KPropertyValue GetPropertyValueByType(int type, KPropertyValue property = null, bool isAdd = true) {
            if (property == null)
            {
                property = KPropertyValue.Get();
            }

            var list = GetBuffByType(type);
            if (list != null && list.Count > 0)
            {
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    var buff = list[i];
                    if (buff == null) continue;

                    if (buff.BuffType == type)
                    {
                        if (isAdd)
                        {
                            property.AddAdditiveValue(buff.mBuffValue, buff.mValueType);
                        }
                        else
                        {
                            property.MinusAdditiveValue(buff.mBuffValue, buff.mValueType);
                        }
                    }
                }
            }
            return property;
        }

        /// <summary>
        /// Works like GetPropertyValueByType, but also skips buffs whose CheckImpactSkill rejects
        /// skillID.
        /// </summary>
        public KPropertyValue GetPropertyValueByTypeAndSkillID(int type, int skillID, KPropertyValue property = null,
            bool isAdd = true)
        {
            if (property == null)
            {
                property = KPropertyValue.Get();
            }

            var list = GetBuffByType(type);
            if (list != null && list.Count > 0)
            {
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    var buff = list[i];
                    if (buff == null) continue;

                    if (buff.BuffType != type) continue;
                    if (!buff.CheckImpactSkill(skillID)) continue;

                    if (isAdd)
                    {
                        property.AddAdditiveValue(buff.mBuffValue, buff.mValueType);
                    }
                    else
                    {
                        property.MinusAdditiveValue(buff.mBuffValue, buff.mValueType);
                    }
                }
            }
            return property;
        }

        /// <summary>
        /// Starts true. Within this class only RemoveByID and SetDirty change it, so the other add
        /// and remove paths leave it as it was.
        /// </summary>
        bool mDirty = true;

        public bool Dirty
        {
            get { return mDirty; }
        }

        public void SetDirty(bool dirty)
        {
            mDirty = dirty;
        }

        /// <summary>
        /// vec is cleared first, so it stays empty for an id that is not in the table. Only the
        /// bucket of the id's configured type is searched.
        /// </summary>
        public void GetBuffs(int id, List<KOpBuff> vec)
        {
            vec.Clear();
            TBL.X_Buff.Data.Values buff_cfg = null;
            if (TBL.X_Buff.Data.map.TryGetValue(id, out buff_cfg))
            {
                var list = GetBuffByType(buff_cfg.buff_type);
                if (list != null && list.Count > 0)
                {
                    for (int i = 0, max = list.Count; i < max; i++)
                    {
                        KOpBuff item = list[i];
                        if (item == null) continue;

                        if (item.BuffId == id)
                        {
                            vec.Add(item);
                        }
                    }
                }
            }
        }

        public int GetBuffCountByID(int id)
        {
            int count = 0;
            if (!TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg))
            {
                return count;
            }
            
            int type = (int)buff_cfg.buff_type;
            var list = GetBuffByType(type);
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    KOpBuff item = list[i];
                    if (item == null) continue;

                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the first non-null buff with this id in its type's bucket. Returns null if the
        /// id is not configured or no such buff is present.
        /// </summary>
        public KOpBuff GetBuff(int id)
        {
            if (!TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg))
            {
                return null;
            }
            KOpBuff buff = null;
            int type = (int)buff_cfg.buff_type;
            var list = GetBuffByType(type);
            if (list == null || list.Count == 0) {
                buff = null;
            }
            else {
                for (int i = 0, max = list.Count; i < max; i++) {
                    KOpBuff t = list[i];
                    if (t == null) continue;

                    if (t.BuffId == id) {
                        buff = t;
                        break;
                    }
                }
            }
            return buff;
        }


        /// <summary>
        /// Counts only non-null slots. An unknown or out-of-range type gives 0.
        /// </summary>
        public int GetBuffCount(int buffType)
        {
            var list = GetBuffByType(buffType);
            int count = 0;

            if (list != null)
            {
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    if (list[i] != null)
                        count++;
                }
            }

            return count;
        }

        public bool HasBuffType(int buffType)
        {
            var list = GetBuffByType(buffType);
            if (list == null) return false;

            for (int i = 0, max = list.Count; i < max; i++)
            {
                if (list[i] != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stops at the first type whose bucket holds any non-null buff. An empty array gives
        /// false, and the List overload behaves the same way.
        /// </summary>
        public bool ContainsAtLeastOne(int[] L_BuffType)
        {
            var items = L_BuffType;
            for (int i = 0, max = items.Length; i < max; i++)
            {
                var d = items[i];
                if (HasBuffType(d))
                    return true;
            }
            return false;
        }

        public bool ContainsAtLeastOne(List<int> L_BuffType)
        {
            var items = L_BuffType;
            for (int i = 0, max = items.Count; i < max; i++)
            {
                var d = items[i];
                if (HasBuffType(d))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The types checked are the ones listed in E_BuffType.BuffsInterruptSkill.
        /// </summary>
        public bool ContainsBuffsInterruptSkill()
        {
            return ContainsAtLeastOne(E_BuffType.BuffsInterruptSkill);
        }

        public bool HasBuff(int id)
        {
            bool result = false;
            if (!TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg))
            {
                return false;
            }
            
            int type = (int)buff_cfg.buff_type;
            var list = GetBuffByType(type);
            if (list == null || list.Count == 0)
            {
                result = false;
            }
            else
            {
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    KOpBuff item = list[i];
                    if (item == null) continue;

                    if (item.BuffId == id)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A buff whose id is missing from X_Buff is dropped without notice. Missing buckets are
        /// created up to the type index: adding a type-5 buff when there are 2 buckets appends
        /// buckets 2 through 5.
        /// </summary>
        public void Add(KOpBuff buff) {
            int id = buff.BuffId;

            TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg);
            if (buff_cfg == null) return;
            
            int type = (int)buff_cfg.buff_type;
            while (Count <= type)
            {
                Add(new XFragmentList<KOpBuff>());
            }

            var L = this[type];
			L.Add(buff);
        }

        /// <summary>
        /// The bucket is found from the buff's own BuffType rather than from the table. ForceRemove
        /// is set only when that bucket exists.
        /// </summary>
        public void Remove(KOpBuff buff)
        {
            int type = buff.BuffType;

            var L = GetBuffByType(type);
            if (L != null)
            {
                buff.ForceRemove = true;
				L.Remove(buff);
            }
        }

        /// <summary>
        /// Matching buffs are flagged with ForceRemove. The dirty flag is set even when nothing
        /// matched or the id is unknown.
        /// </summary>
        public void RemoveByID(int id)
        {
            TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg);
            if (buff_cfg == null) return;

            int type = (int) buff_cfg.buff_type;
            var list = GetBuffByType(type);
            if (list != null && list.Count > 0)
            {
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    KOpBuff item = list[i];
                    if (item == null) continue;

                    if (item.BuffId == id)
                    {
                        item.ForceRemove = true;
                        list.RemoveAt(i);
                    }
                }
            }
            SetDirty(true);
        }

        /// <summary>
        /// 删除指定类型的所有buff
        /// </summary>
        public void RemoveByType(int type)
        {
            var list = GetBuffByType(type);
            if (list != null && list.Count > 0) {
                for (int i = 0, max = list.Count; i < max; i++) {
                    KOpBuff item = list[i];
                    if (item == null) continue;
                    item.ForceRemove = true;                    
                }
                // Every buff is flagged first, and then the whole bucket is cleared in one step.
                list.Clear();
            }
        }

        /// <summary>
        /// Returns true only if at least one matching buff was removed. With removeOne false, the
        /// scan continues past the first match.
        /// </summary>
        public bool RemoveBuffById(int buffId, bool removeOne = true)
        {
            var dict = TBL.X_Buff.Data.map;
            if (!dict.ContainsKey(buffId))
            {
                return false;
            }
            
            TBL.X_Buff.Data.Values buff_cfg = dict[buffId];
            int buff_type = (int)buff_cfg.buff_type;
            var list = GetBuffByType(buff_type);
            if (list != null && list.Count > 0)
            {
                bool result = false;
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    KOpBuff item = list[i];
                    if (item == null) continue;

                    if(item.BuffId == buffId)
                    {
                        item.ForceRemove = true;
                        list.RemoveAt(i);
                        result = true;

                        //移除一个
                        if (removeOne)
                            break;
                    }
                }
                if (result)
                {
                    return true;
                }
            }
			return false;
        }

        //打断效果
        public void RemoveAllBuff(bool isDead = false)
        {
            for (int i = 0; i < Count; i++)
            {
                var list = this[i];
                if (list != null)
                {
					var T = list.Count;
                    // Each bucket is walked from the end, so RemoveAt never shifts entries that
                    // have not been visited yet. With isDead true, buffs whose RemoveByDead is
                    // false are kept.
                    for (int j = T - 1; j>-1; j--)
                    {
                        var item = list[j];
                        if (item == null)
                            continue;

                        if (isDead && !item.RemoveByDead)
                            continue;

                        item.ForceRemove = true;
                        list.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// 免疫眩晕
        /// </summary>
        public bool IsImmune(int buffType)
        {
            // The pooled list is put back before returning. The result is true if any immune-type
            // buff that can immune control also accepts buffType in CheckIsImmune.
            List<KOpBuff> vec = KernalCache.Instance.PoolManager.KOpBuffList_Pool.Get();

            GetBuffsByType((int)E_Buff_Base_Type.E_Buff_Base_Immune, vec);

            bool isImmune = false;
            if (vec.Count > 0)
            {
                for (int i = 0, max = vec.Count; i < max; i++)
                {
                    var kBuff = vec[i];
                    if (kBuff.CanImmuneControl() && kBuff.CheckIsImmune(buffType))
                    {
                        isImmune = true;
                    }
                }
            }
            KernalCache.Instance.PoolManager.KOpBuffList_Pool.Put(vec);
            return isImmune;
        }

        /// <summary>
        /// 移除debuff
        /// </summary>
        public void RemoveNegativeBuff()
        {
            RemoveBuffByEffectType(2);
        }

        /// <summary>
        /// 按效果类型移除buff
        /// </summary>
        public void RemoveBuffByEffectType(int effectType)
        {
            for (int i = 0; i < Count; i++)
            {
                XFragmentList<KOpBuff> it = this[i];
                if (it != null && it.Count > 0)
                {
                    for (int j = 0, max = it.Count; j < max; j++)
                    {
                        KOpBuff buff = it[j];
                        if (buff == null) continue;
                        if (E_BuffType.CheckBuffEffectType(buff.mBuffInfo) != effectType) continue;
                        buff.ForceRemove = true;
                        it.Remove(buff);
                    }
                }
            }
        }

        /// <summary>
        /// For each listed type, flags and removes the buffs in that type's bucket. Types with no
        /// bucket, or an empty one, are skipped.
        /// </summary>
        public void RemoveBuffByTypeList(List<int> typeList)
        {
            for (int t = 0, tmax = typeList.Count ; t < tmax ; t++)
            {
                var type = typeList[t];
                XFragmentList<KOpBuff> it = GetBuffByType(type);
                if (it != null && it.Count > 0)
                {
                    for (int j = 0, max = it.Count; j < max; j++)
                    {
                        KOpBuff buff = it[j];
                        if (buff == null) continue;

                        buff.ForceRemove = true;
                        it.Remove(buff);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first non-null buff in the type's bucket, or null if there is none.
        /// </summary>
        public KOpBuff GetFirstBuffByType(int buffType, bool RefuseRepeated = false)
        {
            XFragmentList<KOpBuff> buffs = GetBuffByType(buffType);
            if (buffs != null && buffs.Count > 0) {

                if (RefuseRepeated && buffs.Count >= 2) {

                }

                for (int i = 0; i < buffs.Count; i++)
                {
                    KOpBuff buff = buffs[i];
                    if (buff != null)
                    {
                        return buff;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clears vec, then copies the non-null buffs of that type into it in bucket order.
        /// </summary>
        public void GetBuffsByType(int buffType, List<KOpBuff> vec)
        {
            vec.Clear();
            XFragmentList<KOpBuff> buffs = GetBuffByType(buffType);
            if (buffs != null && buffs.Count > 0)
            {
                for (int i = 0, max = buffs.Count; i < max; i++)
                {
                    KOpBuff buff = buffs[i];
                    if (buff == null) continue;

                    vec.Add(buff);
                }
            }
        }

        public LFixed GetValueByType(int buffType)
        {
            var buffList = GetBuffByType(buffType);
            return GetValueByList(buffList);
        }

        /// <summary>
        /// Resolves the id to its configured type and returns GetValueByList for that bucket. An
        /// unknown id gives zero.
        /// </summary>
        public LFixed GetValueByID(int id)
        {
            if (!TBL.X_Buff.Data.map.TryGetValue(id, out var buff_cfg))
            {
                return LFixed.zero;
            }
            var L = GetBuffByType(buff_cfg.buff_type);
            return GetValueByList(L);
        }

        /// <summary>
        /// A plain sum of mBuffValue over the non-null entries. A null or empty list gives zero.
        /// </summary>
        public LFixed GetValueByList(XFragmentList<KOpBuff> buffList)
        {
            LFixed val = LFixed.zero;
            var L = buffList;
            if (L != null && L.Count > 0)
			{
				for (int i = 0; i < L.Count; i++)
				{
					var buff = L[i];
					if (buff == null) continue;

					val += buff.mBuffValue;
				}
			}
            return val;
        }

        /// <summary>
        /// Returns false with a zero value when the bucket is missing or empty. Otherwise it seeds
        /// maxValue with a large negative raw value, keeps the largest buff value and returns true,
        /// even when every slot is null.
        /// </summary>
        public bool GetMaxValueByType(int buffType, out LFixed maxValue)
        {
            XFragmentList<KOpBuff> buffs = GetBuffByType(buffType);
            if (buffs != null && buffs.Count > 0)
            {
                maxValue.L = -4294967295L;
                for (int i = 0; i < buffs.Count; i++)
                {
                    KOpBuff buff = buffs[i];
                    if (buff == null) continue;

                    var val = buff.mBuffValue;
                    if (maxValue < val)
                    {
                        maxValue = val;
                    }
                }
                return true;
            }
            maxValue.L = 0L;
            return false;
        }

        /// <summary>
        /// Mirrors GetMaxValueByType, but seeds with a large positive raw value and keeps the
        /// smallest buff value.
        /// </summary>
        public bool getMinValueByType(int buffType, out LFixed minValue)
        {
            XFragmentList<KOpBuff> buffs = GetBuffByType(buffType);
            if (buffs != null && buffs.Count > 0)
            {
                minValue.L = 4294967295L;
                for (int i = 0; i < buffs.Count; i++)
                {
                    KOpBuff buff = buffs[i];
                    if (buff == null) continue;

                    var val = buff.mBuffValue;
                    if (minValue > val)
                    {
                        minValue = val;
                    }
                }
                return true;
            }
            minValue.L = 0L;
            return false;
        }

        /// <summary>
        /// 只添加buff，不处理回合制个体受技能影响的属性效果
        /// </summary>
        public KOpBuff AddBuffWithoutSkillInfo(int buffID, System.Action<KOpBuff> execBeforeStart = null)
        {
            if (!TBL.X_Buff.Data.map.TryGetValue(buffID, out _))
            {
                return null;
            }

            KOpBuff buff = null;
            // For stackable buffs (overlying_count above zero), an existing buff with this id
            // gains one stack unless it is already at its maximum. Its elapsed time restarts at
            // zero, and that buff is returned without creating a new one.
            if (TBL.X_Buff.Data.map[buffID].overlying_count > 0)
            {
                buff = GetBuff(buffID);
                if (buff != null)
                {
                    if (!buff.IsMaxOverlying) {
                        buff.SetOverLyingCount(buff.OverLyingCount + 1, true);
                    }						
                    buff.mElapsedTime = LFixed.zero;
                    return buff;
                }
            }

            // New buffs are stored in Parent.AllBuffs, not directly in this instance.
            KernalEntityModel model = Parent;
            KBuffData buffs = model.AllBuffs;

            // A fresh buff comes from the action reflector by the KT_Buff class type. It then
            // receives its id, its configured type, null skill info and the parent's entity as
            // defender.
            buff = (KOpBuff) KernalCache.Instance.ActionReflector.Get((int)K_E_KernalActionTreeClassType.KT_Buff);

            buff.BuffId = buffID;
            if (TBL.X_Buff.Data.map.TryGetValue(buffID, out var buffCfg)) {
                buff.BuffType = buffCfg.buff_type;
            }

            buff.SetSkillInfo(null);
            buff.DefenderInfo = model.Entity;

            // The callback runs after those fields are set but before the buff joins the action
            // root and starts, so it can still adjust the buff.
            if (execBeforeStart != null)
            {
                execBeforeStart(buff);
            }

            KernalCache.Instance.ActionRoot.AddToList(buff);

            buff.InvokeStart(null);
            // Only a buff that is still active after InvokeStart is stored. Otherwise, if the
            // entity is not controllable and has a KMove, its movement is stopped on the client.
            if (buff.Active)
            {
                buffs.Add(buff);
            }
            else
            {
                if (!model.EntityStateInfo.Controllable && model.Entity.KMove != null)
                {
                    model.Entity.KMove.ClientStopMove();
                }
            }

            return buff;
        }

        /// <summary>
        /// Starts from A 0, B 1, C 0 and D 1, then folds in each buff of buffType that passes the
        /// skill filter. The value is mBuffValue, or the table's overtime_value when instant_value
        /// is false. Plus adds to A, E adds v/100 to B, AddOn adds to C, and L multiplies D by 1 +
        /// v/100. Two L buffs of 10 and 20 give D = 1.1 × 1.2 = 1.32. Other value types are
        /// ignored.
        /// </summary>
        public void CalABCD(out LFixed A, out LFixed B, out LFixed C, out LFixed D, int buffType, bool instant_value = true,
            int skillID = 0, int atkType = 0)
        {
            LFixed _A = LFixed.zero, _B = LFixed.one, _C = LFixed.zero, _D = LFixed.one;
            var BL = GetBuffByType(buffType);
            if (BL != null)
            {
                KStringSplitManager splitMgr = KernalCache.Instance.SplitManager;
                for (int i = 0, imax = BL.Count; i < imax; i++)
                {
                    KOpBuff item = BL[i];
                    if (item == null) continue;

                    var info = item.mBuffInfo;
                    if (info == null) continue;

                    //攻击方技能类型影响
                    if (!item.CheckImpactSkill(skillID)) continue;

                    // With a positive atkType, a buff with a filled buff_param is kept only if its
                    // comma-separated list contains atkType. If the split yields null, the buff is
                    // not filtered by attack type.
                    if (atkType > 0 && info.buff_param.Filled())
                    {
                        List<int> ret = splitMgr.GetListInt(info.buff_param, ',');
                        if (ret != null)
                        {
                            if (!ret.Contains(atkType))
                            {
                                continue;
                            }
                        }
                    }

                    LFixed v = LFixed.zero;
                    if (instant_value)
                        v = Fix.ToFix(item.mBuffValue);
                    else
                        v = Fix.ToFix(info.overtime_value);




                    if (info.value_type == E_PropertyFormulaType.Plus) //万分比加成
                    {
                        _A += v;
                        continue;
                    }
                    if (info.value_type == E_PropertyFormulaType.E) //E
                    {
                        _B += v / 100;
                        continue;
                    }
                    if (info.value_type == E_PropertyFormulaType.AddOn) //附加值
                    {
                        _C += v;
                        continue;
                    }
                    if (info.value_type == E_PropertyFormulaType.L) //非线性加成
                    {
                        _D *= LFixed.one + v / 100;
                        continue;
                    }
                }
            }
            A = _A;
            B = _B;
            C = _C;
            D = _D;
        }

        public int CalculateHurtValue(int hurtValue,int skillID,KOpBuff buff)
        {
            // Damage is scaled first by (1 - Current/1000) and (1 - RuneDefense) when defense info
            // exists, then by (1 - value/100) for each be-hurt-rate buff that affects skillID, and
            // truncated to int after each step. For example, 1000 damage with Current 200 and
            // RuneDefense 0 becomes 800, and a buff value of 25 then makes it 600.
            if (this.Parent.PDefenseInfo != null)
                hurtValue = (int)(hurtValue *
                                  (LFixed.one -  this.Parent.PDefenseInfo.Current / 1000) *
                                  (LFixed.one - this.Parent.PDefenseInfo.RuneDefense) );

            XFragmentList<KOpBuff> debuffs = GetBuffByType((int)E_Buff_Base_Type.E_Buff_Base_BeHurt_Rate);
            if (debuffs != null && debuffs.Count > 0)
            {
                for (int i = 0; i<debuffs.Count;i++)
                {
                    var debuff = debuffs[i];
                    if(debuff == null)
                        continue;
					if (!debuff.CheckImpactSkill(skillID)) continue;
                    hurtValue = (int) (hurtValue * (LFixed.one - debuff.mBuffValue / LFixed._100));
                }
            }

            return hurtValue;
        }

        /// <summary>
        /// 自身是否处于烟雾弹状态
        /// </summary>
        public bool IsSmokeState
        {
            // IsSmokeState, IsFlashBangState, IsInRedEffectState and IsInHideForSeris each return
            // true as soon as their type's bucket holds any non-null buff, whether or not that
            // buff is Active.
            get
            {
                XFragmentList<KOpBuff> buffs = GetBuffByType((int)E_Buff_Base_Type.E_Buff_Base_AD_Scan_Proof);
                if (buffs != null)
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        var buff = buffs[i];
                        if (buff != null)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// 自身是否处于闪光灯状态
        /// </summary>
        public bool IsFlashBangState
        {
            get
            {
                XFragmentList<KOpBuff> buffs = GetBuffByType((int)E_Buff_Base_Type.E_Buff_Base_Flash_Bang);
                if (buffs != null)
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        var buff = buffs[i];
                        if (buff != null)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
        }

        public bool IsInRedEffectState
        {
            get
            {
                XFragmentList<KOpBuff> buffs = GetBuffByType((int)E_Buff_Base_Type.E_Buff_Base_Red_Effect);
                if (buffs != null)
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        var buff = buffs[i];
                        if (buff != null)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
        }

		public bool IsInHideForSeris {
			get {
				XFragmentList<KOpBuff> buffs = GetBuffByType((int)E_Buff_Base_Type.E_Buff_Base_Hide_For_Seris);
				if (buffs != null) {
					for (int i = 0; i < buffs.Count; i++) {
						var buff = buffs[i];
						if (buff != null) {
							return true;
						}
					}
					return false;
				}
				return false;


			}
		}

        #region IKBuffHandler

        /// <summary>
        /// Changes are made through AddDelay and RemoveDelay, and the list is flushed at the start
        /// of each OnBuffAdded before its count is read for the loop.
        /// </summary>
        XArray<IKBuffHandler> mBufferHandlers = new XArray<IKBuffHandler>();

        public void SetBufferHandler(IKBuffHandler handler, bool add = true)
        {
            if (add)
            {
                mBufferHandlers.AddDelay(handler);
            }
            else
            {
                mBufferHandlers.RemoveDelay(handler);
            }
        }

        void IKBuffHandler.OnBuffAdded(KOpBuff buff)
        {
            mBufferHandlers.Flush();
            for (int i = 0, c = mBufferHandlers.Count; i < c; i++)
            {
                var handler = mBufferHandlers[i];
                handler.OnBuffAdded(buff);
            }
        }

        public bool HasBronSpeedBuff
        {
            get { return mHasBronSpeedBuff; }
            set { mHasBronSpeedBuff = value; }
        }

        public void CheckAndRemoveBornSpeedBuff()
        {
            // HasBronSpeedBuff is cleared only when a buff with that id was actually found and
            // removed. Apart from that, only the setter changes it.
            if (RemoveBuffById(999))
            {
                mHasBronSpeedBuff = false;
            }
        }

        #endregion
    }
}
