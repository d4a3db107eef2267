/*
 * Static helpers convert between epoch values and DateTime and format second counts as clock
 * strings or unit strings. Millisecond stamps are the default input; GetDateTimeWithTS turns them
 * into local wall-clock time, and most other helpers build on it. The day-difference helpers cut
 * both ends down to local calendar dates and use Duration, so the result is never negative. The
 * interval helpers return milliseconds relative to DateTime.Now, which become negative once the
 * target has passed.
 */
using System;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class TimeUtils
    {
        /// <summary>
        /// Milliseconds from the epoch to the current UTC time.
        /// </summary>
        public static long GetTimeStamp()
        {
            return Convert.ToInt64((
                DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0))
                .TotalMilliseconds);
        }
        
        /// <summary>
        /// Counts seconds from the epoch to the local clock reading rather than UTC. The cast
        /// truncates the fraction, so 1.9 s gives 1.
        /// </summary>
        public static long GetSecondTimeStamp()
        {
            DateTime time1970 = new DateTime(1970, 1, 1, 0, 0, 0);
            return (long)(DateTime.Now - time1970).TotalSeconds;
        }

        public static long GetTimeStampInSeconds()
        {
            // Convert.ToInt64 rounds a double to the nearest integer, with halves going to even,
            // so 1.5 s gives 2 here, unlike the truncating cast above.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        /// <summary>
        /// 计算某日时间 到 1970 年 1 月 1 日的时间差
        /// </summary>
        /// <param name="y">年份</param>
        /// <param name="m">月份</param>
        /// <param name="d">日期</param>
        public static long GetTimeInterval(int y,int m,int d,int hour,int min,int sec)
        {
            // The given components are subtracted from the epoch with no time zone conversion.
            // Invalid components, such as month 13, make the DateTime constructor throw.
            return Convert.ToInt64((
                new DateTime(y,m,d,hour,min,sec, 0) - new DateTime(1970, 1, 1, 0, 0, 0, 0))
                .TotalMilliseconds);
        }

        /// <summary>
        /// 计算 target 到当前时间的时间差
        /// </summary>
        /// <param name="target">指定日期</param>
        public static long GetTimeInterval(DateTime target)
        {
            // The result is positive while target lies in the future. For example, a target one
            // minute ahead gives 60000.
            return Convert.ToInt64((target - DateTime.Now).TotalMilliseconds);
        }
        /// <summary>
        /// 计算今日某时间与当前时间的时间差
        /// </summary>
        /// <param name="hour">时</param>
        /// <param name="min">分</param>
        /// <param name="sec">秒</param>
        public static long GetTimeIntervalOfToday(int hour,int min,int sec)
        {
            var dateTime = DateTime.Now;
            // Combines today's date with the given time. For example, asking for 23:00 at 22:00
            // gives 3600000, and asking for 08:00 at 22:00 gives -50400000.
            return Convert.ToInt64(
                (new DateTime(dateTime.Year,dateTime.Month,dateTime.Day,hour,min,sec,0) - DateTime.Now).TotalMilliseconds );
        }
        /// <summary>
        /// 计算次日的固定时间与当前时间的时间差
        /// </summary>
        /// <param name="hour">时</param>
        /// <param name="min">分</param>
        /// <param name="sec">秒</param>
        public static long GetTimeIntervalOfTomorrow(int hour, int min, int sec)
        {
            // The day is added before the date is rebuilt, so month and year rollover come from
            // DateTime. For example, asking for 08:00 at 22:00 gives 36000000.
            TimeSpan aDay = new TimeSpan(1, 0, 0, 0);
            //先确定是当前时间的多后天
            DateTime dateTomryow = DateTime.Now.Add(aDay);
            //在确定是哪一天的几点钟
            var fixedDate = new DateTime(dateTomryow.Year, dateTomryow.Month, dateTomryow.Day, hour, min, sec,0) - DateTime.Now;
            return Convert.ToInt64(fixedDate.TotalMilliseconds);
        }
        /// <summary>
        /// 获取时间戳对应日期距离今天的天数差
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        public static int GetDayIntervalFrom(long timestamp)
        {
            var fromDate = GetDateTimeWithTS(timestamp);
            var nowDate  = DateTime.Now;
            // Only the calendar dates are compared. For example, a stamp at 23:59 yesterday read
            // at 00:01 today gives 1, and Duration makes a future stamp count the same as a past
            // one.
            var timeStart = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
            var timeEnd = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day);
            TimeSpan span = timeEnd.Subtract(timeStart).Duration();
            return span.Days;
        }

        /// <summary>
        /// 时间戳转今日时间
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        /// <returns></returns>
        public static string GetTodayTime(long timestamp)
        {
            var timestampDate = GetDateTimeWithTS(timestamp);
            // Both values come from the same stamp, so the gap is that stamp's local time of day.
            // For example, 09:05:30 gives 32730 seconds, which is formatted as "09:05:30".
            var todayBegin    = GetDateTimeWithTS(timestamp);
            todayBegin = new DateTime(todayBegin.Year, todayBegin.Month, todayBegin.Day, 0, 0, 0);
            TimeSpan todayGap = timestampDate.Subtract(todayBegin).Duration();
            return FormatTwoWithoutUnit((int)todayGap.TotalSeconds);
        }

        /// <summary>
        /// 时间戳转今日剩余时间
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        /// <returns></returns>
        public static string GetTodayRemainTime(long timestamp)
        {
            var timestampDate = GetDateTimeWithTS(timestamp);
            // Adding one day and cutting to midnight yields the next local midnight after the
            // stamp. For example, a stamp at 22:30:00 leaves 5400 seconds, shown as "01:30:00".
            var todayEnd    = GetDateTimeWithTS(timestamp + 86400000);
            todayEnd = new DateTime(todayEnd.Year, todayEnd.Month, todayEnd.Day, 0, 0, 0);
            TimeSpan todayGap = timestampDate.Subtract(todayEnd).Duration();
            return FormatTwoWithoutUnit((int)todayGap.TotalSeconds);
        }
        
        /// <summary>
        /// 时间戳转今日剩余时间
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        /// <returns></returns>
        public static int GetTodayRemainTimeInSecond(long timestamp)
        {
            var timestampDate = GetDateTimeWithTS(timestamp);
            var todayEnd    = GetDateTimeWithTS(timestamp + 86400000);
            todayEnd = new DateTime(todayEnd.Year, todayEnd.Month, todayEnd.Day, 0, 0, 0);
            TimeSpan todayGap = timestampDate.Subtract(todayEnd).Duration();
            // Same calculation as GetTodayRemainTime, but it returns the raw seconds; for example,
            // a stamp at 22:30:00 gives 5400.
            return (int)todayGap.TotalSeconds;
        }

        public static string FormatTime(long timestamp)
        {
            // The stamp is in milliseconds and is shown as local year, month and day joined by
            // Chinese date characters.
            var date = GetDateTimeWithTS(timestamp);
            return string.Format("{0}年{1}月{2}日",date.Year,date.Month,date.Day);
        }

        /// <summary>
        /// 获取注册时间距离现在的时间差(单位:天)
        /// </summary>
        public static int GetDayIntervalFromActiveTime()
        {
            // The stored value must be a millisecond stamp written as a decimal string. An empty
            // value gives 0, and non-numeric text makes long.Parse throw FormatException.
            var firstActiveTime = PlayerPrefs.GetString("FirstActiveTime");
            if (firstActiveTime != null && !firstActiveTime.Equals(""))
            {
                var fromDate = GetDateTimeWithTS(long.Parse(firstActiveTime));
                var nowDate = DateTime.Now;
                var timeStart = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
                var timeEnd = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day);
                TimeSpan span = timeEnd.Subtract(timeStart).Duration();
                return span.Days;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取两个时间点之间的时间差天数
        /// </summary>
        /// <param name="fromTimestamp">时间起点(单位：秒)</param>
        /// <param name="toTimestamp">时间终点(單位：秒)</param>
        public static int GetDayInterval(long fromTimestamp, long toTimestamp)
        {
            // Both inputs are seconds and are multiplied by 1000 because GetDateTimeWithTS expects
            // milliseconds.
            var firstDate = GetDateTimeWithTS(fromTimestamp * 1000);
            var secondDate = GetDateTimeWithTS(toTimestamp * 1000);
            var firstTime = new DateTime(firstDate.Year, firstDate.Month, firstDate.Day);
            var secondTime = new DateTime(secondDate.Year, secondDate.Month, secondDate.Day);
            TimeSpan span = secondTime.Subtract(firstTime).Duration();
            return span.Days;
        }

        public static DateTime GetDateTimeWithTS(long ts)
        {
            // The epoch is shifted into local time first, so adding the stamp's milliseconds
            // yields local wall-clock time.
            DateTime start = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
            return start.AddMilliseconds(ts);
        }

        public static bool IsToday(DateTime dateTime)
        {
            var nowDate  = DateTime.Now;
            // Only the year, month and day components are compared; the Kind of the argument is
            // not considered.
            if (nowDate.Year == dateTime.Year
                && nowDate.Month == dateTime.Month
                && nowDate.Day == dateTime.Day)
                return true;
            else
                return false;
        }
        public static bool IsYestodayOrLast(DateTime dateTime)
        {
            var nowDate  = DateTime.Now;
            var thatDay = new DateTime(dateTime.Year,dateTime.Month,dateTime.Day);
            var todayDay = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day);
            // True only for a calendar day strictly before today; today and any future day give
            // false.
            return DateTime.Compare(thatDay, todayDay) < 0;
        }
        
        public static bool isCurrentTimeBetween(DateTime target,string strStart = "08:00",string strEnd = "22:00")
        {
            // Only the time of day of the parsed strings is used. Both ends are inclusive, and a
            // start later than the end, such as "22:00" to "08:00", can never be satisfied.
            var start = DateTime.Parse(strStart).TimeOfDay;
            var end = DateTime.Parse(strEnd).TimeOfDay;
            var current = target.TimeOfDay;
            if(current >= start && current <= end){
                return true;
            }
            return false;
        }

        public static string FormatHourSecond(int totalSeconds)
        {
            // Seconds are dropped; for example, 3725 gives "01:02" and 125 gives "00:02".
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds - hours * 3600) / 60;
            if (hours > 0)
                return string.Format("{0:D2}:{1:D2}", hours, minutes);
            return string.Format("00:{0:D2}",  minutes);
        }
        
        public static string FormatTwoWithUnit(int totalSeconds)
        {
            // For example, 3725 gives 1 hour and 2 minutes and drops the seconds, while 125 gives
            // 2 minutes and 5 seconds.
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds - hours * 3600) / 60;
            int seconds = totalSeconds - hours * 3600 - minutes * 60;
            if (hours > 0)
                return string.Format("{0}时{1}分", hours, minutes);
            return string.Format("{0}分{1}秒", minutes,seconds);
        }
        
        public static string FormatOneWithUnit(int totalSeconds,out string unit)
        {
            // Returns only the largest nonzero unit: 3725 returns "1" with the hour unit, and 0
            // returns "0" with the seconds unit.
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds - hours * 3600) / 60;
            int seconds = totalSeconds - hours * 3600 - minutes * 60;
            if (hours > 0)
            {
                unit = "小时";
                return hours.ToString();
            }
            if (minutes > 0)
            {
                unit = "分";
                return minutes.ToString();
            }

            unit = "秒";
            return seconds.ToString();
        }
        
        public static string FormatTwoWithoutUnit(int totalSeconds)
        {
            // The hour field appears only when it is nonzero: 3725 gives "01:02:05", while 125
            // gives "02:05".
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds - hours * 3600) / 60;
            int seconds = totalSeconds - hours * 3600 - minutes * 60;
            if (hours > 0)
                return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
            return string.Format("{0:D2}:{1:D2}", minutes, seconds);
        }
        
        public static string FormatTimeTip(int totalSeconds)
        {
            // Produces the same text as FormatTwoWithUnit for every input.
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds - hours * 3600) / 60;
            int seconds = totalSeconds - hours * 3600 - minutes * 60;
            if (hours > 0)
                return string.Format("{0}时{1}分", hours, minutes);
            return string.Format("{0}分{1}秒", minutes,seconds);
        }

        public static string FormatTwoTime(int totalSeconds)
        {
            // Minutes are not capped at 60, so 3725 gives "62:05".
            int minutes = totalSeconds / 60;
            string minuteStr = minutes < 10 ? "0" + minutes : minutes.ToString();
            int seconds = totalSeconds - (minutes * 60);
            string secondStr = seconds < 10 ? "0" + seconds : seconds.ToString();
            return string.Format("{0}:{1}", minuteStr, secondStr);
        }
        
        public static string FormatTime(int totalSeconds)
        {
            // Always shows three fields, so 3725 gives "01:02:05" and 59 gives "00:00:59". Hours
            // of 100 or more keep all their digits.
            int hours = totalSeconds / 3600;
            string hourStr = hours < 10 ? "0" + hours : hours.ToString();
            int minutes = (totalSeconds - hours * 3600) / 60;
            string minuteStr = minutes < 10 ? "0" + minutes : minutes.ToString();
            int seconds = totalSeconds - hours * 3600 - minutes * 60;
            string secondStr = seconds < 10 ? "0" + seconds : seconds.ToString();
            return string.Format("{0}:{1}:{2}", hourStr, minuteStr, secondStr);
        }

        public static string FormatDayTime(int totalSeconds)
        {
            // Splits the value into days, hours, minutes and seconds; for example, 90061 gives
            // "01:01:01:01".
            int day = totalSeconds / 3600 / 24;
            string dayStr = day < 10 ? "0" + day : day.ToString();
            int hours = totalSeconds / 3600 - day * 24;
            string hourStr = hours < 10 ? "0" + hours : hours.ToString();
            int minutes = (totalSeconds - hours * 3600 - day*3600*24) / 60;
            string minuteStr = minutes < 10 ? "0" + minutes : minutes.ToString();
            int seconds = totalSeconds - hours * 3600 - minutes * 60 - day * 24 * 3600;
            string secondStr = seconds < 10 ? "0" + seconds : seconds.ToString();
            return string.Format("{0}:{1}:{2}:{3}",dayStr, hourStr, minuteStr, secondStr);
        }
    }
}
