/*
 * Formats dates as strings and reads them back leniently. One shared instance comes from Instance.
 * The GetFormatString overloads all reach the one that picks a pattern from DateTimeFormat,
 * returns "" for years before 1900 and can strip dashes and colons. ToDateTime turns empty, null
 * or unparseable input into 1 January 1900. Other helpers split compact date-time digit strings,
 * total up minutes and build end-of-day timestamps.
 */
using System;

namespace Retail.Util
{
    public class DateUtil
    {
        /// <summary>
        /// Created on first read of Instance. The class keeps no other state.
        /// </summary>
        private static DateUtil m_DateUtil;

        private DateUtil()
        {
        }

        public static DateUtil Instance
        {
            get
            {
                if (m_DateUtil == null)
                {
                    m_DateUtil = new DateUtil();
                }

                return m_DateUtil;
            }
        }

        [Serializable]
        public enum DateTimeFormat
        {
            yyyy,                 // Year
            yyyyMM,               // Year-Month
            yyyyMMdd,             // Year-Month-Day
            yyyyMMddHH,           // Year-Month-Day HH
            yyyyMMddHHmm,         // Year-Month-Day HH:mm
            yyyyMMddHHmmss        // Year-Month-Day HH:mm:ss
        }

        /// <summary>
        /// Only exactly 14 characters are accepted. They are split into 8 date and 6 time
        /// characters without validation, so "12345678901234" gives "1234-56-78 90:12:34".
        /// </summary>
        public string GetFormatString(string date)
        {
            try
            {
                if (date == null || date.Length != 14)
                {
                    return "";
                }

                return string.Format("{0} {1}", GetDateFormatString(date.Substring(0, 8)), GetTimeFormatString(date.Substring(8, 6)));
            }
            catch
            {
                throw;
            }
        }

        public string GetFormatString(DateUtil.DateTimeFormat format)
        {
            try
            {
                // Formats the current local time.
                return GetFormatString(DateTime.Now, format);
            }
            catch
            {
                throw;
            }
        }

        public string GetFormatString(DateTime date, DateUtil.DateTimeFormat format)
        {
            try
            {
                return GetFormatString(date, format, true);
            }
            catch
            {
                throw;
            }
        }

        public string GetFormatString(object date, DateUtil.DateTimeFormat format)
        {
            try
            {
                // Uses this class's ToDateTime, so bad input becomes 1900-01-01. That date passes
                // the year check and is formatted, not blanked.
                var dt = this.ToDateTime(date);
                return GetFormatString(dt, format, true);
            }
            catch
            {
                throw;
            }
        }

        public string GetFormatString(DateTime date, DateUtil.DateTimeFormat format, bool dash)
        {
            try
            {
                string result = string.Empty;

                // Years before 1900, such as an uninitialised DateTime in year 1, give an empty
                // string.
                if (date.Year < 1900)
                {
                    return result;
                }

                switch (format)
                {
                    case DateTimeFormat.yyyy:
                        result = date.ToString("yyyy");
                        break;

                    case DateTimeFormat.yyyyMM:
                        result = date.ToString("yyyy-MM");
                        break;

                    case DateTimeFormat.yyyyMMdd:
                        result = date.ToString("yyyy-MM-dd");
                        break;

                    case DateTimeFormat.yyyyMMddHH:
                        result = date.ToString("yyyy-MM-dd HH");
                        break;

                    case DateTimeFormat.yyyyMMddHHmm:
                        result = date.ToString("yyyy-MM-dd HH:mm");
                        break;

                    case DateTimeFormat.yyyyMMddHHmmss:
                        result = date.ToString("yyyy-MM-dd HH:mm:ss");
                        break;

                    default:
                        result = string.Empty;
                        break;
                }

                // Only dashes and colons are removed. The space stays, so "yyyy-MM-dd HH:mm:ss"
                // output becomes "yyyyMMdd HHmmss" output.
                if (!dash)
                {
                    result = result.Replace("-", "");
                    result = result.Replace(":", "");
                }

                return result;
            }
            catch
            {
                throw;
            }
        }

        public DateTime ToDateTime(object obj)
        {
            try
            {
                // A null obj throws here and is caught, so null, empty text and unparseable values
                // all give 1 January 1900.
                if (obj.ToString() == "")
                    return Convert.ToDateTime("1900-01-01");
                else
                    return Convert.ToDateTime(obj);
            }
            catch
            {
                return Convert.ToDateTime("1900-01-01");
            }
        }

        public string GetDateFormatString(string date)
        {
            try
            {
                if (date == null || date.Length < 8)
                {
                    return "";
                }

                // Reads the first 8 characters as year, month and day, without validation. Any
                // extra characters are ignored.
                return string.Format("{0}-{1}-{2}", date.Substring(0, 4), date.Substring(4, 2), date.Substring(6, 2));
            }
            catch
            {
                throw;
            }
        }

        public string GetTimeFormatString(string time)
        {
            try
            {
                if (time == null || time.Length < 6)
                {
                    return "";
                }

                // Reads the first 6 characters as hours, minutes and seconds. Any extra characters
                // are ignored.
                return string.Format("{0}:{1}:{2}", time.Substring(0, 2), time.Substring(2, 2), time.Substring(4, 2));
            }
            catch
            {
                throw;
            }
        }

        public string GetNowDateString(int days)
        {
            try
            {
                // Today shifted by days, which can be negative, as 8 digits with no dashes.
                return DateUtil.Instance.GetFormatString(DateTime.Now.AddDays(days), DateTimeFormat.yyyyMMdd, false);
            }
            catch
            {
                throw;
            }
        }

        public string GetCustomFormatDateString(string strDate, string strformat)
        {
            string rtnDate = "";
            try
            {
                if (!string.IsNullOrEmpty(strDate))
                {
                    // strformat is any .NET custom date pattern. An unparseable date leaves the
                    // result as "".
                    rtnDate = Convert.ToDateTime(strDate).ToString(strformat);
                }
            }
            catch
            {
            }

            return rtnDate;
        }

        public int CalcTotalMinutsInTimeUnit(object day, object hour, object minut)
        {
            try
            {
                // Counts 1440 minutes per day and 60 per hour. Day 1, hour 2, minute 30 gives
                // 1590. Each part goes through ToInt32, so null or text counts as 0.
                return (1440 * ConvertUtil.Instance.ToInt32(day)) + (60 * ConvertUtil.Instance.ToInt32(hour)) + ConvertUtil.Instance.ToInt32(minut);
            }
            catch
            {
                throw;
            }
        }

        public DateTime GetDateOfLastSecondInDay(DateTime date)
        {
            try
            {
                // Takes 23:59:59 from DateTime.MaxValue with zero milliseconds, so a time such as
                // 23:59:59.5 on the same day falls after it.
                return new DateTime(date.Year, date.Month, date.Day, DateTime.MaxValue.Hour, DateTime.MaxValue.Minute, DateTime.MaxValue.Second);
            }
            catch
            {
                throw;
            }
        }

        public DateTime GetDateOfLastSecondInDay(string date)
        {
            try
            {
                // Text goes through this class's ToDateTime, so bad input gives 1900-01-01
                // 23:59:59.
                return GetDateOfLastSecondInDay(this.ToDateTime(date));
            }
            catch
            {
                throw;
            }
        }

        public string GetDateOfLastSecondInDay(DateTime date, DateUtil.DateTimeFormat format)
        {
            try
            {
                DateTime dt = GetDateOfLastSecondInDay(date);
                // Formats with dashes.
                return GetFormatString(dt, format);
            }
            catch
            {
                throw;
            }
        }

        public string GetDateOfLastSecondInDay(string date, DateUtil.DateTimeFormat format)
        {
            try
            {
                DateTime dt = GetDateOfLastSecondInDay(date);
                return GetFormatString(dt, format);
            }
            catch
            {
                throw;
            }
        }

        public string GetDateOfLastSecondInDayFormat(string date)
        {
            try
            {
                DateTime dt = GetDateOfLastSecondInDay(date);
                // Always uses the full dashed pattern down to seconds.
                return GetFormatString(dt, DateTimeFormat.yyyyMMddHHmmss);
            }
            catch
            {
                throw;
            }
        }

        public string GetDateOfLastSecondInDayFormat(DateTime date)
        {
            try
            {
                DateTime dt = GetDateOfLastSecondInDay(date);
                return GetFormatString(dt, DateTimeFormat.yyyyMMddHHmmss);
            }
            catch
            {
                throw;
            }
        }
    }
}
