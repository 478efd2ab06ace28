/*
 * Converts between DateTime and millisecond counts from 1970-01-01. The conversion to a number
 * measures from the epoch moment expressed in local time and divides the tick difference by 10,000
 * ticks per millisecond. The reverse conversions add milliseconds to the epoch and return local
 * time.
 */
using System;

namespace Pack
{
    public class TimeHelp
    {
        /// <summary>
        /// 获取时间戳,C# 时间戳转换
        /// </summary>
        /// <returns></returns>
        public static string GetTimeStamp(DateTime time)
        {
            return ConvertDateTimeToInt(time).ToString();
        }
        /// <summary>
        /// DateTime时间格式转换为Unix时间戳格式
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long ConvertDateTimeToInt(System.DateTime time)
        {
            // A DateTime built without a Kind is treated as UTC by ToLocalTime, so startTime is
            // the epoch moment in local clock time.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            // time.Ticks is used whatever its Kind, and integer division drops sub-millisecond
            // ticks: a 15,000,000-tick difference gives 1500.
            long t = (time.Ticks - startTime.Ticks) / 10000;   //除10000调整为13位
            return t;
        }

        /// <summary>
        /// 时间戳转为C#格式时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime ConvertStringToDateTime(string timeStamp)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // long.Parse throws on non-numeric text; "1500" becomes 15,000,000 ticks, i.e. 1.5 s
            // after the epoch.
            long lTime = long.Parse(timeStamp) * 10000;
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow).ToLocalTime();
        }
        /// <summary>   
        /// （以1970年1月1日0点0分0秒为基准，以毫秒为单位）   
        /// </summary>   
        /// <param name="curSeconds"></param>   
        /// <returns></returns>   
        public static DateTime GetDateTimeFrom1970Ticks(long curSeconds)
        {
            // The argument is added as milliseconds to the local-time epoch.
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(curSeconds);
        }
    }
}
