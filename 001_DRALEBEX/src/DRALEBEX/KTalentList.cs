/*
 * Keeps the talents an entity has learned, filed by talent type, and applies or undoes each
 * talent's effect on the owning entity's model. Add files a talent into the bucket for its type,
 * records it in LearnedList and steps TalentLev. Depending on the type, it also changes HP, DPS,
 * crit, skill power, cooldowns, buffs and similar parts of talent.Parent. Remove reverses those
 * effects and releases the talent but leaves the buckets alone, so a caller such as
 * ResetAllTalents takes the talent out of its bucket first. GetValue and GetPropertyValueByType
 * sum one type's bucket, filtered by a parameter.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{

    public class KTalentList : KProperty, IEnumerable<KTalentInfo>
    {
        public const string TalentChange = "TalentChange";

        /// <summary>
        /// Buckets indexed by talent type minus one, so type 1 sits at index 0. A slot stays null
        /// until GetList creates its list; TryGetList only pads with nulls. Types must be 1 or
        /// more, because type 0 maps to index -1.
        /// </summary>
        private List<List<KTalentInfo>> mVec = new List<List<KTalentInfo>>();
        /// <summary>
        /// Holds every talent passed to Add with a positive type, in add order. It also keeps
        /// talents that a later talent of a replace-only type has cleared out of their bucket.
        /// </summary>
        public List<KTalentInfo> LearnedList = new List<KTalentInfo>();

        /// <summary>
        /// Counts successful Add calls. Only SetTalentLev changes it, and neither ResetAllTalents
        /// nor Reset lowers it.
        /// </summary>
        public int TalentLev { get; private set; }

        public void PrintDebugInfo()
        {
            String msg = "talents:\r\n";
            for (int i = 0, imax = mVec.Count; i < imax; i++)
            {
                List<KTalentInfo> list = mVec[i];
                if (list == null)
                {
                    continue;
                }
                for (int j = 0, jmax = list.Count; j < jmax; j++)
                {
                    KTalentInfo talentInfo = list[j];
                    msg += "type:" + talentInfo.TalentType + " id:" + talentInfo.ID + "\r\n";
                }
            }
        }

        /// <summary>
        /// Pads mVec with null slots until it holds talentType entries, then creates the bucket if
        /// the slot is empty, so the result is never null. Example: on an empty mVec, GetList(3)
        /// adds three nulls and puts a new list at index 2.
        /// </summary>
        public List<KTalentInfo> GetList(int talentType)
        {
            List<KTalentInfo> ret = null;
            while (talentType > mVec.Count)
            {
                mVec.Add(null);
            }

            ret = mVec[talentType - 1];
            if (ret == null)
            {
                ret = new List<KTalentInfo>();
                mVec[talentType - 1] = ret;
            }

            return ret;
        }

        /// <summary>
        /// Pads exactly as GetList does, so it can grow mVec. Unlike GetList, it returns null for a
        /// type that has no bucket instead of creating one.
        /// </summary>
        public List<KTalentInfo> TryGetList(int talentType)
        {
            while (talentType > mVec.Count)
            {
                mVec.Add(null);
            }

            return mVec[talentType - 1];
        }

        /// <summary>
        /// Does not grow mVec: a type past its end, a null slot and an empty bucket all give false.
        /// Callers check this before TryGetList so that unknown types cause no padding.
        /// </summary>
        public bool HasTalentType(int talentType)
        {
            if (talentType > mVec.Count)
            {
                return false;
            }

            return mVec[talentType - 1] != null && mVec[talentType - 1].Count > 0;
        }

        /// <summary>
        /// Looks the talent up in the X_Talent table to find its type, then scans only that bucket
        /// for a matching ID. The table is read through its indexer, whereas GetTalentByID uses
        /// TryGetValue and returns null for an ID the table lacks.
        /// </summary>
        public bool HasTalentID(int talentID)
        {
            bool ret = false;
            var data = TBL.X_Talent.Data.map[talentID];
            var list = TryGetList(data.talent_type);
            if (list == null || list.Count == 0)
            {
                return false;
            }

            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KTalentInfo ti = list[i];
                if (ti.ID == talentID)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the first talent with this ID in the bucket of the type the table gives. It
        /// returns null when the ID is not in the table or when no bucket entry matches.
        /// </summary>
        public KTalentInfo GetTalentByID(int talentID)
        {
            TBL.X_Talent.Data.Values data = null;
            if (!TBL.X_Talent.Data.map.TryGetValue(talentID, out data))
            {
                return null;
            }

            var list = TryGetList(data.talent_type);
            if (list == null || list.Count == 0)
            {
                return null;
            }
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                KTalentInfo ti = list[i];
                if (ti.ID == talentID)
                {
                    return ti;
                }
            }

            return null;
        }

        public int GetTalentType(int talentId)
        {
            TBL.X_Talent.Data.Values data = TBL.X_Talent.Data.map[talentId];
            return data.talent_type;
        }

        /// <summary>
        /// Talents with a type of 0 or less are dropped before anything changes: no bucket, no
        /// LearnedList entry and no TalentLev step. GetList runs before the switch so that every
        /// case has a bucket to write to.
        /// </summary>
        public void Add(KTalentInfo talent)
        {
            if (talent.TalentType <= 0)
            {
                return;
            }

            List<KTalentInfo> list = GetList(talent.TalentType);
            LearnedList.Add(talent);
            SetTalentLev();
            // Four types call list.Clear before list.Add: DecreaseCureEffect,
            // SkillCountDownLessReduce, SkillEnergyRecover and SkillForbid. These keep only the
            // newest talent in the bucket, and the cleared talents are not passed to Remove at
            // this step. Types not named here fall to default and are only stored, to be read
            // later through GetValue or GetPropertyValueByType.
            switch (talent.TalentType)
            {
                case (int)E_TalentModifierType.HP:
                    // The index that AddHpRatioElement returns is kept on the talent because
                    // Remove needs it to take the same element off again.
                    talent.HpElementIndex = talent.Parent.HP.AddHpRatioElement(talent.Value, talent.ValueType);
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.DecreaseCureEffect:
                    talent.CreateDecreaseCureEffect();
                    list.Clear();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.IncreaseHpWhenKill:
                    talent.CreateIncreaseHpWhenKill();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.DPS:
                    LFixed dpsVal = talent.LValue;
                    talent.Parent.Dps.SetTalentVal(dpsVal);
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.CRITICLE_RATIO:
                    LFixed rt = talent.LValue * 101;
                    talent.Parent.CriticleInfo.AddRand((int)rt);
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.CRITICLE_MULTIPLE:
                    LFixed mt = talent.LValue * 101;
                    talent.Parent.CriticleInfo.AddPow((int)mt);
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.SkillPower_MAX:
                    KSkillPowerInfo powerInfo = talent.Parent.SkillStatusInfo.GetPowerInfo(talent.Param);
                    list.Add(talent);
                    if (powerInfo != null)
                    {
                        // The power maximum is recomputed from every SkillPower_MAX talent that
                        // matches Param. This runs after list.Add, so the talent being added is
                        // already in that sum.
                        KPropertyValue pv = GetPropertyValueByType((int)E_TalentModifierType.SkillPower_MAX, talent.Param);
                        pv.SetBaseValue(powerInfo.BaseValue);
                        powerInfo.TalentValue = pv.Result;
                        powerInfo.UpdateMaxValue();
                        KPropertyValue.Release(ref pv);
                    }
                    break;
                // Unlike the SkillPower_MAX case, the sum here is taken before this talent is
                // added. It reads the SkillPower_MAX bucket for Param and uses talent.Value as the
                // base instead of powerInfo.BaseValue.
                case (int)E_TalentModifierType.SkillPower_MAX_Tower:
                    KSkillPowerInfo powerInfo_ = talent.Parent.SkillStatusInfo.GetPowerInfo(talent.Param);
                    if (powerInfo_ != null)
                    {
                        KPropertyValue pv = GetPropertyValueByType((int)E_TalentModifierType.SkillPower_MAX, talent.Param);
                        pv.SetBaseValue(talent.Value);
                        powerInfo_.TalentValue = pv.Result;
                        powerInfo_.UpdateMaxValue();
                        KPropertyValue.Release(ref pv);
                    }
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.SkillCountDownLessReduce:// 淬火
                    talent.CreateKPassiveReduceCD();
                    list.Clear();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.SkillEnergyRecover:// 过速
                    talent.CreateRecoverPower();
                    list.Clear();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.SkillDamageReduceRate:
                    // Stores talent.Value on the skill's user status under the TalentChange key,
                    // and Remove deletes by the same key. Param must name a skill that the
                    // parent's SkillStatusInfo knows, since the returned skill info is used
                    // directly.
                    KUserStatus cStatus = talent.Parent.SkillStatusInfo.GetSkillInfoBySkillID(talent.Param).GetUserStatus();
                    cStatus.SetFiexed(TalentChange, talent.Value);
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.SkillForbid:
                    list.Clear();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.AddBuffWhenKill:
                    talent.CreateAddBuffWhenKill();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.Skill_SpreadRange:
                    list.Add(talent);
                    // Reads the buff through this list's own Parent rather than talent.Parent. The
                    // lookup comes after the talent is filed, so the buff's value change happens
                    // with this talent already in the bucket.
                    KOpBuff spreadRange = Parent.AllBuffs.GetBuff(talent.Param);
                    if (spreadRange != null)
                    {
                        spreadRange.ModifyBuffValue(true);
                    }
                    break;
                case (int)E_TalentModifierType.Skill_SelectRadius:
                    talent.AddSkillSelectRadius();
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.AddContinueKillBuffValue:
                    // The buff with ID Param is flagged so that death does not remove it; Remove
                    // takes it off by the same ID.
                    talent.Parent.AllBuffs.AddBuffWithoutSkillInfo(talent.Param, null).RemoveByDead = false;
                    list.Add(talent);
                    break;
                case (int)E_TalentModifierType.IncreaseHpWhenJoinKill:
                    talent.CreateIncreaseHpWhenJoinKill();
                    list.Add(talent);
                    break;
                default:
                    list.Add(talent);
                    break;
            }
        }

        /// <summary>
        /// Undoes the type-specific effect that Add applied, then releases the talent, so the
        /// object must not be used afterwards. It takes the talent out of neither its bucket nor
        /// LearnedList; the caller does that.
        /// </summary>
        public void Remove(KTalentInfo talent)
        {
            switch (talent.TalentType)
            {
                case (int)E_TalentModifierType.HP:
                    talent.Parent.HP.RemoveHpRatioElement(talent.HpElementIndex);
                    break;
                case (int)E_TalentModifierType.DecreaseCureEffect:
                    talent.RemoveDecreaseCureEffect();
                    break;
                case (int)E_TalentModifierType.IncreaseHpWhenKill:
                    talent.RemoveIncreaseHpWhenKill();
                    break;
                case (int)E_TalentModifierType.DPS:
                    LFixed dpsVal = talent.LValue;
                    break;

                case (int)E_TalentModifierType.CRITICLE_RATIO:
                    LFixed rt = talent.LValue * 101;
                    break;
                case (int)E_TalentModifierType.CRITICLE_MULTIPLE:
                    LFixed mt = talent.LValue * 101;

                    break;
                case (int)E_TalentModifierType.SkillPower_MAX:
                    KSkillPowerInfo powerInfo = talent.Parent.SkillStatusInfo.GetPowerInfo(talent.Param);
                    if (powerInfo != null)
                    {
                        // The caller has taken the talent out of its bucket at this point, so
                        // the recomputed maximum no longer includes its value.
                        KPropertyValue pv = GetPropertyValueByType((int)E_TalentModifierType.SkillPower_MAX, talent.Param);
                        pv.SetBaseValue(powerInfo.BaseValue);
                        powerInfo.TalentValue = pv.Result;
                        powerInfo.UpdateMaxValue();
                        KPropertyValue.Release(ref pv);
                    }
                    break;
                case (int)E_TalentModifierType.SkillPower_MAX_Tower:

                    break;
                case (int)E_TalentModifierType.SkillCountDownLessReduce:// 淬火
                    talent.RemoveKPassiveReduceCD();
                    break;
                case (int)E_TalentModifierType.SkillEnergyRecover:// 过速
                    talent.RemoveRecoverPower();
                    break;
                case (int)E_TalentModifierType.SkillDamageReduceRate:
                    KUserStatus cStatus = talent.Parent.SkillStatusInfo.GetSkillInfoBySkillID(talent.Param).GetUserStatus();
                    cStatus.Delete(TalentChange);
                    break;
                case (int)E_TalentModifierType.AddBuffWhenKill:
                    talent.RemoveAddBuffWhenKill();
                    break;
                case (int)E_TalentModifierType.AddContinueKillBuffValue:
                    talent.Parent.AllBuffs.RemoveBuffById((int)talent.Param, true);
                    break;
                case (int)E_TalentModifierType.IncreaseHpWhenJoinKill:
                    talent.RemoveIncreaseHpWhenJoinKill();
                    break;
            }
            talent.Release();
        }

        /// <summary>
        /// Sums LValue over the bucket for type, using the matching rule below. Example: with A
        /// (Param 5), B (Param 0) and C (Param 9, ParamList {7}), param 7 picks B and C, param 5
        /// picks A and B, and param 0 picks all three. A type with no bucket gives zero, though
        /// TryGetList may still pad mVec.
        /// </summary>
        public LFixed GetValue(int type, int param = 0)
        {
            LFixed ret = LFixed.zero;
            List<KTalentInfo> list = TryGetList(type);
            if (list != null)
            {
                for (int i = 0, imax = list.Count; i < imax; i++)
                {
                    KTalentInfo ta = list[i];
                    // param == ta.Param the main goal.
                    // param == 0 gets the sum of all.
                    // prarm is in ta.ParamList gets the sum of some given.
                    if (param == 0 || ta.Param == 0 || param == ta.Param || ta.ParamList.Contains(param))
                    {
                        ret = ret + ta.LValue;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds each matching talent's Value and ValueType into a KPropertyValue, or subtracts it
        /// when isAdd is false, using the same match rule as GetValue. When no property is passed,
        /// a pooled one is taken, and the caller must return it with KPropertyValue.Release, as Add
        /// and Remove do. The HasTalentType check keeps unknown types from padding mVec.
        /// </summary>
        public KPropertyValue GetPropertyValueByType(int type, int param = 0, KPropertyValue property = null, bool isAdd = true)
        {
            if (property == null)
            {
                property = KPropertyValue.Get();
            }
            if (HasTalentType(type))
            {
                List<KTalentInfo> list = TryGetList(type);
                if (list != null)
                {
                    for (int i = 0, imax = list.Count; i < imax; i++)
                    {
                        KTalentInfo talent = list[i];
                        if (param == 0 || talent.Param == 0 || param == talent.Param || talent.ParamList.Contains(param))
                        {
                            if (isAdd)
                            {
                                property.AddAdditiveValue(talent.Value, talent.ValueType);
                            }
                            else
                            {
                                property.MinusAdditiveValue(talent.Value, talent.ValueType);
                            }
                        }
                    }
                }
            }
            return property;
        }

        /// <summary>
        /// A null array is ignored and IDs of 0 or less are skipped. The rest are added in array
        /// order, one pooled talent each.
        /// </summary>
        public void AddTalentInfo(int[] talentIDs, KernalEntityModel parent)
        {
            if (talentIDs != null)
            {
                for (int i = 0, imax = talentIDs.Length; i < imax; i++)
                {
                    int id = talentIDs[i];
                    if (id > 0)
                    {
                        AddTalentInfo(id, parent);
                    }
                }
            }
        }

        /// <summary>
        /// Init and SetParent run before Add because Add's type cases reach the owning entity
        /// through talent.Parent.
        /// </summary>
        public void AddTalentInfo(int talentID, KernalEntityModel parent)
        {
            KTalentInfo info = KernalCache.Instance.PoolManager.KTalentInfo_Pool.Get();
            info.Init(talentID);
            info.SetParent(parent);

            Add(info);
        }

        public void ResetAllTalents()
        {
            // Walks backwards so that RemoveAt keeps the indexes still to visit valid. Each talent
            // is also taken out of its bucket in mVec.
            for (int i = LearnedList.Count - 1; i > -1; i--)
            {
                KTalentInfo info = LearnedList[i];
                GetList(info.TalentType).Remove(info);
                Remove(info);
                LearnedList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Yields talents bucket by bucket in ascending type order, each bucket in insertion order,
        /// and skips null slots. Talents cleared from a bucket by a replace-only type are not
        /// yielded, even though LearnedList still holds them.
        /// </summary>
        public IEnumerator<KTalentInfo> GetEnumerator()
        {
            for (int i = 0, n = mVec.Count; i < n; ++i)
            {
                var it = mVec[i];
                if (it == null)
                    continue;
                for (int I = 0, N = it.Count; I < N; ++I)
                {
                    var ti = it[I];
                    yield return ti;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void SetTalentLev()
        {
            TalentLev++;
        }

        /// <summary>
        /// The HasTalentType check returns zero for a type never filed, without padding mVec.
        /// Otherwise every ReloadQuicklyRatio talent is summed, since param 0 matches all.
        /// </summary>
        public LFixed GetReloadMoreQuicklyRatio()
        {
            if (HasTalentType((int)E_TalentModifierType.ReloadQuicklyRatio))
            {
                return GetValue((int)E_TalentModifierType.ReloadQuicklyRatio);
            }
            return LFixed.zero;
        }

        /// <summary>
        /// Calls Reset on each filed talent and empties every bucket and mVec itself, without
        /// running the Remove undo steps. LearnedList and TalentLev are not touched here.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (mVec == null)
            {
                return;
            }

            for (int i = 0, imax = mVec.Count; i < imax; i++)
            {
                List<KTalentInfo> list = mVec[i];
                if (list == null)
                {
                    continue;
                }

                for (int j = 0, jmax = list.Count; j < jmax; j++)
                {
                    KTalentInfo info = list[j];
                    info.Reset();
                }

                list.Clear();
            }
            mVec.Clear();
        }
    }


}
