/*
 * Logic for the in-battle panel: it opens PanelBattleView on request and forwards panel and battle
 * events to it. InitEvent registers the handlers on two notifiers through a PanelEventSystem, and
 * Dispose runs RemoveEvent once to take them off again. Every forwarding handler first checks that
 * the view exists and is open, so an event that arrives while the panel is closed is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using proto;

namespace DRALEBEX
{
    public class PanelBattleLogic : BasePanelLogic
    {
        private bool mDispose;
        /// <summary>
        /// Keeps track of the handlers added on each notifier, so they can be removed and the
        /// system disposed along with the panel.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();

        public PanelBattleLogic()
        {
        }

        public override void Active()
        {
            // Shows the view on the second canvas and links it back to this logic.
            mView = UIPanelManager.ShowPanelByCanvas2("PanelBattleView");
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            Notifier notifier_ = PanelEvents.notifier;
            // Handlers on the panel notifier: opening, player death, in-fight chat, the right
            // button group mask, card use, skill notes and the occupy car icon.
            PanelEventSystem.NRecord NRecord = mES.GetNotifier (notifier_);
			NRecord.Add (PanelEvents.PANEL_GAME_BATTLE_OPEN, OnOpen);
			NRecord.Add (PanelEvents.ENTITY_PLAYER_DEAD, OnPlayerDead);
            NRecord.Add(PanelEvents.SHOW_PLAYER_TALK_IN_FIGHT_ON_MID, OnPlayerTalk);

            NRecord.Add(PanelEvents.SHOW_BATTLE_RIGHT_BTNGROUNP_MASK, OpenRightBtnGrounpMask);
            NRecord.Add(PanelEvents.MAIN_CARD_USE_GROUP_RSP, UpdateCardBtnNote);
            NRecord.Add(PanelEvents.SHOW_NOTE_IN_BATTLE, ShowNoteInBattle);
            NRecord.Add(PanelEvents.SHOW_OCCUY_CAR_ICON, SetOccuyCarIcon);


			// Handlers on the battle notifier: enemies entering and leaving vision, and the start
			// and end of the AI countdown and trusteeship.
			Notifier notifier2_ = E_BattleEvent.sNotifier;
			PanelEventSystem.NRecord NRecord2 = mES.GetNotifier (notifier2_);
			NRecord2.Add (E_BattleEvent.ENEMY_IN_VISION_FIELD, OnEnemyInViSion);
			NRecord2.Add (E_BattleEvent.ENEMY_LEAVE_VISION_FIELD, OnEnemyOutViSion);

			NRecord2.Add (E_BattleEvent.AI_COUNTDOWN_START, AI_CountDown_Start);
			NRecord2.Add (E_BattleEvent.AI_COUNTDOWN_END, AI_CountDown_End);
			NRecord2.Add (E_BattleEvent.AI_Trusteeship_START, AI_Trusteeship_Start);
			NRecord2.Add (E_BattleEvent.AI_Trusteeship_END, AI_Trusteeship_End);
        }

		public void RemoveEvent()
		{
			Notifier notifier_ = PanelEvents.notifier;
			PanelEventSystem.NRecord NRecord = mES.GetNotifier (notifier_);
			NRecord.Remove (PanelEvents.PANEL_GAME_BATTLE_OPEN, OnOpen);
			NRecord.Remove (PanelEvents.ENTITY_PLAYER_DEAD, OnPlayerDead);
            NRecord.Remove(PanelEvents.SHOW_PLAYER_TALK_IN_FIGHT_ON_MID, OnPlayerTalk);

            NRecord.Remove(PanelEvents.SHOW_BATTLE_RIGHT_BTNGROUNP_MASK, OpenRightBtnGrounpMask);
            NRecord.Remove(PanelEvents.MAIN_CARD_USE_GROUP_RSP, UpdateCardBtnNote);
            NRecord.Remove(PanelEvents.SHOW_OCCUY_CAR_ICON, SetOccuyCarIcon);


			Notifier notifier2_ = E_BattleEvent.sNotifier;
			PanelEventSystem.NRecord NRecord2 = mES.GetNotifier (notifier2_);
            NRecord2.Remove(E_BattleEvent.ENEMY_IN_VISION_FIELD, OnEnemyInViSion);
            NRecord2.Remove(E_BattleEvent.ENEMY_LEAVE_VISION_FIELD, OnEnemyOutViSion);

            NRecord2.Remove(E_BattleEvent.AI_COUNTDOWN_START, AI_CountDown_Start);
            NRecord2.Remove(E_BattleEvent.AI_COUNTDOWN_END, AI_CountDown_End);
            NRecord2.Remove(E_BattleEvent.AI_Trusteeship_START, AI_Trusteeship_Start);
            NRecord2.Remove(E_BattleEvent.AI_Trusteeship_END, AI_Trusteeship_End);
        }

		private void OnEnemyOutViSion(ref EventArguments e)
		{
		}

		private void OnEnemyInViSion(ref EventArguments e)
		{
		}

		private void OnPlayerTalk(ref EventArguments e)
		{
			// The direct cast throws unless e.param is an InFightPlayerTalkInfo.
			ChatModel.InFightPlayerTalkInfo param = (ChatModel.InFightPlayerTalkInfo)e.param;
			PanelBattleView pb = mView as PanelBattleView;
			if(pb != null && pb.IsOpen()){

				pb.ShowPlayerTalk(param.heroId, param.msg);
			}
		}

		private void OnPlayerDead (ref EventArguments e)
		{
			// The as-cast turns any other parameter type into null, and null is ignored.
			DeadMsg deadMsg = e.param as DeadMsg;
			if (deadMsg != null)
			{
				if (mView != null && mView.IsOpen())
				{
					(mView as PanelBattleView).PlayerDead (deadMsg);
				}
			}
		}


		private void OpenRightBtnGrounpMask(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
                // The parameter is a FloatValue giving the seconds passed to the button group's
                // cooldown display.
                float _leastAtkSecond = (float)(e.param as FloatValue);
                (mView as PanelBattleView).ShowBtnGrounpCd(_leastAtkSecond);
			}
		}
      
		private void UpdateCardBtnNote(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				(mView as PanelBattleView).UpdateCardBtnNote(ref e);
			}

		}

		private void ShowNoteInBattle(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				// The parameter is an IntValue holding the skill id whose cooldown note is shown.
				int skillId = (int)(e.param as IntValue);

				(mView as PanelBattleView).ShowSkillInCdNote(skillId);
			}

		}


        private void OnOpen(ref EventArguments e)
        {
            // The open event shows the view again through Active.
            Active();
        }

		private void AI_CountDown_Start(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				// Countdown length = trusteeship time − reminder time; for example, 30 and 10 give
				// 20.
				float End= (float)VMConfig.StopOperate_TrusteeshipTime - SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime;
				(mView as PanelBattleView).AI_StartCountDown (End);
			}
		}
		private void AI_CountDown_End(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				(mView as PanelBattleView).AI_EndCountDown ();
			}
		}
		private void AI_Trusteeship_Start(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				(mView as PanelBattleView).AI_Start_Trusteeship ();
			}
		}
		private void AI_Trusteeship_End(ref EventArguments e)
		{
			if (mView != null && mView.IsOpen())
			{
				(mView as PanelBattleView).AI_End_Trusteeship();
			}
		}

        private void SetOccuyCarIcon(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                // The parameter is an IntValue selecting which occupy car icon the view shows.
                int SetOccupyCarIconType = (int)(e.param as IntValue);
                (mView as PanelBattleView).SetOccuyCarIcon(SetOccupyCarIconType);
            }
        }

        public override void Dispose()
        {
            // Runs once: base cleanup, then handler removal, then disposal of the event system.
            if (!mDispose)
                mDispose = true;
            else
                return;

            base.Dispose();
            RemoveEvent();
            mES = mES.TryDispose();
        }
    }
}
