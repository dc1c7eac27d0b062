using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Stand-in for the wrapper of the DeltaDNA analytics SDK, which this build has not: each
    /// report is written to the log as one line (the event's name and its values) and sent nowhere.
    /// </summary>
    public static class DeltaDNAWrapper
    {
        private static bool sInited = false;

        public static void InitDeltaDNA(object uid, string envKey, string collectUrl, string engageUrl)
        {
            sInited = true;
            Report("InitDeltaDNA", uid, envKey);
        }

        public static void ReportTutorialReport(params object[] values) { Report("TutorialReport", values); }
        public static void ReportMatchStart(params object[] values) { Report("MatchStart", values); }
        public static void ReportRoleMatchEnd(params object[] values) { Report("RoleMatchEnd", values); }
        public static void ReportSkinGet(params object[] values) { Report("SkinGet", values); }
        public static void ReportHeroGet(params object[] values) { Report("HeroGet", values); }
        public static void ReportItemBuy(params object[] values) { Report("ItemBuy", values); }
        public static void ReportSkinBuy(params object[] values) { Report("SkinBuy", values); }
        public static void ReportHeroBuy(params object[] values) { Report("HeroBuy", values); }
        public static void ReportCardBuy(params object[] values) { Report("CardBuy", values); }
        public static void ReportUserName(params object[] values) { Report("UserName", values); }

        private static void Report(string name, params object[] values)
        {
            Debug.Log("DeltaDNA " + name + (sInited ? "" : " (not inited)") + ": " + string.Join(", ", values));
        }
    }
}
