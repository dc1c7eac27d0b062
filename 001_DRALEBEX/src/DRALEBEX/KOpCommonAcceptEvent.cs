/*
 * Listens for a configured set of named events on the caster's notifier, plus two on the
 * battle-wide notifier, and turns each accepted event into timing events for the skill's action
 * graph. Start first checks the required cards; if one is missing, the action ends without
 * subscribing. Otherwise it fires ETT_READY, creates an optional cooldown and registers through
 * SetEvent, which Reset calls again to unregister. OnMessage routes each event to OnTrigger, which
 * gates on cooldown and talent, records the payload and restarts the cooldown, while UpdateSelf
 * refreshes readiness every update. GetParentActionParam exposes the stored payloads to later
 * actions.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KOpCommonAcceptEvent : KBaseAction
	{
		public CommonAcceptEventActionInfo Model;

		/// <summary>
		/// Running total of GET_HURT_ADD_UP amounts. Reset does not clear it, so a remainder
		/// carries into the next run.
		/// </summary>
		private LFixed mDamage = LFixed.zero;

		/// <summary>
		/// Payload of the latest accepted SKILL_KILL_HERO event.
		/// </summary>
		private EntityDeadData mDeadMsg;

		private EventHeroHurtData mEventHeroData;
		/// <summary>
		/// Payload of the latest accepted event of any type. The CA_PARAM lookups cast it to the
		/// type each of them expects.
		/// </summary>
		private object mEventParam;

		private KernalEntityModel mCasterModel;

		/// <summary>
		/// SkillId1 of the last accepted CHANGE_SKILL event, used to ignore repeats; Reset sets it
		/// back to 0.
		/// </summary>
		private int mSkillId1;

		/// <summary>
		/// True when a required card was missing. Start then skips subscription, and UpdateSelf
		/// returns FINISHED.
		/// </summary>
		private bool mStartFinished;

		//自带CD
		private KCD mCD;
		/// <summary>
		/// Becomes false after an accepted event and stays false until the cooldown times out.
		/// Without a cooldown it stays true.
		/// </summary>
		private bool mCDReady;

		private Notifier.Eventhandler mOnTrigger;

		public KOpCommonAcceptEvent()
		{
			Model = new CommonAcceptEventActionInfo();
			SetEditorInfo(Model);
		}

		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpCommonAcceptEvent>(VmCommonActionIdEnum.COMMON_ID_4002, "通用接收被动事件");
		}

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonAcceptEventActionInfo;
        }

        protected override void Start(KBaseAction parent)
		{
			base.Start(parent);
			mCDReady = true;
			mCasterModel = SkillInfo.Parent;
			// The card check comes first, so a finished action never registers for events.
			mStartFinished = SetStartFinished();

			if (mStartFinished)
				return;

			EventTiming((int)EventTimingTypeEnum.ETT_READY);

			// The cooldown is created only when CDTime exceeds LFixed.kEpsilon, and it is kept
			// until Reset releases it.
			if (mCD == null && Model.CDTime > LFixed.kEpsilon)
			{
				mCD = KCache.CDTool.CreateCD(Model.CDTime, true);
			}

			SetEvent(true);
		}

		public override CommonActionParam GetParentActionParam(int id)
		{
			CommonActionParam value = new CommonActionParam();
			switch (id)
			{
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_CASTER:
					value.O = SkillInfo.Entity;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_DEAD_MSG:
                    value.O = mDeadMsg;
                    break;
                case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM:
					value.O = mEventParam;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM_2:
					value = (mEventParam as FixedValue).value;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM_3:
					value = (mEventParam as IntValue).value;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM_4:
					value = (mEventParam as KernalEntity).Transform.position;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM_5:
					value.O = (mEventParam as KernalEntity);
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_PARAM_6:
					value = VMConfig.GetRebornTime(KGameScene.Current.CurGameMode, (mEventParam as KernalEntity).Model);
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_SKILL_ID1:
					value = mSkillId1;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_HERO_EVENT_MSG:
					value.O = mEventHeroData;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_HERO_DEAD_MSG:
					// Indexes the hero list with DeaderID from the latest SKILL_KILL_HERO payload.
					XFragmentList<KeyValue<int, KernalEntity>> sourceC = KernalCache.Instance.EntitiesManager.Heros.GetList();
					value.O = sourceC[mDeadMsg.DeaderID].value;
					break;
				case (int)KOC_COMMON_ACCEPT_EVENT_KEY.CA_MODE_PARAM:
					value = (mEventParam as CommonActionParamValue).value;
					break;
                default:
					break;
			}
			return value;
		}

		/// <summary>
		/// Returns true, meaning finish at once, when a card list is configured and the caster
		/// lacks a listed card. For a BOMB caster, its parent entity's cards are checked. With ids
		/// 5 and 7 and only 5 owned, the check on 7 returns true.
		/// </summary>
		private bool SetStartFinished()
		{
			if (Model.CardID.Filled() && Model.CardIds != null && Model.CardIds.Count > 0)
			{
				bool has = true;
				// The first card id that the caster lacks decides; later ids are not checked.
				foreach (int id in Model.CardIds)
				{
					if (mCasterModel.Entity.EntityType == (int)E_KernalEntityType.BOMB)
					{
						has = !mCasterModel.Entity.GetParentEntity().Model.CardInfo.CheckHasCardByCardID(id);
					}
					else
					{
						has = !mCasterModel.CardInfo.CheckHasCardByCardID(id);
					}
					if (has)
						break;
				}
				return has;
			}
            return false;
		}

		/// <summary>
		/// Maps each configured event type to a notifier key, and the same switch serves subscribe
		/// and unsubscribe. Reset therefore removes the keys Start added, as long as EventTypeList
		/// is unchanged. Unlisted types are ignored, and when the caster has no notifier nothing is
		/// registered, including the battle-notifier events.
		/// </summary>
		private void SetEvent(bool enabled)
		{
			FastNotifier casterNotifier = SkillInfo.Entity.KNotifier;
			FastNotifier battleNotifier = KernalCache.Instance.BattleNotifier;
			if (casterNotifier != null)
			{
				foreach (int type in Model.EventTypeList)
				{
					switch (type)
					{
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_GET_HURT:
							if (enabled)
							{
								casterNotifier.Regist("GET_HURT", this);
							}
							else
							{
								casterNotifier.Remove("GET_HURT", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_KILL_HERO:
							if (enabled)
							{
								casterNotifier.Regist("SKILL_KILL_HERO", this);
							}
							else
							{
								casterNotifier.Remove("SKILL_KILL_HERO", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_HP_NOT_ENOUGH:
							if (enabled)
							{
								casterNotifier.Regist("LIFE_DANGER", this);
							}
							else
							{
								casterNotifier.Remove("LIFE_DANGER", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_EXIT_HIDE:
							if (enabled)
							{
								casterNotifier.Regist("EXIT_HIDING", this);
							}
							else
							{
								casterNotifier.Remove("EXIT_HIDING", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_CRITICLE:
							if (enabled)
							{
								casterNotifier.Regist("IS_CRITICLE", this);
							}
							else
							{
								casterNotifier.Remove("IS_CRITICLE", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_ENTER_SNIPE:
							if (enabled)
							{
								casterNotifier.Regist("KINESSA_OPEN_SNIPE", this);
							}
							else
							{
								casterNotifier.Remove("KINESSA_OPEN_SNIPE", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_EXPLOSION:
							if (enabled)
							{
								casterNotifier.Regist("KINESSA_SHOOT_SNIPE", this);
							}
							else
							{
								casterNotifier.Remove("KINESSA_SHOOT_SNIPE", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_CLOSE_SNIPE:
							if (enabled)
							{
								casterNotifier.Regist("KINESSA_CLOSE_SNIPE", this);
							}
							else
							{
								casterNotifier.Remove("KINESSA_CLOSE_SNIPE", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_DIE:
							if (enabled)
							{
								casterNotifier.Regist("HERO_DEAD", this);
							}
							else
							{
								casterNotifier.Remove("HERO_DEAD", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_RELOAD_FINISH:
							if (enabled)
							{
								casterNotifier.Regist("RELOAD_FINISH", this);
							}
							else
							{
								casterNotifier.Remove("RELOAD_FINISH", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_BULLET_HURT:
							if (enabled)
							{
								casterNotifier.Regist("GET_BULLET_HURT", this);
							}
							else
							{
								casterNotifier.Remove("GET_BULLET_HURT", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_GET_HERO_HELP:
							if (enabled)
							{
								casterNotifier.Regist("JOIN_KILL", this);
							}
							else
							{
								casterNotifier.Remove("JOIN_KILL", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_REBORN:
							if (enabled)
							{
								casterNotifier.Regist("HERO_REBORN", this);
							}
							else
							{
								casterNotifier.Remove("HERO_REBORN", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_DEFENSE_DAMAGE:
							if (enabled)
							{
								casterNotifier.Regist("DEFENSE_DAMAGE", this);
							}
							else
							{
								casterNotifier.Remove("DEFENSE_DAMAGE", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_GET_HURTS_UP:
							if (enabled)
							{
								casterNotifier.Regist("GET_HURT_ADD_UP", this);
							}
							else
							{
								casterNotifier.Remove("GET_HURT_ADD_UP", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_OVER_OVERLY:
							if (enabled)
							{
								casterNotifier.Regist("BUFF_OVERLYINGCOUNT_MAX", this);
							}
							else
							{
								casterNotifier.Remove("BUFF_OVERLYINGCOUNT_MAX", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_BULLET_SLACK:
							if (enabled)
							{
								casterNotifier.Regist("BULLET_SLAKE", this);
							}
							else
							{
								casterNotifier.Remove("BULLET_SLAKE", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_HURT:
							if (enabled)
							{
								casterNotifier.Regist("HURT", this);
							}
							else
							{
								casterNotifier.Remove("HURT", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_DEMAGE:
							if (enabled)
							{
								casterNotifier.Regist("DEMAGE", this);
							}
							else
							{
								casterNotifier.Remove("DEMAGE", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_PUGONG_OVER:
							if (enabled)
							{
								casterNotifier.Regist("WILLO_PUGONG_OVER", this);
							}
							else
							{
								casterNotifier.Remove("WILLO_PUGONG_OVER", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_CHANGE_SKILL:
							if (enabled)
							{
								casterNotifier.Regist("CHANGE_SKILL", this);
							}
							else
							{
								casterNotifier.Remove("CHANGE_SKILL", this);
							}
							break;
						// These two keys use the battle-wide notifier instead of the caster's, and
						// they are skipped when it is null.
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_OTHER_HERO_DEAD:
							if (enabled)
							{
								if (battleNotifier != null)
								{
									battleNotifier.Regist("OTHER_HERO_DEAD", this);
								}
							}
							else
							{
								if (battleNotifier != null)
								{
									battleNotifier.Remove("OTHER_HERO_DEAD", this);
								}
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_OTHER_HERO_GET_HURT:
							if (enabled)
							{
								if (battleNotifier != null)
								{
									battleNotifier.Regist("OTHER_HERO_SUFFER_HURT", this);
								}
							}
							else
							{
								if (battleNotifier != null)
								{
									battleNotifier.Remove("OTHER_HERO_SUFFER_HURT", this);
								}
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_NIRI_EXUN:
							if (enabled)
							{
								casterNotifier.Regist("AMORE_POSUI", this);
							}
							else
							{
								casterNotifier.Remove("AMORE_POSUI", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_NIRI_PUGONG_OVER:
							if (enabled)
							{
								casterNotifier.Regist("YING_TIME_OUT", this);
							}
							else
							{
								casterNotifier.Remove("YING_TIME_OUT", this);
							}
							break;

						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_COMMON_DISPATCH_TYPE:
							if (enabled)
							{
								casterNotifier.Regist("DISPATCH_PARENT_PARAM", this);
							}
							else
							{
								casterNotifier.Remove("DISPATCH_PARENT_PARAM", this);
							}
							break;
						case (int)KOC_COMMON_ACCEPT_EVENT_TYPE.CAET_ENTER_HIDING:
							if (enabled)
							{
								casterNotifier.Regist("ENTER_HIDING", this);
							}
							else
							{
								casterNotifier.Remove("ENTER_HIDING", this);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// An accepted event needs a ready cooldown and, when TalentID is set, that talent. A
		/// rejected event leaves every stored payload untouched.
		/// </summary>
		private void OnTrigger(ref EventArgumentsF e)
		{
			if (!mCDReady)
				return;

			if (!CheckTalent())
				return;

			if (e.type == "SKILL_KILL_HERO")
			{
				mDeadMsg = e.param as EntityDeadData;
			}

			if (e.type == "OTHER_HERO_SUFFER_HURT")
			{
				mEventHeroData = e.param as EventHeroHurtData;
			}

			if (e.type == "GET_HURT_ADD_UP")
			{
				// Damage accumulates until it reaches DamageValue, and each trigger then consumes
				// that amount. With DamageValue 100, hits of 60 and 50 total 110, trigger once and
				// leave 10.
				KPropertyValue value = e.param as KPropertyValue;
				mDamage += value.BaseValue;

				if (mDamage < Model.DamageValue)
					return;

				mDamage -= Model.DamageValue;
			}

			if (e.type == "CHANGE_SKILL")
			{
				// A CHANGE_SKILL event with the same SkillId1 as the last accepted one returns
				// before any event fires.
				CommonDispatchEventActionInfo dis = e.param as CommonDispatchEventActionInfo;
				//在轮回和处刑的变身中 变身效果已经产生则跳出;
				if (mSkillId1 == dis.SkillId1)
					return;
				mSkillId1 = dis.SkillId1;
			}

			mEventParam = e.param;
			EventTiming((int)EventTimingTypeEnum.ETT_START_ACTION);
			// ETT_TRIGGER_EVENT fires only when the shared status holds an IntValue under
			// TriggerEventType.
			if (Model.TriggerEventType.Filled())
			{
				KSharedStatus vo = SkillInfo.Parent.SkillStatusInfo.GetVO();
                IntValue result = vo[Model.TriggerEventType] as IntValue;
				if (result != null)
				{
					EventTiming((int)EventTimingTypeEnum.ETT_TRIGGER_EVENT);
				}
			}

			// The cooldown restarts after each accepted event. mCDReady stays false until
			// UpdateSelf sees the cooldown time out.
			if (mCD != null)
			{
				mCD.CheckAndReset();
				mCDReady = false;
			}
		}

		private bool CheckTalent()
		{
			if (Model.TalentID != 0)
			{
				if (mCasterModel.Entity.EntityType == (int)E_KernalEntityType.BOMB)
				{
					return mCasterModel.Entity.GetParentEntity().Model.AllTalents.HasTalentID(Model.TalentID);
				}
				return mCasterModel.AllTalents.HasTalentID(Model.TalentID);
			}
			return true;
		}

		public override void OnMessage(ref EventArgumentsF e)
		{
			// Triggers are handled before the base class sees the message.
			OnTrigger(ref e);
			base.OnMessage(ref e);
		}

		protected override void Reset()
		{
			// Unsubscribes before base.Reset runs and before the cooldown is released.
			SetEvent(false);
			base.Reset();
			if (mCD != null)
			{
				mCD.Release();
			}
            mCD = null;
			mStartFinished = false;
			mCasterModel = null;
			mCDReady = true;
			mSkillId1 = 0;
		}

		/// <summary>
		/// Each update refreshes readiness from the cooldown and fires ETT_REACH_CD on every update
		/// where it is ready and the talent check passes. A failed talent check returns before
		/// ETT_FIGHT_TARGET fires. When a card was missing, the action fires ETT_FIGHT_TARGET and
		/// returns FINISHED.
		/// </summary>
		protected override KActionResult UpdateSelf()
		{
			if (mCD != null)
			{
				mCDReady = mCD.TimeOut;
				if (mCDReady)
				{
					if (!CheckTalent())
						return KActionResult.CONTINUE;

					EventTiming((int)EventTimingTypeEnum.ETT_REACH_CD);
				}
			}
			EventTiming((int)EventTimingTypeEnum.ETT_FIGHT_TARGET);
			return mStartFinished ? KActionResult.FINISHED : KActionResult.CONTINUE;
		}
	}


	/// <summary>
	/// Payload of OTHER_HERO_SUFFER_HURT, pairing an entity with a fixed value. OnTrigger keeps the
	/// event's own instance, and Copy and Reset set or clear both fields.
	/// </summary>
	public class EventHeroHurtData
	{
		public KernalEntity entity;
		public LFixed value;
		public EventHeroHurtData()
		{
		}
		public void Copy(EventHeroHurtData msg)
		{
			entity = msg.entity;
			value = msg.value;
		}
		public void Reset()
		{
			value = LFixed.zero;
			entity = null;
		}
	}
}
