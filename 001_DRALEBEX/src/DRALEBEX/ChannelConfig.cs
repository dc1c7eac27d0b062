/*
 * Describes the client's release channels and picks the active one. Each AppChannel holds a
 * display name, a server config file name, a hot-update folder name and three full config URLs.
 * Each URL is built by appending the config file name to a base server URL. ChannelConfig builds
 * one static channel per build target. During type initialization it sets currentClientChannel,
 * which prefers a base URL from the environment over the Live channel.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public static class ChannelConfig
    {
        /// <summary>
        /// AppChannel joins these base URLs to the config file name by plain string concatenation,
        /// with no separator added.
        /// </summary>
        private static string serverVerUrlLocal = "http://192.168.1.205:12000/";
        private static string serverVerUrlChina = "http://203.0.113.10:12000/";
        private static string serverVerAmerica  = "http://203.0.113.10:12000/";

        private static string serverVerUrlLive1 = "http://live-elb.example:12000/";
        private static string serverVerUrlLive2 = "http://127.0.0.1:9100/";
        private static string serverVerUrlLive3 = "http://lbtest.example:12000";

        public static readonly AppChannel LocalChannel = new AppChannel("Local", "LocalServerConfig.xml", "local", serverVerUrlLocal, serverVerUrlLocal, serverVerUrlLocal);
        public static readonly AppChannel PTSChannel = new AppChannel("PTS", "PTSServerConfig.xml", "pts", serverVerUrlChina, serverVerUrlChina, serverVerUrlChina);
        public static readonly AppChannel DevChannel = new AppChannel("DEV", "DEVServerConfig.xml", "dev", serverVerAmerica, serverVerAmerica, serverVerAmerica);
        public static readonly AppChannel TencentChannel = new AppChannel("Tencent", "TencentServerConfig.xml", "tencent", serverVerUrlChina, serverVerUrlChina, serverVerUrlChina);
        /// <summary>
        /// Only the Live channel passes three different base URLs. Every other channel repeats one
        /// URL three times, so its allUrlList holds three identical entries.
        /// </summary>
        public static readonly AppChannel LiveChannel = new AppChannel("Live", "LiveServerConfig.xml", "live", serverVerUrlLive1, serverVerUrlLive2, serverVerUrlLive3);
        public static readonly AppChannel XiaoMiChannel = new AppChannel("XiaoMi", "XiaoMiServerConfig.xml", "xiaomi", serverVerUrlChina, serverVerUrlChina, serverVerUrlChina);
        public static readonly AppChannel HuaWeiChannel = new AppChannel("HuaWei", "HuaWeiServerConfig.xml", "huawei", serverVerUrlChina, serverVerUrlChina, serverVerUrlChina);
        public static readonly AppChannel SteamChannel = new AppChannel("Steam", "SteamServerConfig.xml", "steam", serverVerUrlChina, serverVerUrlChina, serverVerUrlChina);
        /// <summary>
        /// The server of this machine: set DRALEBEX_SERVER_URL (a base URL ending in /, such as
        /// http://127.0.0.1:12000/) and the client reads its LiveServerConfig.xml there.
        /// </summary>
        private static string serverVerUrlThisMachine = Environment.GetEnvironmentVariable("DRALEBEX_SERVER_URL");
        /// <summary>
        /// Null when DRALEBEX_SERVER_URL is unset. Static field initializers run in textual order,
        /// so serverVerUrlThisMachine has already been read here. This channel reuses the Live
        /// config file name and the live hot-update folder.
        /// </summary>
        public static readonly AppChannel ThisMachineChannel = serverVerUrlThisMachine == null ? null : new AppChannel("ThisMachine", "LiveServerConfig.xml", "live", serverVerUrlThisMachine, serverVerUrlThisMachine, serverVerUrlThisMachine);
        /// <summary>
        /// Public and not readonly. It defaults to ThisMachineChannel when the environment variable
        /// is set, and otherwise to LiveChannel.
        /// </summary>
        public static AppChannel currentClientChannel = ThisMachineChannel ?? LiveChannel;
    }

    public class AppChannel
    {
        public string channelName;                      //标记自己定义的版本主要是在给QAQC的时候，他们在反馈bug可以告知这个字段
        public string serverConfigName;                 //标记使用的configName
        public string hotUpdateFolder;                  //标记该版本使用的资源目录名称
        public List<string> allUrlList = new List<string>();
        /// <summary>
        /// The constructor appends sConfigName to each of the three base URLs and stores them in
        /// argument order. For example, a base of B with LiveServerConfig.xml becomes B immediately
        /// followed by LiveServerConfig.xml.
        /// </summary>
        public AppChannel(string sChannelName, string sConfigName, string sHotUpdateFolder, string url1, string url2, string url3)
        {
            channelName = sChannelName;
            serverConfigName = sConfigName;
            hotUpdateFolder = sHotUpdateFolder;

            url1 += sConfigName;        //自动补全配置文件名称
            url2 += sConfigName;
            url3 += sConfigName;

            allUrlList.Add(url1);
            allUrlList.Add(url2);
            allUrlList.Add(url3);
        }
    }

    /// <summary>
    /// Quality levels as integers, rising from LOW 0 to HIGH 2.
    /// </summary>
    public class E_DisplayQuality
    {
        public const Int32 LOW = 0;
        public const Int32 MIDDLE = 1;
        public const Int32 HIGH = 2;
    }

    public class E_Layer
    {
        public const string EFFECT = "Effect";
        public const string NOEFFECT = "NoEffect";
    }

    
}
