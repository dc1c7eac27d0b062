/*
 * Shows the battle result panel when the match server reports that the current game has ended.
 * OnRecBattleResult drops notices for other game ids, ends the battle scene, stores the winning
 * team and the panel delay, and opens the view, waiting for the scene's end effect when a scene
 * exists. LaterSendReport takes the report from the result rank logic, logs an MD5 of its
 * serialized role data, then calls SetBattleReq(false) on that logic.
 */
using System;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
	public class PanelBattleResultLogic: BasePanelLogic
	{
		/// <summary>
		/// Result rank logic, taken from GameLogic's UI logic the first time it is needed.
		/// </summary>
		PanelBattleResultRankLogic logic;
        private bool mDisposed;

		public PanelBattleResultLogic ():base()
		{
		}
 
		public override void Active()
		{
			mView = UIPanelManager.ShowPanel("PanelBattleResultView");
            mView.mLogic = this;
		}

		public override void InitEvent()
		{
			SimpleSingleton<BridgeMatch>.Instance.Regist (11006, OnRecBattleResult);
		}

		//发送原始数据
		public void LaterSendReport()
		{
			if (logic == null) 
			{
				logic = GameLogic.Instance.mUILogic.mBattleResultRank;
			}
			GameEndReport report = new GameEndReport();
			report = logic.GetBattleReq();
			int hashCode = report.GetHashCode();
			System.IO.MemoryStream ms = new System.IO.MemoryStream();  
			// Only game_end_role_data is serialized and hashed, not the whole report.
			ProtoBuf.Serializer.Serialize(ms, report.consistent_data.game_end_role_data); 
			ms.Position = 0;
			// GetBuffer returns the stream's internal array, including any spare capacity past the
			// written length, and the whole array is hashed.
			byte[] bts = ms.GetBuffer();
			string hash = GetMD5Hash(bts);

			// The server log line is the player's sid followed by "result: " and the hex hash.
			string logstr = SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid + "result" + ": " + hash; 
			Logger.LogServer (logstr);

			ms.Close();
			ms.Dispose();


			KGameScene Scene=KGameScene.Current;
			if(Scene!=null&&Scene.mBattleReport!=null)
			{
				report.game_stat_info_list = new GameStatInfoList();
			}
            logic.SetBattleReq(false);
		}

		/// <summary>
		/// Hex-encodes the 16-byte digest as 32 lowercase characters, two per byte; any failure is
		/// rethrown as a plain Exception carrying only the original message.
		/// </summary>
		public static string GetMD5Hash(byte[] bytedata)
		{
			try{
				System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider ();
				byte[] bytHash = md5.ComputeHash (bytedata);

				System.Text.StringBuilder builder = new System.Text.StringBuilder ();
				for (int i =0; i < bytHash.Length; i++){
					builder.Append(bytHash[i].ToString("x2"));
				}

				return builder.ToString ();
			}catch (Exception e){
				throw new Exception ("GetMD5Hash() fail,error:" + e.Message);
			}
		}

		void OnRecBattleResult (ProtoBuf.IExtensible rspt)
		{
            try
            {
                GameNotifyGameEnd notify = rspt as GameNotifyGameEnd;

                // Notices for any game other than CurGameID are ignored.
                if (notify.game_id != SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID)
                    return;

                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("OnRecBattleResult game_id = " + notify.game_id);
                }

                GameLogic.Instance.mReconnector.StopCheckCurFrame();
                // With a scene, the scene runs its battle end. Without one, and outside reconnect
                // mode, the resource-load-finished send is turned off.
                VGameScene mGameScene = SimpleSingleton<VMCache>.Instance.CurScene;
                if (mGameScene != null)
                    mGameScene.ExecuteBattleEnd();
                else if (!GameLogic.Instance.mReconnector.ReconnectMode)
                    GameLogic.Instance.bNeedSendResLoadFinish = false;

                DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
                if (logic == null)
                {
                    logic = GameLogic.Instance.mUILogic.mBattleResultRank;
                }
                // Stops when a scene exists but the data says the client is not in the battle
                // scene; with no scene at all, the panel still opens.
                if (!data.IsInBattleScene() && mGameScene != null)
                    return;

                // The panel interval is the server's wait time minus 2; for example, a wait of 10
                // gives 8.
                data.ShowBattleFightPanelInterval = notify.reward_panel_wati_time - 2;
                data.WinTeam = notify.win_team;
                OpenView();
                // The finish-game tracking events are sent only in network mode.
                if (VMConfig.NetworkMode)
                {
                    Dictionary<string, string> afParams = new Dictionary<string, string>();
                    AppsFlyerSdk.trackRichEvent("af_finish_game", afParams);
                    Dictionary<string, string> fbParams = new Dictionary<string, string>();
                    Prime31.FaceBookIAB.SendEventToFaceBook("dralebex_fb_finish_game", fbParams);
                }
            }
            catch (Exception)
			{
			}

		}

		private void OpenView()
		{
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_DETORY_PROGRESS_VIEW);
			// The progress view is removed and every panel hidden before the result opens.
			UIPanelManager.HideAllPanel(false);
			// In reconnect mode the panel opens at once. Otherwise it opens after the scene's end
			// effect calls back, or at once with no scene, and type-4 voices are stopped first.
			if (GameLogic.Instance.mReconnector.ReconnectMode)
			{
				Active();
			}
			else
			{
				if (SimpleSingleton<VMCache>.Instance.CurScene != null)
				{
					SimpleSingleton<VMCache>.Instance.CurScene.Get<VBaseGameEffect>(E_VGameSceneComponent.VBaseGameEffect).ExecuteBattleEnd(()=>{
                        SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(4);
                        Active();
					});
				}
				else
                {
                    SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(4);
                    Active();
				}
			}
		}

		private void OnBastionDeadEnd(ref EventArguments e)
		{
			// Unsubscribes itself before opening, so each registration fires only once.
			E_BattleEvent.sNotifier.Remove(E_BattleEvent.BASTION_DEAD_END, OnBastionDeadEnd);
			Active();
		}

		public override void Update()
		{}

		private void RemoveEvents()
		{
			SimpleSingleton<BridgeMatch>.Instance.Remove (11006, OnRecBattleResult);
		}
		public override void Dispose( )
		{
            // Runs once: base cleanup, removal of the match bridge handler, then disposal of the
            // rank logic.
            if (!mDisposed)
                mDisposed = true;
            else
                return;

			base.Dispose();
			RemoveEvents();
            logic = logic.TryDispose();
		}
	}
}
