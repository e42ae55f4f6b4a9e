/*
 * Provides thin static wrappers over the registration service. Most methods build an address from
 * GetServiceURL plus an api route, then send a GET through RegistrationHelpers.Util.GetRequest or
 * a POST with a payload through SendRequest, and return the reply. Most POST calls return
 * POPsPostBack, and a few JSON replies are parsed here with Json.NET. The three endpoint helpers
 * catch every exception and return null; the other methods let failures reach the caller.
 */
using Newtonsoft.Json;
using POPsAuthService.Models;
using RegistrationHelpers;
using RegistrationHelpers.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Retail.Util
{
    public class REST_Helper
    {
        /// <summary>
        /// The reply is a JSON string, so its quotes are stripped before parsing. DateTime.Parse
        /// uses the current culture, and a reply it cannot parse throws.
        /// </summary>
        public static DateTime GetServerDate()
        {
            string json = RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/Pops");
            return DateTime.Parse(json.Replace("\"", ""));
        }

        /// <summary>
        /// Expects a reply of the form "address:port". After the quotes are removed, it is split at
        /// ':' into a numeric IP address and a port. An empty reply, a host name instead of an IP,
        /// a missing port or any request failure gives null.
        /// </summary>
        public static IPEndPoint GetRdpURL()
        {
            try
            {
                string json = RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/getRdpUrl");
                json = json.Replace("\"", "");
                if (!String.IsNullOrEmpty(json))
                {
                    String[] serverNameAndPort = json.Split(':');
                    return new IPEndPoint(IPAddress.Parse(serverNameAndPort[0]), int.Parse(serverNameAndPort[1]));
                }
                else return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Uses the generic SendRequest so the reply is read as BetaLoginResponse rather than
        /// POPsPostBack.
        /// </summary>
        public static BetaLoginResponse BetaLogin(BetaLoginRequest data)
        {
            var response = RegistrationHelpers.Util.SendRequest<BetaLoginResponse>(data, GetServiceURL() + "api/BetaLogin", "post");
            return response;
        }

        /// <summary>
        /// The bare product key string is the POST payload; CheckBeforeRegister sends its key the
        /// same way.
        /// </summary>
        public static POPsPostBack CheckGenericAPILicense(string productKey)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(productKey, GetServiceURL() + "api/CheckGenericAPILicense", "post");
            return response;
        }

        /// <summary>
        /// Parses the reply the same way as GetRdpURL, but builds the address from SERVICE_URL
        /// directly, which is the same base that GetServiceURL returns.
        /// </summary>
        public static IPEndPoint GetSignalREndPoint()
        {
            try
            {
                string json = RegistrationHelpers.Util.GetRequest(RegistrationHelpers.Util.SERVICE_URL + "api/getRdpUrlSignalR");
                json = json.Replace("\"", "");
                if (!String.IsNullOrEmpty(json))
                {
                    String[] serverNameAndPort = json.Split(':');
                    return new IPEndPoint(IPAddress.Parse(serverNameAndPort[0]), int.Parse(serverNameAndPort[1]));
                }
                else return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Posts popsData and returns the reply text with its quotes removed; any failure gives
        /// null instead of an exception.
        /// </summary>
        public static string GetUpdaterSignalREndPoint(string popsData)
        {
            try
            {
                string json = RegistrationHelpers.Util.SendRequest<string>(popsData, GetServiceURL() + "api/getUpdaterSignalRUrl", "post");
                json = json.Replace("\"", "");
                return json;
            }
            catch { return null; }
        }

        public static POPsAuthService.Models.POPsPostBack GetDeviceNumberInfo(POPsAuthService.Models.POPsData pData)
        {
            POPsAuthService.Models.POPsPostBack response = RegistrationHelpers.Util.SendRequest(pData, GetServiceURL() + "api/getInfoByDeviceMumber", "post");
            return response;
        }

        /// <summary>
        /// The product key goes into the query string wrapped in single quotes, and the JSON reply
        /// is deserialized into POPsData.
        /// </summary>
        public static POPsData GetInfoByKey(string productKey)
        {
            POPsData response = JsonConvert.DeserializeObject<POPsData>(RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/Pops?productKey='" + productKey + "'"));
            return response;
        }

        public static POPsPostBack Register(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/Pops", "post");
            return response;
        }
        public static POPsPostBack RegisterDemo(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/demo", "post");
            return response;
        }

        public static POPsPostBack DetachLicense(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/detach", "post");
            return response;
        }

        public static POPsPostBack GenerateProductKey(POPsGenerateKeyData generateData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(generateData, GetServiceURL() + "api/generatepkey", "post");
            return response;
        }
        public static POPsPostBack ExtendProductKey(POPsData generateData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(generateData, GetServiceURL() + "api/extendProductKey", "post");
            return response;
        }

        public static POPsPostBack CanUpgrade(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/canUpgrade", "post");
            return response;
        }

        public static POPsPostBack IsKeyDisabled(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/verfiyKey", "post");
            return response;
        }
        public static POPsPostBack HasCloud(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/IsServerHasCloud", "post");
            return response;
        }
        public static POPsPostBack IsKeyReleased(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/isReleasedKey", "post");
            return response;
        }
        public static POPsPostBack CheckBeforeRegister(string  productKey)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(productKey, GetServiceURL() + "api/CheckBeforeRegister", "post");
            return response;
        }
        public static POPsPostBack IsbBranchExists(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/IsBranchExists", "post");
            return response;
        }
        /// <summary>
        /// Json.NET turns a JSON array of objects into a DataTable with one row per object;
        /// GetTestMessages reads its own route the same way.
        /// </summary>
        public static DataTable GetMessages()
        {
            DataTable response = JsonConvert.DeserializeObject<DataTable>(RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/GetMessages"));
            return response;
        }
        public static DataTable GetTestMessages()
        {
            DataTable response = JsonConvert.DeserializeObject<DataTable>(RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/GetTestMessages"));
            return response;
        }
        /// <summary>
        /// Country is URL-encoded, so "New Zealand" is sent as "New+Zealand" and characters such as
        /// &amp; cannot break the query string.
        /// </summary>
        public static List<string> GetContacts(string Country)
        {
            List<string> response = JsonConvert.DeserializeObject<List<string>>(RegistrationHelpers.Util.GetRequest(GetServiceURL() + "api/GetContacts?Country=" + WebUtility.UrlEncode(Country)));
            return response;
        }

        public static POPsPostBack UpdateVersion(UpdateLog updateLog)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(updateLog, GetServiceURL() + "api/UpdateLog", "post");
            return response;
        }
        public static POPsPostBack GetLicenseType(POPsData popsData)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(popsData, GetServiceURL() + "api/getLicenseType", "post");
            return response;
        }
        /// <summary>
        /// Returns the boolean the service sends back for this product key.
        /// </summary>
        public static bool ForceUpdate(string productKey)
        {
            Boolean response = RegistrationHelpers.Util.SendRequest<Boolean>(productKey, GetServiceURL() + "api/ForceDemoUpdate", "post");
            return response;
        }
        public static POPsPostBack SendFeedback(RegistrationHelpers.Models.FeatureFeedbackRequest data)
        {
            POPsPostBack response = RegistrationHelpers.Util.SendRequest(data, GetServiceURL() + "api/FeatureFeedBack", "post");
            return response;
        }

        /// <summary>
        /// Uses a fixed absolute address instead of GetServiceURL, so changing SERVICE_URL does not
        /// affect it; the raw reply text is returned.
        /// </summary>
        public static string GetNewsUrl()
        {
            var response = RegistrationHelpers.Util.GetRequest("http://store.vendorsite.example/api/getRetailNewsUrl");
            return response;
        }
        /// <summary>
        /// The five values are posted as one object array in a fixed order, so that order is part
        /// of the request format. files is a string-to-bytes map and may be null.
        /// </summary>
        public static bool SendEmail(string title, string message, string[] emails, bool isHtml, Dictionary<string, byte[]> files = null)
        {
            var response = RegistrationHelpers.Util.SendRequest<bool>(new object[] { title, message, emails, isHtml, files }, GetServiceURL() + "api/POPsEmail2", "post");
            return response;
        }
        /// <summary>
        /// Each route string starts with "api/" and is appended directly, so SERVICE_URL must end
        /// with a slash for the addresses to be well formed.
        /// </summary>
        static string GetServiceURL()
        {
            return RegistrationHelpers.Util.SERVICE_URL;
        }
    }
}
