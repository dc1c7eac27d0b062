/*
 * Central place for creating and releasing pooled kernel entities. Each Create method takes an
 * instance from its kind-specific IKernalEntityFactory and fills the model from the X_Hero,
 * X_Mode, X_Skin or promotion-property tables and from battle records. It then initialises
 * components and registers the entity with KernalCache's EntitiesManager. Release methods remove
 * the entity from the manager, Reset it and Put it back into the same sub-factory. Skill entities
 * are released in two stages: ReleaseSkillEntity only queues them on DelayReleaseTool, whose
 * Update later calls ImmediatelyReleaseSkillEntity.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;
using TBL;
using X_Hero = TBL.X_Hero;
using X_Mode = TBL.X_Mode;
using X_Skin = TBL.X_Skin;
namespace DRALEBEX
{
	public class KernalFactory
	{
		/// <summary>
		/// There is one sub-factory per entity kind. Create and Release for a kind must use the
		/// same one so that pooled instances return to the pool they came from.
		/// </summary>
		public KernalFactory()
		{
			HeroFactory = new KHeroFactory();
			SkillFactory = new KSkillFactory();
			ShieldFactory = new KShieldFactory();
			CarFactory = new KCarFactory();
			BossFactory = new KBossFactory();
			BastionFactory = new KBastionFactory();
			SupplyFactory = new KSupplyFactory();
			PowerPointFactory = new KPowerPointFactory();
			PowerPackFactory = new KPowerPackFactory();
			StoneFactory = new KStoneFactory();
		}

        /// <summary>
        /// Shorthand for a skill effect with one resource and no visibility restrictions.
        /// </summary>
        public KernalEntity CreateSkillEntity(string resName, int skinId, int teamID, KernalEntity skillEnt, bool needAudio = true)
        {
            return CreateSkillEntity(resName, null, skinId, teamID, skillEnt, needAudio,false,false,false,false);
        }

		/// <summary>
		/// A negative teamID leaves the pooled entity's team untouched. resName2 is checked with
		/// Filled2 rather than Filled, so the second resource follows a different emptiness rule.
		/// destoryWithSkill marks an effect that the action creating it releases when it ends.
		/// </summary>
		public KernalEntity CreateSkillEntity(string resName, string resName2, int skinId, int teamID, KernalEntity skillEnt,bool needAudio = true,bool teamCantSee = false,bool selfCantSee = false,bool enemyCantSee = false,bool onlySelfSee = false,bool destoryWithSkill = false)
		{
			// Both the team and the skin are written after Make because the instance may be a
			// pooled entity that still holds earlier values.
			KernalEntity kernalEntity = this.SkillFactory.Make();
			kernalEntity.SetUseGrassCheck(true);
			if (teamID >= 0)
			{
				kernalEntity.Model.SetTeamID(teamID);
			}
			kernalEntity.SetParentEntity(skillEnt);
			KDisplayComponent kdisplay = kernalEntity.KDisplay;
			kdisplay.SetActive(true);
			kernalEntity.Model.SetSkinID(skinId);
			if (resName.Filled())
			{
				// The display resource ID comes from the group name returned by SkillResNameTool,
				// not from the raw resource name.
				string groupName = SkillResNameTool.GetGroupName(resName);
                short resIDValue = groupName.ResToInt();
				kdisplay.SetResID(resIDValue);
			}
			if (resName2.Filled2())
			{
				string groupName2 = SkillResNameTool.GetGroupName(resName2);
				kdisplay.SetResID2(groupName2.ResToInt());
			}
			kdisplay.SetEffectTeamCantSee(teamCantSee);
			kdisplay.SetEffectSelfCantSee(selfCantSee);
			kdisplay.SetEffectEnemyCantSee(enemyCantSee);
			kdisplay.SetEffectOnlySelfCanSee(onlySelfSee);
			// The entity is registered only after display and visibility flags are set, so the
			// manager never holds a half-configured effect.
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		/// <summary>
		/// Deferred release: the entity is only queued, and the caller's reference is nulled.
		/// Removal, Reset and Put happen later in DelayReleaseTool.Update. DelayRelease queues only
		/// EntityType 10, so other entities stay registered, but the caller's variable is still
		/// cleared.
		/// </summary>
		public void ReleaseSkillEntity(ref KernalEntity entity)
		{
			if (entity == null)
			{
				return;
			}
			KernalCache.Instance.DelayReleaseTool.DelayRelease(entity);
			entity = null;
		}

		/// <summary>
		/// Null entities and entities whose EntityType is not 10 return silently, so only type-10
		/// entities reach SkillFactory.Put.
		/// </summary>
		public void ImmediatelyReleaseSkillEntity(KernalEntity entity)
		{
			if (entity == null)
			{
				return;
			}
			if (entity.EntityType != 10)
			{
				return;
			}
			// The entity is unregistered before Reset, so the manager never iterates an entity
			// whose state is being cleared or has already been pooled.
			KernalCache.Instance.EntitiesManager.RemoveEntity(entity);
			entity.Reset();
			SkillFactory.Put(entity);
		}

		public void ReleaseShieldEntity(ref KernalEntity entity)
		{
			if (entity == null)
			{
				return;
			}
			// Unlike skill effects, shields are released at once, and the caller's reference is
			// nulled afterwards.
			KernalCache.Instance.EntitiesManager.RemoveEntity(entity);
			entity.Reset();
			ShieldFactory.Put(entity);
			entity = null;
		}

		public KernalEntity CreateShieldEntity(string resName, KernalEntity owner, KSkillPowerInfo power, int SkinId = 1)
		{
			KEntityManager entitiesManager = KernalCache.Instance.EntitiesManager;
			KernalEntity kernalEntity = this.ShieldFactory.Make();
			kernalEntity.SetUseGrassCheck(true);
			kernalEntity.CreateNotifier();
			KDisplayComponent kdisplay = kernalEntity.KDisplay;
			kdisplay.SetActive(true);
			string groupName = SkillResNameTool.GetGroupName(resName);
			kdisplay.SetResID(StringExt.ResToInt(groupName));
			kernalEntity.Model.SetSkinID(SkinId);
			kernalEntity.SetParentEntity(owner);
			// Precondition: ShieldFactory must build models whose HP is a KShieldHpInfo. Otherwise
			// the cast yields null and the next line throws.
			KShieldHpInfo kshieldHpInfo = kernalEntity.Model.HP as KShieldHpInfo;
			kshieldHpInfo.InitSkillInfo(power);
			// The shield's base total is taken from power.Max after InitSkillInfo has received the
			// same power info.
			kshieldHpInfo.SetBaseTotal(power.Max);
			entitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreateHeroEntity(int entityID, int configID, int teamID, KBattleUnit.Record record, MatchHeroInfo.Record matchRecord)
		{
			KernalEntity kernalEntity = this.HeroFactory.Make();
			kernalEntity.SetUseGrassCheck(true);
			KernalEntityModel model = kernalEntity.Model;
			model.SetID(entityID);
			// The indexer throws KeyNotFoundException for an unknown configID.
			TBL.X_Hero.Data.Values heroConfigByID = X_Hero.Data.map[configID];
			model.ConfigData.SetHeroConfig(heroConfigByID);
			kernalEntity.KFoWRevealComponent.VisionRange = Fix.ToFix(heroConfigByID.fow_vision_range);
			model.ExpInfo.ResetProperties();
			// Speed limits and vision come from the battle record's hero data, not from the X_Hero
			// row used for the config and FoW range.
			model.SpeedData.mLowSpeed = Fix.ToFix(record.HeroRecord.low_speed);
			model.SpeedData.mMaxSpeed = Fix.ToFix(record.HeroRecord.max_speed);
			model.HP.ResetValue();
			model.Vision.SetBaseVisionRange(record.HeroRecord.vision_field);
			model.SkillStatusInfo.Init(record);
			model.SkillStatusInfo.InitPassivitySkills(record.HeroRecord.passivity_skill);
			// The card list is built from the single card_id in the match record's battle info.
			List<uint> cards = new List<uint>
			{
				matchRecord.BattleInfo.card_id
			};
			if (cards != null && cards.Count > 0)
			{
				model.CardInfo.InitCardMsg(cards);
			}
			else
			{
				model.CardInfo.InitCardMsg();
			}
			// Battle effect paths from the server role are loaded only outside guide mode.
			if (!VMConfig.GuideMode)
			{
				model.BattleEffectsInfo.InitBattleEffectPath(matchRecord.SvrInfo.game_role.current_effect_ids);
			}
			int skinId = (int)matchRecord.BattleInfo.skin_id;
			TBL.X_Skin.Data.Values values;
			LFixed lfixed = LFixed.zero;
			// Rune bonus is rune_addition / 10000. For example, 1500 becomes 0.15. A missing skin
			// row or a zero value leaves it at zero.
			if (X_Skin.Data.map.TryGetValue(skinId, out values) && values.rune_addition != 0)
			{
				lfixed = Fix.ToFix(values.rune_addition) / LFixed._10000;
			}
			PbFullGameRole svrInfo = matchRecord.SvrInfo;
			if (svrInfo != null)
			{
				uint hero_id = matchRecord.BattleInfo.hero_id;
				PbGameRole game_role = svrInfo.game_role;
				if (game_role != null && game_role.hero_info != null)
				{
					List<PbHero> hero_list = game_role.hero_info.hero_list;
					// Runes are initialised only if the role's hero list contains this hero_id.
					// The break ensures InitRune runs at most once.
					for (int i = 0; i < hero_list.Count; i++)
					{
                        PbHero pbHero = hero_list[i];
						if (pbHero.id == hero_id)
						{
							model.RuneInfo.InitRune(matchRecord.BattleInfo.rune_v3_info, (int)hero_id, lfixed);
							break;
						}
					}
				}
			}
			model.LockTargetInfo.SetLockType(record.LockType);
			model.LockTargetInfo.SetAssistAimType(record.AssistAimType);
			model.SetTeamID(teamID);
			kernalEntity.KAnim.Init();
			// Animation timing is looked up by the hero config's game_model, after KAnim.Init.
			kernalEntity.KAnim.mAnimationTimeInfo = VMConfig.AnimationTimeInfoManager.GetInfo(model.ConfigData.HeroConfig.game_model, false);
			kernalEntity.KNetwork.Init();
			kernalEntity.KMove.Init();
			kernalEntity.KHeroBorn.Init();
			// The AI flags are set before KAI.Init, which runs after them.
			model.AIInfo.IsRobot = record.IsRobot;
			model.AIInfo.AILevel = record.AILevel;
			kernalEntity.KAI.Init();
			model.SetSkinID(skinId);
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreateCar(bool starHideCar = false)
		{
			KernalEntity kernalEntity = this.CarFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			// The car always gets model ID 11.
			model.SetID(11);
			int curGameMode = KernalCache.Instance.Scene.CurGameMode;
			TBL.X_Mode.Data.Values values;
			// If the current game mode has no X_Mode row, the PVP record config is left unset.
			if (X_Mode.Data.map.TryGetValue(curGameMode, out values))
			{
				model.ConfigData.SetPVPRecordConfig(values);
			}
			KRectInfo kRectInfo = KRectInfo.Get();
			kRectInfo.SetEntity(kernalEntity);
			kRectInfo.SetTag(E_TagI.OBSTACLE);
			kRectInfo.SetTransform(kernalEntity.Transform);
			// The hit rectangle comes from the current born layout's CarRect. It is tagged
			// OBSTACLE and attached through TriggerInfo.mHitRectInfo.
			Quadrangle carRect = BornPosInfo.Current.CarRect;
			kRectInfo.CalculatePoints_Quadrangle(carRect);
			model.TriggerInfo.mHitRectInfo = kRectInfo;
			// A hidden car is still registered and stored as KernalCache's car entity.
			if (starHideCar)
			{
				kernalEntity.KDisplay.SetActive(false);
			}
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			KernalCache.Instance.SetCarEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreateBoss(int configID)
		{
			KernalEntity kernalEntity = this.BossFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			TBL.X_Hero.Data.Values values;
			// If configID is missing, nothing is configured or initialised, yet the bare entity is
			// still added to EntitiesManager and returned.
			if (X_Hero.Data.map.TryGetValue(configID, out values))
			{
				model.ConfigData.SetHeroConfig(values);
				model.SetID(12);
				// Promotion properties are keyed by (config id, 1). The dictionary indexer throws
				// if that pair is absent.
				IntXY intXY = new IntXY();
				intXY.x = values.id;
				intXY.y = 1;
				TBL.X_PromotionProperty.Data.Values values2 = KernalCache.Instance.ExpConfigMap.GetMap()[intXY];
				model.SpeedData.mBaseSpeed = Fix.ToFix(values2.speed);
				model.SpeedData.mLowSpeed = Fix.ToFix(values.low_speed);
				model.SpeedData.mMaxSpeed = Fix.ToFix(values.max_speed);
				model.HP.SetBaseTotal(Fix.ToFix(values2.hp));
				model.HP.ResetValue();
				model.Vision.SetBaseVisionRange(values.vision_field);
				model.CriticleInfo.Init(values2.cr_rand, values2.cr_pow);
				model.PDefenseInfo.SetTalentDefRatio(Fix.ToFix(values2.def));
				model.SkillStatusInfo.Init();
				kernalEntity.CreateNotifier();
				kernalEntity.KMove.Init();
				kernalEntity.KAnim.Init();
				kernalEntity.KAnim.mAnimationTimeInfo = VMConfig.AnimationTimeInfoManager.GetInfo(values.game_model, false);
				KernalCache.Instance.SetBossEntity(kernalEntity);
				// KBornExtra takes E_ConstantValue entry 203 here, while bastions use 201 and
				// supplies use 202.
				int intValue = E_ConstantValue.GetIntValue(203);
				kernalEntity.KBornExtra.Init(intValue);
			}
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreateBastion(int bastionID, int uid, int teamID, int index = 0)
		{
			// The indexer throws for an unknown bastionID before any pooled instance is taken.
			TBL.X_Hero.Data.Values values = X_Hero.Data.map[bastionID];
			KernalEntity kernalEntity = this.BastionFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			kernalEntity.CreateNotifier();
			model.SetID(uid);
			model.SetTeamID(teamID);
			model.ConfigData.SetHeroConfig(values);
			Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> map = KernalCache.Instance.ExpConfigMap.GetMap();
			IntXY intXY = new IntXY();
			intXY.x = values.id;
			intXY.y = 1;
			TBL.X_PromotionProperty.Data.Values values2 = map[intXY];
			model.HP.SetBaseTotal(Fix.ToFix(values2.hp));
			model.HP.ResetValue();
			model.Vision.SetBaseVisionRange((int)Fix.ToFix(values.vision_field));
			model.CriticleInfo.Init(values2.cr_rand, values2.cr_pow);
			model.SkillStatusInfo.Init();
			model.SkillStatusInfo.CreatePassiveActions();
			// Team 0 uses the A born list and any other team uses B. An index outside the list
			// throws ArgumentOutOfRangeException.
			List<BornPosInfo.TransformData> list = (teamID != 0) ? BornPosInfo.Current.BastionBornB : BornPosInfo.Current.BastionBornA;
			BornPosInfo.TransformData transformData = list[index];
			Vec3 pos = transformData.Pos;
			// The height comes from the map hypsogram at the spawn's x and z, plus LFixed._01.
			pos.y = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(pos.x, pos.z) + LFixed._01;
			kernalEntity.Transform.position = pos;
			// The transform rotation and the model's move angle use the same spawn angle, and the
			// fire angle is then initialised from it.
			kernalEntity.Transform.rotation = new Rot((int)transformData.Angle);
			if (kernalEntity.Model != null)
			{
				KAnimAngleInfo angleInfo = kernalEntity.Model.AngleInfo;
				angleInfo.SetMoveAngle(transformData.Angle);
				angleInfo.InitFireAngle();
			}
			kernalEntity.KMove.Init();
			kernalEntity.KAnim.Init();
			kernalEntity.KAnim.mAnimationTimeInfo = VMConfig.AnimationTimeInfoManager.GetInfo(values.game_model, false);
			kernalEntity.KAI.Init();
			int intValue = E_ConstantValue.GetIntValue(201);
			kernalEntity.KBornExtra.Init(intValue);
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreateSupply(int teamID, int uid, int index)
		{
			int heroId = 500001;
			TBL.X_Hero.Data.Values values = X_Hero.Data.map[heroId];
			KernalEntity kernalEntity = this.SupplyFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			kernalEntity.CreateNotifier();
			// The ID is uid plus the slot index. For example, uid 3000 at index 2 gets 3002.
			model.SetID(uid + index);
			model.SetTeamID(teamID);
			model.ConfigData.SetHeroConfig(values);
			Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> map = KernalCache.Instance.ExpConfigMap.GetMap();
			IntXY intXY = new IntXY();
			intXY.x = values.id;
			intXY.y = 1;
			TBL.X_PromotionProperty.Data.Values values2 = map[intXY];
			model.HP.SetBaseTotal(Fix.ToFix(values2.hp));
			model.HP.ResetValue();
			model.Vision.SetBaseVisionRange((int)Fix.ToFix(values.vision_field));
			// Same team rule as bastions: team 0 uses SupplyBornA, and every other team uses
			// SupplyBornB.
			List<MapColliderInfo> list = (teamID != 0) ? BornPosInfo.Current.SupplyBornB : BornPosInfo.Current.SupplyBornA;
			MapColliderInfo mapColliderInfo = list[index];
			// Position and Y rotation are set before the circle collider is created.
			kernalEntity.Transform.position = mapColliderInfo.Position;
			kernalEntity.Transform.rotation = new Rot(mapColliderInfo.EularAngleY);
			(this.SupplyFactory as KSupplyFactory).CreateCircleInfo(kernalEntity);
			kernalEntity.KAI.Init();
			int intValue = E_ConstantValue.GetIntValue(202);
			kernalEntity.KBornExtra.Init(intValue);
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreatePowerPoint(int uid)
		{
			int heroId = 500003;
			TBL.X_Hero.Data.Values values = X_Hero.Data.map[heroId];
			KernalEntity kernalEntity = this.PowerPointFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			kernalEntity.CreateNotifier();
			model.SetID(uid);
			// Power points always belong to team 2.
			model.SetTeamID(2);
			model.ConfigData.SetHeroConfig(values);
			Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> map = KernalCache.Instance.ExpConfigMap.GetMap();
			IntXY intXY = new IntXY();
			intXY.x = values.id;
			intXY.y = 1;
			TBL.X_PromotionProperty.Data.Values values2 = map[intXY];
			model.HP.SetBaseTotal(Fix.ToFix(values2.hp));
			model.HP.ResetValue();
			(this.PowerPointFactory as KPowerPointFactory).CreateCircleInfo(kernalEntity);
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

		public KernalEntity CreatePowerPack(Vec3 pos)
		{
			int heroId = 500004;
			X_Hero.Data.Values values = X_Hero.Data.map[heroId];
			KernalEntity kernalEntity = this.PowerPackFactory.Make();
			// Only the config and position are set here. ID, team and HP are left as Make or the
			// pool provides them.
			kernalEntity.Model.ConfigData.SetHeroConfig(values);
			kernalEntity.Transform.position = pos;
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

        public void ReleasePowerPack(KernalEntity entity)
        {
            // This uses the same remove, Reset and Put order as the other immediate releases.
            KernalCache.Instance.EntitiesManager.RemoveEntity(entity);
            entity.Reset();
            PowerPackFactory.Put(entity);
        }

		public KernalEntity CreateStone(Vec3 startPos)
		{
			int heroId = 500002;
            // STONE_INDEX is static, starts at -1 and is incremented before use. The first stone
            // gets ID 2001, the second 2002, and so on. No method in this class resets it, and all
            // KernalFactory instances share it.
            STONE_INDEX++;
			TBL.X_Hero.Data.Values values = X_Hero.Data.map[heroId];
			KernalEntity kernalEntity = this.StoneFactory.Make();
			KernalEntityModel model = kernalEntity.Model;
			model.SetID(2001 + STONE_INDEX);
			model.ConfigData.SetHeroConfig(values);
			kernalEntity.Transform.position = startPos;
			(this.StoneFactory as KStoneFactory).CreateCircleInfo(kernalEntity);
			KernalCache.Instance.EntitiesManager.AddEntity(kernalEntity);
			return kernalEntity;
		}

        public void ReleaseStone(KernalEntity entity)
        {
            // The entity is removed from the manager before Reset and before it goes back to
            // StoneFactory.
            KernalCache.Instance.EntitiesManager.RemoveEntity(entity);
            entity.Reset();
            StoneFactory.Put(entity);
        }

		private const int SKIN_TYPE_INC_HP = 1;

		private const int SKIN_TYPE_INC_ATK = 2;

		private const int SKIN_VAL_TYPE_ABS = 1;

		private const int SKIN_VAL_TYPE_PERCENTS = 2;

		public IKernalEntityFactory HeroFactory;

		public IKernalEntityFactory SkillFactory;

		public IKernalEntityFactory ShieldFactory;

		public IKernalEntityFactory CarFactory;

		public IKernalEntityFactory BossFactory;

		public IKernalEntityFactory BastionFactory;

		public IKernalEntityFactory SupplyFactory;

		public IKernalEntityFactory PowerPointFactory;

		public IKernalEntityFactory PowerPackFactory;

		public IKernalEntityFactory StoneFactory;

        private static int STONE_INDEX = -1;
	}
}
