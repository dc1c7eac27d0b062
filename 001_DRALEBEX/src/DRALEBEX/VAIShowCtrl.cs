/*
 * Watches a player's idle time each frame, except in scene mode type 1, and dispatches battle
 * commands when that time crosses configured thresholds. Comparing the previous frame's value with
 * the current one makes each command fire once per crossing. Rising past the reminder or
 * trusteeship time sends a start command, and dropping back below sends the matching end command.
 * Rising past the tips time shows a tip unless the game is reconnecting.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class VAIShowCtrl : VComponent
	{
		private float OldStopOperateTime;

		protected override void Init()
		{
			base.Init();
		}

		public override void OnEventRecv(EventData ed)
		{
			base.OnEventRecv(ed);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		public override void Update(float t)
		{
			base.Update(t);
			if (Entity.Model != null)
			{
				ViewEntityModel model = Entity.Model;
				if (model.IsPlayer() && SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType != 1)
				{
					// Example: with a reminder time of 10, going from 9.9 to 10.1 sends the
					// countdown start once. Later frames at 10.5 send nothing until the value
					// falls below 10 again.
					float stopOperateTime = model.StopOperateTime;
					if (OldStopOperateTime < SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime && stopOperateTime >= SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime)
					{
						Surpass__StopOperate_ReminderTime();
					}
					else if (OldStopOperateTime >= SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime && stopOperateTime < SimpleSingleton<VMCache>.Instance.StopOperate_ReminderTime)
					{
						StopOperate_ReminderTime__OnReset();
					}
					if (OldStopOperateTime < VMConfig.StopOperate_TrusteeshipTime && stopOperateTime >= VMConfig.StopOperate_TrusteeshipTime)
					{
						Surpass_StopOperate_TrusteeshipTime();
					}
					else if (OldStopOperateTime >= VMConfig.StopOperate_TrusteeshipTime && stopOperateTime < VMConfig.StopOperate_TrusteeshipTime)
					{
						StopOperate_TrusteeshipTime__OnReset();
					}
					if (OldStopOperateTime < SimpleSingleton<VMCache>.Instance.StopOperate_TipsTime && stopOperateTime >= SimpleSingleton<VMCache>.Instance.StopOperate_TipsTime)
					{
						ShowTips();
					}
					OldStopOperateTime = stopOperateTime;
				}
			}
		}

		public override void Release()
		{
			base.Release();
			// Cleared before the instance goes back to the pool, so a reused instance does not see
			// a false crossing from stale state.
			OldStopOperateTime = 0f;
			Cache.VAIShowCtrlPool.Put(this);
		}

		private void Surpass__StopOperate_ReminderTime()
		{
			E_BattleEvent.sNotifier.DispatchCmd("AI_COUNTDOWN_START", null);
		}

		private void StopOperate_ReminderTime__OnReset()
		{
			E_BattleEvent.sNotifier.DispatchCmd("AI_COUNTDOWN_END", null);
		}

		private void Surpass_StopOperate_TrusteeshipTime()
		{
			E_BattleEvent.sNotifier.DispatchCmd("AI_Trusteeship_START", null);
		}

		private void StopOperate_TrusteeshipTime__OnReset()
		{
			E_BattleEvent.sNotifier.DispatchCmd("AI_Trusteeship_End", null);
		}

		private void ShowTips()
		{
			if (!GameLogic.Instance.mReconnector.ReconnectMode)
			{
				UIPanelManager.ShowTipsWithBtn(290.GetStringById(), null, null);
			}
		}
	}
}
