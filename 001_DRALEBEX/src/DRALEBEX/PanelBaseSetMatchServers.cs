/*
 * Builds and drives the match-server dropdown of a settings panel from the global data's match
 * server list. GetOptions keeps each server whose zone id matches a zone table row, labelled with
 * that row's localized name, the server's net delay and its zone id. Skipped servers make option
 * indices differ from server indices, so GetOptionServers rebuilds the same filtered list to map
 * either way. A chosen option sends a set-zone request, and the shown selection follows the global
 * data's current server index. The ping refresh rebuilds the options on a timer and builds the
 * dropdown late if no options existed at construction.
 */
using UnityEngine;
using System;
using static DRALEBEX.StateEnum;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class PanelBaseSetMatchServers : IDisposable
	{
		private GameObject mPanel;
		private Text mDropDownLabel;
		private UGUIMatchServerDropDown mDropdown;

		/// <summary>
		/// Set once options were added and Create ran, so the ping refresh never builds the list a
		/// second time.
		/// </summary>
		private bool bInitmDropdownList=false;
		private bool mIsOpen = false;
		private bool mDisposed = false;

		private DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;
		/// <summary>
		/// Sums the t values given to the ping refresh and returns to 0 after each refresh.
		/// </summary>
		private float updatePingDataDeltaTime = 1;


		public PanelBaseSetMatchServers (GameObject panelObj)
		{
			mPanel = panelObj;
			Init ();
		}

		private void Init ()
		{
			mDropDownLabel = mPanel.GetChildUIScript<Text>("MatchServers/Note");
			mDropdown = mPanel.GetChildUIScript<UGUIMatchServerDropDown>("MatchServers/DropDown");

			List<UGUIMatchServerDropDown.OptionDataExtern> matchServerOption = GetOptions();
			mDropdown.SelectItemCallBack = SelectedItem;
			mDropdown.ClearOptions();

			// With no matching servers yet, the dropdown stays unbuilt and
			// UpdateMatchServersPingData builds it once options appear.
			if(matchServerOption!=null && matchServerOption.Count>0)
			{
				mDropdown.AddOptions (matchServerOption);
				mDropdown.Create ();
				bInitmDropdownList = true;
			}


			mDropDownLabel.SetTextById(2059);
			SetSelectedItem ();
			InitEvent ();
		}

		private void InitEvent ()
		{
			UGUIClickHandler.Get (mDropdown.DropPanl).onPointerPanelClick += OnPanlClick;
		}

		public void OnShow()
		{
			mIsOpen = true;
		}

		private void DropDownHide()
		{
			mDropdown.ChoicesZone.SetActive2 (false);
			if(SystemSetModel.IsSteam) {
			    mDropdown.ChoicesZone.SetActive2 (false);
                mDropdown.ChoicesZone.SetActive2 (false);
			}
			mDropdown.DropPanl.SetActive2 (false);
		}

		private bool OnPanlClick(GameObject obj, PointerEventData data)
		{
			DropDownHide ();
			return true;
		}
			
		private bool UpdateMatchServersPingData(float t)
		{
			// Example: starting at 1 and adding 0.5 per call against a threshold of 2, the first
			// refresh runs on the second call and later ones on every fourth call.
			updatePingDataDeltaTime += t;
			if (updatePingDataDeltaTime >= GameConfig.UPDATE_NET_PING_DELTA_TIME_IN_MAIN_SCENE) {
				updatePingDataDeltaTime = 0;
				List<UGUIMatchServerDropDown.OptionDataExtern> matchServerOption = GetOptions (); 
				if(null != mDropdown)
				{
					if(!bInitmDropdownList && matchServerOption!=null && matchServerOption.Count>0)
					{
						mDropdown.AddOptions (matchServerOption);
						mDropdown.Create ();
						bInitmDropdownList = true;
					}
						
					mDropdown.UpdateDate (matchServerOption);
					// A negative value means nothing is selected, so the selection is looked up
					// again from the current server index.
					if (mDropdown.Value < 0)
						SetSelectedItem ();
				}
			}
			return false;

		}

		private List<UGUIMatchServerDropDown.OptionDataExtern> GetOptions ()
		{
			List<UGUIMatchServerDropDown.OptionDataExtern> matchServerOption = new List<UGUIMatchServerDropDown.OptionDataExtern> ();
			List<MatchServerData> matchServers = dg.MatchServers;
			// The table keys are copied into a list so GetZoneRow can walk them by index.
			List<int> zoneId = new List<int>(TBL.X_Zone.Data.map.Keys);
			for (int i = 0; i < matchServers.Count; i++)
			{
				MatchServerData ms = matchServers [i];
				TBL.X_Zone.Data.Values zone = GetZoneRow (ms, zoneId);
				if (zone != null)
					matchServerOption.Add (new UGUIMatchServerDropDown.OptionDataExtern (zone.name.GetStringById(), ms.NetDelay, (int)ms.ZoneInfo.zone_id));
			}

			return matchServerOption;
		}

		/// <summary>
		/// The first table entry whose zone matches the server's zone id, or null when the server has
		/// no zone info or no entry matches. Stopping at the first match means one server yields at
		/// most one option.
		/// </summary>
		private static TBL.X_Zone.Data.Values GetZoneRow (MatchServerData ms, List<int> zoneId)
		{
			if (ms == null || ms.ZoneInfo == null)
				return null;
			for (int zoneIndex = 0; zoneIndex < zoneId.Count; zoneIndex++) {
				TBL.X_Zone.Data.Values zone = TBL.X_Zone.Data.map [zoneId [zoneIndex]];
				if (zone != null && (long)ms.ZoneInfo.zone_id == (long)(zone.zone))
					return zone;
			}
			return null;
		}

		/// <summary>
		/// The servers that produce an option, in option order, so an option index maps back to its
		/// server.
		/// </summary>
		private List<MatchServerData> GetOptionServers ()
		{
			List<MatchServerData> optionServers = new List<MatchServerData> ();
			List<int> zoneId = new List<int>(TBL.X_Zone.Data.map.Keys);
			for (int i = 0; i < dg.MatchServers.Count; i++)
			{
				if (GetZoneRow (dg.MatchServers [i], zoneId) != null)
					optionServers.Add (dg.MatchServers [i]);
			}
			return optionServers;
		}

		private void SetSelectedItem ()
		{
			int serverIndex = SimpleSingleton<DataManager>.Instance.GlobalData.GetCurMatchServerIndex ();
			int optionIndex = -1;
			if (serverIndex >= 0)
				optionIndex = GetOptionServers ().LastIndexOf (dg.MatchServers [serverIndex]);
			mDropdown.Value = optionIndex;
		}

		/// <summary>
		/// The dropdown index is mapped back to the server that produced that option, skipping
		/// servers that produced none.
		/// </summary>
		private void SelectedItem (int index)
		{
			if (dg.MatchServers != null && dg.MatchServers.Count > index) {
				MatchServerData mserver = GetServerByOptionIndex (index);
				if (mserver != null) {
					proto.SetUserZoneReq msg = new proto.SetUserZoneReq ();
					msg.zone = mserver.ZoneInfo.zone_id;
					SimpleSingleton<NetworkManager>.Instance.SendCmd (0x20153, msg);	
				}
			}
		}

		private MatchServerData GetServerByOptionIndex (int index)
		{
			List<MatchServerData> optionServers = GetOptionServers ();
			// A negative or too large index yields null, and SelectedItem then sends nothing.
			return index >= 0 && index < optionServers.Count ? optionServers [index] : null;
		}

		public void OnHide()
		{
			mIsOpen = false;

			if (null != mDropdown)
			{
				mDropdown.OnHide ();
			}
		}

		public void OnDestory()
		{
			mPanel = null;
			mDropDownLabel = null;
			mDropdown = null;
			dg = null;
		}

		public void Dispose()
		{
			// The flag turns every later Dispose call into a no-op.
			if (mDisposed) {
				return;
			}
			mDisposed = true;

			if (mDropdown != null) {
				mDropdown.Dispose ();
				mDropdown = mDropdown.TryDispose ();
			}

			mPanel = mPanel.TryDispose ();
			mDropDownLabel = mDropDownLabel.TryDispose ();
			mDropdown = mDropdown.TryDispose ();
			dg = dg.TryDispose ();
		}
	}
}
