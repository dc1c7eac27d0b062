/*
 * Stores integers in PlayerPrefs, with a second key that holds the save time in seconds. GetInt
 * can then treat a value older than TimeOut seconds as expired and return the default.
 */
using System;
using System.Text;
using UnityEngine;

namespace DRALEBEX
{
    public class LocalCacheForData : SimpleSingleton<LocalCacheForData>
    {
        public LocalCacheForData()
        { }

        public void SetInt(string valueName, int value)
        {
            // Null or empty names are ignored, so no timestamp key is written either.
            if (string.IsNullOrEmpty(valueName))
                return;

            PlayerPrefs.SetInt(valueName, value);
            var nowtime = TimeUtil.GetNowTimeTotalSeconds();
            PlayerPrefs.SetString(valueName + "DateTime", nowtime.ToString());
        }

        public int GetInt(string valueName, int defaultValue = 0, int TimeOut = 0)
        {
            var value =  PlayerPrefs.GetInt(valueName, defaultValue);
            string time = PlayerPrefs.GetString(valueName + "DateTime");
            long temptime = 0;
            if (TimeOut > 0 && !string.IsNullOrEmpty(time) && long.TryParse(time, out temptime))
            {
                var nowtime = TimeUtil.GetNowTimeTotalSeconds();
                var offset = nowtime - temptime;
                // Expired only when strictly older; e.g. saved at 1000, now 1400 and TimeOut 300
                // give an offset of 400 and the default.
                value = offset > TimeOut ? defaultValue : value;
            }
            // A stored 0 falls back to the default when there is no timeout or no timestamp.
            if (value == 0)
            {
                if (TimeOut == 0 || string.IsNullOrEmpty(time))
                {
                    value = defaultValue;
                }
            }
            return value;
        }
    }
}
