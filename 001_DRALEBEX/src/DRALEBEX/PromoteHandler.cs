/*
 * Handlers that award experience to heroes during a match. Each subclass sets mCurGameMode in its
 * constructor. Init then stores the parent and calls OnStart, where the subclass reads its amounts
 * from the X_Exp row whose game_mode and exp_typ match and registers for the battle or entity
 * events it needs. Events arrive through OnMessage and frame ticks through Update. The base AddExp
 * hands mExp, truncated to int, to the heroes of one team and queues exp-changed event data for
 * some modes. The subclasses cover elapsed time, occupy progress, occupy success, supply
 * destruction, boss kills, and hero kills with assists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TBL;
using X_Battle_Param = TBL.X_Battle_Param;
using X_Exp = TBL.X_Exp;

namespace DRALEBEX
{
	// Emulates IEventHandler ,handle the event when game begin
	public abstract class BasePromoteHandler : IPromoteHandler, IObserver
	{
		protected bool mDisposed = false;
		/// <summary>
		/// Must be set before Init, because every table lookup in OnStart matches on this game
		/// mode.
		/// </summary>
		protected int mCurGameMode;
		/// <summary>
		/// The amount for one award, loaded in OnStart. It is truncated to int each time it is
		/// given out.
		/// </summary>
		protected LFixed mExp = LFixed.zero;

		protected BasePromoteHandler()
		{
		}

		[System.Diagnostics.Conditional("LOG_ON")]
		protected void Log(string str, params object[] L)
		{
			Debug.Log(string.Format(str, L));
		}

		public void Init(KPromotion parent)
		{
			mParent = parent;
			OnStart();
		}

		public KPromotion mParent { get; private set; }

		/// <summary>
		/// For occupy-ratio awards, each occupy point gives mExp to its in-range heroes of the
		/// team, so a hero inside two points' range is paid twice. Every other mode pays each live
		/// hero of the team that has ExpInfo. Event data is queued only for occupy success, boss
		/// kill and supply destruction, and only when mExp is positive.
		/// </summary>
		public void AddExp(int teamID, int mode)
		{
			if (mode == E_Promotion_Game_Exp_Mode.OCCUPY_POINT_RATIO)
			{
				List<KOccupyPointLogic> points = KOccupyPoints.Current.PointsList;
				for (int i = 0, c = points.Count; i < c; i++)
				{
					KOccupyPointLogic point = points[i];
					List<KernalEntity> heros = point.GetInRangeHeroByTeamID(teamID);
					for (int j = 0, g = heros.Count; j < g; j++)
					{
						KernalEntity hero = heros[j];
						hero.Model.ExpInfo.AddExp((int)mExp, mode);
					}
				}
			}
			else
			{
				XFragmentList<KeyValue<int, KernalEntity>> heros = KernalCache.Instance.EntitiesManager.Heros.GetList();
				for (int i = 0, c = heros.Count; i < c; i++)
				{
					KernalEntity hero = heros[i] != null ? heros[i].value : null;
					if (hero == null)
					{
						continue;
					}
					if (hero.Model == null)
					{
						continue;
					}
					if (hero.Model.ResurgenceInfo.IsDead)
					{
						continue;
					}
					if (hero.Model.ExpInfo == null)
					{
						continue;
					}
					if (hero.Model.TeamID != teamID)
					{
						continue;
					}
					hero.Model.ExpInfo.AddExp((int)mExp, mode);
					if (mExp > LFixed.zero)
					{
						switch (mode)
						{
							case E_Promotion_Game_Exp_Mode.OCCUPY_SUCCEED:
							case E_Promotion_Game_Exp_Mode.KILL_BOSS:
							case E_Promotion_Game_Exp_Mode.DESTROY_SUPPLY_POINT:
								SendEventdata(hero.Model, (int)mExp, mode);
								break;
						}
					}
				}
			}
		}

		public abstract void Dispose();

		public abstract void Update();

		public abstract void OnMessage(ref EventArgumentsF e);

		/// <summary>
		/// Takes a node from the data pool, fills in the entity, amount and mode, and appends it to
		/// that model's event cache.
		/// </summary>
		protected void SendEventdata(KernalEntityModel killerModel, int addExp, int mode)
		{
			KVDataPool dataPool = KernalCache.Instance.DataPool;
			KVExpChangedData data = dataPool.KVExpChangedPool.GetNode();
			data.SetType(E_EventDataType.KVExpChanged);
			data.SetEntityId(killerModel.ID);
			data.Exp = addExp;
			data.AddExpMode = mode;
			killerModel.EventCache.Add(data);
		}

		protected abstract void OnStart();

		#region params

		/// <summary>
		/// The first row in enumeration order whose game mode and exp type both match supplies the
		/// values. If no row matches, both outputs stay zero. The other getters in this region
		/// follow the same pattern with different columns.
		/// </summary>
		public void GetIntervalTime(int promotedExpMode, out LFixed instervalTime, out LFixed exp)
		{
			instervalTime = LFixed.zero;
			exp = LFixed.zero;

			Dictionary<int, X_Exp.Data.Values> dic = X_Exp.Data.map;
			foreach (var i in dic)
			{
				if (i.Value.game_mode == mCurGameMode && i.Value.exp_typ == promotedExpMode)
				{
					instervalTime = Fix.ToFix(i.Value.interval_time);
					exp = Fix.ToFix(i.Value.exp);
					break;
				}
			}
		}

		public void GetKillHeroParam(int promotedExpMode, out LFixed a, out LFixed b, out LFixed c)
		{
			a = LFixed.zero;
			b = LFixed.zero;
			c = LFixed.zero;

			Dictionary<int, X_Exp.Data.Values> dic = X_Exp.Data.map;
			foreach (var i in dic)
			{
				if (i.Value.game_mode == mCurGameMode && i.Value.exp_typ == promotedExpMode)
				{
					a = Fix.ToFix(i.Value.continuous_struck_down_coefficient);
					b = Fix.ToFix(i.Value.continuous_kill_coefficient);
					c = Fix.ToFix(i.Value.exp);
					break;
				}
			}
		}

		public void GetOccupyPointRatio(int promotedExpMode , out LFixed ratio , out LFixed exp)
		{
			ratio = LFixed.zero;
			exp = LFixed.zero;

			Dictionary<int, X_Exp.Data.Values> dic = X_Exp.Data.map;
			foreach (var i in dic)
			{
				if (i.Value.game_mode == mCurGameMode && i.Value.exp_typ == promotedExpMode)
				{
					ratio = Fix.ToFix(i.Value.occupy_point_ratio);
					exp = Fix.ToFix(i.Value.exp);
					break;
				}
			}
		}

		public void GetEscortCarDistance(int promotedExpMode , out LFixed distance , out LFixed exp)
		{
			distance = LFixed.zero;
			exp = LFixed.zero;

			Dictionary<int, X_Exp.Data.Values> dic = X_Exp.Data.map;
			foreach (var i in dic)
			{
				if (i.Value.game_mode == mCurGameMode && i.Value.exp_typ == promotedExpMode)
				{
					distance = Fix.ToFix(i.Value.escort_car_distance);
					exp = Fix.ToFix(i.Value.exp);
					break;
				}
			}
		}

		public void GetPromotedExp(int promotedExpMode , out LFixed exp)
		{
			exp = LFixed.zero;

			Dictionary<int, X_Exp.Data.Values> dic = X_Exp.Data.map;
			foreach (var i in dic)
			{
				if (i.Value.game_mode == mCurGameMode && i.Value.exp_typ == promotedExpMode)
				{
					exp = Fix.ToFix(i.Value.exp);
					break;
				}
			}
		}

		/// <summary>
		/// Reads a single parameter by id from the battle parameter table. An id that is not in the
		/// table gives zero.
		/// </summary>
		public LFixed GetBattleExpParam(int id)
		{
			X_Battle_Param.Data.Values value;
			if (X_Battle_Param.Data.map.TryGetValue(id, out value))
			{
				return Fix.ToFix(value.param);
			}

			return LFixed.zero;
		}

		#endregion
	}

	//时间变化增加经验
	public class PromotedByTime : BasePromoteHandler
	{
		LFixed mElpasedTime = LFixed.zero;
		/// <summary>
		/// A placeholder until OnStart loads the real interval from the table.
		/// </summary>
		LFixed mIntervalTime = LFixed.one;

		public PromotedByTime(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
		}

		public override void Dispose()
		{
			if(!mDisposed)
			{
				mDisposed = true;
				mElpasedTime = LFixed.zero;
			}
		}

		public override void Update()
		{
			// Subtracting the interval, instead of zeroing the timer, carries the remainder into
			// the next period. At most one award happens per frame. If no table row matched, the
			// interval and mExp are both zero, so the award fires every frame but adds 0.
			mElpasedTime += GameConfig.FTime;

			if (mElpasedTime >= mIntervalTime)
			{
				mElpasedTime.L -= mIntervalTime.L;
				XFragmentList<KeyValue<int, KernalEntity>> heros = KernalCache.Instance.EntitiesManager.Heros.GetList();
				for (int i = 0, c = heros.Count; i < c; i++)
				{
					KernalEntity entity = heros[i] != null ? heros[i].value : null;
					// Every hero with a model and ExpInfo gets this award, whatever its team and
					// whether or not it is dead.
					if (entity != null && entity.Model != null && entity.Model.ExpInfo != null)
					{
						// Talent 32 is read as a percentage bonus. With mExp 10 and a talent value
						// of 20, realExp is 10 × 1.2 = 12.
						LFixed extraVal = entity.Model.AllTalents.GetValue(32, 0);
						LFixed realExp = mExp*(1+extraVal/LFixed._100);
						entity.Model.ExpInfo.AddExp((int)realExp, 1);
					}
				}
			}
		}

		protected override void OnStart()
		{
			GetIntervalTime(E_Promotion_Game_Exp_Mode.TIME, out mIntervalTime, out mExp);
			mElpasedTime = LFixed.zero;
		}
	}

	//占领比达到增加提升经验
	public class PromotedByOccupyRatio : BasePromoteHandler
	{
		/// <summary>
		/// The progress step that earns one award, plus the threshold each team has already been
		/// paid up to.
		/// </summary>
		LFixed mIntervalRatio = LFixed.zero;
		LFixed mTeamAOldRatio = LFixed.zero;
		LFixed mTeamBOldRatio = LFixed.zero;
		bool mCheckIng = false;
		KOccupyGameSceneModel mOGSM;

		public PromotedByOccupyRatio(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		protected override void OnStart()
		{
			mTeamAOldRatio = LFixed.zero;
			mTeamBOldRatio = LFixed.zero;

			KernalCache cache = KernalCache.Instance;
			cache.BattleNotifier.Regist("OCCUPY_START", this);
			cache.BattleNotifier.Regist("OCCUPY_POINT_FINISHED", this);

			GetOccupyPointRatio(E_Promotion_Game_Exp_Mode.OCCUPY_POINT_RATIO, out mIntervalRatio, out mExp);
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			switch (e.type)
			{
				case "OCCUPY_START":
					OnOccupyStart(ref e);
					break;
				case "OCCUPY_POINT_FINISHED":
					OnOccupyFinished(ref e);
					break;
			}
		}

		public override void Update()
		{
			// Each team's progress is compared with the last threshold paid, and at most one step
			// is paid per team per frame. With a step of 10 and Team A at 25: the first frame pays
			// and moves the mark to 10, the next pays and moves it to 20, and then 5 < 10 so
			// payments stop. Team A is team 0 and Team B is team 1.
			if(mCheckIng && mOGSM != null)
			{
				if(mOGSM.TeamARatio-mTeamAOldRatio >= mIntervalRatio)
				{
					mTeamAOldRatio += mIntervalRatio;
					AddExp(0, E_Promotion_Game_Exp_Mode.OCCUPY_POINT_RATIO);
				}

				if(mOGSM.TeamBRatio-mTeamBOldRatio >= mIntervalRatio)
				{
					mTeamBOldRatio += mIntervalRatio;
					AddExp(1, E_Promotion_Game_Exp_Mode.OCCUPY_POINT_RATIO);
				}
			}
		}

		public override void Dispose()
		{
			if (!mDisposed)
			{
				mDisposed = true;
				mCheckIng = false;
				mTeamAOldRatio = LFixed.zero;
				mTeamBOldRatio = LFixed.zero;
				mOGSM = null;
			}
		}

		void OnOccupyStart(ref EventArgumentsF e)
		{
			// Each occupy round starts counting from zero again. The scene model is chosen by game
			// mode: modes 4 and 7 use scene slot 10, mode 5 uses slot 12, and modes 6 and 8 use
			// slot 11. Any other mode leaves mOGSM as it was, so Update stays idle while it is
			// null.
			mTeamAOldRatio = LFixed.zero;
			mTeamBOldRatio = LFixed.zero;
			mCheckIng = true;

			switch (mCurGameMode)
			{
				case 4:
					InitOccupyMode();
					break;
				case 5:
					InitEscortTowerMode();
					break;
				case 6:
					InitThreeEscortTower();
					break;
				case 7:
					InitOccupyMode();
					break;
				case 8:
					InitThreeEscortTower();
					break;
			}
		}

		void OnOccupyFinished(ref EventArgumentsF e)
		{
			// Stops checking but keeps mOGSM, so the next OCCUPY_START can pick the model again.
			mCheckIng = false;
		}

		void InitOccupyMode()
		{
			if (KGameScene.Current != null)
			{
				KOccupyGameMode occupyMode = KGameScene.Current.Get(10) as KOccupyGameMode;
				if (occupyMode != null)
				{
					mOGSM = occupyMode.mModel;
				}
			}
		}

		void InitEscortTowerMode()
		{
			if (KGameScene.Current != null)
			{
				KEscortTowerMode modes = KGameScene.Current.Get(12) as KEscortTowerMode;
				if (modes != null)
				{
					mOGSM = modes.mModel;
				}
			}
		}

		void InitThreeEscortTower()
		{
			if (KGameScene.Current != null)
			{
				KThreeEscortTowerMode mode = KGameScene.Current.Get(11) as KThreeEscortTowerMode;
				if (mode != null)
				{
					mOGSM = mode.mModel;
				}
			}
		}
	}

	public class PromotedByOccupySucced : BasePromoteHandler
	{
		public PromotedByOccupySucced(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		protected override void OnStart()
		{
			GetPromotedExp(E_Promotion_Game_Exp_Mode.OCCUPY_SUCCEED , out mExp);
			KernalCache.Instance.BattleNotifier.Regist("OCCUPY_POINT_FINISHED", this);
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			switch (e.type)
			{
				case "OCCUPY_POINT_FINISHED":
					OnOccupySucced(ref e);
					break;
			}
		}

		public override void Update()
		{
		}

		public override void Dispose()
		{
		}

		//占点成功,增加占点队伍(除被夺取队伍)经验
		void OnOccupySucced(ref EventArgumentsF e)
		{
			// The event parameter carries a team id, and the award goes to that team.
			int teamId = (int)(e.param as IntValue);
			AddExp(teamId , E_Promotion_Game_Exp_Mode.OCCUPY_SUCCEED);
		}
	}

	public class PromotedDestroySupplyPoint : BasePromoteHandler
	{
		public PromotedDestroySupplyPoint(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			switch (e.type)
			{
				case "SUPPLY_ENTITY_DEAD":
					OnDestroySupply(ref e);
					break;
			}
		}

		public override void Dispose()
		{
		}

		protected override void OnStart()
		{
			GetPromotedExp(E_Promotion_Game_Exp_Mode.DESTROY_SUPPLY_POINT, out mExp);
			KernalCache.Instance.BattleNotifier.Regist("SUPPLY_ENTITY_DEAD", this);
		}

		void OnDestroySupply(ref EventArgumentsF e)
		{
			// The parameter is the team whose supply point died, and the experience goes to the
			// other side. Team 0 gives team 1, and any other value gives team 0.
			int teamID = (int)(e.param as IntValue);
			int addTeamID = teamID == 0 ? 1 : 0;
			AddExp(addTeamID , E_Promotion_Game_Exp_Mode.DESTROY_SUPPLY_POINT);
		}

		public override void Update()
		{
		}
	}

	public class PromotedKillBoss : BasePromoteHandler
	{
		public PromotedKillBoss(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			switch (e.type)
			{
				case "GAME_BOSS_DEAD":
					OnBossDead(ref e);
					break;
			}
		}

		public override void Dispose()
		{
		}

		public override void Update()
		{
		}

		protected override void OnStart()
		{
			GetPromotedExp(E_Promotion_Game_Exp_Mode.KILL_BOSS, out mExp);
			KernalCache.Instance.BattleNotifier.Regist("GAME_BOSS_DEAD", this);
		}

		void OnBossDead(ref EventArgumentsF e)
		{
			int teamID = (int)(e.param as IntValue);
			// The award goes to the team next to the one in the event. 0 gives 1, 1 gives 0, and 2
			// would give 1.
			int addTeamID = teamID == 0 ? teamID + 1 : teamID - 1;
			AddExp(addTeamID, E_Promotion_Game_Exp_Mode.KILL_BOSS);
		}
	}

	public class PromotedByKill : BasePromoteHandler
	{
		//连杀系数
		LFixed mContinuousStruckDownCoefficient = LFixed.zero;
		//连态系数
		LFixed mContinuousKillCoefficient = LFixed.zero;

		/// <summary>
		/// The lower and upper bounds for a killer's award, read from battle params 1 and 2.
		/// </summary>
		LFixed mParamValue1 = LFixed.zero;
		LFixed mParamValue2 = LFixed.zero;

		public static int PARAM_ID1 = 1;

		public static int PARAM_ID2  = 2;

		/// <summary>
		/// A reused scratch list of assisting hero models. It is cleared at the start of each death
		/// event.
		/// </summary>
		XList<KernalEntityModel> mTmpList = new XList<KernalEntityModel>(5);

		public PromotedByKill(int curGameMode)
		{
			mCurGameMode = curGameMode;
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			switch(e.type)
			{
				case "1":
					OnEntityDead(ref e);
					break;
			}
		}
		
		public override void Dispose()
		{
			if(!mDisposed)
			{
				mDisposed = true;
			}
		}

		public override void Update()
		{
		}
		
		protected override void OnStart()
		{
			// Loads the two streak coefficients and the base kill experience from the KILL_HERO
			// row for this game mode.
			GetKillHeroParam(E_Promotion_Game_Exp_Mode.KILL_HERO , out mContinuousStruckDownCoefficient , out mContinuousKillCoefficient , out mExp);

			mParamValue1 = GetBattleExpParam(PARAM_ID1);
			mParamValue2 = GetBattleExpParam(PARAM_ID2);
			
			XFragmentList<KeyValue<int, KernalEntity>> heros = KernalCache.Instance.EntitiesManager.Heros.GetList();
			for (int i = 0, c = heros.Count; i < c; i++)
			{
				KernalEntity entity = heros[i] != null ? heros[i].value : null;
				// Only heroes present when the handler starts are registered; empty slots are
				// skipped.
				if (entity == null)
				{
					continue;
				}
				entity.KNotifier.Regist("1", this);
			}
		}

		void OnEntityDead(ref EventArgumentsF e)
		{
			mTmpList.Clear();

			// Only deaths whose entity type is 20 count. The killer is the dead entity's cached
			// last attacker, and it is paid only if it is found among the heroes, is of type 20
			// and has ExpInfo.
			KernalEntity entity = e.param as KernalEntity;
			KEntityManager em = KernalCache.Instance.EntitiesManager;
			if(entity != null)
			{
				//不是英雄死亡就不需要算经验
				if (entity.EntityType != 20)
				{
					return;
				}

				KOffensiveInfo offensiveInfo = entity.Model.OffensiveData;
				KCureInfo cureInfo = entity.Model.CureInfo;
				KernalEntityModel deaderModel = entity.Model;

				int attackerEntityId = offensiveInfo.GetLastAttacker();
				KernalEntity killer;
				em.Heros.TryGetValue(attackerEntityId, out killer);
				if (killer != null && killer.EntityType == 20 && killer.Model != null && killer.Model.ExpInfo != null)
				{
					KillerAddExp(killer.Model, deaderModel);
				}

				// Assists come from every recorded attacker except the killer. The check against
				// mTmpList stops the same hero being added twice, and ids that are not heroes with
				// ExpInfo are skipped.
				for (int i = 0, c = offensiveInfo.mItems.mList.Count; i < c; i++)
				{
					var record = offensiveInfo.mItems.mList[i];
					if (record.mEntityId == attackerEntityId)
					{
						continue;
					}
					bool canAdd = true;
					for (int j = 0, c2 = mTmpList.Count; j < c2; j++)
					{
						KernalEntityModel heroModel = mTmpList[j];
						if (heroModel == null)
						{
							continue;
						}
						if (heroModel.ID == record.mEntityId)
						{
							canAdd = false;
							break;
						}
					}

					if (canAdd)
					{
						KernalEntity hero;
						em.Heros.TryGetValue(record.mEntityId, out hero);
						if (hero != null && hero.Model != null && hero.Model.ExpInfo != null)
						{
							mTmpList.Add(hero.Model);
						}
					}
				}

				//顺带把目标血量记录列表算进去
				if (cureInfo != null)
				{
					// Entries from the dead entity's cure list are added next, again leaving out
					// the killer, skipping duplicates and requiring ExpInfo.
					List<KernalEntity> list = cureInfo.GetList();
					for (int i = 0, c = list.Count; i < c; i++)
					{
						KernalEntity hero = list[i];
						if (hero!=null && hero.Model!=null)
						{
							if (hero.Model.ID == attackerEntityId)
							{
								continue;
							}

							bool canAdd = true;
							for (int j = 0, c2 = mTmpList.Count; j < c2; j++)
							{
								KernalEntityModel exitedHero = mTmpList[j];
								if (exitedHero.ID == hero.Model.ID)
								{
									canAdd = false;
									break;
								}
							}

							if (canAdd && hero.Model.ExpInfo != null)
							{
								mTmpList.Add(hero.Model);
							}
						}
					}
				}

				if (mTmpList.Count > 0)
				{
					AssistantAddExp(mTmpList);
				}
			}
		}

		/// <summary>
		/// Starts from mExp, lowers it for the victim's death streak and raises it for the victim's
		/// kill streak, then clamps it to the param bounds. With mExp 100, coefficients 10 and 5, a
		/// death count of 3 and a kill count of 4: 100 − 2×10 + 3×5 = 95. After the clamp, buff 63
		/// can adjust the value. If param 1 is larger than param 2, the result is param 2.
		/// </summary>
		void KillerAddExp(KernalEntityModel killerModel, KernalEntityModel deaderModel)
		{
			LFixed t = mExp;
			int deadCount = deaderModel.KillInfo.DeadCount;
			int contineKillCount = deaderModel.KillInfo.ContinueKillCount;
			if (deadCount > 0)
			{
				t -= ((deadCount-1) * mContinuousStruckDownCoefficient);
			}
			if (contineKillCount > 0)
			{
				t += ((contineKillCount-1) * mContinuousKillCoefficient);
			}

			t = LFixed.Max(t, mParamValue1);
			LFixed gainVal = LFixed.Min(t, mParamValue2);
			gainVal = BuffUtil.GetBuffValue(killerModel, deaderModel, 63, Fix.ToFix(gainVal), true, 0);
			killerModel.ExpInfo.AddExp((int)gainVal, E_Promotion_Game_Exp_Mode.KILL_HERO);
			if (gainVal > LFixed.zero)
				SendEventdata(killerModel, (int)gainVal, E_Promotion_Game_Exp_Mode.KILL_HERO);
		}

		void AssistantAddExp(XList<KernalEntityModel> assistantList)
		{
			// Between 1 and 4 assistants select battle params 10 to 13. Five or more, or a missing
			// row, means nobody gets assist experience.
			int c = assistantList.Count;
			int paramIndex = 0;
			switch (c)
			{
				case 1:
					paramIndex = 10;
					break;
				case 2:
					paramIndex = 11;
					break;
				case 3:
					paramIndex = 12;
					break;
				case 4:
					paramIndex = 13;
					break;
			}
			
			X_Battle_Param.Data.Values value;
			if(paramIndex != 0 && X_Battle_Param.Data.map.TryGetValue(paramIndex, out value))
			{
				for (int i = 0, count = assistantList.Count; i < count; i++)
				{
					KernalEntityModel model = assistantList[i];
					// Every assistant gets the same share: param percent of mExp, truncated. With
					// param 50 and mExp 100, each assistant gets 50. Event data is queued even
					// when the share is 0.
					int realExp = (int)(value.param * mExp / LFixed._100);

					model.ExpInfo.AddExp(realExp, E_Promotion_Game_Exp_Mode.HELP_KILL);
					SendEventdata(model, realExp, E_Promotion_Game_Exp_Mode.HELP_KILL);
				}
			}
		}
	}
}
