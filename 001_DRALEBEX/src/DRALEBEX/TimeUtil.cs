/*
 * Converts between second-count stamps, DateTime values and display strings for countdowns,
 * elapsed time and durations. Stamps count seconds from m_startTime, and the stamp and
 * remaining-time helpers read "now" through GetNowTime, which adds the _offset set by updateTime.
 * Server-facing helpers instead add iTimeDifference or read DataManager's GlobalData. Duration
 * text is built either with GameConfig.ColonStrForTime separators or from pieces fetched by id
 * through ExtensionMethods.GetStringById. GetActiveTime and GetActiveTime2 share one static
 * StringBuilder, which each clears before use.
 */
using System.Text;

using UnityEngine;

namespace DRALEBEX
{
	public static class TimeUtil
	{
		/// <summary>
		/// ToLocalTime treats the unspecified 1970 midnight as UTC and shifts it into the local
		/// zone, so in UTC+8 this holds 08:00 local. Local-now minus it then gives Unix seconds,
		/// because DateTime subtraction ignores Kind.
		/// </summary>
		private	static System.DateTime    m_startTime		  = new System.DateTime(1970, 1, 1).ToLocalTime();
		/// <summary>
		/// Seconds added to the local clock by GetNowTime; only updateTime changes it.
		/// </summary>
		private static int                _offset             = 0;
		public  static int                iTimeDifference     = 0;
        /// <summary>
        /// Computed once at type initialization from two separate clock reads, so later zone or
        /// daylight-saving changes are not reflected.
        /// </summary>
        public static int UtcOffset = (int)System.Math.Ceiling((System.DateTime.Now - System.DateTime.UtcNow).TotalSeconds);

		public static long GetNowTimeTotalSeconds()
		{
			// UtcNow minus the local-shifted epoch yields Unix seconds minus the local UTC offset
			// (28800 fewer in UTC+8), and _offset is not applied; ToInt64 rounds to the nearest
			// second.
			System.TimeSpan span = System.DateTime.UtcNow - m_startTime;
			long totalSeconds = System.Convert.ToInt64(span.TotalSeconds);
			return totalSeconds;
		}

		/// <summary>
		/// Both bounds are inclusive and the check uses the offset-adjusted clock.
		/// </summary>
		public static bool NowInRange(int minTimeStamp, int maxTimeStamp)
		{
			int  timestamp = GetNowTimeStamp();
			return (timestamp >= minTimeStamp) && (timestamp <= maxTimeStamp);
		}

		public static int GetNowTimeStamp()
		{
			return GetTimeStamp(GetNowTime());
		}

	    public static int GetServerTimeStamp()
	    {
	        return GetNowTimeStamp() + iTimeDifference;
	    }

		public static System.DateTime GetNowTime()
		{
            return System.DateTime.Now.AddSeconds(_offset);
		}

		public static void updateTime(int offset)
		{
			_offset                = offset;
		}

		public static System.DateTime GetTime(int timeStamp)
		{
			return m_startTime.AddSeconds(timeStamp);
		}

		/// <summary>
		/// The uint overload reaches stamps above int.MaxValue.
		/// </summary>
		public static System.DateTime GetTime(uint timeStamp)
		{
			return m_startTime.AddSeconds(timeStamp);
		}

		public static System.TimeSpan GetRemainTime(uint deadlineStamp)
		{
			// Negative once the deadline has passed.
			return GetTime(deadlineStamp) - GetNowTime();
		}

		public static System.TimeSpan GetPassTime(int startStamp)
		{
			return GetNowTime() - GetTime(startStamp);
		}

		/// <summary>
		/// 0 returns 0, the same case GetRemainTimeString shows as permanent. Any positive
		/// remaining time returns 1; a span of exactly zero or below returns -1.
		/// </summary>
		public static int GetRemainTimeType(uint deadlineStamp)
		{
			if (0 == deadlineStamp)
				return 0;

			if (GetRemainTime(deadlineStamp).TotalDays > 0)
				return 1;

			return -1;
		}

		public static string GetRemainTimeString2(long leftTime)
		{
			// leftTime is a duration in seconds, turned into a deadline stamp and back into a
			// span, so 1.2 days shows as 2 days after the ceiling.
			System.TimeSpan timeSpan = GetRemainTime((uint)(leftTime + GetNowTimeStamp()));
			if (timeSpan.TotalDays >= 1)
			{
				return string.Format("{0}天", Mathf.CeilToInt((float)timeSpan.TotalDays));
			}
			else
			{
				return "不足1天";
			}
		}

		public static string GetRemainTimeString(uint deadlineStamp)
		{
			if (0 == deadlineStamp)
				return "永久";

			// Each threshold is strictly greater than one unit, so exactly 86400 s fails the day
			// test and shows as 24 hours. 90000 s (1.04 days) rounds up to 2 days. A span of one
			// second or less falls through to the expired text.
			System.TimeSpan span = GetRemainTime(deadlineStamp);
			if (span.TotalDays > 1)
				return string.Format("剩余{0}天", Mathf.CeilToInt((float)span.TotalDays));
			if (span.TotalHours > 1)
				return string.Format("剩余{0}时", Mathf.CeilToInt((float)span.TotalHours));
			if (span.TotalMinutes > 1)
				return string.Format("剩余{0}分", Mathf.CeilToInt((float)span.TotalMinutes));
			if (span.TotalSeconds > 1)
				return string.Format("剩余{0}秒", Mathf.CeilToInt((float)span.TotalSeconds));
			return "已过期";
		}

		public static string GetRemainCountString(int count)
		{
			// Negative counts are not caught here and format as-is.
			if (0 == count)
				return "已用完";
			return string.Format("剩余{0}个", count);
		}

		public static int GetTimeStamp(System.DateTime time)
		{
			// The cast truncates fractional seconds.
			return (int)(time - m_startTime).TotalSeconds;
		}

		public static string LastLoginString(int timeStamp)
		{
			// Capped at 15 days, whole days use span.Days, and the hour case adds leftover
			// minutes. Under a minute, or a future stamp giving a negative span, returns id 7004
			// alone.
			System.TimeSpan span = GetPassTime(timeStamp);
			if (span.TotalDays >= 15)
			{
				return "15 " + ExtensionMethods.GetStringById(7000) + " " + ExtensionMethods.GetStringById(7005);
			}
			else if (span.TotalDays >= 1)
			{
				return span.Days + " " + ExtensionMethods.GetStringById(7000) + " " + ExtensionMethods.GetStringById(7005);
			}
			else if (span.TotalHours >= 1)
			{
                return span.Hours + " " + ExtensionMethods.GetStringById(7001) + " " + (span.Minutes) + ExtensionMethods.GetStringById(7002) + " " + ExtensionMethods.GetStringById(7005);
			}
			else if (span.TotalMinutes >= 1)
			{
                return (span.Minutes) + " " + ExtensionMethods.GetStringById(7003) + " " + ExtensionMethods.GetStringById(7005);
			}
			return ExtensionMethods.GetStringById(7004);
		}

		public static string BeforeUtilNowString(int timeStamp)
		{
			// Unlike LastLoginString, no space precedes 7005. Anything from 5 minutes up to a day
			// returns 7006, and under 5 minutes returns 7004.
			System.TimeSpan span = GetPassTime(timeStamp);
			if (span.TotalDays >= 15)
			{
				return "15 " + ExtensionMethods.GetStringById(7000) + ExtensionMethods.GetStringById(7005);
			}
			else if (span.TotalDays >= 1)
			{
				return span.Days + " " + ExtensionMethods.GetStringById(7000) + ExtensionMethods.GetStringById(7005);
			}
			else if (span.TotalMinutes >= 5)
			{
				return ExtensionMethods.GetStringById(7006);
			}
			return ExtensionMethods.GetStringById(7004);
		}

		/// <summary>
		/// Modes of FormatTime: S (0) picks the units from the value.
		/// </summary>
		public static class FormatType
		{
			public const uint S = 0;
		}

		public static string FormatTime(int value, uint mode = 3)
		{
			// Clamping first keeps a negative value from wrapping to a huge uint.
			value = Mathf.Max(0, value);

			return FormatTime((uint)value, mode);
		}
		/// <summary>
		/// mode is a bit mask: 4 is days, 2 hours, 1 minutes, and seconds are always appended. The
		/// default 3 gives hours:minutes:seconds with hours allowed past 24; for example 3725 gives
		/// 01, 02, 05 joined by the colon string. Each field is zero-padded to two digits, and
		/// larger values print more digits.
		/// </summary>
		public static string FormatTime(uint value, uint mode = 3)
		{
			string result = string.Empty;
			uint mod = 0;
			bool showColon = false;

			// Auto mode leaves mode at 0 below 60 seconds, so only the padded seconds print.
			if (0 == mode)
			{
				if (value >= 24 * 3600)
				{
					mode = 7;
				}
				else if (value >= 3600)
				{
					mode = 3;
				}
				else if (value >= 60)
				{
					mode = 1;
				}
			}

			if ((mode & 4) > 0)
			{
				mod = value / (24 * 3600);
				value -= mod * 24 * 3600;

				result += (true == showColon ? GameConfig.ColonStrForTime : string.Empty) + (mod < 10 ? "0" : string.Empty) + mod.ToString();
				// Setting the lower bits forces hours and minutes to follow days, so mode 5 still
				// prints hours.
				mode |= 7;
				showColon = true;
			}

			if ((mode & 2) > 0)
			{
				mod = value / 3600;
				value -= mod * (3600);

				result += (true == showColon ? GameConfig.ColonStrForTime : string.Empty) + (mod < 10 ? "0" : string.Empty) + mod.ToString();
				mode |= 3;
				showColon = true;
			}

			if ((mode & 1) > 0)
			{
				mod = value / 60u;
				value -= mod * 60;

				result += (true == showColon ? GameConfig.ColonStrForTime : string.Empty) + (mod < 10 ? "0" : string.Empty) + mod.ToString();
				mode |= 1;
				showColon = true;
			}

            result += (true == showColon ? GameConfig.ColonStrForTime : string.Empty) + (value < 10 ? "0" : string.Empty) + value.ToString();

			return result;
		}


		public static string GetMinutesNote(int seconds)
		{
			int minutes = seconds / 60;
			return minutes + " " + ExtensionMethods.GetStringById(7002);
		}


		/// <summary>
		/// Shared by GetActiveTime and GetActiveTime2; each resets Length to 0 and copies its text
		/// out with ToString before returning.
		/// </summary>
		private static StringBuilder timerBuilder = new StringBuilder();
		//value是秒
		public static string GetActiveTime(uint value)
		{
			timerBuilder.Length = 0;
			uint day = 0;
			uint h = 0;
			uint m = 0;
			uint s = 0;

			day = value / (24 * 3600); value -= day * (24 * 3600);
			// Despite its name, hours holds the day count.
			uint hours = day;

			h = value / 3600; value -= h * 3600;
			m = value / 60; value -= m * 60;
			s = value;

			// Seconds are never printed. With at least one day the text is days, hours and
			// minutes, so 90061 gives 1, 1, 1; otherwise it is hours and minutes even when both
			// are zero.
			if (hours > 0)
			{
                string str = ExtensionMethods.GetStringById(1600, new string[] { hours.ToString() });//语言模块1600 {0}天
				timerBuilder.Append(str);
				timerBuilder.Append(" ");
                str = ExtensionMethods.GetStringById(1601, new string[] { h.ToString() });//语言模块1601 {0}小时
				timerBuilder.Append(str);
				timerBuilder.Append(" ");
                str = ExtensionMethods.GetStringById(1602, new string[] { m.ToString() });//语言模块1602 {0}分
				timerBuilder.Append(str);
			}
			else
			{
                string str2 = ExtensionMethods.GetStringById(1601, new string[] { h.ToString() });
				timerBuilder.Append(str2);
				timerBuilder.Append(" ");
                str2 = ExtensionMethods.GetStringById(1602, new string[] { m.ToString() });
				timerBuilder.Append(str2);
			}

			return timerBuilder.ToString();
		}

		public static uint GetDays(uint value)
		{
			//value是秒
			uint day = value / (24 * 3600);
			return day;
		}

		public static string GetActiveTime2(uint value, bool need_split = false)
		{
			timerBuilder.Length = 0;
			string result = string.Empty;
			uint day = 0;

			day = value / (24 * 3600);
			uint hours = day;

			// A day or more shows only days. Otherwise the two largest of hours, minutes and
			// seconds are shown: 125 gives 2 minutes and 5 seconds. need_split joins them with the
			// colon string, unpadded, so 3725 gives 1 and 2.
			if (hours > 0)
			{
                string str = ExtensionMethods.GetStringById(1600, new string[] { hours.ToString() });//语言模块1600 {0}天
				result = str;
			}
			else
			{
				uint h = 0;
				uint mm = 0;
				uint ss = 0;
				// day is reused as scratch for each quotient in turn.
				value -= day * 24 * 3600;
				day = value / 3600;
				h = day;
				value -= day * 3600;
				day = value / 60;
				mm = day;
				value -= day * 60;
				ss = value;

				if (h > 0)
				{
					if (need_split)
					{
						timerBuilder.AppendFormat("{0}{1}{2}",h, GameConfig.ColonStrForTime, mm);
					}
					else
					{
                        string str = ExtensionMethods.GetStringById(1601, new string[] { h.ToString() });
						timerBuilder.Append(str);
                        str = ExtensionMethods.GetStringById(1602, new string[] { mm.ToString() });
						timerBuilder.Append(str);
					}
				}
				else
				{
					if (need_split)
					{
						timerBuilder.AppendFormat("{0}{1}{2}", mm, GameConfig.ColonStrForTime, ss);
					}
					else
					{
                        string str2 = ExtensionMethods.GetStringById(1602, new string[] { mm.ToString() });
						timerBuilder.Append(str2);
                        str2 = ExtensionMethods.GetStringById(1603, new string[] { ss.ToString() });
						timerBuilder.Append(str2);
					}
				}

				result = timerBuilder.ToString();
			}

			return result;
		}

        public static int GetCdTimeByServerTime(System.DateTime serverTime)
        {
            // Seconds elapsed since serverTime on the local clock, minus the deviation stored in
            // GlobalData.
            return (int)((System.DateTime.Now - serverTime).TotalSeconds - SimpleSingleton<DataManager>.Instance.GlobalData.ClientAndServerTimeDeviation);
        }

        /// <summary>
		///将时间转化为时间戳
		/// </summary>
		public static int GetSellTimeStamp(string time)
		{
			//替换空格   
			string pattern = time;
			pattern = pattern.Trim();
			string result = pattern.Replace(" ", string.Empty);
			//分离出日期，时间 
			string strDate = result.Substring(0, result.Length - 8);
			// After spaces are removed, the last 8 characters must be HH:mm:ss and the rest
			// yyyy-MM-dd; malformed text throws from Substring, Convert or the DateTime
			// constructor.
			string strTime = result.Substring(result.Length - 8, 8);
			//分离出年月日 
			string[] YMD = strDate.Split('-');
			//分离出时分秒 
			string[] TS = strTime.Split(':');
			//给时间赋值 
			System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
			// Both values have unspecified Kind, so the text is read as UTC wall time without any
			// zone shift.
			System.DateTime dt = new System.DateTime(System.Convert.ToInt32(YMD[0]), System.Convert.ToInt32(YMD[1]), System.Convert.ToInt32(YMD[2]), 
				System.Convert.ToInt32(TS[0]), System.Convert.ToInt32(TS[1]), System.Convert.ToInt32(TS[2]));
			//减去时间差值 
			return System.Convert.ToInt32((dt - startTime).TotalSeconds);
		}

		public static System.DateTime GetDateTime(uint timeStamp)
		{
            System.DateTime startDateTime = System.TimeZone.CurrentTimeZone.
								ToLocalTime(new System.DateTime(1970, 1, 1));
			// 10,000,000 ticks per second turn the stamp into a TimeSpan from the local-shifted
			// epoch.
			long lTime = ((long)timeStamp * 10000000);
			System.TimeSpan toNow = new System.TimeSpan(lTime);
			System.DateTime targetDt = startDateTime.Add(toNow);
			return targetDt;
		}

		public static System.DateTime GetUtcDate(uint timeStamp)
		{
			System.DateTime startDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			long lTime = ((long)timeStamp * 10000000);
			System.TimeSpan toNow = new System.TimeSpan(lTime);
			System.DateTime targetDt = startDateTime.Add(toNow);
			return targetDt;
		}
		public static uint GetTimeStampByDate(string data)
		{
			string strData = data;
			// Fixed positions: characters 0–9 are the date, 10 is skipped, and 11–18 are the time.
			string strDate = strData.Substring(0, 10);
			string strTime = strData.Substring(11, 8);
			string[] YMD = strDate.Split('-');
			string[] HMS = strTime.Split(':');
			// An 08:00 epoch makes the result Unix seconds for text given as UTC+8 wall time;
			// times before that epoch go negative and ToUInt32 throws.
			System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
			System.DateTime dt = new System.DateTime(System.Convert.ToInt32(YMD[0]), System.Convert.ToInt32(YMD[1]), System.Convert.ToInt32(YMD[2]),
				System.Convert.ToInt32(HMS[0]), System.Convert.ToInt32(HMS[1]), System.Convert.ToInt32(HMS[2]));
			return System.Convert.ToUInt32((dt - startTime).TotalSeconds);
		}

		public static uint GetUTCTimeStampByDate(string data)
		{
			string strData = data;
			string strDate = strData.Substring(0, 10);
			string strTime = strData.Substring(11, 8);
			string[] YMD = strDate.Split('-');
			string[] HMS = strTime.Split(':');
			// The midnight epoch reads the text as UTC wall time.
			System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
			System.DateTime dt = new System.DateTime(System.Convert.ToInt32(YMD[0]), System.Convert.ToInt32(YMD[1]), System.Convert.ToInt32(YMD[2]),
				System.Convert.ToInt32(HMS[0]), System.Convert.ToInt32(HMS[1]), System.Convert.ToInt32(HMS[2]));
			return System.Convert.ToUInt32((dt - startTime).TotalSeconds);
		}

		//计算活动在今天还剩多少时间开始,如果活动的结束时间小于当前时间则返回-1：代表活动结束
		public static int GetActivityCdTime(int pStartTime,uint pEndDate)
		{
			// Works on server time from GlobalData split into UTC days, with pStartTime as seconds
			// after that day's midnight. Only a day after the end day returns -1; the end day
			// itself still counts. For example, with a start of 43200 (12:00), at 10:00 it returns
			// 7200; at 13:00, or exactly at 12:00 since t must be positive, it counts to
			// tomorrow's start, 82800 from 13:00.
			uint now_time = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
			System.DateTime now_data = TimeUtil.GetUtcDate(now_time);
			System.DateTime now_data_2 = new System.DateTime(now_data.Year, now_data.Month, now_data.Day);
			System.DateTime end_dt = TimeUtil.GetUtcDate(pEndDate);
			System.DateTime end_dt_2 = new System.DateTime(end_dt.Year, end_dt.Month, end_dt.Day);
			if ((now_data_2 - end_dt_2).TotalSeconds > 0)
				return -1;
			
			System.DateTime today = now_data_2.AddSeconds(pStartTime);
			System.TimeSpan t = today-now_data;
			if (t.TotalSeconds > 0)
				return (int)System.Math.Ceiling(t.TotalSeconds);
			
			System.DateTime tomorrow = now_data_2.AddDays(1);
			System.DateTime tom_start = tomorrow.AddSeconds(pStartTime);
			return (int)System.Math.Ceiling((tom_start-now_data).TotalSeconds);
		}
	}
}
