using System;
using System.Collections.Generic;
using System.Xml;

namespace DRALEBEX
{
	/// <summary>
	/// One entry of the server list (LiveServerConfig.xml and its siblings): what the server says
	/// about one released version. The file holds a Version element per key, the key being
	/// "official_" + channel + "_" + app version or "official_" + app version, each setting an
	/// attribute, and a Region child per login region:
	/// &lt;ServerConfig&gt;&lt;Version key="official_1.0.0" serverState="true" serverLoginURL="host:port" AppVersion="1.0.0" ResVersion="1.0.0"&gt;&lt;Region id="1" url="host:port"/&gt;&lt;/Version&gt;&lt;/ServerConfig&gt;
	/// An attribute left out keeps its default (empty text, false).
	/// </summary>
	public class ServerVersionInfo
	{
		private static Dictionary<string, ServerVersionInfo> sConfigs = new Dictionary<string, ServerVersionInfo>();

		public bool serverState;
		public string serverLoginURL = string.Empty;
		public Dictionary<int, string> allserverLoginLists = new Dictionary<int, string>();
		public string AppVersion = string.Empty;
		public string ResVersion = string.Empty;
		public bool checkCodeVersion;
		public bool IsOpenPermissionRequest;
		public bool AccountSceneIsInLogin;
		public string appBuildTime = string.Empty;
		public bool openGuideMode;
		public string hotFixUrl = string.Empty;
		public bool IsOpenGameMarker;
		public string serverNotice = string.Empty;
		public bool IsNeedToShowNotice;
		public string NoticeContentURL = string.Empty;
		public string NoticeID = string.Empty;
		public string apkDownUrl = string.Empty;

		/// <summary>
		/// Replaces the known entries with those of text; throws on text that is not such a file.
		/// </summary>
		public static void Parse(string text)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			Dictionary<string, ServerVersionInfo> configs = new Dictionary<string, ServerVersionInfo>();
			foreach (XmlNode node in doc.DocumentElement.SelectNodes("Version"))
			{
				XmlElement e = (XmlElement)node;
				ServerVersionInfo info = new ServerVersionInfo();
				info.serverState = ReadBool(e, "serverState");
				info.serverLoginURL = e.GetAttribute("serverLoginURL");
				info.AppVersion = e.GetAttribute("AppVersion");
				info.ResVersion = e.GetAttribute("ResVersion");
				info.checkCodeVersion = ReadBool(e, "checkCodeVersion");
				info.IsOpenPermissionRequest = ReadBool(e, "IsOpenPermissionRequest");
				info.AccountSceneIsInLogin = ReadBool(e, "AccountSceneIsInLogin");
				info.appBuildTime = e.GetAttribute("appBuildTime");
				info.openGuideMode = ReadBool(e, "openGuideMode");
				info.hotFixUrl = e.GetAttribute("hotFixUrl");
				info.IsOpenGameMarker = ReadBool(e, "IsOpenGameMarker");
				info.serverNotice = e.GetAttribute("serverNotice");
				info.IsNeedToShowNotice = ReadBool(e, "IsNeedToShowNotice");
				info.NoticeContentURL = e.GetAttribute("NoticeContentURL");
				info.NoticeID = e.GetAttribute("NoticeID");
				info.apkDownUrl = e.GetAttribute("apkDownUrl");
				foreach (XmlNode region in e.SelectNodes("Region"))
				{
					XmlElement r = (XmlElement)region;
					info.allserverLoginLists[int.Parse(r.GetAttribute("id"))] = r.GetAttribute("url");
				}
				configs[e.GetAttribute("key")] = info;
			}
			sConfigs = configs;
		}

		private static bool ReadBool(XmlElement e, string name)
		{
			string v = e.GetAttribute(name);
			return v.Length > 0 && bool.Parse(v);
		}

		/// <summary>
		/// The entry of key, or null when the last parsed file has none.
		/// </summary>
		public static ServerVersionInfo GetVersionConfig(string key)
		{
			ServerVersionInfo info;
			sConfigs.TryGetValue(key, out info);
			return info;
		}
	}
}
