/*
 * Calls the licence and registration service over HTTP and defines the classes it exchanges as
 * JSON. GetRequest and both SendRequest overloads build an HttpWebRequest and pass it to
 * ReadResponse, which returns the reply body as text. SendRequest first writes the data,
 * serialized by Json.NET, as a UTF-8 body, then deserializes the reply into T. The non-generic
 * overload fixes T as POPsPostBack. The model classes are plain property bags whose property names
 * become the JSON keys.
 */
using Newtonsoft.Json;
using POPsAuthService.Models;
using System.IO;
using System.Net;
using System.Text;

namespace RegistrationHelpers
{
    /// <summary>
    /// HTTP client of the licence and registration service; data goes out and comes back as JSON.
    /// </summary>
    public static class Util
    {
        public const string SERVICE_URL = "http://store.vendorsite.example/";

        public static string GetRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            return ReadResponse(request);
        }

        public static T SendRequest<T>(object data, string url, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Upper-casing lets callers pass "post" or "Post" and still send "POST".
            request.Method = method.ToUpperInvariant();
            request.ContentType = "application/json; charset=utf-8";
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
            // The length is counted in encoded bytes, not characters: "Grüße" is 5 characters but
            // 6 bytes in UTF-8. It must be set before GetRequestStream opens the body.
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // A reply body of null deserializes to null for a class T. Keys that T lacks are
            // ignored, and properties that the reply lacks keep their defaults.
            return JsonConvert.DeserializeObject<T>(ReadResponse(request));
        }

        public static POPsPostBack SendRequest(object data, string url, string method)
        {
            return SendRequest<POPsPostBack>(data, url, method);
        }

        private static string ReadResponse(HttpWebRequest request)
        {
            // GetResponse throws a WebException on an error status such as 404 or 500, so only a
            // successful reply is ever read and deserialized.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The body is always decoded as UTF-8, whatever charset the reply declares.
                return reader.ReadToEnd();
            }
        }
    }
}

namespace RegistrationHelpers.Models
{
    public class FeatureFeedbackRequest
    {
        public string ProductKey { get; set; }
        public string Feedback { get; set; }
    }

    public class BetaLoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class BetaLoginResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

namespace POPsAuthService.Models
{
    public class POPsData
    {
        public string ProductKey { get; set; }
        public string DeviceNumber { get; set; }
    }

    /// <summary>
    /// This is the reply shape that the non-generic SendRequest returns: a success flag and a
    /// message.
    /// </summary>
    public class POPsPostBack
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class POPsGenerateKeyData
    {
        public string LicenseType { get; set; }
    }

    public class UpdateLog
    {
        public string ProductKey { get; set; }
        public string Version { get; set; }
    }
}
