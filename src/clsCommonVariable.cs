/*
 * Keeps application-wide settings and session values in static fields, each behind a plain get/set
 * property, so every part of the process reads and writes one shared copy without creating an
 * instance. Most values start at a fixed default and keep it until outside code assigns them. The
 * type computes only a few values itself: the culture objects and the config file path at type
 * initialization, the currency and fixed-point format strings from DecimalLength, and the business
 * date from the clock and OpeningTime. Nested classes supply field-only records, some with copy
 * methods, a static theme palette filled by two preset methods, and a set of printer control
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Globalization;

namespace Retail.Util
{
    /// <summary>
    /// Holds no instance state of its own: every top-level member is static, so a value assigned on
    /// one screen is what every later reader sees. Apart from the BizDate getter, no member writes
    /// to another member's backing field.
    /// </summary>
    public class clsCommonVariable
    {
        #region Variables
        /// <summary>
        /// Plain public field with no initializer and no property wrapper, so it is null until
        /// startup code assigns it. Anything that opens a connection before then receives null.
        /// </summary>
        public static string strConnectionstring;
        public static bool dbconnectionerror
        {
            get { return m_dbconnectionerror; }
            set { m_dbconnectionerror = value; }
        }
        public static bool JalroTecOnly
        {
            get { return m_JalroTecOnly; }
            set { m_JalroTecOnly = value; }
        }
        /// <summary>
        /// Backing fields for the two flags above, both false until assigned; nothing in this type
        /// sets them other than the property setters.
        /// </summary>
        private static bool m_dbconnectionerror = false;
        private static bool m_JalroTecOnly = false;
        /// <summary>
        /// No initializer, so EmpRoles returns null until a list is assigned; callers must check
        /// for null before calling Contains or enumerating it.
        /// </summary>
        private static List<string> m_EmpRoles;
        public static List<string> EmpRoles
        {
            get { return m_EmpRoles; }
            set { m_EmpRoles = value; }
        }
        /// <summary>
        /// A fixed en-US culture built once at type initialization and independent of the machine's
        /// current culture. For example, 1234.5.ToString("N2", ci) gives "1,234.50" on every
        /// workstation.
        /// </summary>
        public static System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// A clone of the current culture's NumberFormatInfo, taken when the type initializes. The
        /// clone is writable, so its separators or symbol can be changed without touching the
        /// culture. Later changes to CurrentCulture do not reach this copy.
        /// </summary>
        public static System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
        /// <summary>
        /// Built once from the executable's startup folder, so the path points to Config.ini beside
        /// the program whatever the working directory is. It is a public field, so reassigning it
        /// redirects every later reader.
        /// </summary>
        public static string IniFileName = Path.Combine(System.Windows.Forms.Application.StartupPath, "Config.ini");
        private static bool m_CashierOut = false;
        public static bool CashierOut
        {
            get { return m_CashierOut; }
            set { m_CashierOut = value; }
        }
        private static bool m_ForcedLogrOut = false;
        public static bool ForcedLogrOut
        {
            get { return m_ForcedLogrOut; }
            set { m_ForcedLogrOut = value; }
        }
        private static bool m_OrderOnlyStation = false;
        public static bool OrderOnlyStation
        {
            get { return m_OrderOnlyStation; }
            set { m_OrderOnlyStation = value; }
        }
        private static bool m_QSRCardEntry = false;
        public static bool QSRCardEntry
        {
            get { return m_QSRCardEntry; }
            set { m_QSRCardEntry = value; }
        }
        private static string m_Version;
        private static string m_ProgramEdition;
        private static string m_DBType;
        private static bool m_MSRLogin = false;
        private static int m_MSRType = 1;
        public static bool MSRLogin
        {
            get { return m_MSRLogin; }
            set { m_MSRLogin = value; }
        }
        public static int MSRType
        {
            get { return m_MSRType; }
            set { m_MSRType = value; }
        }
        private static bool m_ShowDiscount = false;
        public static bool ShowDiscount
        {
            get { return m_ShowDiscount; }
            set { m_ShowDiscount = value; }
        }
        private static int m_licenseType = 1;
        public static int licenseType
        {
            get { return m_licenseType; }
            set { m_licenseType = value; }
        }
        /// <summary>
        /// Stored as text with a default of "1", not as an int, so comparisons against it must use
        /// strings.
        /// </summary>
        private static string m_ModifierDisplayType = "1";
        public static string ModifierDisplayType
        {
            get { return m_ModifierDisplayType; }
            set { m_ModifierDisplayType = value; }
        }
        private static string m_SecondDisplayImageFolder = String.Empty;
        public static string SecondDisplayImageFolder
        {
            get { return m_SecondDisplayImageFolder; }
            set { m_SecondDisplayImageFolder = value; }
        }
        /// <summary>
        /// Defaults to 0.0 until configured. As a double, dividing by the default yields Infinity
        /// or NaN instead of throwing an exception.
        /// </summary>
        private static double m_PointExchangeRate = 0.0;
        public static double PointExchangeRate
        {
            get { return m_PointExchangeRate; }
            set { m_PointExchangeRate = value; }
        }
        private static bool m_EnablePoint = false;
        public static bool EnablePoint
        {
            get { return m_EnablePoint; }
            set { m_EnablePoint = value; }
        }
        private static bool m_EnableEprint = false;

        public static bool EnableEprint
        {
            get { return m_EnableEprint; }
            set { m_EnableEprint = value; }
        }

        private static bool m_EnablePrinter = false;

        public static bool EnablePrinter
        {
            get { return m_EnablePrinter; }
            set { m_EnablePrinter = value; }
        }
        private static bool m_EnableCashInDrawer = false;

        public static bool EnableCashInDrawer
        {
            get { return m_EnableCashInDrawer; }
            set { m_EnableCashInDrawer = value; }
        }
        private static bool m_EnableReservationEmail = false;

        public static bool EnableReservationEmail
        {
            get { return m_EnableReservationEmail; }
            set { m_EnableReservationEmail = value; }
        }
        /// <summary>
        /// One of the few flags that default to true, together with GratuityPostTax, AnyCashierOut,
        /// SecondDisplayAutoHide, DiscountDetail and HighQuality. Code that reads any of these
        /// before configuration has run gets true.
        /// </summary>
        private static bool m_PrintGratuityLine = true;

        public static bool PrintGratuityLine
        {
            get { return m_PrintGratuityLine; }
            set { m_PrintGratuityLine = value; }
        }
        private static bool m_GratuityPostTax = true;

        public static bool GratuityPostTax
        {
            get { return m_GratuityPostTax; }
            set { m_GratuityPostTax = value; }
        }
        private static bool m_AnyCashierOut = true;

        public static bool AnyCashierOut
        {
            get { return m_AnyCashierOut; }
            set { m_AnyCashierOut = value; }
        }
        private static bool m_Suggested_gratuity_receipt = false;

        public static bool Suggested_gratuity_receipt
        {
            get { return m_Suggested_gratuity_receipt; }
            set { m_Suggested_gratuity_receipt = value; }
        }
        private static bool m_Suggested_gratuity_check = false;

        public static bool Suggested_gratuity_check
        {
            get { return m_Suggested_gratuity_check; }
            set { m_Suggested_gratuity_check = value; }
        }
        private static bool m_KitchenItemGroupBy = false;

        public static bool KitchenItemGroupBy
        {
            get { return m_KitchenItemGroupBy; }
            set { m_KitchenItemGroupBy = value; }
        }
        private static bool m_PrintKitchenAllItem = false;

        public static bool PrintKitchenAllItem
        {
            get { return m_PrintKitchenAllItem; }
            set { m_PrintKitchenAllItem = value; }
        }
        private static bool m_WriteLogCashDrawer = false;

        public static bool WriteLogCashDrawer
        {
            get { return m_WriteLogCashDrawer; }
            set { m_WriteLogCashDrawer = value; }
        }
        private static bool m_IgnoreRoleCashDrawer = false;

        public static bool IgnoreRoleCashDrawer
        {
            get { return m_IgnoreRoleCashDrawer; }
            set { m_IgnoreRoleCashDrawer = value; }
        }
        private static bool m_ShowPaidOrderFirst = false;

        public static bool ShowPaidOrderFirst
        {
            get { return m_ShowPaidOrderFirst; }
            set { m_ShowPaidOrderFirst = value; }
        }
        /// <summary>
        /// The SecondDisplay properties below are independent values. None of them checks
        /// EnableSecondDisplay or the others, so any combination can be stored.
        /// </summary>
        private static bool m_SecondDisplayFull = false;

        public static bool SecondDisplayFull
        {
            get { return m_SecondDisplayFull; }
            set { m_SecondDisplayFull = value; }
        }

        private static bool m_SecondDisplayImageFull = false;

        public static bool SecondDisplayImageFull
        {
            get { return m_SecondDisplayImageFull; }
            set { m_SecondDisplayImageFull = value; }
        }
        private static bool m_SecondDisplayShowGrid = false;

        public static bool SecondDisplayShowGrid
        {
            get { return m_SecondDisplayShowGrid; }
            set { m_SecondDisplayShowGrid = value; }
        }
        private static bool m_SecondDisplayAutoHide = true;

        public static bool SecondDisplayAutoHide
        {
            get { return m_SecondDisplayAutoHide; }
            set { m_SecondDisplayAutoHide = value; }
        }
        private static int m_SecondDisplayNo = 1;

        public static int SecondDisplayNo
        {
            get { return m_SecondDisplayNo; }
            set { m_SecondDisplayNo = value; }
        }
        private static int m_SecondDisplayinterval = 4;

        public static int SecondDisplayinterval
        {
            get { return m_SecondDisplayinterval; }
            set { m_SecondDisplayinterval = value; }

        }
        private static bool m_SecondDisplayNewsFeed = false;

        public static bool SecondDisplayNewsFeed
        {
            get { return m_SecondDisplayNewsFeed; }
            set { m_SecondDisplayNewsFeed = value; }
        }
        /// <summary>
        /// The four news strings start as String.Empty rather than null, so they can be measured or
        /// concatenated before any configuration is loaded.
        /// </summary>
        private static string m_SecondDisplayNews1 = String.Empty;

        public static string SecondDisplayNews1
        {
            get { return m_SecondDisplayNews1; }
            set { m_SecondDisplayNews1 = value; }
        }
        private static string m_SecondDisplayNews2 = String.Empty;

        public static string SecondDisplayNews2
        {
            get { return m_SecondDisplayNews2; }
            set { m_SecondDisplayNews2 = value; }
        }
        private static string m_SecondDisplayNews3 = String.Empty;

        public static string SecondDisplayNews3
        {
            get { return m_SecondDisplayNews3; }
            set { m_SecondDisplayNews3 = value; }

        }
        private static string m_SecondDisplayNews4 = String.Empty;

        public static string SecondDisplayNews4
        {
            get { return m_SecondDisplayNews4; }
            set { m_SecondDisplayNews4 = value; }

        }
        private static bool m_QSR_Mode = false;

        public static bool QSR_Mode
        {
            get { return m_QSR_Mode; }
            set { m_QSR_Mode = value; }
        }
        private static bool m_ShowClockedServersOnly = false;

        public static bool ShowClockedServersOnly
        {
            get { return m_ShowClockedServersOnly; }
            set { m_ShowClockedServersOnly = value; }
        }
        private static int m_DefaultGiftCardExpYear = 50;

        public static int DefaultGiftCardExpYear
        {
            get { return m_DefaultGiftCardExpYear; }
            set { m_DefaultGiftCardExpYear = value; }
        }
        private static bool m_QSR_KitchenPrint = false;

        public static bool QSR_KitchenPrint
        {
            get { return m_QSR_KitchenPrint; }
            set { m_QSR_KitchenPrint = value; }
        }
        private static bool m_QSR_OrderPrint = false;

        public static bool QSR_OrderPrint
        {
            get { return m_QSR_OrderPrint; }
            set { m_QSR_OrderPrint = value; }
        }
        private static bool m_QSR_CheckPrint = false;

        public static bool QSR_CheckPrint
        {
            get { return m_QSR_CheckPrint; }
            set { m_QSR_CheckPrint = value; }
        }
        private static bool m_RemoveCreditSign = false;

        public static bool RemoveCreditSign
        {
            get { return m_RemoveCreditSign; }
            set { m_RemoveCreditSign = value; }
        }
        /// <summary>
        /// Declared as int, so this threshold holds only whole numbers; a fractional amount cannot
        /// be stored here without a cast.
        /// </summary>
        private static int m_NosignAmount = 25;

        public static int NosignAmount
        {
            get { return m_NosignAmount; }
            set { m_NosignAmount = value; }
        }
        private static bool m_DiscountDetail = true;

        public static bool DiscountDetail
        {
            get { return m_DiscountDetail; }
            set { m_DiscountDetail = value; }
        }
        private static int m_PrtDealyTime = 1000;

        public static int PrtDealyTime
        {
            get { return m_PrtDealyTime; }
            set { m_PrtDealyTime = value; }
        }
        private static int m_OrderGridFontSize = 10;

        public static int OrderGridFontSize
        {
            get { return m_OrderGridFontSize; }
            set { m_OrderGridFontSize = value; }
        }
        private static int m_SecondDisplayGridFontSize = 12;

        public static int SecondDisplayGridFontSize
        {
            get { return m_SecondDisplayGridFontSize; }
            set { m_SecondDisplayGridFontSize = value; }
        }
        public static string Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }
        public static string ProgramEdition
        {
            get { return m_ProgramEdition; }
            set { m_ProgramEdition = value; }
        }
        public static string DBType
        {
            get { return m_DBType; }
            set { m_DBType = value; }
        }
        /// <summary>
        /// Custom date pattern for display. It is separate from BizDate, which always formats with
        /// a fixed "yyyyMMdd" pattern and never reads this value.
        /// </summary>
        private static string m_DateType = "yyyy-MM-dd";
        public static string DateType
        {
            get { return m_DateType; }
            set { m_DateType = value; }
        }
        /// <summary>
        /// Drives Digit, DigitOnly and TaxDigit. With the default of 0 those properties return "C0"
        /// and "F0", which round to whole units, so 12.5 formats with no decimal places.
        /// </summary>
        private static int m_DecimalLength = 0;
        public static int DecimalLength
        {
            get { return m_DecimalLength; }
            set { m_DecimalLength = value; }
        }
        /// <summary>
        /// Held as double, while CUST_Customer.CREDIT_LIMIT is decimal, so moving a value between
        /// the two needs an explicit conversion.
        /// </summary>
        private static double m_DefaultCreditLimt = 0;
        public static double DefaultCreditLimt
        {
            get { return m_DefaultCreditLimt; }
            set { m_DefaultCreditLimt = value; }
        }
        private static bool m_TableAutoClear = false;
        public static bool TableAutoClear
        {
            get { return m_TableAutoClear; }
            set { m_TableAutoClear = value; }
        }
        private static bool m_SetGuest = false;
        public static bool SetGuest
        {
            get { return m_SetGuest; }
            set { m_SetGuest = value; }
        }
        private static bool m_AssignServer = false;
        public static bool AssignServer
        {
            get { return m_AssignServer; }
            set { m_AssignServer = value; }
        }
        private static bool m_ChangeServer = false;
        public static bool ChangeServer
        {
            get { return m_ChangeServer; }
            set { m_ChangeServer = value; }
        }
        private static bool m_EnableCDP = false;
        public static bool EnableCDP
        {
            get { return m_EnableCDP; }
            set { m_EnableCDP = value; }
        }
        private static bool m_EnableSecondDisplay = false;
        public static bool EnableSecondDisplay
        {
            get { return m_EnableSecondDisplay; }
            set { m_EnableSecondDisplay = value; }
        }
        /// <summary>
        /// Standard currency format string built on each read from DecimalLength. For example,
        /// DecimalLength 2 gives "C2", and 3.456.ToString("C2") rounds to 3.46 with a currency
        /// sign. That sign comes from the culture doing the formatting, not from the CurrencySymbol
        /// property below.
        /// </summary>
        public static string Digit
        {
            get { return "C" + m_DecimalLength.ToString(); }
        }
        /// <summary>
        /// Fixed-point pattern with no currency sign and no group separators. With DecimalLength 2
        /// it returns "F2", so 1234.456 formats as "1234.46".
        /// </summary>
        public static string DigitOnly
        {
            get { return "F" + m_DecimalLength.ToString(); }
        }
        /// <summary>
        /// Returns exactly the same string as Digit. Both follow DecimalLength, so tax amounts are
        /// rounded to the same number of places as prices.
        /// </summary>
        public static string TaxDigit
        {
            get { return "C" + m_DecimalLength.ToString(); }
        }
        /// <summary>
        /// Not derived from DecimalLength and not updated when DecimalLength changes; the two
        /// values are kept independently.
        /// </summary>
        private static string m_DecimalType = ".00";
        public static string DecimalType
        {
            get { return m_DecimalType; }
            set { m_DecimalType = value; }
        }
        private static string m_StoreCode;
        public static string StoreCode
        {
            get { return m_StoreCode; }
            set { m_StoreCode = value; }
        }
        private static string m_PosID;
        public static string PosID
        {
            get { return m_PosID; }
            set { m_PosID = value; }
        }
        private static string m_CheckboxList;
        public static string CheckboxList
        {
            get { return m_CheckboxList; }
            set { m_CheckboxList = value; }
        }
        private static string m_CPUTYPE;
        public static string CPUTYPE
        {
            get { return m_CPUTYPE; }
            set { m_CPUTYPE = value; }
        }
        private static bool m_FastCPU = false;
        public static bool FastCPU
        {
            get { return m_FastCPU; }
            set { m_FastCPU = value; }
        }
        private static bool m_HighQuality = true;
        public static bool HighQuality
        {
            get { return m_HighQuality; }
            set { m_HighQuality = value; }
        }
        private static string m_POSName;
        public static string POSName
        {
            get { return m_POSName; }
            set { m_POSName = value; }
        }
        private static string m_ProcessorCode;
        public static string ProcessorCode
        {
            get { return m_ProcessorCode; }
            set { m_ProcessorCode = value; }
        }
        private static string m_IPAddr1;
        public static string IPAddr1
        {
            get { return m_IPAddr1; }
            set { m_IPAddr1 = value; }
        }
        private static string m_IPAddr2;
        public static string IPAddr2
        {
            get { return m_IPAddr2; }
            set { m_IPAddr2 = value; }
        }
        private static string m_TCPPort;
        public static string TCPPort
        {
            get { return m_TCPPort; }
            set { m_TCPPort = value; }
        }
        private static string m_RoleCode;
        public static string RoleCode
        {
            get { return m_RoleCode; }
            set { m_RoleCode = value; }
        }
        private static string m_RegEmpCode;
        public static string RegEmpCode
        {
            get { return m_RegEmpCode; }
            set { m_RegEmpCode = value; }
        }
        private static string m_RegEmpName;
        public static string RegEmpName
        {
            get { return m_RegEmpName; }
            set { m_RegEmpName = value; }
        }
        private static string m_BizDate;
        /// <summary>
        /// Business date as yyyyMMdd text, moved back one day while the clock is earlier than
        /// OpeningTime, so times after midnight but before opening count toward the previous day.
        /// Example: with OpeningTime "06:00", a read at 01:15 returns yesterday's date and a read
        /// at 07:00 returns today's date.
        /// </summary>
        public static string BizDate
        {
            get
            {
                // Now is read once, so the comparison and the formatted date come from the same
                // instant even if the read falls just across midnight.
                DateTime dt = System.DateTime.Now;
                // A time-only string such as "06:00" converts to today's date at that time, parsed
                // with the current culture. A null OpeningTime converts to DateTime.MinValue, so
                // Now is never earlier and today's date is returned. Text that cannot be parsed
                // throws FormatException out of the getter.
                DateTime dtOpen = Convert.ToDateTime(OpeningTime);
                // The test is strictly less than, so a read at exactly the opening time already
                // counts as the new day.
                if (DateTime.Compare(dt, dtOpen) < 0)
                {
                    // AddDays handles month and year boundaries, so a read before opening on the
                    // first of a month returns the last day of the previous month.
                    m_BizDate = dt.AddDays(-1).ToString("yyyyMMdd");
                }
                else
                {
                    m_BizDate = dt.ToString("yyyyMMdd");
                }
                // Each read recomputes and overwrites m_BizDate, so a value stored through the
                // setter below is replaced on the next read.
                return m_BizDate;

            }
            set { m_BizDate = value; }
        }
        private static string m_ForcedModifier;
        public static string ForcedModifier
        {
            get { return m_ForcedModifier; }
            set { m_ForcedModifier = value; }
        }

        private static string m_AutoClockInOut;
        public static string AutoClockInOut
        {
            get { return m_AutoClockInOut; }
            set { m_AutoClockInOut = value; }
        }

        /// <summary>
        /// Read by the BizDate getter. It must stay parseable by Convert.ToDateTime, or every read
        /// of BizDate throws an exception.
        /// </summary>
        private static string m_OpeningTime;
        public static string OpeningTime
        {
            get { return m_OpeningTime; }
            set { m_OpeningTime = value; }
        }

        private static string m_DefaultTaxGroup;
        public static string DefaultTaxGroup
        {
            get { return m_DefaultTaxGroup; }
            set { m_DefaultTaxGroup = value; }
        }

        private static string m_DefaultFont;
        public static string DefaultFont
        {
            get { return m_DefaultFont; }
            set { m_DefaultFont = value; }
        }

        private static string m_DefaultLanguage;
        public static string DefaultLanguage
        {
            get { return m_DefaultLanguage; }
            set { m_DefaultLanguage = value; }
        }
        private static string m_SelectLanguage;
        public static string SelectLanguage
        {
            get { return m_SelectLanguage; }
            set { m_SelectLanguage = value; }
        }
        /// <summary>
        /// Shared DataTable slots, all null until code assigns them. Every reader shares the same
        /// table instance, so changing rows through one reference is visible to all readers.
        /// </summary>
        public static System.Data.DataTable dtlMenuItems;
        public static System.Data.DataTable dtlCatMenuItems;
        public static System.Data.DataTable dtlModifier;
        public static System.Data.DataTable dtlCombo;
        public static System.Data.DataTable dtlComboLvl;
        public static System.Data.DataTable dtlItems;
        public static System.Data.DataTable dtlCat;
        public static System.Data.DataTable dtlCustomer;

        /// <summary>
        /// Starts as an empty dictionary. Reading a missing key with the indexer throws
        /// KeyNotFoundException, so TryGetValue or ContainsKey avoids that before the table is
        /// filled.
        /// </summary>
        public static Dictionary<int, string> DicLanguage = new Dictionary<int, string>();
        private static string m_ucPrintCheck;
        public static string strucPrintCheck
        {
            get { return m_ucPrintCheck; }
            set { m_ucPrintCheck = value; }
        }
        private static bool m_IsUsePager = false;
        public static bool IsUsePager
        {
            get { return m_IsUsePager; }
            set { m_IsUsePager = value; }
        }


        /// <summary>
        /// A single regular-style font object, sized in points, created at type initialization.
        /// Everyone who reads the property receives the same instance.
        /// </summary>
        private static System.Drawing.Font m_DefaultRegularFont = new System.Drawing.Font("Segoe UI", 11, FontStyle.Regular);
        public static System.Drawing.Font DefaultRegularFont
        {
            get { return m_DefaultRegularFont; }
            set { m_DefaultRegularFont = value; }
        }
        private static int m_TableRefresh = 5;

        public static int TableRefresh
        {
            get { return m_TableRefresh; }
            set { m_TableRefresh = value; }
        }

        private static int m_KeyWait = 0;

        public static int KeyWait
        {
            get { return m_KeyWait; }
            set { m_KeyWait = value; }
        }

        /// <summary>
        /// Null until assigned, so code that reads Bounds or WorkingArea from it must run after
        /// startup sets it.
        /// </summary>
        private static System.Windows.Forms.Screen m_MainScreen;
        public static System.Windows.Forms.Screen MainScreen
        {
            get { return m_MainScreen; }
            set { m_MainScreen = value; }
        }

        /// <summary>
        /// Stored on its own and not applied to the Digit formats, which take their symbol from the
        /// formatting culture; both must be changed to keep displayed symbols consistent.
        /// </summary>
        private static string m_CurrencySymbol = "$";
        public static string CurrencySymbol
        {
            get { return m_CurrencySymbol; }
            set { m_CurrencySymbol = value; }
        }
        public static System.Data.DataTable dtlMainFunctionButtons;

        /// <summary>
        /// One shared list created at type initialization and typed as Object, so entries of any
        /// type can be added and callers must cast them when reading back.
        /// </summary>
        public static List<Object> lstControl = new List<Object>();

        /// <summary>
        /// Typed as Object and null until assigned; readers must test the type before using it as a
        /// control.
        /// </summary>
        private static Object m_focusedObject;
        public static Object focusedObject
        {
            get { return m_focusedObject; }
            set { m_focusedObject = value; }
        }

        
        #endregion Variables
        /// <summary>
        /// Employee record with public fields. String fields default to "" so they are not null
        /// unless set to null explicitly, EMP_PIC starts null, and IS_Server has no initializer, so
        /// it is false. Wage is double and DisValue is decimal, so arithmetic that combines them
        /// needs a conversion.
        /// </summary>
        public class EMP_Employee
        {
            public string ECode = "";
            public string FirstName = "";
            public string MiddleName = "";
            public string LastName = "";
            public string Address1 = "";
            public string Address2 = "";
            public string POSTCODE = "";
            public string Phone = "";
            public string Mobile = "";
            public string EmpCardNo = "";
            public string EmpCardEncrypt = "";
            public string LoginID = "";
            public string Password = "";
            public string Password_Org = "";
            public string SimplePwd = "";
            public string EMP_FingerPrint = "";
            public byte[] EMP_PIC = null;
            public string Email = "";
            public int PayType = 0; //0:Hourly, 1:salary
            public double Wage = 0;
            public string StartDate = "";
            public string EndDate = "";
            public string RegEmpCode = "";
            public string Note = "";
            public bool IS_ACTIVE = true;
            public string Country = "";
            public string State = "";
            public string City = "";
            public decimal DisValue = 0;
            public string DisType = "";
            public bool IS_Server;
        }
        /// <summary>
        /// Company record. All text fields start as "", CompanyLogo starts null, and TimeZone is
        /// free text that nothing here parses.
        /// </summary>
        public class COMPANY
        {
            public string CompanyID = "";
            public string CompanyName = "";
            public string CloudCompCode = "";
            public string Phone = "";
            public string Address1 = "";
            public string Address2 = "";
            public string City = "";
            public string State = "";
            public string Zip = "";
            public string Country = "";
            public byte[] CompanyLogo = null;
            public string TimeZone = "";
        }
        /// <summary>
        /// Brand record that carries a CompanyID string alongside its own BrandID; nothing in this
        /// type checks that the two codes match an existing COMPANY.
        /// </summary>
        public class BRAND
        {
            public string CompanyID = "";
            public string BrandID = "";
            public string BrandName = "";
            public string CloudBrandCode = "";
            public string Phone = "";
            public string Address1 = "";
            public string Address2 = "";
            public string City = "";
            public string State = "";
            public string Zip = "";
            public string Country = "";
            public byte[] BrandLogo = null;
            public string TimeZone = "";
        }
        /// <summary>
        /// Store record that carries a BrandID string; like the other records, it has only field
        /// defaults and no validation.
        /// </summary>
        public class STORE
        {
            public string StoreCode = "";
            public string CloudStoreCode = "";
            public string BrandID = "";
            public string StoreName = "";
            public string OpenDate = "";
            public string CompanyName = "";
            public string OwnerFirstName = "";
            public string OwnerMiddleName = "";
            public string OwnerLastName = "";
            public string ContactFirtstName = "";
            public string ContactMiddleName = "";
            public string ContactLastName = "";
            public string LicenseNo = "";
            public string Phone = "";
            public string Mobile = "";
            public string Email = "";
            public string Address1 = "";
            public string Address2 = "";
            public string City = "";
            public string State = "";
            public string Postcode = "";
            public string Country = "";
            public byte[] StoreLogo = null;
            public string TimeZone = "";
            public string Note = "";
        }
        /// <summary>
        /// Pairs an employee code with a role name, both empty strings by default.
        /// </summary>
        public class EMP_SECURITYROLE
        {
            public string EMP_CODE = "";
            public string ROLE_NAME = "";
        }
        /// <summary>
        /// Schedule entry. SCH_TYPE and DATE_TYPE default to 0, and the two DateTime fields have no
        /// initializer, so they hold DateTime.MinValue until set.
        /// </summary>
        public class EMP_ACTIVITY
        {
            public string ACTIVITY_CODE = "";
            public string EMP_CODE = "";
            public int SCH_TYPE = 0;
            public int DATE_TYPE = 0;
            public DateTime START_DATE;
            public DateTime END_DATE;
        }
        /// <summary>
        /// One palette shared by the whole process. Until SetAutumn or SetHDesign runs, every color
        /// field is Color.Empty and THM_NAME is null.
        /// </summary>
        public static class THEME
        {
            public static string THM_NAME;
            public static System.Drawing.Color BACK_COLOR;
            public static System.Drawing.Color TITLE_COLOR;
            public static System.Drawing.Color TITLE_FONTCOLOR;
            public static System.Drawing.Color MENU_COLOR;
            public static System.Drawing.Color MENU_FONTCOLOR;
            public static System.Drawing.Color MENU_SELECTED_COLOR;
            public static System.Drawing.Color MENU_SELECTED_FONTCOLOR;
            public static System.Drawing.Color SELECTED_COLOR;
            public static System.Drawing.Color UNSELECTED_COLOR;
            public static System.Drawing.Color BORDER_COLOR;

            /// <summary>
            /// Assigns all eleven theme fields: seven from explicit RGB values and three from named
            /// colors, plus the theme name. Because every field is overwritten, calling it after
            /// SetHDesign fully replaces that palette, with no leftover values.
            /// </summary>
            public static void SetAutumn()
            {
                THM_NAME = "AUTUMN";
                BACK_COLOR = System.Drawing.Color.FromArgb(43, 18, 17);
                TITLE_COLOR = System.Drawing.Color.FromArgb(167, 58, 44);
                TITLE_FONTCOLOR = System.Drawing.Color.FromArgb(255, 255, 255);
                MENU_COLOR = System.Drawing.Color.FromArgb(223, 154, 137);
                MENU_FONTCOLOR = System.Drawing.Color.FromArgb(107, 39, 40);
                MENU_SELECTED_COLOR = System.Drawing.Color.FromArgb(233, 210, 185);
                MENU_SELECTED_FONTCOLOR = System.Drawing.Color.FromArgb(107, 39, 40);
                SELECTED_COLOR = Color.SkyBlue;
                UNSELECTED_COLOR = Color.Transparent;
                BORDER_COLOR = Color.DarkOrange;
            }
            /// <summary>
            /// Also assigns all eleven fields, parsing most colors from HTML-style hex strings with
            /// ColorTranslator.FromHtml. UNSELECTED_COLOR is Color.Transparent in both presets.
            /// </summary>
            public static void SetHDesign()
            {
                THM_NAME = "HDESIGN";
                BACK_COLOR = System.Drawing.ColorTranslator.FromHtml("#F9F9F9");
                TITLE_COLOR = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                TITLE_FONTCOLOR = System.Drawing.ColorTranslator.FromHtml("#050505");
                MENU_COLOR = System.Drawing.ColorTranslator.FromHtml("#363636");
                MENU_FONTCOLOR = System.Drawing.ColorTranslator.FromHtml("#EFEFEF");
                MENU_SELECTED_COLOR = System.Drawing.ColorTranslator.FromHtml("#4C4C4C");
                MENU_SELECTED_FONTCOLOR = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                SELECTED_COLOR = System.Drawing.ColorTranslator.FromHtml("#EAD5B2");
                UNSELECTED_COLOR = Color.Transparent;
                BORDER_COLOR = System.Drawing.ColorTranslator.FromHtml("#CCCCCC");
            }
        }
        /// <summary>
        /// Menu button record that combines item data with grid placement and display settings.
        /// Fonts are stored as "family,size" text and colors and alignment as names in text, so
        /// consumers must parse them before drawing.
        /// </summary>
        public class MENUITEM
        {
            public string CAT_CODE = "";
            public string CHG_ITEM_CODE = "";
            public string ITEM_CODE = "";
            public string POS_ID = "";
            public string CAT_NAME = "";
            public string ITEM_NAME = "";
            public string ITEM_SALES_CODE = "";
            public string ITEM_TYPE = "0";
            public string BUTTON_TYPE = "0";
            public string BARCODE = "";
            public string UNIT = "";
            public double COST = 0;
            public double PRICE = 0;
            public bool IS_TAXABLE = true;
            public bool IS_DISCOUNT = true;
            public bool IS_TAXINCLUDED = false;
            public bool IS_POINT = false;
            public bool IS_WEIGHT = false;
            public bool IS_OPENPRICE = false;
            public double MIN_INVT = 0;
            public double CURRENT_INVT = 0;
            public int COL_NO;     //position column on grid
            public int ROW_NO;     //position row on grid
            public int COL_SPAN = 1;    //member count column 
            public int ROW_SPAN = 1;    //member count row 
            public int PIC_TYPE;    //0:Only Picture, 1: Only Name, 2 : Picture And Name
            public bool IS_PIC_HIDE = true;
            public bool IS_NAME_HIDE = false;
            public bool IS_PRICE_HIDE = false;
            /// <summary>
            /// Defaults to a one-element array, so PIC is non-null unless something assigns null,
            /// and DeepCopy keeps it that way.
            /// </summary>
            public byte[] PIC = new byte[1];
            public string BACK_COLOR = "White";
            public string NAME_FONT = "Arial,9";
            public string NAME_COLOR = "Black";
            public string NAME_ALIGN = "CENTER";
            public string PRICE_FONT = "Arial,9";
            public string PRICE_COLOR = "Black";
            public string PRICE_ALIGN = "RIGHT";
            public string KITCHENPRT_CODE = "";
            public bool IS_ACTIVE = true;
            public bool IS_RETURN = true;
            public bool IS_SHOWMENU = true;
            /// <summary>
            /// MemberwiseClone copies every value field and string reference; strings are
            /// immutable, so those need no further copying. PIC is then cloned, so changing bytes
            /// in the copy's picture does not alter the original. A null PIC stays null through the
            /// ?. operator.
            /// </summary>
            public MENUITEM DeepCopy()
            {
                MENUITEM other = (MENUITEM)this.MemberwiseClone();
                other.PIC = (byte[])PIC?.Clone();
                return other;
            }
        }
        /// <summary>
        /// Category record. DeepCopy uses MemberwiseClone alone, which gives a fully independent
        /// copy because every field is a string, bool or int.
        /// </summary>
        public class CATEGORY
        {
            public string CAT_CODE = "";
            public string POS_ID = "";
            public string PARENT_CODE = "";
            public string CAT_NAME = "";
            public string BACK_COLOR = "Gray";
            public string NAME_COLOR = "Black";
            public string NAME_FONT = "Arial,9";
            public string NAME_ALIGN = "CENTER";
            public bool DINE_IN = false;
            public bool QUICK_SRV = false;
            public bool DRIVE_THRU = false;
            public bool DELIVERY = false;
            public bool BAR = false;
            public bool PIZZA = false;
            public int DEPTH = 0;
            public int SEQUENCE_NO = 0;
            public bool IS_ACTIVE = true;
            public bool IS_GROUP = false;
            public bool IS_SHOWMENU = true;
            public CATEGORY DeepCopy()
            {
                return (CATEGORY)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Table-group record; its fields are strings, ints and bools, so a MemberwiseClone copy
        /// shares nothing that can be changed.
        /// </summary>
        public class TABGRP
        {
            public string TAB_GRP_CODE = "";
            public string TAB_GRP_NAME = "";
            public int SEQUENCE_NO = 0;
            public bool IS_ACTIVE = true;
            public TABGRP DeepCopy()
            {
                return (TABGRP)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Table record that carries a TAB_GRP_CODE string matching the field in TABGRP. ORDER_TIME
        /// is DateTime.MinValue until set, and DeepCopy gives an independent copy because DateTime
        /// is a value type.
        /// </summary>
        public class TAB
        {
            public string TAB_CODE = "";
            public string TAB_GRP_CODE = "";
            public string TAB_NAME = "";
            public string BIZ_TYPE = "0";
            public string TAB_TYPE = "0001";
            public int STATUS = 0;
            public string BACK_COLOR = "LightGray";
            public int COL_NO;
            public int ROW_NO;
            public int COL_SPAN = 1;
            public int ROW_SPAN = 1;
            public int SEATS;
            public bool SMOKING = false;
            public bool WINDOW = false;
            public bool BOOTH = false;
            public bool PATIO = false;
            public double TOT_AMT = 0;
            public string TAB_LINK = "";
            public DateTime ORDER_TIME;
            public bool IS_ACTIVE = true;
            public TAB DeepCopy()
            {
                return (TAB)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Device record. Size is a struct, so MemberwiseClone in DeepCopy copies it by value, and
        /// changing Width on the copy leaves the original unchanged. IsDuplicate has no
        /// initializer, so it is false.
        /// </summary>
        public class DEVICE
        {
            public string ConfigID = "";
            public string DeviceCode = "";
            public string PosID = "";
            public string DeviceType = "";
            public string DeviceName = "";
            public string PrinterPath = "";
            public string Cable = "";
            public string Port = "";
            public string Property = "";
            public bool IsWinDriver = true;
            public string Printer_Usage = "";
            public string Printer_ID = "";
            public bool IsBase = false;
            public Size Size;
            public bool IsDuplicate;
            public DEVICE DeepCopy()
            {
                return (DEVICE)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Customer record. The four DateTime fields default to DateTime.MinValue, not null, so an
        /// unset birthday must be detected by comparing with MinValue. CREDIT_LIMIT is decimal,
        /// while the point and balance fields are double.
        /// </summary>
        public class CUST_Customer
        {
            public string CUST_CODE = "";
            public string FIRST_NAME = "";
            public string MIDDLE_NAME = "";
            public string LAST_NAME = "";
            public string CUST_CARD = "";
            public string GENDER = "";
            public string GRP_CODE = "";
            public string CUST_TYPE = "";
            public string ADDR1 = "";
            public string ADDR2 = "";
            public string POSTCODE = "";
            public string PHONE = "";
            public string MOBILE = "";
            public string NOTE = "";
            public string EMAIL = "";
            public string STREET = "";
            public string ADDR_ALIAS = "";
            public double ADD_POINT = 0;
            public double USE_POINT = 0;
            public double HOUSE_BALANCE = 0;
            public string REG_EMP_CODE = "";
            public decimal CREDIT_LIMIT = 0;
            public bool EMAIL_AGREE = true;
            public bool DM_AGREE = true;
            public bool IS_SMS_AGREE = true;
            public bool IS_ACTIVE = true;
            public string AREA = "";
            public double POINT_BALANCE = 0;
            public string Country = "";
            public string State = "";
            public string City = "";
            public int VISIT = 0;
            public DateTime BIRTHDATE;
            public DateTime ANNIVERSARY_DATE;
            public DateTime ENTRY_DATE;
            public DateTime LAST_VISIT_DATE;
            public byte[] CUST_PIC = null;
        }
        /// <summary>
        /// Customer group keyed by GRP_CODE, the same code text held in CUST_Customer.GRP_CODE.
        /// </summary>
        public class CUST_GROUP
        {
            public string GRP_CODE = "";
            public string GRP_NAME = "";
            public bool IS_ACTIVE = true;
        }
        #region Printer
        /// <summary>
        /// Instance class whose fields are set by initializers, so every new instance holds the
        /// same characters. Nul has no initializer and is therefore the char '\0'.
        /// </summary>
        public class AsciiControlChars
        {
            public char Nul;
            public char FormFeed = '\x0C';
            public char Escape = '\x1b';
            public char Newline = '\x0a';
            public char GroupSeparator = '\x1d';
            public char HorizontalTab = '\x09';
            public char VerticalTab = '\x11'; //17 vs 0B
            public char CarriageReturn = '\x0d';
            public char Cancel = '\x18';
            public char DataLinkEscape = '\x10';
            public char EndOfTransmission = '\x04';
            public char FileSeparator = '\x1c';
            /// <summary>
            /// Each of these three strings is three characters long: Escape, the letter 'a', then a
            /// parameter character 0, 1 or 2. The strings are rebuilt by string.Format each time an
            /// instance is constructed.
            /// </summary>
            public string Left = string.Format("{0}a{1}", '\x1b'.ToString(), '\x00'.ToString());
            public string Center = string.Format("{0}a{1}", '\x1b'.ToString(), '\x01'.ToString());
            public string Right = string.Format("{0}a{1}", '\x1b'.ToString(), '\x02'.ToString());

        }
        #endregion Printer
        /// <summary>
        /// Holds card fields assigned by other code; nothing here parses a card. All nine
        /// properties start as string.Empty, and FullName is stored on its own rather than built
        /// from the name parts.
        /// </summary>
        public class MSRCardInfo
        {
            private string m_FullName = string.Empty;
            public string FullName
            {
                get { return m_FullName; }
                set { m_FullName = value; }
            }
            private string m_FirstName = string.Empty;
            public string FirstName
            {
                get { return m_FirstName; }
                set { m_FirstName = value; }
            }
            private string m_MiddleName = string.Empty;
            public string MiddleName
            {
                get { return m_MiddleName; }
                set { m_MiddleName = value; }
            }
            private string m_LastName = string.Empty;
            public string LastName
            {
                get { return m_LastName; }
                set { m_LastName = value; }
            }
            private string m_CardNumber = string.Empty;
            public string CardNumber
            {
                get { return m_CardNumber; }
                set { m_CardNumber = value; }
            }
            private string m_CardExpiration = string.Empty;
            public string CardExpiration
            {
                get { return m_CardExpiration; }
                set { m_CardExpiration = value; }
            }
            private string m_Address = string.Empty;
            public string Address
            {
                get { return m_Address; }
                set { m_Address = value; }
            }
            private string m_City = string.Empty;
            public string City
            {
                get { return m_City; }
                set { m_City = value; }
            }
            private string m_State = string.Empty;
            public string State
            {
                get { return m_State; }
                set { m_State = value; }
            }
        }
    }
}
