/*
 * Runs the main view's login pop-ups as a fixed chain of four steps held in mTipsAction. Init
 * resets state and fills the list, and each step either opens its own UI or calls ExcuteNextStep.
 * ExcuteNextStep moves mCurIndex forward and runs the next action, but only while the main view
 * panel is open and no reconnect is in progress. A step that opened UI waits until something calls
 * ExcuteNextStep again: a Lua ExcuteNextStep message, or the last reward tip closing. The
 * ALL_READY notifier only sends the tips URL request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;

namespace DRALEBEX
{
	/// <summary>
	/// 主界面弹框提示逻辑
	/// 1. 先检查是否有运维消息
	/// 2. 再检查是否有奖励消息
	/// 3. 再检查是否有签到消息
	/// 4. 最后检查是否有活动消息
	/// </summary>
    public class MainViewTipsLogic : SimpleSingleton<MainViewTipsLogic>
	{
		DataGlobal dg;
		/// <summary>
		/// Ordered step delegates. A step's position here is the value mCurIndex must reach for it
		/// to run.
		/// </summary>
		List<System.Action> mTipsAction = new List<System.Action>();
		System.Action mOperationTip,mSignInTip,mRewardsTip,mActivityTip;
		int mCurIndex = -1;//当前执行到第几步
		/// <summary>
		/// Position in CompensationList of the next reward pop-up; it only grows until the next
		/// Init, so each compensation is shown once.
		/// </summary>
		int curRewardTipIndex;
		/// <summary>
		/// Created again on each Init and holds the ALL_READY subscription.
		/// </summary>
		private PanelEventSystem mES = null;
		public MainViewTipsLogic()
		{
		}

		public void Init()
		{
			// Clearing first keeps a repeated Init from appending a second set of four actions,
			// which would make every step run twice.
			Clear();
			mCurIndex = -1;
			curRewardTipIndex = 0;
			dg = DataManager.Instance.GlobalData;
			// The delegates must be assigned before AddTip, because AddTip adds the current field
			// values; calling it earlier would add nulls.
			mOperationTip = StartOperationTipStep;
			mSignInTip = StartSignInStep;
			mRewardsTip = StartRewardsStep;
			mActivityTip = StartActivityStep;
			// mCurIndex is -1 at this point, so the first ExcuteNextStep runs index 0, the
			// operation step.
			AddTip();
			mES = new PanelEventSystem();
			//主界面registenter
			mES.GetNotifier(E_GameEvent.sNotifier).Add ("ALL_READY", OnLogin);
			//监听lua指令
			LuaMsgPipe.m_MsgPipe.Regist(LuaMsgType.ExcuteNextStep.ToString(), LuaToThisEvent);
		}

		/// <summary>
		/// The order of these Adds is the pop-up order: operation, rewards, sign-in, activity.
		/// </summary>
		public void AddTip()
		{
			mTipsAction.Add(mOperationTip);
			mTipsAction.Add(mRewardsTip);
			mTipsAction.Add(mSignInTip);
			mTipsAction.Add(mActivityTip);
		}
		
        void OnLogin(ref EventArguments e)
        {
			//发送协议
			ClientGetTipsUrlListReq req = new ClientGetTipsUrlListReq();
			// The request carries only the client's language index.
			req.language_type = MultiLansMgr.Ins.GetLanguageIndex();
			NetworkManager.Instance.SendCmd(131384u, req);
        }

		void StartOperationTipStep()
		{
			var data = DataManager.Instance.OperationTipData;
			// When the operation panel opens, the chain does not advance here; it waits for a
			// later ExcuteNextStep.
			if (data != null && data.IsOperationTipActive ())
			{
				PanelEvents.notifier.DispatchCmd (PanelEvents.PANEL_OPEN_OPERATION_VIEW,null);
			} else
			{
				ExcuteNextStep();
			}
		}

		/// <summary>
		/// Walks CompensationList one entry per call, using the tip's close callback to come back.
		/// Example with 3 entries where entry 1 has no items: index 0 shows a tip; closing it skips
		/// index 1 by direct recursion and shows index 2; closing that finds index 3 &gt;= Count
		/// and moves to the next step.
		/// </summary>
		void ShowRewardTip()
		{
			if(dg.CompensationList.Count <= curRewardTipIndex)
			{
				//下一步
				ExcuteNextStep();
				return;
			}
			var compenstation = dg.CompensationList[curRewardTipIndex];
			// The index is incremented before the tip is shown, so the close callback reads the
			// following entry.
			curRewardTipIndex++;
			if (compenstation != null && compenstation.item_list.Count > 0)
			{
				PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams ();
				param.PanelType = 2;
				param.NoteContent = GetContentByType(compenstation);
				param.Title = ((int)compenstation.title).GetStringById();
				for(int i=0, n=compenstation.item_list.Count; i<n; i++)
				{
					var item = new ItemdataInfo();
					var info = compenstation.item_list[i];
					item.ItemCnt = info.count;
					item.ItemId = info.id;
					// Items is created lazily when the first item is added.
					param.Items = param.Items.CreateWhenNull();
					param.Items.Add(item);
				}
				var tip = UIPanelManager.ShowTipsWithBtn(param);
				//关闭显示下一个
				tip.CloseCallback = ShowRewardTip;
				GameObject go = tip.GetGameObject();
				if (null != go)
				{
					Canvas c = go.GetComponent<Canvas>();
					if(c != null)
						c.sortingOrder = 10000;
				}
			}else{
				// Null or itemless entries are skipped with no UI, by calling straight into the
				// next entry.
				ShowRewardTip();
			}
		}
		
		string GetContentByType(ClientPushGetCompensation.Compensation Compensation)
		{
			// A null compensation yields an empty string.
			string content = string.Empty;
			if (Compensation != null)
			{
				content = ((int)Compensation.content).GetStringById ();
				// Only circus compensation fills placeholders: {0} is the rank name from
				// argv_list[0] and {1} is the layer name plus the converted level from
				// argv_list[1]. A missing argument or table row leaves that part empty; other
				// types return the text unformatted.
				switch(Compensation.type)
				{
					case (uint)ClientPushGetCompensation.CompensationType.CIRCUS_COMPENSATION:
						string rankName = string.Empty;
						TBL.X_RankV2.Data.Values info;
						if (Compensation.argv_list.Count > 0 &&  TBL.X_RankV2.Data.map.TryGetValue(Compensation.argv_list[0],out info))
						{
							rankName = info.name_id.GetStringById();
						}
						string layerName = string.Empty;
						TBL.X_Rank.Data.Values layerInfo;
						if(Compensation.argv_list.Count > 1 && TBL.X_Rank.Data.map.TryGetValue(Compensation.argv_list[1],out layerInfo))
						{
							layerName = layerInfo.name_id.GetStringById();
							layerName += UIGlobalFunction.Instance.Arabic2LatinNumbers(layerInfo.level);
						}
						content = string.Format(content,rankName, layerName);
						break;
				}
			}
			return content;
		}

		void StartRewardsStep()
		{
			// The null check is made here because ShowRewardTip reads Count without one.
			if (dg.CompensationList != null && dg.CompensationList.Count > 0)
			{
				//逐个显示
				ShowRewardTip();
			}else
			{
				ExcuteNextStep();
			}
		}

		void StartActivityStep()
		{
			var result = UIGlobalFunction.Instance.IsModeOpened(105);
			// When this mode is closed, the method returns without calling ExcuteNextStep, so
			// mCurIndex stays on this last step.
			if(!result.isOpen)
			{
				//退出游戏功能未开放就先到这
				return;
			}
			//检查是否有活动，有就显示否则下一步
			var playerInfo = DataManager.Instance.PlayerInfo;
			List<PbRoleMission> activityInfos = playerInfo.RoleInfo.activity_info.activity_operation;
			uint logoutTime = playerInfo.RoleInfo.login_info.last_login_time;
			uint curTime = DataManager.Instance.GlobalData.CurServerTime;
            int labIndex = 3;
			// Gap between current server time and last login time; the panel opens when the gap is
			// at least 7200 or GetActivityReceive returns true.
			uint after = curTime - logoutTime;
			bool result7200 = after >= 7200;
			//控制时间要求
			if (activityInfos.Count > 0 /*有活动时*/)
            {
				if (result7200 || DataManager.Instance.PlayerInfo.GetActivityReceive())
				{
					// After opening the panel, Lua's PanelActivity_ExcuteNextStep is called if it
					// is defined, and the return keeps this side from advancing.
					LuaEntrance.OpenPanel("Activity", "PanelActivity", labIndex);
					LuaScriptMgr luaScriptManager = LuaEntrance.GetLuaScriptMgr();
					LuaInterface.LuaFunction func = luaScriptManager.GetLuaFunction("PanelActivity_ExcuteNextStep");
					if (func != null)
					{
						func.Call();
					}
					return;
				}
			}
			ExcuteNextStep();		
		}

		/// <summary>
		/// Builds three compensations. i=0 has title 91070, content 91071 and items 9000 x1 and
		/// 9001 x2. i=1 has no items, so ShowRewardTip skips it. i=2 has title 91074, content 91075
		/// and items 9002 x3 and 9003 x4.
		/// </summary>
		void CreateRewardsTestData()
		{
			dg.CompensationList = dg.CompensationList.CreateWhenNull();
			dg.CompensationList.Clear();
			for (int i = 0; i < 3; i++)
			{
				ClientPushGetCompensation.Compensation Compensation = new ClientPushGetCompensation.Compensation();
				Compensation.content = (uint)(91070 + i * 2 + 1);
			
				Compensation.title = (uint)(91070 + i * 2 );
				if (i != 1)
				{
					PbItem item = new PbItem();
					item.count = i + 1;
					item.id = (uint)(9000 + i);
					Compensation.item_list.Add(item);
				
					item = new PbItem();
					item.count = i + 2;
					item.id = (uint)(9001 + i);
					Compensation.item_list.Add(item);
				}
				dg.CompensationList.Add(Compensation);
			}
		}
		/// <summary>
		/// 执行签到
		/// </summary>
		void StartSignInStep()
		{
			var data = DataManager.Instance.OperationTipData;
			// Sign-in is shown only when it is enabled and the operation notice is not active.
			if (ModelActiveConfig.IsSignInOpen && ( data == null || !data.IsOperationTipActive ()))
			{
				// Lua opens the sign-in view, and the chain resumes when Lua sends ExcuteNextStep
				// back.
				LuaMsgPipe.SendToLua(LuaMsgType.OPEN_MAIN_VIEW.ToString(),null);
			}
			else
			{
				ExcuteNextStep();
			}
		}
		
		/// <summary>
		/// 执行下一步
		/// </summary>
		public void ExcuteNextStep()
		{
			//断线重连时不继续往下弹框
			if (GameLogic.Instance.mReconnector.ReconnectMode)
				return;

			// The reconnect check above returns before this increment, so no step is used up. If
			// the main view is closed, the index still advances and that step is passed over;
			// ExcuteCurStep can rerun it.
			mCurIndex++;
			if (mTipsAction != null && mTipsAction.Count > mCurIndex)
			{
				BasePanel mView = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_MAIN_VIEW);
				if (mView != null && mView.IsOpen())
				{
					mTipsAction[mCurIndex]();
				}
			}
		}
		/// <summary>
		/// 执行当前的这一步
		/// </summary>
		public void ExcuteCurStep()
		{
			// Reruns the current step without advancing; it does nothing before the first
			// ExcuteNextStep, while mCurIndex is -1.
			if (mTipsAction != null && mCurIndex >= 0 && mTipsAction.Count > mCurIndex)
			{
				mTipsAction[mCurIndex]();
			}
		}
		/// <summary>
		/// 收到lua指令后执行下一步
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="type"></param>
		/// <param name="data"></param>
		void LuaToThisEvent(MsgPipe sender, string type, object data)
        {
            // The message payload is ignored.
            ExcuteNextStep();
        }
		
		public void Clear()
		{
			// Only the action list is emptied; mCurIndex and curRewardTipIndex are reset in Init.
			if(mTipsAction != null)
			 mTipsAction.Clear();
		}
	}
}
