/*
 * Fetches a server version file from a Unity coroutine, trying one URL per call from the list that
 * the singleton loads from the channel config on first access. A static index picks the URL. A
 * download error or parse exception advances it and fires the fail callback, and success fires the
 * OK callback without moving it. Passing the last URL resets the index to zero and fires the end
 * callback instead, so running RequestServerInfo again after a failure tries the next URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Diagnostics;
using System.Xml.Schema;
using UnityEngine;

using System.Net.Sockets;
namespace DRALEBEX{
	/// <summary>
	/// 服务器配置
	/// </summary>
	public class InitServerInfoTool {

		private static int tryCount = 0;

		//所有服务器地址
		private static List<string> allServerVerList = new List<string> ();

		private static InitServerInfoTool instance;
		public static InitServerInfoTool Instance {
			get {	
				if (instance == null) {
					instance = new InitServerInfoTool ();
					//读取版本更新地址
					allServerVerList = ChannelConfig.currentClientChannel.allUrlList;
				}
				return instance;
			}
		}
			
		public Action onCheckServerConfigOK;
		public Action onCheckServerConfigFail;
		public Action onCheckServerConfigEnd;

		public bool CheckVersion (string version){
			return true;
		}

		public IEnumerator RequestServerInfo () {
			UnityEngine.Debug.Log ("RequestFromServerInfo");
			yield return new WaitForEndOfFrame ();
			// With an empty URL list this branch is taken on the first call, so only the end
			// callback runs.
			if (tryCount >= allServerVerList.Count) {
				tryCount = 0;
				if (onCheckServerConfigEnd != null) {
					onCheckServerConfigEnd ();
				}
				yield break;
			}
			WWW www = new WWW (allServerVerList [tryCount]);
			yield return www;

			if (www.isDone) {
				if (www.error != null || www.text == null) {
					UnityEngine.Debug.LogWarning ("error:" + www.error);
					tryCount++;
					www.Dispose ();
					if (onCheckServerConfigFail != null) {
						onCheckServerConfigFail ();
					}
					yield break;
				}
				yield return new WaitForEndOfFrame ();
			}
			try{
				ServerVersionInfo.Parse (www.text);
			}catch(Exception){
				www.Dispose ();
				tryCount++;
				if (onCheckServerConfigFail != null) {
					onCheckServerConfigFail ();
				}
				yield break;
			}
			www.Dispose ();
			if (onCheckServerConfigOK != null) {
				UnityEngine.Debug.Log ("onCheckServerConfigOK！！！！！！！！！！！");
				onCheckServerConfigOK ();
			}
			yield return null;
		}
	}
}
