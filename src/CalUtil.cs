/*
 * Arithmetic on loosely typed values: each method turns both arguments into doubles through
 * ConvertUtil and returns the result as a string, so callers can pass text, numbers or other
 * objects. The shared instance is created on the first read of Instance.
 */
using System;

namespace Retail.Util
{
    public sealed class CalUtil
    {
        private static CalUtil m_CalUtil;

        private CalUtil()
        {
        }

        public static CalUtil Instance
        {
            get
            {
                if (m_CalUtil == null)
                {
                    m_CalUtil = new CalUtil();
                }

                return m_CalUtil;
            }
        }

        public String StringAdd(Object str1, Object str2)
        {
            try
            {
                return ConvertUtil.Instance.ToString(ConvertUtil.Instance.ToDouble(str1) + ConvertUtil.Instance.ToDouble(str2));
            }
            catch
            {
                throw;
            }
        }

        public String StringMinus(Object str1, Object str2)
        {
            try
            {
                return ConvertUtil.Instance.ToString(ConvertUtil.Instance.ToDouble(str1) - ConvertUtil.Instance.ToDouble(str2));
            }
            catch
            {
                throw;
            }
        }

        public String StringMulti(Object str1, Object str2)
        {
            try
            {
                return ConvertUtil.Instance.ToString(ConvertUtil.Instance.ToDouble(str1) * ConvertUtil.Instance.ToDouble(str2));
            }
            catch
            {
                throw;
            }
        }

        public String StringPercent(Object str1, Object str2)
        {
            try
            {
                double temp = ConvertUtil.Instance.ToDouble(str1);
                double orig = ConvertUtil.Instance.ToDouble(str2);

                // If either value is zero the result is "0", which also keeps a zero divisor out
                // of the division.
                if (temp.Equals(0f) || orig.Equals(0f))
                    return "0";

                // Gives a percentage with up to two decimals and at least one integer digit: 25 of
                // 200 gives "12.5" and 1 of 3 gives "33.33".
                return ((temp / orig) * 100).ToString("##0.##");
            }
            catch
            {
                throw;
            }
        }
    }
}
