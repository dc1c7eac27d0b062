/*
 * Holds a flat, stream-ready snapshot of one hero's state for the UI: health, shield, kills,
 * experience, buffs, skills, talents and combat stats. CopyFrom fills it from a KernalEntityModel
 * through private Init helpers, which read fixed-point values as rounded floats. Encode and Decode
 * then move the same fields through a binary stream in one fixed order. Nested VSkillInfo and
 * VTalentInfo objects come from pools chosen by the inherited KernalOrDisplay flag and are
 * released back before they are replaced. Release resets every field and returns the object to the
 * HeroUiInfo pool of the same side.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class HeroUiInfo : EventData
	{
		/// <summary>
		/// Pooled VSkillInfo entries, ordered as SkillIdsForUI when filled by CopyFrom or as the
		/// stream when filled by Decode; each entry is released to its pool before the list is
		/// cleared.
		/// </summary>
		public List<VSkillInfo> SkillsInfo = new List<VSkillInfo>();
		public int HeroId;
		public int BuffIcon;
		public float BuffDuring;
		public float ElapsedTime;
		public int DebuffId;
		public float DebuffDuring;
		public float DebuffElapsedTime;
		public float MaxHp;
		public float CurHp;

		public float KingMaxHp;
		public float KingExtraCurHp;

		public bool FeignDeath;
		public float Speed;
		public float Defend;
		public float DPS;
		public float CriticalRand;
		public float CriticalPow;

		public float TotalDef;

		public float AtkIncRatio;

		public float CureIncRatio;

		public float ArmorVal;
		public float ShieldMaxHp;
		public float ShieldCurrentHp;
		public int ShieldSkillId;
		public int ShieldSkillIndex;

		public VTalentInfo TalentsInfo = new VTalentInfo();
		/// <summary>
		/// BuffList and BuffOverlyingList are parallel lists: entry i of each describes the same
		/// buff, so both are always filled and cleared together.
		/// </summary>
		public List<int> BuffList = new List<int>();
		public List<int> BuffOverlyingList = new List<int>();
		public int ShowEnemyIdex;

		public HeroUiInfo() : base((byte)HeroUiEntityMode.Max)
		{ }

		/// <summary>
		/// Decode calls this with three reads passed as arguments. C# evaluates arguments left to
		/// right, so current, max and skill ID are read in the same order Encode writes them.
		/// </summary>
		public void SetShieldInfo(float current, float max, int skillId)
		{
			ShieldCurrentHp = current;
			ShieldMaxHp = max;
			ShieldSkillId = skillId;
		}

		public bool IsRobot;


		public float DebuffInfo;


		public float CurExp;

		public float MaxExp;
		public byte CurLevel;
		public byte BaseVisionRange;


		public byte LockType;
		public byte AssistAimType;

		/// <summary>
		/// Experience still needed for the next level. With MaxExp 200 and CurExp 150, LeftExp is
		/// 50 and LeftExpPercent is 0.25.
		/// </summary>
		public float LeftExp { get { return MaxExp - CurExp; } }
		public float LeftExpPercent { get { return LeftExp / MaxExp; } }



		public float HitCircleRadius;



		public Vector3 LifeBarOffset;


		public int TotalDeadCount;
		public int TotalKilledCount;
		public int KillHeroCount;

		public int MultiplyKillCount;

		public bool IsSmokeState;
		public bool IsFlashBangState;
		public bool IsInHideForSeris;
		public float FlashbangFadeInTime;
		public float FlashbangFadeOutTime;
		public bool IsInRedEffectWarning;


		public byte BombCount;
		public byte BombCountMax;

		public float ReBornTime;
		public float WaitRebornTime;

		public int StoneCount;


		public int ReloadCdTime;
		public bool IsElectedKing;

		/// <summary>
		/// -1 is the value Reset restores. CopyFrom and Decode always overwrite it from the model
		/// or the stream.
		/// </summary>
		public int DisplayOverlayBuffID = -1;

		#region API

		/// <summary>
		/// Linear search by skill ID that returns the first match, or null when no entry in
		/// SkillsInfo has that ID.
		/// </summary>
		public VSkillInfo GetVSKillInfo(int aSkillId)
		{
			for (int i = 0, imax = this.SkillsInfo.Count; i < imax; ++i)
			{
				VSkillInfo skillInfo = this.SkillsInfo[i];
				if (skillInfo.SkillID == aSkillId)
				{
					return skillInfo;
				}
			}
			return null;
		}

		public bool IsInReborn
		{
			get { return CurHp <= 0f && WaitRebornTime <= 0f; }
		}

		public void SetBombCount(byte c, byte max)
		{
			BombCount = c;
			BombCountMax = max;
		}

		public void SetReloadCdTime(int time)
		{
			ReloadCdTime = time;
		}

		#endregion // API

		/// <summary>
		/// Each optional model component is read only when it is non-null, so the matching fields
		/// keep their earlier values when that component is missing.
		/// </summary>
		public void CopyFrom(KernalEntityModel model)
		{
			if (model.ConfigData != null)
			{
				HeroId = model.ConfigData.HeroConfig.id;
			}

			IsElectedKing = model.IsElectedKing;
			ShowEnemyIdex = model.ShowEnemyIdex;
			if (model.AIInfo != null)
			{
				IsRobot = model.AIInfo.IsRobot;
			}

			// KillHeroCount takes the model's continuous-kill count, not a running total.
			InitKillInfo(model.KillInfo);
			InitHpInfo(model.HP);
			InitSkillsInfo(model.SkillStatusInfo);
			InitBuffsInfo(model.AllBuffs);
			InitTalentsInfo(model.PromotionInfo, model.AllTalents);
			InitExpInfo(model.ExpInfo);
			InitStoneInfo(model);
			InitGMInfo(model);

			LifeBarOffset = (Vector3)model.LifeBarOffset;

			KResurgenceInfo info = model.ResurgenceInfo;
			if (info != null)
			{
				ReBornTime = info.BornTime.ToRoundFloat();
				WaitRebornTime = info.WaitBornTime.ToRoundFloat();
			}

			if (model.Vision != null)
			{
				BaseVisionRange = (byte)model.Vision.BaseVisionRange;
			}

			if (model.LockTargetInfo != null)
			{
				LockType = (byte)model.LockTargetInfo.LockType;
				AssistAimType = (byte)model.LockTargetInfo.AssistAimType;
			}
			if (null != model.TriggerInfo && model.TriggerInfo.mHitCircleInfo != null)
			{
				HitCircleRadius = (float)model.TriggerInfo.mHitCircleInfo.radius;
			}

			DisplayOverlayBuffID = model.DisplayOverlayBuffID;
		}

		private void InitKillInfo(KKillInfo data)
		{
			if (data != null)
			{
				TotalDeadCount = data.TotalDeadCount;
				TotalKilledCount = data.TotalKilledCount;
				KillHeroCount = data.ContinueKillCount;
				MultiplyKillCount = data.MultiplyKillCount;
			}
		}
		private void InitHpInfo(KHpInfo data)
		{
			if (data != null)
			{
				// MaxHp adds the base total, the temporary extra and the king bonus. With base
				// 1000, temporary 200 and king 300 it becomes 1500, while ArmorVal shows the
				// temporary 200 on its own. CurHp likewise includes the king's extra current
				// health.
				LFixed baseHp = data.GetBaseTotal();
				MaxHp = (baseHp + data.TempAdditional + data.KingMaxHp).round;
				CurHp = (data.Current + data.KingExtraCurrent).round;
				ArmorVal = data.TempAdditional.round;
				KingMaxHp = (float)data.KingMaxHp;
				KingExtraCurHp = (float)data.KingExtraCurrent;

				this.FeignDeath = data.FeignDead;
			}
		}
		private void InitExpInfo(KExpInfo data)
		{
			if (data != null)
			{
				CurExp = data.Exp;
				MaxExp = data.MaxExp;
				CurLevel = (byte)data.Level;
			}
		}

		private void InitSkillsInfo(KSkillStatusInfo skills)
		{

			// Pooled skill entries are returned before the list is rebuilt. On missing or empty
			// skill data the method returns with SkillsInfo left empty.
			for (int i = 0, imax = this.SkillsInfo.Count; i < imax; ++i)
			{
				VSkillInfo skillInfo = this.SkillsInfo[i];
				skillInfo.Release(this.KernalOrDisplay);
			}

			this.SkillsInfo.Clear();

			if (skills == null || skills.mSkillInfos == null || skills.mSkillInfos.Length == 0)
				return;
			// The UI list follows SkillIdsForUI, not mSkillInfos. Each ID's index in the model
			// selects its cooldown from mCDList and is passed on, cast to byte, as the skill's
			// slot index.
			int preLength = skills.SkillIdsForUI.Count;
			for (int i = 0; i < preLength; i++)
			{

				VSkillInfo skillInfo = VSkillInfo.Get(this.KernalOrDisplay);
				int skillID = skills.SkillIdsForUI[i];
				KSkillInfo data = skills.GetSkillInfoBySkillID(skillID);
				int index = skills.GetIndexById(skillID);
				KSkillCDLogic cd = skills.mCDList[index];
				skillInfo.CopyFrom(data, cd, (byte)index);

				SkillsInfo.Add(skillInfo);
			}

		}

		private void InitBuffsInfo(KBuffData buffLogic)
		{
			// A null buff container leaves BuffList, BuffOverlyingList and the shown buff and
			// debuff fields as they were.
			if (buffLogic != null)
			{
				BuffList.Clear();
				BuffOverlyingList.Clear();

				int buffCount = buffLogic.Count;
				// Flattens every buff group into the two parallel lists. Null groups and null
				// buffs are skipped for both lists at once, so their indices stay aligned.
				for (int i = 0; i < buffCount; i++)
				{
					XFragmentList<KOpBuff> buffsList = buffLogic[i];
					if (buffsList == null)
					{
						continue;
					}

					for (int j = 0; j < buffsList.Count; j++)
					{
						KOpBuff opBuff = buffsList[j];
						if (opBuff == null) continue;
						BuffList.Add(opBuff.BuffId);
						BuffOverlyingList.Add(opBuff.OverLyingCount);
					}
				}


				BuffIcon = buffLogic.ShowBuffIcon;
				BuffDuring = (float)buffLogic.ShowBuffDuring;
				ElapsedTime = (float)buffLogic.ShowBuffElapsedTime;

				IsSmokeState = buffLogic.IsSmokeState;
				IsFlashBangState = buffLogic.IsFlashBangState;
				IsInHideForSeris = buffLogic.IsInHideForSeris;
				IsInRedEffectWarning = buffLogic.IsInRedEffectState;

				DebuffId = buffLogic.ShowDebuffId;
				DebuffDuring = (float)buffLogic.ShowDebuffDuring;
				DebuffElapsedTime = (float)buffLogic.ShowDebuffElapsedTime;
			}
		}

		/// <summary>
		/// Returns false when BuffList holds either of two specific buff IDs. Otherwise it returns
		/// true, including when the list is empty.
		/// </summary>
		public bool IsCanMouseDir()
		{
			bool canMouseDir = true;
			if (this.BuffList != null)
			{
				for (int i = 0; i < this.BuffList.Count; ++i)
				{
					if (BuffList[i] == 105 || BuffList[i] == 49)
					{
						canMouseDir = false;
						break;
					}
				}
			}
			return canMouseDir;
		}



		private void InitTalentsInfo(KPromotionInfo talentInfo, KTalentList talentList)
		{
			// Returns without change if either input is null. Otherwise a new pooled VTalentInfo
			// is filled first, then the old one is released and replaced.
			if (talentInfo == null || talentList == null)
			{
				return;
			}
			VTalentInfo vTalentInfo = VTalentInfo.Get(this.KernalOrDisplay);
			vTalentInfo.CopyFrom(talentInfo, talentList);

			if (this.TalentsInfo != null)
			{
				this.TalentsInfo.Release(this.KernalOrDisplay);
			}

			TalentsInfo = vTalentInfo;
		}

		private void InitGMInfo(KernalEntityModel model)
		{
			if (model.SpeedData != null)
			{
				Speed = model.SpeedData.CurrentSpeed.ToRoundFloat();
			}

			if (model.PDefenseInfo != null)
			{
				Defend = model.PDefenseInfo.Current.ToRoundFloat();
			}

			if (model.Dps != null)
			{
				DPS = model.Dps.GetDPSValue().ToRoundFloat();
			}


			if (model.CriticleInfo != null)
			{
				CriticalRand = model.CriticleInfo.CurrentRand.ToRoundFloat();
				CriticalPow = model.CriticleInfo.CurrentPow.ToRoundFloat();
			}

			TotalDef = model.TotalDef;


			// When filled from the model, AtkIncRatio is always zero; only Decode can give it
			// another value.
			AtkIncRatio = 0f;

			// The cure bonus is a product of multipliers minus one: CureInfo's ratio, one plus the
			// rune ratio, and one plus the RECOVER_RATIO talent. With 1.2, 0.1 and 0.05 this gives
			// 1.2 × 1.1 × 1.05 − 1 = 0.386; with none of them present it is 0. The local variable
			// shadows the field, hence the this. on the final assignment.
			LFixed talent = LFixed.zero;
			if (model.AllTalents != null && model.AllTalents.HasTalentType(KTalentType.RECOVER_RATIO)) //治疗增强
			{
				talent = model.AllTalents.GetValue(KTalentType.RECOVER_RATIO, 0);
			}
			LFixed CureIncRatio = LFixed.one;
			if (model.CureInfo != null)
			{
				CureIncRatio *= model.CureInfo.CureIncRatio;
			}
			if (model.RuneInfo != null)
			{
				CureIncRatio *= model.RuneInfo.RuneCureRatio + 1;
			}
			CureIncRatio *= (talent + 1);
			CureIncRatio -= 1;

			this.CureIncRatio = CureIncRatio.ToRoundFloat();
		}

		private void InitStoneInfo(KernalEntityModel model)
		{
			// StoneCount is zeroed first. Entities of other types, and a dragon whose owner is
			// missing or is not HERO_SERIS, therefore report zero.
			StoneCount = 0;
			if (model != null)
			{
				KernalEntity entity = model.Entity;
				if (entity.EntityType == E_KernalEntityType.STONE)
				{
					StoneCount = model.GemStoneInfo.StoneCount;
				}
				else if (entity.EntityType == E_KernalEntityType.EntityType_TheoDragon)
				{
					KernalEntity owner = entity.GetParentEntity();
					if (owner == null || owner.Model == null)
					{
						return;
					}

					//忒奥多拉格的技能5，需要获取英雄宝石数量来分段计算掉血数值
					int heroID = owner.Model.ConfigData.HeroConfig.id;

					if (heroID == (int)HEROES.HERO_SERIS)
					{
						StoneCount = owner.Model.GemStoneInfo.StoneCount;
					}
				}
			}
		}

		/// <summary>
		/// Not lockable when dead (CurHp at or below zero) or when any current buff's config has
		/// buff_type NOT_LOCKED. Buff IDs missing from the X_Buff table are ignored.
		/// </summary>
		public bool Lockable
		{
			get
			{
				if (CurHp <= 0)
				{
					return false;
				}

				var buffConfigs = TBL.X_Buff.Data.map;
				int count = BuffList.Count;
				TBL.X_Buff.Data.Values _buffConfig = null;
				for (int i = 0; i < count; i++)
				{
					int buffIndex = BuffList[i];
					if (buffConfigs.TryGetValue(buffIndex, out _buffConfig))
					{
						if (_buffConfig.buff_type == (int)KBuffType.NOT_LOCKED)
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Highest overlying count among BuffList entries with this ID, or 0 if the ID is absent.
		/// With BuffList [7, 9, 7] and BuffOverlyingList [2, 1, 5], ID 7 gives 5.
		/// </summary>
		public int GetBuffOverlyingCount(int buffId)
		{
			int maxCount = 0;
			for (int i = 0, length = BuffList.Count; i < length; i++)
			{
				if (BuffList[i] == buffId)
				{
					int count = BuffOverlyingList[i];
					if (count > maxCount)
					{
						maxCount = count;
					}
				}
			}
			return maxCount;
		}

		/// <summary>
		/// Reads fields after the base header in exactly the order Encode writes them. Adding,
		/// removing or reordering a field has to be done in both methods together.
		/// </summary>
		public override void Decode(BinaryReader In)
		{
			base.Decode(In);

			ReBornTime = In.ReadSingle();
			WaitRebornTime = In.ReadSingle();

			TotalDeadCount = In.ReadInt32();
			TotalKilledCount = In.ReadInt32();
			KillHeroCount = In.ReadInt32();
			MultiplyKillCount = In.ReadInt32();

			//hp
			HeroId = In.ReadInt32();
			MaxHp = In.ReadSingle();
			CurHp = In.ReadSingle();
			FeignDeath = In.ReadBoolean();

			ArmorVal = In.ReadSingle();

			//shield
			this.SetShieldInfo(In.ReadSingle(), In.ReadSingle(), In.ReadInt32());

			KingMaxHp = In.ReadSingle();
			KingExtraCurHp = In.ReadSingle();
			IsElectedKing = In.ReadBoolean();

			//vision  
			BaseVisionRange = In.ReadByte();

			// DebuffInfo is filled only from the stream; CopyFrom does not set it.
			DebuffInfo = In.ReadSingle();
			//exp
			CurExp = In.ReadSingle();
			MaxExp = In.ReadSingle();
			CurLevel = In.ReadByte();

			//buff
			BuffIcon = In.ReadInt32();
			BuffDuring = In.ReadSingle();
			ElapsedTime = In.ReadSingle();
			DebuffId = In.ReadInt32();
			DebuffDuring = In.ReadSingle();
			DebuffElapsedTime = In.ReadSingle();


			//gm
			Speed = In.ReadSingle();
			Defend = In.ReadSingle();
			DPS = In.ReadSingle();
			CriticalRand = In.ReadSingle();
			CriticalPow = In.ReadSingle();
			TotalDef = In.ReadSingle();

			AtkIncRatio = In.ReadSingle();
			CureIncRatio = In.ReadSingle();


			IsSmokeState = In.ReadBoolean();
			IsFlashBangState = In.ReadBoolean();
			IsInHideForSeris = In.ReadBoolean();
			IsInRedEffectWarning = In.ReadBoolean();
			ReloadCdTime = In.ReadInt32();
			BombCount = In.ReadByte();
			BombCountMax = In.ReadByte();



			//Lifebar
			StreamExt.ReadVector3(In, ref LifeBarOffset);
			HitCircleRadius = In.ReadSingle();

			LockType = In.ReadByte();
			AssistAimType = In.ReadByte();
			StoneCount = In.ReadInt32();

			ShowEnemyIdex = In.ReadInt32();

			//Talents.Data
			if (this.TalentsInfo != null)
			{
				// The old talent object goes back to its pool, and a fresh one from the same
				// side's pool decodes the talent block.
				this.TalentsInfo.Release(this.KernalOrDisplay);
				this.TalentsInfo = null;
			}

			this.TalentsInfo = VTalentInfo.Get(this.KernalOrDisplay);
			this.TalentsInfo.Decode(In);


			//技能
			for (int i = 0; i < this.SkillsInfo.Count; ++i)
			{
				// Skill entries are released, then rebuilt from a one-byte count followed by that
				// many encoded VSkillInfo records.
				this.SkillsInfo[i].Release(this.KernalOrDisplay);
			}
			this.SkillsInfo.Clear();
			byte skillCount = In.ReadByte();
			for (int i = 0; i < skillCount; ++i)
			{
				VSkillInfo skillInfo = VSkillInfo.Get(this.KernalOrDisplay);
				skillInfo.Decode(In);
				this.SkillsInfo.Add(skillInfo);
			}


			//buff
			this.BuffList.Clear();
			this.BuffOverlyingList.Clear();
			// Buffs arrive as a one-byte count, then all buff IDs, then all overlying counts,
			// which rebuilds the two parallel lists.
			int buffCount = In.ReadByte();
			for (int i = 0; i < buffCount; i++)
			{
				this.BuffList.Add(In.ReadInt32());
			}
			for (int i = 0; i < buffCount; i++)
			{
				this.BuffOverlyingList.Add(In.ReadInt32());
			}

			this.DisplayOverlayBuffID = In.ReadInt32();
		}

		/// <summary>
		/// The EventData header comes first, then the fields in the order Decode reads them.
		/// </summary>
		public override void Encode(BinaryWriter Out)
		{
			base.Encode(Out);

			Out.Write(ReBornTime);
			Out.Write(WaitRebornTime);

			Out.Write(TotalDeadCount);
			Out.Write(TotalKilledCount);
			Out.Write(KillHeroCount);
			Out.Write(MultiplyKillCount);


			//hp
			Out.Write(HeroId);
			Out.Write(MaxHp);
			Out.Write(CurHp);
			Out.Write(FeignDeath);

			Out.Write(ArmorVal);

			//shield
			Out.Write(ShieldCurrentHp);
			Out.Write(ShieldMaxHp);
			Out.Write(ShieldSkillId);

			Out.Write(KingMaxHp);
			Out.Write(KingExtraCurHp);
			Out.Write(IsElectedKing);

			//vsion            
			Out.Write(BaseVisionRange);

			Out.Write(DebuffInfo);
			//exp
			Out.Write(CurExp);
			Out.Write(MaxExp);
			Out.Write(CurLevel);

			//buff
			Out.Write(BuffIcon);
			Out.Write(BuffDuring);
			Out.Write(ElapsedTime);
			Out.Write(DebuffId);
			Out.Write(DebuffDuring);
			Out.Write(DebuffElapsedTime);
			//gm
			Out.Write(Speed);
			Out.Write(Defend);
			Out.Write(DPS);
			Out.Write(CriticalRand);
			Out.Write(CriticalPow);
			Out.Write(TotalDef);

			Out.Write(AtkIncRatio);
			Out.Write(CureIncRatio);


			Out.Write(IsSmokeState);
			Out.Write(IsFlashBangState);
			Out.Write(IsInHideForSeris);
			Out.Write(IsInRedEffectWarning);
			Out.Write(ReloadCdTime);
			Out.Write(BombCount);
			Out.Write(BombCountMax);


			//Lifebar
			StreamExt.WriteVector3(Out, ref LifeBarOffset);
			Out.Write(HitCircleRadius);
			Out.Write(LockType);
			Out.Write(AssistAimType);

			Out.Write(StoneCount);
			Out.Write(ShowEnemyIdex);
			//Talents.Data

			if (this.TalentsInfo == null)
			{
				// A missing TalentsInfo is replaced by an empty pooled one, so the stream always
				// holds a talent block for Decode to read.
				this.TalentsInfo = VTalentInfo.Get(this.KernalOrDisplay);
			}

			this.TalentsInfo.Encode(Out);

			//技能
			byte skillCount = (byte)this.SkillsInfo.Count;
			Out.Write(skillCount);
			for (int i = 0; i < skillCount; ++i)
			{
				this.SkillsInfo[i].Encode(Out);
			}
			//buff
			byte buffCount = (byte)BuffList.Count;
			Out.Write(buffCount);
			for (int i = 0; i < buffCount; i++)
			{
				Out.Write(BuffList[i]);
			}

			// All overlying counts follow all buff IDs, in the same index order.
			for (int i = 0; i < buffCount; i++)
			{
				Out.Write(BuffOverlyingList[i]);
			}

			Out.Write(DisplayOverlayBuffID);
		}

		/// <summary>
		/// Reset runs before the object is put back, and it also releases the nested skill and
		/// talent objects. The pool comes from KernalCache when KernalOrDisplay is true and from
		/// VMCache otherwise.
		/// </summary>
		public override void Release()
		{
			base.Release();
			Reset();

			var dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : SimpleSingleton<VMCache>.Instance.DataPool;
			dataPool.HeroUIPool.Put(this);
		}
		public override void Reset()
		{
			base.Reset();

			ReBornTime = 0;
			WaitRebornTime = 0;

			TotalDeadCount = 0;
			TotalKilledCount = 0;
			KillHeroCount = 0;
			MultiplyKillCount = 0;


			HeroId = 0;
			MaxHp = 0f;
			CurHp = 0f;
			FeignDeath = false;

			ArmorVal = 0f;

			ShieldCurrentHp = 0f;
			ShieldMaxHp = 0f;
			ShieldSkillId = 0;

			BaseVisionRange = 0;
			DebuffInfo = 0;


			CurExp = 0f;
			MaxExp = 0f;
			CurLevel = 0;

			BuffIcon = -1;
			BuffDuring = 0;
			ElapsedTime = 0;

			Speed = 0f;
			Defend = 0f;
			DPS = 0f;
			CriticalRand = 0f;
			CriticalPow = 0f;
			TotalDef = 0;

			AtkIncRatio = 0f;
			CureIncRatio = 0f;

			IsSmokeState = true;
			IsFlashBangState = true;
			IsInHideForSeris = true;
			IsInRedEffectWarning = true;
			ReloadCdTime = 0;

			BombCount = 0;
			BombCountMax = 0;

			LifeBarOffset = Vector3.zero;
			HitCircleRadius = 0;
			LockType = 0;
			AssistAimType = 0;
			StoneCount = 0;
			KingMaxHp = 0f;
			KingExtraCurHp = 0f;
			IsElectedKing = false;
			ShowEnemyIdex = 0;

			// Nested pooled objects are returned to the pools of this instance's side before their
			// references are dropped.
			if (this.TalentsInfo != null)
			{
				this.TalentsInfo.Release(this.KernalOrDisplay);
			}
			this.TalentsInfo = null;
			if (this.SkillsInfo != null)
			{
				for (int i = 0, imax = this.SkillsInfo.Count; i < imax; ++i)
				{
					this.SkillsInfo[i].Release(this.KernalOrDisplay);
				}
				this.SkillsInfo.Clear();
			}
			BuffList.Clear();
			BuffOverlyingList.Clear();

			DisplayOverlayBuffID = -1;
		}

		/// <summary>
		/// Pool for HeroUiInfo bound to one side. GetNode tags each object it hands out with the
		/// pool's Kernal flag, so a later Release returns it to the matching cache; GetFromPool
		/// skips that tagging.
		/// </summary>
		public class Pool : XPool<HeroUiInfo>
		{
			public bool Kernal;
			public Pool(bool kernal)
			{
				this.Kernal = kernal;
			}
			/// <summary>
			/// This parameterless void Get hides the inherited Get for callers that use the Pool
			/// type. Objects are therefore taken through GetNode or GetFromPool, which call
			/// base.Get.
			/// </summary>
			[ObsoleteAttribute("Use GetNode instead")]
			public void Get()
			{
			}
			public HeroUiInfo GetFromPool()
			{
				return base.Get();
			}
			public HeroUiInfo GetNode()
			{
				HeroUiInfo obj = base.Get();
				obj.SetKernalOrDisplay(Kernal);
				return obj;
			}
		}
	}
}
