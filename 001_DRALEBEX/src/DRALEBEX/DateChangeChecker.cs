/*
 * Checks the server date each time GameConfig.HEART_DURING of delta has built up. It dispatches
 * DATE_CHANGE when the day of year differs from the last one seen, including a day saved in
 * PlayerPrefs by an earlier run.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class DateChangeChecker : SimpleSingleton<DateChangeChecker>
    {
        private float mTimer = 0;
        private int mDay = -1;

        public DateChangeChecker()
        {
        }

        public void Update(float deltaTime)
        {
            mTimer += deltaTime;

            if (mTimer >= GameConfig.HEART_DURING)
            {
                // Subtracting instead of zeroing keeps the overshoot, so the checks stay evenly
                // spaced.
                mTimer -= GameConfig.HEART_DURING;
                var timeNow = DataManager.Instance.GlobalData.CurServerTime;
                // A server time of 0 skips the check.
                if (timeNow == 0)
                    return;
                var cur = TimeUtil.GetDateTime(timeNow);
                var day = cur.DayOfYear;

                if (mDay == -1)
                {
                    mDay = PlayerPrefs.GetInt("DayOfYear", -1);
                }
                // On the first observation with no saved day, no event fires; the day is only
                // stored.
                if (day != mDay && mDay != -1)
                {
                    E_GameEvent.sNotifier.DispatchCmd("DATE_CHANGE");
                }
                if (mDay != day)
                {
                    PlayerPrefs.SetInt("DayOfYear", day);
                }

                mDay = day;

            }
        }
    }
}
