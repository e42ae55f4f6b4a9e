/*
 * Business helpers reached through one lazily created shared instance: checksum checks for a
 * 13-digit personal number and a 10-digit business number, yyyyMMdd date conversions, profit-rate
 * and selling-price math, a conversion rate fetched from a web service, masking of ID numbers for
 * display, and spelling an amount in Thai currency words. Object inputs are turned into strings
 * and decimals by ConvertUtil. The string overloads of MakeBillDate and GetCurrencyWebService
 * convert their input and then call the typed overload. ConvertThaiAmount spells each part of the
 * amount through GetThaiAmount.
 */
using System;
using System.Text.RegularExpressions;

namespace Retail.Util
{
    public class BizUtil
    {
        /// <summary>
        /// Single shared instance, created on the first read of Instance.
        /// </summary>
        private static BizUtil m_BizUtil;

        private BizUtil()
        {
        }

        public static BizUtil Instance
        {
            get
            {
                if (m_BizUtil == null)
                {
                    m_BizUtil = new BizUtil();
                }

                return m_BizUtil;
            }
        }

        public bool CheckJuminNo(String number)
        {
            // Numbers are accepted with or without hyphens; a null number throws
            // NullReferenceException here, because this line runs outside any try.
            string targetNo = number.Replace("-", "");

            if (targetNo.Length != 13)
                return false;

            // The length check above makes this unanchored pattern cover the whole string: six
            // digits, then a 1 to 4 at index 6, then six more digits.
            if (Regex.Match(targetNo, @"\d{6}[1234]\d{6}",
                            RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace).Success == false)
                return false;

            // Index 6 picks the century: 1 or 2 means the 1900s and 3 or 4 means the 2000s, so
            // "85" with a 3 gives 2085.
            string year = targetNo[6] <= '2' ? "19" : "20";
            year += targetNo.Substring(0, 2);

            string month = targetNo.Substring(2, 2);
            string day = targetNo.Substring(4, 2);

            try
            {
                int intYear = int.Parse(year);
                int intMonth = int.Parse(month);
                int intDay = int.Parse(day);
                // Months must be 1 to 12 and days 1 to 31; the day is not checked against the
                // length of its month.
                if (intYear < 1900 || intYear > 2100 || intMonth < 1 || intMonth > 12 || intDay < 1 || intDay > 31)
                    return false;
            }
            catch
            {
                return false;
            }

            var digits = new int[13];

            for (int i = 0; i < digits.Length; ++i)
            {
                digits[i] = int.Parse(targetNo[i].ToString());
            }

            int sum = 0;
            int[] multipliers = new[] { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5 };

            // Weights the first twelve digits by 2 to 9 and then 2 to 5, summing the products;
            // digits is overwritten with those products, but index 12 is left as it was for the
            // comparison below.
            for (int i = 0; i < 12; ++i)
                sum += (digits[i] *= multipliers[i]);

            // The check digit is (11 - sum mod 11) mod 10. A sum of 100 leaves 1, and 11 - 1 = 10,
            // which mod 10 is 0, so the last digit must be 0.
            return (11 - (sum % 11)) % 10 == digits[12];
        }

        public bool CheckBizNumber(String biznumber)
        {
            try
            {
                // Any failure, whether null input or a non-digit that Convert.ToInt16 rejects, is
                // caught and reported as false.
                biznumber = biznumber.Replace("-", "");
                if (biznumber.Length != 10) return false;
                int[] coefficients = { 1, 3, 7, 1, 3, 7, 1, 3, 5, 1 };

                int sum = 0;
                for (int i = 0; i <= 7; i++) sum += coefficients[i] * Convert.ToInt16(biznumber.Substring(i, 1));
                // The ninth digit is multiplied by 5 and both digits of the product are added: a 7
                // gives 35, which is padded to "035" and trimmed to "35", adding 3 + 5 = 8.
                string temp = string.Format("0{0}", Convert.ToString(coefficients[8] * Convert.ToInt16(biznumber.Substring(8, 1))));
                temp = temp.Substring(temp.Length - 2);
                sum += Convert.ToInt16(temp.Substring(0, 1)) + Convert.ToInt16(temp.Substring(1, 1));

                // The tenth digit must equal (10 - sum mod 10) mod 10; for example, a sum of 127
                // requires a 3 and a sum of 130 requires a 0.
                int standard = (10 - sum % 10) % 10;
                return (standard.ToString() == biznumber.Substring(9, 1));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// string 20150909 형태의 날짜를 DateTime 형식으로 변환
        /// </summary>
        /// <param name="billdate"></param>
        /// <returns></returns>
        public DateTime ConvertBillDate(String billdate)
        {
            try
            {
                // Expects at least eight characters in yyyyMMdd order, and shorter text makes
                // Substring throw; the rebuilt yyyy-MM-dd text is parsed by Convert.ToDateTime
                // under the current culture, and an impossible date throws FormatException.
                billdate = string.Format("{0}-{1}-{2}",
                                         billdate.Substring(0, 4),
                                         billdate.Substring(4, 2),
                                         billdate.Substring(6, 2));

                return Convert.ToDateTime(billdate);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// string 20150909 형태의 날짜를 짧은 날짜 문자열로 변환
        /// </summary>
        /// <param name="billdate"></param>
        /// <returns></returns>
        public String ConvertBillDateShort(Object billdate)
        {
            try
            {
                String strbilldate = ConvertUtil.Instance.ToString(billdate);
                if (strbilldate == string.Empty)
                    return string.Empty;

                return this.ConvertBillDate(strbilldate).ToShortDateString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 현재 시스템일을 System.DateTime.Now.ToString("yyyyMMdd") 형태로 리턴
        /// </summary>
        /// <returns></returns>
        public String MakeBillDate()
        {
            try
            {
                return this.MakeBillDate(DateTime.Now);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// DateTime 형태의 날짜를 System.DateTime.Now.ToString("yyyyMMdd") 형태로 리턴
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public String MakeBillDate(DateTime datetime)
        {
            try
            {
                return datetime.ToString("yyyyMMdd");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 문자열 형태의 날짜를 System.DateTime.Now.ToString("yyyyMMdd") 형태로 리턴
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public String MakeBillDate(String datetime)
        {
            try
            {
                DateTime dt;
                // Text that DateTime.TryParse cannot read under the current culture gives an empty
                // string, not an exception.
                if (!DateTime.TryParse(datetime, out dt))
                    return string.Empty;

                return this.MakeBillDate(dt);                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// [판매가]-[구매가]/[이익구분] 공식으로 구함.
        /// [이익구분]이 원가기준이면 [판매가]-[구매가]/[구매가]
        /// [이익구분]이 판매가기준이면 [판매가]-[구매가]/[판매가]
        /// </summary>
        /// <param name="inprice"></param>
        /// <param name="outprice"></param>
        /// <param name="profit"></param>
        /// <returns></returns>
        public decimal ProfitRate(Object inprice, Object outprice, String profit)
        {
            try
            {
                decimal dProfit = 0;
                decimal initems_dprice = ConvertUtil.Instance.ToDecimal(inprice);
                decimal initems_iprice = ConvertUtil.Instance.ToDecimal(outprice);

                // A profit of "1" means cost-based and any other value, null included, means
                // sale-based. The result is a fraction, not a percentage: cost 800 and price 1000
                // give 200 / 800 = 0.25 cost-based and 200 / 1000 = 0.2 sale-based.
                if (profit == "1")
                {
                    if (initems_dprice == 0)
                    {
                        return 0;
                    }
                    dProfit = (initems_iprice - initems_dprice) / initems_dprice;
                }
                else
                {
                    // Sale-based guards: a zero cost with a nonzero price counts as 1, all profit,
                    // and a zero price returns 0 before the division.
                    if (initems_dprice == 0 && initems_iprice != 0)
                    {
                        return 1;
                    }
                    if (initems_iprice == 0)
                    {
                        return 0;
                    }
                    dProfit = (initems_iprice - initems_dprice) / initems_iprice;
                }

                return dProfit;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// [구매가]+[구매가]*[판매이익율]/100 공식으로 구함
        /// </summary>
        /// <param name="inprice"></param>
        /// <param name="profitrate"></param>
        /// <returns></returns>
        public decimal OutPriceByProfit(Object inprice, Object profitrate)
        {
            try
            {
                decimal initems_dprice = ConvertUtil.Instance.ToDecimal(inprice);
                decimal iprofit = ConvertUtil.Instance.ToDecimal(profitrate);

                // profitrate is a percentage here: a cost of 800 at 25 gives 800 * 25 / 100 + 800
                // = 1000.
                return (initems_dprice * iprofit / 100) + initems_dprice;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 원화->달러, 달러->원화 와 같이 외화 환율 계산을 위한 WEB서비스 접속
        /// </summary>
        /// <param name="url">WEB서비스 접속 주소(WSDL 주소가 아님)</param>
        /// <param name="timeout">접속 타임아웃</param>
        /// <param name="target">계산할 통화</param>
        /// <param name="original">원래 통화</param>
        /// <returns></returns>
        public Double GetCurrencyWebService(String url,
                                            int timeout,
                                            com.webservicex.www.Currency target,
                                            com.webservicex.www.Currency original)
        {
            try
            {
                // A timeout below 1 falls back to 10 seconds and is multiplied by 1000 for the
                // proxy's millisecond Timeout; an empty url falls back to the built-in endpoint.
                if (timeout < 1)
                    timeout = 10;

                if (string.IsNullOrEmpty(url))
                    url = "http://www.webservicex.com/CurrencyConvertor.asmx";

                using (com.webservicex.www.CurrencyConvertor cv = new com.webservicex.www.CurrencyConvertor())
                {
                    cv.Url = url;
                    cv.Timeout = timeout * 1000;
                    return cv.ConversionRate(target, original);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 원화->달러, 달러->원화 와 같이 외화 환율 계산을 위한 WEB서비스 접속
        /// </summary>
        /// <param name="url">WEB서비스 접속 주소(WSDL 주소가 아님)</param>
        /// <param name="timeout">접속 타임아웃</param>
        /// <param name="target">계산할 통화</param>
        /// <param name="original">원래 통화</param>
        /// <returns></returns>
        public Double GetCurrencyWebService(String url,
                                            int timeout,
                                            String target,
                                            String original)
        {
            try
            {
                // Currency names are mapped to enum values by ObjectUtil.GetEnumObject and cast,
                // and the typed overload then makes the call.
                com.webservicex.www.Currency t = (com.webservicex.www.Currency)
                                    ObjectUtil.Instance.GetEnumObject(typeof(com.webservicex.www.Currency), target);
                com.webservicex.www.Currency o = (com.webservicex.www.Currency)
                                    ObjectUtil.Instance.GetEnumObject(typeof(com.webservicex.www.Currency), original);

                return this.GetCurrencyWebService(url, timeout, t, o);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 현금영수증 인증번호를 보여주는 형식 처리
        /// </summary>
        /// <param name="idno"></param>
        /// <param name="idtype"></param>
        /// <returns></returns>
        public String ConvertCashApprovalIDNo(String idno, String idtype)
        {
            try
            {
                // Numbers shorter than 3 characters are returned unchanged. Each type masks four
                // characters with "****" at its own offset: H at index 3, J at 5, P at 2 and C at
                // 8, and C also drops every "=". For example, "ABCDEFGHIJK" with H gives
                // "ABC****HIJK".
                if (idno.Length < 3)
                {
                    return idno;
                }
                else
                {
                    //'H', 핸드폰 번호
                    if (idtype == "H")
                    {
                        return idno.Remove(3, 4).Insert(3, "****");
                    }
                    //'J', 주민 번호
                    else if (idtype == "J")
                    {
                        return idno.Remove(5, 4).Insert(5, "****");
                    }
                    //'P', 사업자 번호
                    else if (idtype == "P")
                    {
                        return idno.Remove(2, 4).Insert(2, "****");
                    }
                    else if (idtype == "C")
                        return idno.Remove(8, 4).Insert(8, "****").Replace("=", "");
                    else
                        return idno;
                }
            }
            catch
            {
                // When a number is too short for its mask, Remove throws and this fallback
                // replaces the last three characters with "***"; a null idno throws again here.
                return idno.Remove(idno.Length - 3, 3) + "***";
            }
        }

        /// <summary>
        /// 숫자형식으로된 문자열을 태국 돈 단위의 문자열로 변경
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public String ConvertThaiAmount(String amount)
        {
            try
            {
                if (string.IsNullOrEmpty(amount))
                    return "";

                // Thousands separators are removed; the text after the point, as two digits, is
                // spelled as satang only when it is nonzero.
                amount = amount.Replace(",", "");

                String[] amounts = amount.Split('.');

                String bat = string.Format("{0}บาท", GetThaiAmount(amounts[0]));
                String st = "";

                if (amounts.Length > 1
                    && ConvertUtil.Instance.ToDecimal(amounts[1]) != 0)
                {
                    // The fraction is padded on the right to two digits before spelling, so "12.5"
                    // gives a fraction of "50"; a longer fraction is spelled as given.
                    st = string.Format("{0}สตางค์", GetThaiAmount(amounts[1].PadRight(2, '0')));
                }

                return bat + st;
            }
            catch
            {
                throw;
            }
        }

        private String GetThaiAmount(String amount)
        {
            try
            {
                if (String.IsNullOrEmpty(amount))
                    return "";

                // sPos holds the place word for each of 13 places and repeats the tens-to-million
                // cycle after place 6, so an amount of more than 13 digits throws
                // IndexOutOfRangeException; in sNumber, zero has an empty word.
                String[] sPos = { "", "สิบ", "ร้อย", "พัน", "หมื่น", "แสน", "ล้าน", "สิบ", "ร้อย",
                                  "พัน", "หมื่น", "แสน", "ล้าน" };
                String[] sNumber = { "", "หนึ่ง", "สอง", "สาม", "สี่", "ห้า", "หก", "เจ็ด", "แปด", "เก้า" };

                String sReturn = "";

                // Stores the digits by place value, so tnumpos[0] is the units digit; for "123",
                // tnumpos[2] is 1, tnumpos[1] is 2 and tnumpos[0] is 3.
                int length = amount.Length;
                int iLen = length - 1;
                int j = 0;
                int[] tnumpos = new int[100];

                for (int i = iLen; i >= 0; i--)
                {
                    tnumpos[i] = ConvertUtil.Instance.ToInt32(amount.Substring(j, 1));
                    j += 1;
                }

                j = 0;

                // Walks from the highest place down to the units, appending each digit word and
                // then its place word; the sNumber entries for 1 and 2 are rewritten before each
                // use, because their word depends on the place.
                for (int i = iLen; i >= 0; i--)
                {
                    // A 2 in the tens place, or in the tens of millions, takes a word that differs
                    // from the ordinary two.
                    if (tnumpos[i] == 2 && i == 1
                        || tnumpos[i] == 2 && i == 7)
                    {
                        sNumber[tnumpos[i]] = "ยี่";
                    }
                    else
                    {
                        if (tnumpos[i] == 2)
                            sNumber[tnumpos[i]] = "สอง";

                        // A 1 in the units place, or in the millions place of a number of more
                        // than six digits, takes its alternative word when the next higher digit
                        // is nonzero; for a lone "1", tnumpos[1] is still 0 from array creation,
                        // so the ordinary word is used.
                        if (tnumpos[i] == 1 && i <= 2 && i == 0
                            || tnumpos[i] == 1 && length > 6 && i == 6)
                        {
                            if (tnumpos[i + 1] == 0)
                                sNumber[tnumpos[i]] = "หนึ่ง";
                            else
                                sNumber[tnumpos[i]] = "เอ็ด";
                        }
                        else if (tnumpos[i] == 1 && i <= 2 && i == 1
                                || tnumpos[i] == 1 && length > 6 && i == 7)
                        {
                            // A 1 in the tens place gets no digit word, so only the tens word is
                            // written.
                            sNumber[tnumpos[i]] = "";
                        }
                        else if (tnumpos[i] == 1)
                        {
                            sNumber[tnumpos[i]] = "หนึ่ง";
                        }
                    }

                    // A zero clears its place word so that nothing is written for it, except at
                    // place 6, where the word is kept to mark millions even when that digit is 0.
                    if (tnumpos[i] == 0 && i != 6)
                        sPos[i] = "";


                    tnumpos[i] = ConvertUtil.Instance.ToInt32(amount.Substring(j, 1));

                    j += 1;

                    sReturn = string.Format("{0}{1}{2}", sReturn, sNumber[tnumpos[i]], sPos[i]);
                }

                return sReturn;
            }
            catch
            {
                throw;
            }
        }
    }
}
