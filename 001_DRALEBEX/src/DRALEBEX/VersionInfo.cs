using System;
using System.IO;
using System.Text;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// The client's versions: the resource version ("a.b.c", its last part counts the hot updates)
    /// and the app version, kept in the version file (one "Name:value" line each, resource
    /// version first) inside the package and in the persistent folder.
    /// </summary>
    public static class VersionInfo
    {
        public const string VERSION_DATA = "Version.txt";

        public static string FullResVersion = "1.0.0";
        public static string AppVersion = "1.0.0";

        /// <summary>
        /// The last part of the resource version.
        /// </summary>
        public static int ResVersion
        {
            get { return Part(FullResVersion, 2); }
        }

        /// <summary>
        /// The last part of the app version.
        /// </summary>
        public static int AppVersionNumber
        {
            get { return Part(AppVersion, 2); }
        }

        /// <summary>
        /// The middle part of the app version.
        /// </summary>
        public static int AppVersionMidNumber
        {
            get { return Part(AppVersion, 1); }
        }

        public static string ChannelInfo
        {
            get { return ChannelConfig.currentClientChannel.channelName; }
        }

        public static EUserChannel LoginChannel
        {
            get
            {
                if (ChannelConfig.currentClientChannel == ChannelConfig.HuaWeiChannel)
                    return EUserChannel.USER_CHANNEL_HUAWEI;
                if (ChannelConfig.currentClientChannel == ChannelConfig.SteamChannel)
                    return EUserChannel.USER_CHANNEL_STEAM;
#if UNITY_IPHONE
                return EUserChannel.USER_CHANNEL_IOS;
#else
                return EUserChannel.USER_CHANNEL_GOOGLE;
#endif
            }
        }

        private static int Part(string version, int index)
        {
            string[] parts = version.Split('.');
            int value;
            return parts.Length > index && int.TryParse(parts[index], out value) ? value : 0;
        }

        public static void LoadVersion(string dir)
        {
            string path = dir + "/" + VERSION_DATA;
            if (!File.Exists(path))
                return;

            string[] lines = File.ReadAllText(path).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0)
                FullResVersion = lines[0].Split(':')[1].Trim();
            if (lines.Length > 1)
                AppVersion = lines[1].Split(':')[1].Trim();
        }

        public static void SaveVersion(string dir)
        {
            Directory.CreateDirectory(dir);
            StringBuilder sb = new StringBuilder();
            sb.Append("ResVersion:").Append(FullResVersion).Append('\n');
            sb.Append("AppVersion:").Append(AppVersion).Append('\n');
            File.WriteAllText(dir + "/" + VERSION_DATA, sb.ToString());
        }

        /// <summary>
        /// When this build of the code was made: a new build reads as a fresh install.
        /// </summary>
        public static string GetAppBuildTime()
        {
            string location = typeof(VersionInfo).Assembly.Location;
            DateTime time = string.IsNullOrEmpty(location) ? DateTime.MinValue : File.GetLastWriteTimeUtc(location);
            return time.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// True when the code is the build that the server names.
        /// </summary>
        public static bool CheckCodeVersion(string buildTime)
        {
            return string.IsNullOrEmpty(buildTime) || buildTime == GetAppBuildTime();
        }
    }
}
