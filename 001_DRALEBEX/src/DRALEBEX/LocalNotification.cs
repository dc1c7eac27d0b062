using System;

namespace DRALEBEX
{
    /// <summary>
    /// The local reminders the device shows when the game is closed: registered after login, and
    /// the daily first-win reminder scheduled from the lobby.
    /// </summary>
    public class LocalNotification
    {
        public static string firstWinText = "Your daily first win reward is ready!";

        public static void Init()
        {
            SdkMgr.Ins.RegisterLocalNotication();
        }

        /// <summary>
        /// On Android the reminder is scheduled again from the delay, in seconds, under the same
        /// id, so the device keeps one first-win reminder.
        /// </summary>
        public static void CustomAndroidLocalNOti(int seconds)
        {
#if UNITY_ANDROID
            DateTime t = DateTime.Now.AddSeconds(seconds);
            string time = t.Year + " " + t.Month + " " + t.Day + " " + t.Hour + " " + t.Minute + " " + t.Second;
            SdkMgr.Ins.FireCustomLocalNotical(time, firstWinText, "32");
#endif
        }
    }
}
