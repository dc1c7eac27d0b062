/*
 * Manages an entity's health: a base maximum built from a recorded value plus ratio elements, a
 * clamped current value, a king's extra pool, shield totals and bleeding. Substract is the damage
 * path: shields and assist-defense buffs absorb first, part of the rest may become bleeding,
 * DoHurt applies what remains, and a lowest-HP floor is enforced last. Update recomputes the
 * shield total and drains bleeding each tick. Writes through Current obey a death lock, stop-death
 * buffs and the maximum, while SetCurrent bypasses them.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KHpInfo: KProperty
	{
		private XDictionary<int, KPropertyValue> mHpRatioElementList;

		private LFixed mCurrent;

		private LFixed mAdditional;

		public LFixed TempAdditional;

		private LFixed mBleedValue;

		private LFixed mBleedTime;

		private LFixed mDecimal;

		private LFixed mKingMaxHp;

		private LFixed mKingExtraCurrent;

		private LFixed mRecordHP = LFixed.zero;

		private int HpRatioIndex;

		public KHpInfo()
		{
		}

		public void Update()
		{
			GetAdditional();
			UpdateBleeding();
		}

		public bool IsFull
		{
			get
			{
				return Current >= GetBaseTotal();
			}
		}

		public bool DeadLockHp { get; private set; }

		public void SetDeadLockHp(bool value)
		{
			DeadLockHp = value;
		}

		public bool FeignDead { get; private set; }

		public void SetFeignDead(bool value)
		{
			FeignDead = value;
			if (Parent.OffensiveData != null)
			{
				if (value)
				{
					Parent.OffensiveData.StartFeignDead();
				}
				else
				{
					Parent.OffensiveData.EndFeignDead();
				}
			}
		}

		public bool IsRealDead
		{
			get
			{
				// Counts the king's extra pool, so a king is only dead once both it and Current
				// are at zero; unlike IsDead, FeignDead is ignored.
				return Current + KingExtraCurrent <= LFixed.zero;
			}
		}

		public bool IsDead
		{
			get
			{
				return FeignDead || Current + KingExtraCurrent <= LFixed.zero;
			}
		}

		public LFixed KingMaxHp
		{
			get
			{
				return mKingMaxHp;
			}
			set
			{
				mKingMaxHp = value;
				// Setting the maximum refills the extra pool, so set KingMaxHp before
				// KingExtraCurrent, which is clamped to 0..KingMaxHp.
				KingExtraCurrent = KingMaxHp;
			}
		}

		public LFixed KingExtraCurrent
		{
			get
			{
				return mKingExtraCurrent;
			}
			set
			{
				mKingExtraCurrent = value;
				if (mKingExtraCurrent > KingMaxHp)
				{
					mKingExtraCurrent = KingMaxHp;
				}
				else if (mKingExtraCurrent < LFixed.zero)
				{
					mKingExtraCurrent = LFixed.zero;
				}
			}
		}

		public LFixed BaseMaxHp { get; private set; }

		public void SetBaseMaxHp(LFixed v)
		{
			BaseMaxHp = v;
		}

		public void AddBaseMaxHp(LFixed val)
		{
			mRecordHP += val;
			RefreshMaxHp();
		}

		private XDictionary<int, KPropertyValue> HpRatioElementList
		{
			get
			{
				if (mHpRatioElementList == null)
				{
					mHpRatioElementList = new XDictionary<int, KPropertyValue>();
				}
				return mHpRatioElementList;
			}
		}

		public int AddHpRatioElement(LFixed value, int valueType)
		{
			// The ratio and old maximum are captured before the element is added, so Current can
			// be rescaled afterwards.
			var ratio = GetRatio();
			var old = BaseMaxHp;
			do
			{
				HpRatioIndex++;
				// Skips non-positive values after overflow and keys still in use, so the returned
				// index is always positive and unique among live elements.
				if (HpRatioIndex <= 0)
				{
					HpRatioIndex = 1;
				}
			}while(HpRatioElementList.ContainsKey(HpRatioIndex));
			var value_2 = KPropertyValue.Get();
			value_2.AddAdditiveValue(value, valueType);
			HpRatioElementList.Add(HpRatioIndex, value_2);
			RefreshMaxHp();
			if (!IsDead)
			{
				// For value types 2 and 4, Current keeps its ratio: 500 of 1000 becomes 600 when
				// the maximum rises to 1200. Otherwise only a rise is added: 500 of 1000 becomes
				// 600 at 1100, and a drop is left to the clamp in RefreshMaxHp.
				if (valueType == 2 || valueType == 4)
				{
					Current = Fix.ToFix((BaseMaxHp * ratio).round);
				}
				else if (BaseMaxHp > old)
				{
					Current += BaseMaxHp - old;
				}
			}
			return HpRatioIndex;
		}

		public int RemoveHpRatioElement(int ratioIndex)
		{
			KPropertyValue item;
			if (HpRatioElementList.TryGetValue(ratioIndex, out item))
			{
				var ratio = GetRatio();
				var old = BaseMaxHp;
				HpRatioElementList.Remove(ratioIndex);
				RefreshMaxHp();
				if (!IsDead)
				{
					// Same ratio rule as AddHpRatioElement, chosen here from the removed element's
					// BValue and DValue; the element goes back to the pool afterwards, and 0 is
					// always returned.
					if (item.BValue > 0 || item.DValue > 0)
					{
						Current = Fix.ToFix((BaseMaxHp * ratio).round);
					}
					else
					{
						if (BaseMaxHp > old)
						{
							Current += BaseMaxHp - old;
						}
					}

				}
				KPropertyValue.Release(ref item);
			}
			return 0;
		}

		public void ChangeHpRatioElement(int ratioIndex, LFixed value, int valueType)
		{
			KPropertyValue item = null;
			if (HpRatioElementList.TryGetValue(ratioIndex, out item))
			{
				var ratio = GetRatio();
				var old = BaseMaxHp;
				item.ResetValue();
				item.AddAdditiveValue(value, valueType);
				RefreshMaxHp();
				if (!IsDead)
				{
					if (valueType == 2 || valueType == 4)
					{
						Current = Fix.ToFix((BaseMaxHp * ratio).round);
					}
					else
					{
						if (BaseMaxHp > old)
						{
							Current += BaseMaxHp - old;
						}
					}
				}
			}
		}
		public void RefreshMaxHp()
		{
			// Every element is combined into a pooled value with mRecordHP as base, and the
			// rounded result becomes BaseMaxHp; Current is then lowered to it if above.
			var list = HpRatioElementList.GetList();
			var combine = KPropertyValue.Get();
			for (int i = 0, c = list.Count; i < c; i++)
			{
				combine.CombinePropertyValue(list[i].Value);
			}

			combine.SetBaseValue(mRecordHP);
			BaseMaxHp = Fix.ToFix(combine.Result.round);
			KPropertyValue.Release(ref combine);

			if (Current > BaseMaxHp)
			{
				Current = BaseMaxHp;
			}
		}

		public virtual KHpInfo ResetValue()
		{
			DeadLockHp = false;
			RefreshMaxHp();
			// DeadLockHp is cleared first so that the Current setter does not ignore this refill.
			Current = GetBaseTotal();
			return this;
		}

		public override void Reset()
		{
			base.Reset();

			// Returns element values to the pool; HpRatioIndex keeps counting, so later keys do
			// not restart at 1.
			if (mHpRatioElementList != null && mHpRatioElementList.Count > 0)
			{
				var list = mHpRatioElementList.GetList();
				for (int i = 0, c = list.Count; i < c; i++)
				{
					var p = list[i];
					var value = p.Value;
					KPropertyValue.Release(ref value);
				}
				mHpRatioElementList.Clear();
			}
		}

		public LFixed GetRatio()
		{
			LFixed baseValue = GetBaseTotal();
			if (baseValue.L == 0)
			{
				return LFixed.zero;
			}
			return Current / baseValue;
		}

		public virtual LFixed Current
		{
			get
			{
				return mCurrent;
			}
			set
			{
				if (DeadLockHp)
					return;
				if (value <= LFixed.zero)
				{
					KBuffData buffLogic = Parent.AllBuffs;
					// A StopDeath buff leaves 1 HP, drops any pending bleed and sends LIFE_DANGER
					// instead of letting health reach zero.
					if (buffLogic != null && buffLogic.HasBuffType(BuffFunType.StopDeath))
					{
						mCurrent = LFixed.one;
						ClearBleedValue();
                        Parent.Entity.KNotifier.DispatchCmd("LIFE_DANGER");
					}
					else
					{
						mCurrent = LFixed.zero;
					}
				}
				else
				{
					var maxHp = GetBaseTotal();
					if (value >= maxHp)
					{
						mCurrent = maxHp;
					}
					else
					{
						mCurrent = value;
					}
				}
			}
		}

		public void SetCurrent(LFixed val)
		{
			mCurrent = val;
		}

		public LFixed GetBaseTotal()
		{
			return BaseMaxHp;
		}

		public void SetBaseTotal(LFixed val)
		{
			mRecordHP = val;
			RefreshMaxHp();
		}

		public LFixed RecordHP
		{
			get
			{
				return mRecordHP;
			}
		}

		public LFixed GetTotal()
		{
			return GetBaseTotal() + GetAdditional();
		}

		public LFixed GetAdditional()
		{
			if (Parent == null)
			{
				return LFixed.zero;
			}

			// Shield buff values are truncated to int and summed; talent 11 scales the sum by one
			// plus its value, rounded up, so 100 with 0.25 becomes 125.
			XFragmentList<KOpBuff> list = Parent.AllBuffs.GetBuffByType(BuffFunType.Shield);
			int shieldTotalValue = 0;
			if (list != null && list.Count > 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					KOpBuff buff = list[i];
					if (buff == null)
					{
						continue;
					}
					shieldTotalValue += (int)buff.mBuffValue;
				}
			}
			KTalentList talentList = Parent.AllTalents;
			if (talentList.HasTalentType(11))
			{
				LFixed mul = 1 + talentList.GetValue(11);
				shieldTotalValue = (shieldTotalValue * mul).ceil;

			}
			TempAdditional = mAdditional + shieldTotalValue;
			return TempAdditional;
		}

		public int Substract(int val, LFixed ScaleOnShield)
		{
			// The sign of val is ignored; the damage taken is always its absolute value.
			int hurt = val > 0 ? val : -val;
			if (Parent == null)
			{
				Current -= hurt;
				return hurt;
			}

			KernalEntity entity = Parent.Entity;
			KBuffData buffLogic = Parent.AllBuffs;

			if (Parent.NeedCalculateHurtThreshold)
			{
				CalculateHurtThresholdAndDispatchEvent(hurt);
			}

			// Buildings skip shields and only have their damage scaled by ScaleOnShield, rounded.
			if (entity.EntityType == E_KernalEntityType.Building)
			{
				hurt = (hurt * ScaleOnShield).round; // 四舍五入
			}
			else if (buffLogic != null)
			{
				// update shield
				XFragmentList<KOpBuff> shieldList = buffLogic.GetBuffByType(BuffFunType.Shield);
				if (shieldList != null && shieldList.Count > 0)
				{
					for (int i = 0; i < shieldList.Count; i++)
					{
						KOpBuff shield = shieldList[i];
						if (shield == null)
						{
							continue;
						}
						if (hurt <= 0)
						{
							break;
						}
						// Shields absorb in list order at hurt * ScaleOnShield. A larger shield
						// absorbs everything; otherwise hurt drops by the shield converted back
						// and the shield breaks. With hurt 100, scale 2 and shield 150, 200
						// exceeds 150, so hurt becomes 100 - 75 = 25.
						int realShield = (hurt * ScaleOnShield).round; // 四舍五入
						if (shield.mBuffValue > realShield)
						{
							shield.SetBuffValue(shield.mBuffValue - realShield);
							// 如果buff没有被扣除完，所有的伤害都会被吸收掉
							hurt = 0;
						}
						else
						{
							hurt -= (shield.mBuffValue / ScaleOnShield).round;
							shield.SetBuffValue(0);
							shield.ForceRemove = true;
							entity.KNotifier.DispatchCmd<KernalEntity>("AMORE_POSUI", entity);
						}
					}
				}
				// The first assist-defense buff with a positive OverLyingCount absorbs all
				// remaining hurt, is removed, and sends DEFENSE_DAMAGE to its caster's entity.
				if (buffLogic != null && buffLogic.HasBuffType(BuffFunType.AssistDefense))
				{
					XFragmentList<KOpBuff> list = buffLogic.GetBuffByType(BuffFunType.AssistDefense);
					if (list != null && list.Count > 0)
					{
						for (int i = 0; i < list.Count; i++)
						{
							KOpBuff readyBuff = list[i];
							if (readyBuff == null)
							{
								continue;
							}
							if (hurt <= 0)
							{
								break;
							}
							int j = 0;
							if (j < readyBuff.OverLyingCount)
							{
								hurt = 0;
								j++;
								readyBuff.ForceRemove = true;
								readyBuff.SkillInfo.Parent.Entity.KNotifier.DispatchCmd<KernalEntity>("DEFENSE_DAMAGE", entity);
							}
						}
					}
				}
			}

			CalculateBleedValue(buffLogic, ref hurt);
			if (hurt < 0)
			{
				hurt = 0;
			}
			else if (hurt > 0)
			{
				DoHurt(hurt);
			}
			ReviseHpValue(buffLogic);
			return hurt;
		}

		private void CalculateHurtThresholdAndDispatchEvent(int hurtValue)
		{
			var entityModel = Parent;
			KBuffData buffLogic = entityModel.AllBuffs;
			var instantHurtBuffList = buffLogic.GetBuffByType(BuffFunType.HurtThresholdSub);
			if (instantHurtBuffList != null)
			{
				int totalInstantHurtValue = 0;
				var originHurt = hurtValue;
				for (int i = 0; i < instantHurtBuffList.Count; i++)
				{
					KOpBuff instantHurtBuff = instantHurtBuffList[i];
					if (instantHurtBuff == null)
					{
						continue;
					}
					// Each buff contributes hurt * value / 100, truncated; the pooled ThreeValue
					// is reset and returned right after dispatch, so listeners must not keep it.
					var instantHurt = originHurt * (instantHurtBuff.mBuffValue / LFixed._100);
					totalInstantHurtValue += (int)instantHurt;
				}
				ThreeValue threeValue = KernalCache.Instance.PoolManager.KThreeValuePool.Get();
				threeValue.b.L = entityModel.ID;
				threeValue.c.L = totalInstantHurtValue;
				entityModel.Entity.KNotifier.DispatchCmd<ThreeValue>("25", threeValue);
				threeValue.Reset();
				KernalCache.Instance.PoolManager.KThreeValuePool.Put(threeValue);
			}
		}

		private void DoHurt(int hurt)
		{
			// For an elected king, damage past Current spills into the extra pool and feeds power:
			// Current 30 and hurt 50 give leftHurt 20, the extra pool goes from 100 to 80, and
			// Current stays at 1 while extra remains.
			if (Parent.IsElectedKing && Current <= hurt)
			{
				LFixed leftHurt = hurt - Current;
				Parent.SkillStatusInfo.mPowerList[0].OnHit(null, 0, (int)(leftHurt * VMConfig.KING_HURT_POWER_RATIO));

				KingExtraCurrent -= leftHurt;
				if (KingExtraCurrent > LFixed.zero)
				{
					Current = LFixed.one;
				}
				else
				{
					Current = LFixed.zero;
				}
			}
			else
			{
				Current -= hurt;
			}
		}

		public void ClearBleedValue()
		{
			mBleedValue.L = 0;
			mBleedTime.L = 0;
			mDecimal.L = 0;
		}

		private void CalculateBleedValue(KBuffData buffLogic, ref int hurt)
		{
			if (hurt <= LFixed.zero)
			{
				return;
			}

			var bleedBuff = buffLogic.GetFirstBuffByType(BuffFunType.LoseBloodReduce, false);
			if (bleedBuff != null && bleedBuff.mBuffInfo != null)
			{
				// The threshold is the buff value as a percent of BaseMaxHp. With max 1000 and
				// value 30 it is 300; Current 400 and hurt 200 give 100 direct damage and 100
				// bleed, while a Current already under 300 turns all of the hurt into bleed.
				var hpPercent = bleedBuff.mBuffValue * BaseMaxHp / LFixed._100;
				if (Current - hurt < hpPercent)
				{
					var bleedArgs = KernalCache.Instance.SplitManager.GetListInt(bleedBuff.mBuffInfo.buff_param, ',');
					if (bleedArgs.Count >= 2)
					{
						// The first parameter divided by 1000 is the duration for the new bleed;
						// the second is the ID of a buff added along with it.
						var bleedPercent = bleedArgs[0] / LFixed._1000;

						LFixed targetBleedValue;
						if (Current < hpPercent)
						{
							targetBleedValue = Fix.ToFix(hurt);
							hurt = (int)LFixed.zero;
						}
						else
						{
							targetBleedValue = hpPercent + hurt - Current;
							hurt = (int)(Current - hpPercent);
						}
						// The remaining time becomes an amount-weighted average, computed before
						// mBleedValue grows: 100 left over 1 plus a new 100 over 2 gives (2*100 +
						// 1*100) / 200 = 1.5.
						mBleedTime = bleedPercent * targetBleedValue + mBleedTime * mBleedValue;
						mBleedValue += targetBleedValue;
						mBleedTime = mBleedTime / mBleedValue;

						KOpBuff bleedReduceEffBuff = buffLogic.AddBuffWithoutSkillInfo(bleedArgs[1], null);
						bleedReduceEffBuff.mElapsedTime = bleedPercent - mBleedTime;
					}
				}
			}
		}

		private void UpdateBleeding()
		{
			if (mBleedValue.L > 0)
			{
				LFixed hurt;
				// Bleed drains linearly over the remaining time, or all at once in the last tick:
				// 10 over 1 with FTime 0.1 deals 1 per tick. The fraction below one is carried in
				// mDecimal, so the integer hits lose nothing.
				if (mBleedTime < GameConfig.FTime)
				{
					hurt = mBleedValue;
					mBleedValue.L = 0;
					mBleedTime.L = 0;
				}
				else
				{
					hurt = mBleedValue * GameConfig.FTime / mBleedTime;
					mBleedValue -= hurt;
					mBleedTime -= GameConfig.FTime;
				}
				hurt += mDecimal;
				int iHurt = (int)hurt;
				mDecimal = hurt - iHurt;

				DoHurt(iHurt);

				// A bleed that empties health starts a dead action here; otherwise the passive
				// combat timer is reset.
				if (IsRealDead)
				{
					KOpDead opDead = (KOpDead)KernalCache.Instance.ActionReflector.Get(ActionType.Dead);
					opDead.SetSkillInfo(null);
					opDead.DeadEntity = Parent.Entity;
					KernalCache.Instance.ActionRoot.AddToList(opDead);
					opDead.InvokeStart(null);
				}
				else
				{
					if (Parent.FightStatus != null)
					{
						Parent.FightStatus.ResetPassiveCombatTime();
					}
				}
			}
		}

		private void ReviseHpValue(KBuffData buffLogic)
		{
			if (buffLogic != null)
			{
				XFragmentList<KOpBuff> list = buffLogic.GetBuffByType(BuffFunType.LowestHp);
				if (list != null && list.Count > 0)
				{
					// The floor is the highest instant_value among LowestHp buffs, and raising
					// Current still goes through the setter's clamp to BaseMaxHp.
					var hpFloor = Current;
					for (int i = 0; i < list.Count; i++)
					{
						KOpBuff buff = list[i];
						if (buff == null || buff.mBuffInfo == null)
						{
							continue;
						}
						var value = Fix.ToFix(buff.mBuffInfo.instant_value);
						if (value > hpFloor)
						{
							hpFloor = value;
						}
					}
					if (Current < hpFloor)
					{
						Current = hpFloor;
					}
				}
			}
		}
	}
}
