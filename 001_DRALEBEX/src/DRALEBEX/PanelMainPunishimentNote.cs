/*
 * Shows a punishment badge with its remaining time and a hover tip, driven by the player's
 * punishment data. Each refresh (on OnShow or a player-info update event) reads whether a
 * punishment is active, its type and its end time. It then shows or hides the badge and registers
 * the tip. More than one day left is written once as static text; otherwise a per-frame timer
 * handler counts down whole seconds and hides the badge at zero. OnHide and Dispose stop that
 * countdown, and Dispose also drops the event subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static DRALEBEX.StateEnum;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using proto;

namespace DRALEBEX
{
	public class PanelMainPunishimentNote : IDisposable
	{

		/// <summary>
		/// Child objects are looked up before the event is registered, so an update never reaches
		/// ShowPunishimentNote with mPunishmentObj or mPunishmentTime unset.
		/// </summary>
		public PanelMainPunishimentNote(GameObject parentObj)
		{
			PbRoleInfo mRoleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
			mRoot = parentObj;
			Init();
			InitEvent();
		
		}

		#region UI Init
		
		private void Init()
		{
			mPunishmentObj = mRoot.FindChildObj("PanelBuff/Buffs/Punishment");
            mPunishmentTime = mRoot.GetChildUIScript<Text>("PanelBuff/Buffs/Punishment/Note");

		}

		private void InitEvent()
		{
			PanelEvents.notifier.Regist(PanelEvents.UPDATE_PLAYER_INFO, UpdatePlyerInfo);
		}

		private void UpdatePlyerInfo(ref EventArguments e)
		{
			ShowPunishimentNote();
		}

		public void OnShow()
		{
			ShowPunishimentNote();
		}

		public void OnHide()
		{
			GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
		}
		#endregion

		#region 全局小悬浮框显示
		//全局显示小悬浮框
		private void ShowPunishimentNote()
		{

			// With the punishment function closed, the badge is hidden and the countdown handler
			// is left as it is.
			if (!FuncOpenUtils.IsOpen(E_BlockFuncion.PUNISH_FUNCTION))
			{
				this.mPunishmentObj.SetActive2(false);
				return;
			}

			DataGlobal mGlobalDate = SimpleSingleton<DataManager>.Instance.GlobalData;

			PunishMentData mData = this.playerInfo.GetPunishmentData();
			bool isPunishiment = mData.IsInPunishimenting;
			punishiEndTime = mData.PunishmentEndTime;
			punishiType = mData.PunishmentType;

			mPunishmentObj.SetActive2(isPunishiment);

			if (isPunishiment)
			{
				var mSmallTipParam = new SmallTipsPanelParam();
				mSmallTipParam.obj = mPunishmentObj;
				// The tip text id is 2500 plus the punishment type, so type 3 reads string 2503.
				string content = ExtensionMethods.GetStringById(2500 + (int)punishiType);

				mSmallTipParam.TitleId = 375;
				mSmallTipParam.ContentStr = content;
				UIGlobalFunction.Instance.RegistShowSamllTipHandler(mSmallTipParam);
				mLeftTime = punishiEndTime - mGlobalDate.CurServerTime;

				#region 重要交互进行时间的处理，避免过长时间的计算
				uint mDays = TimeUtil.GetDays(mLeftTime);
				if (mDays > 1)
				{
					string mTime = TimeUtil.GetActiveTime2(mLeftTime, false);
					mPunishmentTime.SetText(mTime);
				}
				else

				{
					// Removing before adding leaves one registration even when an earlier refresh
					// already started the countdown.
					GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
					GlobalLogic.gTimer.AddUpdateHandler(UpdatePunishiTime);
				}
				#endregion
			}
			else
			{
				GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
			}
		}



		/// <summary>
		/// Frame deltas build up in mTimer, and each full second takes one from mLeftTime. Because
		/// mTimer starts at 1, the first call ticks at once: with t = 0.016, mTimer becomes 1.016,
		/// one second is counted and 0.016 carries over. Returns true after hiding the badge at
		/// zero.
		/// </summary>
		private bool UpdatePunishiTime(float t)
		{
			mTimer += t;
			if (mTimer >= 1)
			{

				mTimer -= 1;
				mLeftTime -= 1;
				string mTimeStr = TimeUtil.FormatTime(mLeftTime, 2);

				mPunishmentTime.SetText(mTimeStr);
				if (mLeftTime <= 0)
				{
					mPunishmentObj.SetActive2(false);
					return true;
				}

			}
			return false;
		}

		public void Dispose()
		{
			playerInfo = null;
			GlobalLogic.gTimer.RemoveUpdateHandler(UpdatePunishiTime);
            PanelEvents.notifier.Remove(PanelEvents.UPDATE_PLAYER_INFO, UpdatePlyerInfo);
		}

		#endregion

		#region 成员变量
		private GameObject mRoot;
		private GameObject mPunishmentObj;
		private Text mPunishmentTime;
		private uint punishiType;
		private uint punishiEndTime;
		private uint mLeftTime;
		#endregion
		DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
		float mTimer = 1;

	}
}
