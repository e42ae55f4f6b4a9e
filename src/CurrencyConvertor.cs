/*
 * Wraps one SOAP operation of a currency web service. ConversionRate passes two Currency values to
 * SoapHttpClientProtocol.Invoke and unboxes the double that the reply carries. The Currency enum
 * limits which codes a caller can send, and XmlType puts those codes in the service's XML
 * namespace. The binding attribute gives no address, so the Url property inherited from the base
 * class decides where the request goes.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Retail.Util.com.webservicex.www
{
    /// <summary>
    /// Client proxy of the currency web service's SOAP operation ConversionRate.
    /// </summary>
    [WebServiceBinding(Name = "CurrencyConvertorSoap", Namespace = "http://www.webserviceX.NET/")]
    public class CurrencyConvertor : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SOAPAction and the namespaces must match the service exactly. Wrapped literal style
        /// sends one ConversionRate element whose children, FromCurrency and ToCurrency, are named
        /// after the parameters, so renaming a parameter changes the request.
        /// </summary>
        [SoapDocumentMethod("http://www.webserviceX.NET/ConversionRate",
                            RequestNamespace = "http://www.webserviceX.NET/",
                            ResponseNamespace = "http://www.webserviceX.NET/",
                            Use = System.Web.Services.Description.SoapBindingUse.Literal,
                            ParameterStyle = SoapParameterStyle.Wrapped)]
        public double ConversionRate(Currency FromCurrency, Currency ToCurrency)
        {
            // Invoke looks up this method's attributes by the name given, so the string must equal
            // the method name. The array must list the arguments in parameter order.
            object[] results = this.Invoke("ConversionRate", new object[] { FromCurrency, ToCurrency });
            // A SOAP fault makes Invoke throw a SoapException, so this cast runs only on a normal
            // reply, whose single result is ConversionRateResult.
            return (double)results[0];
        }
    }

    /// <summary>
    /// ISO 4217 currency codes.
    /// </summary>
    [XmlType(Namespace = "http://www.webserviceX.NET/")]
    public enum Currency
    {
        /// <summary>
        /// Each value goes over the wire as its member name, so each spelling here is exactly the
        /// code the service receives.
        /// </summary>
        AED, AFN, ALL, AMD, ANG, AOA, ARS, AUD, AWG, AZN, BAM, BBD, BDT, BGN, BHD, BIF, BMD, BND, BOB, BRL,
        BSD, BTN, BWP, BYN, BZD, CAD, CDF, CHF, CLP, CNY, COP, CRC, CUP, CVE, CZK, DJF, DKK, DOP, DZD, EGP,
        ERN, ETB, EUR, FJD, FKP, GBP, GEL, GHS, GIP, GMD, GNF, GTQ, GYD, HKD, HNL, HTG, HUF, IDR, ILS, INR,
        IQD, IRR, ISK, JMD, JOD, JPY, KES, KGS, KHR, KMF, KPW, KRW, KWD, KYD, KZT, LAK, LBP, LKR, LRD, LSL,
        LYD, MAD, MDL, MGA, MKD, MMK, MNT, MOP, MRU, MUR, MVR, MWK, MXN, MYR, MZN, NAD, NGN, NIO, NOK, NPR,
        NZD, OMR, PAB, PEN, PGK, PHP, PKR, PLN, PYG, QAR, RON, RSD, RUB, RWF, SAR, SBD, SCR, SDG, SEK, SGD,
        SHP, SLE, SOS, SRD, SSP, STN, SVC, SYP, SZL, THB, TJS, TMT, TND, TOP, TRY, TTD, TWD, TZS, UAH, UGX,
        USD, UYU, UZS, VES, VND, VUV, WST, XAF, XCD, XOF, XPF, YER, ZAR, ZMW, ZWL
    }
}
