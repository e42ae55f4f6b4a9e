/*
 * Converts loosely typed values such as boxed objects, database cells and strings into strings,
 * numbers, booleans, dates and time spans, and turns them back into text. Most converters return a
 * zero or caller-supplied default instead of throwing when the input is null, DBNull or
 * unparseable. Each type's short overloads pass their defaults to one full overload that does the
 * work. Amounts can be formatted with grouping and an optional snap of the last digit to 0 or 5
 * through HalfRound_Process. The class also pads and splices strings, takes reciprocals, draws
 * text into a bitmap and Base64-encodes it, and hands out random numbers from one shared, locked
 * Random.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Retail.Util
{
    public sealed class ConvertUtil
    {
        /// <summary>
        /// Created on first read of Instance. The object holds no state of its own, so every caller
        /// shares the same stateless converter.
        /// </summary>
        private static ConvertUtil m_ConvertUtil;

        private ConvertUtil()
        {
        }

        public static ConvertUtil Instance
        {
            get
            {
                if (m_ConvertUtil == null)
                {
                    m_ConvertUtil = new ConvertUtil();
                }

                return m_ConvertUtil;
            }
        }

        public string ToString(object obj)
        {
            try
            {
                return ToString(obj, string.Empty);
            }
            catch
            {
                throw;
            }
        }

        public string ToString(object obj, string defaultvalue)
        {
            try
            {
                return ToString(obj, defaultvalue, true);
            }
            catch
            {
                throw;
            }
        }

        public string ToString(object obj, bool trim)
        {
            try
            {
                return ToString(obj, string.Empty, trim);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Null and DBNull both yield defaultvalue, and that default is returned as given, never
        /// trimmed. Anything else goes through its own ToString, and trim then strips surrounding
        /// whitespace, so "  ab " becomes "ab".
        /// </summary>
        public string ToString(object obj, string defaultvalue, bool trim)
        {
            try
            {
                if (obj == null)
                {
                    return defaultvalue;
                }

                if (DBNull.Value.Equals(obj))
                {
                    return defaultvalue;
                }

                return trim ? obj.ToString().Trim() : obj.ToString();
            }
            catch
            {
                throw;
            }
        }

        public bool ToBoolean(object obj)
        {
            try
            {
                // A null object is passed on as a null string, which gives false. A boxed bool
                // becomes "True" or "False", which the string overload matches case-insensitively.
                return ToBoolean(obj != null ? obj.ToString() : null);
            }
            catch
            {
                throw;
            }
        }

        public bool ToBoolean(string str)
        {
            try
            {
                // Only "1" or "true" in any letter case gives true. "yes", "0", " 1" with a space,
                // and blank input all give false.
                return !string.IsNullOrWhiteSpace(str) && (
                        str == "1" || str.Equals("true", StringComparison.OrdinalIgnoreCase)
                    );
            }
            catch
            {
                throw;
            }
        }

        public string ToBoolString(bool value)
        {
            try
            {
                // Produces the "1"/"0" form that ToBoolean(string) reads back, so
                // ToBoolean(ToBoolString(x)) equals x.
                return value ? "1" : "0";
            }
            catch
            {
                throw;
            }
        }

        public decimal ToDecimal(object obj)
        {
            try
            {
                return ToDecimal(obj, decimal.Zero);
            }
            catch
            {
                throw;
            }
        }

        public decimal ToDecimal(object obj, decimal defaultvalue)
        {
            try
            {
                if (obj == null)
                {
                    return defaultvalue;
                }

                if (DBNull.Value.Equals(obj))
                {
                    return defaultvalue;
                }

                decimal result = 0;
                // TryParse uses the current culture's separators. Text that fails to parse, such
                // as "abc", returns the default instead of throwing.
                if (!decimal.TryParse(obj.ToString(), out result))
                {
                    return defaultvalue;
                }

                return result;
            }
            catch
            {
                throw;
            }
        }

        public int ToInt32(object obj)
        {
            try
            {
                return ToInt32(obj, 0);
            }
            catch
            {
                throw;
            }
        }

        public int ToInt32(object obj, int defaultvalue)
        {
            try
            {
                if (obj == null)
                {
                    return defaultvalue;
                }

                if (DBNull.Value.Equals(obj))
                {
                    return defaultvalue;
                }

                decimal result = 0;
                // Parsing as decimal lets fractional text such as "12.7" through. Convert.ToInt32
                // then rounds half to even, so 12.5 gives 12 and 13.5 gives 14. A value outside
                // the int range throws OverflowException rather than returning the default.
                if (!decimal.TryParse(obj.ToString(), out result))
                {
                    return defaultvalue;
                }

                return Convert.ToInt32(result);
            }
            catch
            {
                throw;
            }
        }

        public Int64 ToInt64(object obj)
        {
            try
            {
                return ToInt64(obj, 0);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The default is an int and is widened to long on return.
        /// </summary>
        public Int64 ToInt64(object obj, int defaultvalue)
        {
            try
            {
                if (obj == null)
                {
                    return defaultvalue;
                }

                if (DBNull.Value.Equals(obj))
                {
                    return defaultvalue;
                }

                decimal result = 0;
                if (!decimal.TryParse(obj.ToString(), out result))
                {
                    return defaultvalue;
                }

                // Rounds half to even like ToInt32. Values beyond the long range throw
                // OverflowException.
                return Convert.ToInt64(result);
            }
            catch
            {
                throw;
            }
        }

        public double ToDouble(object obj)
        {
            try
            {
                return ToDouble(obj, 0);
            }
            catch
            {
                throw;
            }
        }

        public double ToDouble(object obj, double defaultvalue)
        {
            try
            {
                if (obj == null)
                {
                    return defaultvalue;
                }

                if (DBNull.Value.Equals(obj))
                {
                    return defaultvalue;
                }

                double result = 0;
                // Parses with the current culture. Unparseable text returns the default.
                if (!double.TryParse(obj.ToString(), out result))
                {
                    return defaultvalue;
                }

                return result;
            }
            catch
            {
                throw;
            }
        }

        public byte ToByte(object obj)
        {
            try
            {
                // Any conversion failure gives 0, for example 300 (out of range) or non-numeric
                // text.
                return Convert.ToByte(obj);
            }
            catch
            {
                return 0;
            }
        }

        public DateTime ToDateTime(object obj)
        {
            try
            {
                // Text that cannot be read as a date, and DBNull, fail here and fall back to 1
                // January 1900.
                return Convert.ToDateTime(obj);
            }
            catch
            {
                return Convert.ToDateTime("1900-01-01");
            }
        }

        public string ToSQLDateTime(object obj)
        {
            try
            {
                var dt = Convert.ToDateTime(obj);
                // Fixed pattern with milliseconds and a 24-hour clock.
                return dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            catch
            {
                // On failure this formats DateTime's default of year 1, not the 1900 fallback that
                // ToDateTime uses.
                var dt = new DateTime();
                return dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }

        }

        public DateTime ToDateTime(object obj, DateTime defaultdate)
        {
            try
            {
                return Convert.ToDateTime(obj);
            }
            catch
            {
                return defaultdate;
            }
        }

        public TimeSpan ToTimeSpan(object obj)
        {
            try
            {
                // DBNull is swapped for a string. The unboxing cast below accepts only a boxed
                // int, so a string, long, decimal or null throws and ends in the zero TimeSpan
                // returned by the catch.
                if (DBNull.Value.Equals(obj))
                {
                    obj = "0";
                }

                // The value is a number of minutes, so 90 becomes 1 hour 30 minutes.
                return new TimeSpan(0, (int)obj, 0);
            }
            catch
            {
                return default;
            }
        }

        public string ToTimeSpanString(TimeSpan span)
        {
            try
            {
                // Each non-zero part is written unpadded and followed by a colon, and zero parts
                // are left out entirely. For 1 day, 0 hours, 5 minutes and 0 seconds this builds
                // "1:5:". A zero span gives "".
                var timespanString = $"{(span.Days > 0 ? $"{span.Days:0}:" : string.Empty)}{(span.Hours > 0 ? $"{span.Hours:0}:" : string.Empty)}{(span.Minutes > 0 ? $"{span.Minutes:0}:" : string.Empty)}{(span.Seconds > 0 ? $"{span.Seconds:0}" : string.Empty)}";

                // A trailing colon appears whenever seconds are zero, so it is cut off here:
                // "1:5:" becomes "1:5".
                if (timespanString.EndsWith(":"))
                {
                    timespanString = timespanString.Substring(0, timespanString.Length - 1);
                }

                return timespanString;
            }
            catch
            {
                return "0";
            }
        }

        public TimeSpan ToTimeSpan(TimeSpan span)
        {
            try
            {
                // Rebuilds the span from whole days, hours, minutes and seconds, which drops
                // milliseconds and smaller ticks.
                return new TimeSpan(span.Days, span.Hours, span.Minutes, span.Seconds);
            }
            catch
            {
                return default;
            }
        }

        public int ToIntFromTimeSpan(TimeSpan span)
        {
            try
            {
                // TotalMinutes goes through ToInt32's text parse and rounds half to even, so 90.5
                // minutes gives 90. Overflow is caught here and gives 0.
                return ConvertUtil.Instance.ToInt32(span.TotalMinutes);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 1/x rounded to scale decimal places. A zero input returns zero instead of
        /// dividing. With the default scale, 4 gives 0.25 and 3 gives 0.33333333333333.
        /// </summary>
        public decimal FlipNumber(object obj, int scale = 14)
        {
            try
            {
                var cl = this.ToDecimal(obj);
                if (cl == decimal.Zero)
                    return cl;

                // The G29 round trip removes trailing zeros, so 1/8 comes back as 0.125 rather
                // than 0.12500000000000.
                return Decimal.Parse(Math.Round(decimal.One / cl, scale).ToString("G29"), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch
            {
                throw;
            }
        }

        public decimal FlipCurrency(object obj)
        {
            // The forward direction keeps 24 decimal places and FlipCurrencyBack keeps 10. Both
            // stay within decimal's limit of 28 places for Math.Round.
            return this.FlipNumber(obj, 24);

        }

        public decimal FlipCurrencyBack(object obj)
        {
            return this.FlipNumber(obj, 10);
        }

        public string DataRowFieldValue(DataRow datarow, string fieldname)
        {
            try
            {
                return DataRowFieldValue(datarow, fieldname, true, string.Empty);
            }
            catch
            {
                throw;
            }
        }

        public string DataRowFieldValue(DataRow datarow, string fieldname, string defaultvalue)
        {
            try
            {
                return DataRowFieldValue(datarow, fieldname, true, defaultvalue);
            }
            catch
            {
                throw;
            }
        }

        public string DataRowFieldValue(DataRow datarow, string fieldname, bool checkfield)
        {
            try
            {
                return DataRowFieldValue(datarow, fieldname, checkfield, string.Empty);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A null row or empty field name gives the default. With checkfield, a missing column also
        /// gives the default. Without checkfield, a missing column throws ArgumentException from
        /// the row indexer. The cell is trimmed, and DBNull gives the default.
        /// </summary>
        public string DataRowFieldValue(DataRow datarow, string fieldname, bool checkfield, string defaultvalue)
        {
            try
            {
                if (datarow == null || string.IsNullOrEmpty(fieldname))
                {
                    return defaultvalue;
                }

                if (checkfield && !datarow.Table.Columns.Contains(fieldname))
                {
                    return defaultvalue;
                }

                return ToString(datarow[fieldname], defaultvalue);
            }
            catch
            {
                throw;
            }
        }

        public bool IsNumeric(string str)
        {
            try
            {
                decimal result = 0;
                // Uses the current culture and TryParse's default number styles, so exponent text
                // such as "1e5" counts as not numeric.
                return decimal.TryParse(str, out result);
            }
            catch
            {
                return false;
            }
        }

        public string RoundAmount(object value, int point, int RoundType)
        {
            try
            {
                // A negative precision returns an empty string rather than a number.
                if (point < 0)
                {
                    return string.Empty;
                }

                var amount = this.ToDecimal(value, 0);
                // First rounds half away from zero, so 2.345 with point 2 becomes 2.35.
                amount = Math.Round(amount, point, MidpointRounding.AwayFromZero);

                // RoundType 1 also snaps the last decimal digit to 0 or 5. Any other value leaves
                // the plain rounding.
                if (RoundType == 1)
                {
                    amount = HalfRound_Process(amount, point);
                }

                // The pattern groups thousands and always shows at least one integer digit, and
                // the loop adds exactly point fixed decimals. For example, 1234.5 with point 2
                // gives "1,234.50" with the current culture's separators.
                var format = "###,###,###,##0";
                if (point > 0)
                {
                    format += ".";
                    for (var i = 0; i < point; i++)
                    {
                        format += "0";
                    }
                }
                return string.Format("{0:" + format + "}", amount);
            }
            catch
            {
                throw;
            }
        }

        public decimal RoundAmountDecimal(decimal value, int point, int RoundType)
        {
            try
            {
                // Goes through the formatted text and parses it back, so rounding, RoundType and
                // the fixed decimals all apply. ToDecimal accepts the group separators, so
                // "1,234.50" returns 1234.50.
                return ConvertUtil.Instance.ToDecimal(RoundAmount(value, point, RoundType));

            }
            catch
            {
                throw;
            }
        }

        public decimal GetNumeric(string str)
        {
            try
            {
                string rtnString = string.Empty;
                // Keeps only digits and dots. "$1,234.5" becomes "1234.5", and "-5" loses its sign
                // and becomes 5. Text with two dots, such as "1.2.3", fails to parse and gives 0.
                // A null string throws.
                Array.ForEach<char>(str.ToCharArray(), c =>
                {
                    Regex reg = new Regex("^[0-9.]");
                    if (reg.IsMatch(c.ToString()))
                    {
                        rtnString += c.ToString();
                    }
                });

                return this.ToDecimal(rtnString);
            }
            catch
            {
                throw;
            }
        }
        public string CenterString(string text, int columns)
        {
            try
            {
                if (columns < 0)
                {
                    columns = 0;
                }

                // Pads the same amount on both sides, and integer division drops an odd leftover
                // space. "abc" with 8 columns gets 2 spaces each side, 7 characters in all. Text
                // longer than columns comes back unchanged.
                int space = (columns - text.Length) / 2;
                if (space < 0)
                    space = 0;
                text = "".PadRight(space, ' ') + text + "".PadRight(space, ' ');
                return text;
            }
            catch
            {
                throw;
            }
        }

        public string Replace(string oldstring, int start, int length, string newstring)
        {
            try
            {
                if (oldstring == null)
                {
                    return "";
                }

                // A range that runs past the end leaves the string unchanged. A negative start
                // gets past this check and Remove throws.
                if (oldstring.Length < start + length)
                {
                    return oldstring;
                }

                // Swaps length characters at start for newstring, whose length may differ.
                // Replace("abcdef", 1, 2, "XY") gives "aXYdef".
                return oldstring.Remove(start, length).Insert(start, newstring);
            }
            catch
            {
                throw;
            }
        }

        public string ReplaceEnd(string oldstring, int length, string newstring)
        {
            try
            {
                if (oldstring == null)
                {
                    return "";
                }

                if (oldstring.Length < length)
                {
                    return oldstring;
                }

                // Replaces the last length characters. ReplaceEnd("1234", 2, "**") gives "12**".
                return Replace(oldstring, oldstring.Length - length, length, newstring);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Rounds the absolute value to point places, then snaps the last decimal digit. 1 and 2
        /// drop to 0, 3, 4, 6 and 7 become 5, 8 adds two units and 9 adds one unit; 0 and 5 are
        /// kept. With point 1, 2.33 becomes 2.3 and then 2.5, and 2.8 becomes 3. The sign is put
        /// back at the end.
        /// </summary>
        public static decimal HalfRound_Process(decimal Num, int point)
        {
            decimal returnValue = 0;
            string sNum = "";
            string StrNum = "";
            int index = 0;

            if (Num < 0)
            {
                //음수일때
                returnValue = Math.Round(Num * -1, point, MidpointRounding.AwayFromZero);
            }
            else
            {
                //양수일때
                returnValue = Math.Round(Num, point, MidpointRounding.AwayFromZero);
            }

            // A fresh NumberFormatInfo always uses "." as the separator. With point 0 there is no
            // dot, so index is -1 and the value is returned only rounded, with no snapping.
            sNum = String.Format(new NumberFormatInfo() { NumberDecimalDigits = point }, "{0:F}", returnValue);
            index = sNum.IndexOf(".");

            if (index > 0)
            {
                StrNum = String.Format(new NumberFormatInfo() { NumberDecimalDigits = point }, "{0:F}", returnValue);
                index = StrNum.Length;
                // The last character of the fixed-point text is the last decimal digit that gets
                // snapped.
                string lastString = StrNum.Substring(index - 1).Trim();
                switch (lastString)
                {
                    case "1":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "0");
                        break;

                    case "2":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "0");
                        break;

                    case "3":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "5");
                        break;

                    case "4":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "5");
                        break;

                    case "6":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "5");
                        break;

                    case "7":
                        returnValue = Convert.ToDecimal(StrNum.Substring(0, index - 1) + "5");
                        break;

                    case "8":
                        // Adds two units in the last place using double arithmetic and converts
                        // the text back to decimal. If that fails, numeric text is retried through
                        // double, and anything else falls back to Num.
                        double tempDouble = (Math.Pow(0.1, point) * 2) + Convert.ToDouble(StrNum);
                        string tempString = Convert.ToString(tempDouble);
                        try
                        {
                            returnValue = Convert.ToDecimal(tempString);
                        }
                        catch
                        {
                            if (double.TryParse(tempString, out _))
                                returnValue = Convert.ToDecimal(Convert.ToDouble(tempString));
                            else
                                returnValue = Num;
                        }
                        break;

                    case "9":
                        {
                            double tempDouble2 = Math.Pow(0.1, point) + Convert.ToDouble(StrNum);
                            string tempString2 = Convert.ToString(tempDouble2);
                            try
                            {
                                returnValue = Convert.ToDecimal(tempString2);
                            }
                            catch
                            {
                                if (double.TryParse(tempString2, out _))
                                    returnValue = Convert.ToDecimal(Convert.ToDouble(tempString2));
                                else
                                    returnValue = Num;
                            }
                            break;
                        }

                }
            }

            // Restores the sign taken off at the start, so -2.33 with point 1 gives -2.5.
            if (Num < 0)
            {
                returnValue = returnValue * -1; //음수 다시 붙이기
            }
            return returnValue;
        }

        /// <summary>
        /// Defaults to black text on a 230 by 30 image.
        /// </summary>
        public static Bitmap CreateImageFromText(string text, int width = 230, int height = 30)
        {
            return CreateImageFromText(text, Color.Black, width, height);
        }

        public static Bitmap CreateImageFromText(string text, Color fontColor, int width = 230, int height = 30)
        {
            // The caller owns the returned bitmap and must dispose it. Text is drawn in bold
            // 12-pixel Arial from the top-left corner on white, and anything beyond the bounds is
            // clipped.
            Bitmap bmp = new Bitmap(width, height);
            using (Font ArialFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(fontColor))
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                graphics.Clear(Color.White);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                graphics.DrawString(text, ArialFont, brush, 0, 0);
                // Flushes pending drawing before the Graphics object is disposed.
                graphics.Flush();
            }

            return bmp;

        }

        public static string ToBase64String(Bitmap bmp, ImageFormat imageFormat)
        {
            string base64string = string.Empty;

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // Encodes in the caller's format, for example ImageFormat.Png.
                bmp.Save(ms, imageFormat);
                ms.Position = 0;
                byte[] byteImage = ms.ToArray();

                ms.Close();

                // Plain Base64 of the encoded image bytes, with no prefix.
                base64string = Convert.ToBase64String(byteImage);
            }
            return base64string;

        }
        /// <summary>
        /// One Random is shared by all callers. The lock serialises access because Random is not
        /// thread-safe.
        /// </summary>
        private static readonly Random random = new Random();

        public int RandomNumber(int min, int max)
        {
            // max is exclusive, so RandomNumber(1, 7) returns 1 to 6. min greater than max throws.
            lock (random)
                return random.Next(min, max);
        }


    }
}
