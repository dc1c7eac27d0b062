/*
 * Thin static wrapper over the AppsFlyer plugin. InitAppsFlyer must run first: it sets the key,
 * the customer user ID and the debug flag before init, then sets the app ID and device ID. The
 * other two methods forward event tracking and the currency code unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class AppsFlyerSdk
    {
        public static void InitAppsFlyer(ulong uid, string android_packagename, string ios_packagename, string devKey)
        {
            AppsFlyer.setAppsFlyerKey(devKey);
            // The customer user ID is the decimal text of uid; for example, 42 becomes "42".
            AppsFlyer.setCustomerUserID(uid.ToString());
            AppsFlyer.setIsDebug(false);
            AppsFlyer.init(devKey);
            AppsFlyer.setAppID(android_packagename);
            AppsFlyer.setAndroidIdData(SystemInfo.deviceUniqueIdentifier);
            string appsFlyerId = AppsFlyer.getAppsFlyerId();
        }

        /// <summary>
        /// 统计事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="eventValues"></param>
        public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
        {
            AppsFlyer.trackRichEvent(eventName, eventValues);
        }

        public static void setCurrencyCode(string currencyCode)
        {
            AppsFlyer.setCurrencyCode(currencyCode);
        }
    }
}
