/*
 * Decides how visible an entity is and whether it can see others. Each Update recomputes
 * lock-target and anti-hide state from buffs, then derives friend and enemy alpha from grass and
 * the active hiding operations, stored as bytes from 0 to 255. CanSee combines fog-of-war
 * visibility, smoke or flash-bang blindness, lock-target buffs, anti-hide and hiding operations;
 * without fog-of-war, allies are always visible. Hiding operations register through OpHiding_Start
 * and OpHiding_Exit, which send ENTER_HIDING on each new add and EXIT_HIDING when the list
 * empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public class KHideInfo: KProperty
	{
		private bool mBaseHasEye;

		public bool HasEye;

		public byte FriendAlpha;

		public byte EnemyAlpha;

		public bool HasLockTargetBuff;

		public List<int> LockTargetByList = new List<int>();

		private int mInGrassID;

		public bool IsHidingInGrass;

		public bool IsHidingInFog;

		public bool IsInitiativeFighting;

		public int BuildingID;

		private List<KOpHiding> mHideList = new List<KOpHiding>();

		public KHideInfo(bool baseHasEye)
		{
			mBaseHasEye = baseHasEye;
		}

		public void Update()
		{
			RefreshHideEffect();
		}

		public override void Reset()
		{
			base.Reset();
			HasEye = mBaseHasEye;
			mInGrassID = 0;
			IsHidingInGrass = false;
			IsAntiHide = false;
			if (mHideList != null)
			{
				mHideList.Clear();
			}
			BuildingID = 0;
		}

		public void SetHasEye(bool hasEye)
		{
			HasEye = hasEye;
		}

		public void SetFriendAlpha(LFixed alpha)
		{
			// Clamps to 0..255 and scales the rest; for example 0.2 becomes 0.2 * 255 = 51.
			if (alpha >= LFixed.one)
			{
				FriendAlpha = 255;
			}
			else if (alpha.L <= 0L)
			{
				FriendAlpha = 0;
			}
			else
			{
				FriendAlpha = (byte)(alpha * 255).round;
			}
		}

		public void SetEnemyAlpha(LFixed alpha)
		{
			if (alpha >= LFixed.one)
			{
				EnemyAlpha = 255;
			}
			else if (alpha.L <= 0L)
			{
				EnemyAlpha = 0;
			}
			else
			{
				EnemyAlpha = (byte)(alpha * 255).round;
			}
		}

		public bool CanSee(KernalEntity target)
		{
			if (Parent == null || target == null)
			{
				return false;
			}
			// With fog-of-war on, the fog logic decides the base visibility and the rules below
			// can only override it; a blinded viewer sees nothing, whatever the target's team.
			if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
			{
				bool visible = KFogOfWarLogic.Instance.EntityCanSeeEntity(Parent.Entity, target);
				if (Parent.AllBuffs != null)
				{
					if (Parent.AllBuffs.IsSmokeState || Parent.AllBuffs.IsFlashBangState)
					{
						return false;
					}
				}
				KHideInfo hideInfo = target.Model.HideInfo;
				if (hideInfo != null)
				{
					if (visible)
					{
						if (hideInfo.HasLockTargetBuff || hideInfo.LockTargetByList.Contains(Parent.ID))
						{
							return true;
						}
					}
					if (visible && hideInfo.IsAntiHide)
					{
						return true;
					}
					// For these entity types, any active hiding operation hides a target the fog
					// would otherwise show.
					if (target.EntityType == 20 || target.EntityType == 5)
					{
						if (visible && hideInfo.GetHideList().Count > 0)
						{
							return false;
						}
					}
				}
				return visible;
			}
			else
			{
				KernalEntityModel model = target.Model;
				if (model != null && Parent.TeamID != model.TeamID)
				{
					if (Parent.AllBuffs != null)
					{
						if (Parent.AllBuffs.IsSmokeState || Parent.AllBuffs.IsFlashBangState)
						{
							return false;
						}
					}
					KHideInfo hideInfo = model.HideInfo;
					if (hideInfo != null)
					{
						if (hideInfo.HasLockTargetBuff || hideInfo.LockTargetByList.Contains(Parent.ID))
						{
							return true;
						}
						// Grass hides an enemy here unless a lock-target rule already applied
						// above; anti-hide does not override grass.
						if (hideInfo.IsHidingInGrass)
						{
							return false;
						}
						if (hideInfo.IsAntiHide)
						{
							return true;
						}
						if (target.EntityType == 20 || target.EntityType == 5)
						{
							if (hideInfo.GetHideList().Count > 0)
							{
								return false;
							}
						}
					}
				}
				return true;
			}
		}

		private void UpdateLockTargetBuff()
		{
			HasLockTargetBuff = false;
			LockTargetByList.Clear();
			KBuffData buffLogic = Parent.AllBuffs;
			if (buffLogic != null)
			{
				XFragmentList<KOpBuff> list = buffLogic.GetBuffByType(BuffFunType.LockTarget);
				if (list != null)
				{
					var c = list.Count;
					for (int i = 0; i < c; ++i)
					{
						KOpBuff buff = list[i];
						if (buff == null)
						{
							continue;
						}
						var info = buff.mBuffInfo;
						if (info == null)
						{
							continue;
						}
						// apply_type 0 turns on the lock-target rule in CanSee for every viewer;
						// apply_type 1 turns it on only for the buff's caster, whose ID goes into
						// LockTargetByList.
						if (info.apply_type == 0)
						{
							HasLockTargetBuff = true;
						}
						else if (info.apply_type == 1)
						{
							LockTargetByList.Add(buff.SkillInfo.CasterID);
						}
					}
				}
			}
		}

		public int InGrassID
		{
			get
			{
				return mInGrassID;
			}
			set
			{
				if (mInGrassID != value)
				{
					mInGrassID = value;
				}
			}
		}

		public bool IsAntiHide { get; private set; }

		private bool GetAntiHideState()
		{
			KBuffData buffLogic = Parent.AllBuffs;
			if (buffLogic != null)
			{
				XFragmentList<KOpBuff> list = buffLogic.GetBuffByType(BuffFunType.AntiHiding);
				if (list != null && list.Count > 0)
				{
					return true;
				}
			}
			return false;
		}

		public List<KOpHiding> GetHideList()
		{
			return mHideList;
		}

		public void OpHiding_Start(KOpHiding hide)
		{
			if (!mHideList.Contains(hide))
			{
				// The notification fires only when the operation was not already registered, and
				// Update then refreshes the alphas at once.
				Parent.Entity.KNotifier.DispatchCmd("ENTER_HIDING");
				mHideList.Add(hide);
				Update();
			}
		}

		public void OpHiding_Exit(KOpHiding hide)
		{
			if (mHideList.Contains(hide))
			{
				mHideList.Remove(hide);
				if (mHideList.Count == 0)
				{
					Parent.Entity.KNotifier.DispatchCmd("EXIT_HIDING");
				}
			}
		}

		public void ExitHiding()
		{
			var len = mHideList.Count;
			for (var i = 0; i < len; i++)
			{
				KOpHiding op = mHideList[i];
				// Only flags the operations; mHideList keeps them until OpHiding_Exit is called
				// for each.
				op.ForceRemove = true;
			}
		}

		public void SetBuildingID(int val)
		{
			BuildingID = val;
		}

		private void RefreshHideEffect()
		{
			UpdateLockTargetBuff();
			IsAntiHide = GetAntiHideState();
			var antiState = IsAntiHide;
			var friendAlpha = LFixed.one;
			var enemyAlpha = LFixed.one;
			if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
			{
				int grassEntityId;
				// Being in grass halves both alphas, and the grass ID reported by the fog logic is
				// stored in InGrassID.
				if (KFogOfWarLogic.Instance.IsEntityInGrass(Parent.Entity, out grassEntityId))
				{
					friendAlpha = LFixed.half;
					enemyAlpha = LFixed.half;
				}
				InGrassID = grassEntityId;
			}
			else
			{
				// Without fog-of-war, InGrassID is not recomputed here, so the last value set from
				// outside decides the grass halving.
				if (InGrassID > 0)
				{
					friendAlpha = LFixed.half;
					enemyAlpha = LFixed.half;
				}
			}

			var c = mHideList.Count;
			for (var i = 0; i < c; ++i)
			{
				KOpHiding hideOp = mHideList[i];
				// Each alpha ends at the lowest value among grass and all hiding operations; for
				// example, operations with 0.3 and 0.6 give 0.3.
				if (hideOp.Diaphaneity < enemyAlpha)
				{
					enemyAlpha = hideOp.Diaphaneity;
					if (hideOp.Diaphaneity > LFixed.zero)
					{
						antiState = true;
					}
				}
				if (hideOp.FriendDiaphaneity < friendAlpha)
				{
					friendAlpha = hideOp.FriendDiaphaneity;
				}
			}
			// The half floor uses the buff-derived IsAntiHide read above, before it is overwritten
			// with antiState.
			if (IsAntiHide) // 反隐的话，不能完全看不见
			{
				enemyAlpha = LFixed.Max(enemyAlpha, LFixed.half);
			}
			IsAntiHide = antiState;
			SetFriendAlpha(friendAlpha);
			SetEnemyAlpha(enemyAlpha);
		}
	}
}
