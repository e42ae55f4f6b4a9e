using POPsAuthService.Models;
using Retail.Util;
using System;

namespace Retail.Main.BackOffice
{
    /// <summary>
    /// The library's example host: runs the jobs named on its command line and prints what they give.
    ///   label NAME BARCODE PRICE CURRENCY    the ZPL price label
    ///   bizdate OPENINGTIME                 the business date
    ///   rate URL FROM TO                    the exchange rate from the currency service
    ///   licence PRODUCTKEY                  a licence check against the licence service
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Version: " + SystemUtil.Instance.GetPOPsVersion<string>());
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "label":
                        Console.Write(BarcodeUtil.Instance.GetZebraPrint(args[++i], args[++i], args[++i], args[++i], 1));
                        break;
                    case "bizdate":
                        clsCommonVariable.OpeningTime = args[++i];
                        Console.WriteLine("Business date: " + clsCommonVariable.BizDate);
                        break;
                    case "rate":
                        string url = args[++i], from = args[++i], to = args[++i];
                        Console.WriteLine("Rate {0} to {1}: {2}", from, to, BizUtil.Instance.GetCurrencyWebService(url, 5, from, to));
                        break;
                    case "licence":
                        POPsPostBack answer = REST_Helper.CheckGenericAPILicense(args[++i]);
                        Console.WriteLine("Licence {0}: {1}", answer.Success ? "granted" : "refused", answer.Message);
                        break;
                    default:
                        Console.WriteLine("Unknown job: " + args[i]);
                        break;
                }
            }
        }
    }
}
