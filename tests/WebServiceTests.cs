/*
 * Exercises BizUtil and REST_Helper against local services started on free loopback ports. The
 * currency test calls its service by URL. The licence tests go through ThroughLicenceService,
 * which points the process-wide default web proxy at a local listener so REST_Helper calls reach
 * it, then restores the proxy and stops the listener. Text posted by the calls is read back from a
 * file in the base directory to confirm that it arrived.
 */
using POPsAuthService.Models;
using RegistrationHelpers.Models;
using Retail.Util;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using Xunit;

/// <summary>
/// Tests in one xUnit collection run one at a time, so no two tests swap the shared default proxy
/// at once.
/// </summary>
[Collection("web services")]
public class WebServiceTests
{
    /// <summary>
    /// Binding port 0 lets the OS pick an unused port, and stopping the probe leaves that port for
    /// the service to bind next.
    /// </summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Runs a test with the licence stand-in started and set as the proxy, as a host may set it.</summary>
    private static void ThroughLicenceService(Action<string> test)
    {
        int port = FreePort();
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        TcpListener service = LicenseService.Program.Start(port, folder);
        // The proxy is process-wide, so the previous one is kept and put back in the finally block
        // even when the test fails.
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        try
        {
            test(folder);
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
            service.Stop();
        }
    }

    [Fact]
    public void ExchangeRateFromTheCurrencyService()
    {
        int port = FreePort();
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        HttpListener service = CurrencyService.Program.Start(port, Path.Combine(folder, "rates.txt"));
        try
        {
            string url = string.Format("http://127.0.0.1:{0}/CurrencyConvertor.asmx", port);
            Assert.Equal(1350, BizUtil.Instance.GetCurrencyWebService(url, 5, "USD", "KRW"));
            // The expected value is a quotient of doubles, so it is compared to 9 decimal places
            // rather than exactly.
            Assert.Equal(150 / 0.92, BizUtil.Instance.GetCurrencyWebService(url, 0, "EUR", "JPY"), 9);
            // The same call also accepts the generated Currency enum values in place of code
            // strings.
            Assert.Equal(1 / 35.5, BizUtil.Instance.GetCurrencyWebService(url, 5,
                Retail.Util.com.webservicex.www.Currency.THB, Retail.Util.com.webservicex.www.Currency.USD), 12);
            // ZAR must produce a SoapException whose message contains the code.
            var fault = Assert.Throws<SoapException>(() => BizUtil.Instance.GetCurrencyWebService(url, 5, "USD", "ZAR"));
            Assert.Contains("ZAR", fault.Message);
        }
        finally
        {
            service.Close();
        }
    }

    [Fact]
    public void LicenceServiceCallsThroughTheProxy()
    {
        ThroughLicenceService(folder =>
        {
            // The server date must fall within one minute either side of local time, which allows
            // for call delay.
            Assert.InRange(REST_Helper.GetServerDate(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Contains("support-kr@vendorsite.example", REST_Helper.GetContacts("KR"));
            Assert.Contains("support-th@vendorsite.example", REST_Helper.GetContacts("TH"));
            // A country with no contacts must give an empty collection, not null.
            Assert.Empty(REST_Helper.GetContacts("ZZ"));
            Assert.Equal("Welcome to the till.", REST_Helper.GetMessages().Rows[0]["Message"]);
            Assert.Equal(1, REST_Helper.GetTestMessages().Rows.Count);
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, 3389), REST_Helper.GetRdpURL());
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, 8088), REST_Helper.GetSignalREndPoint());
            Assert.Equal("http://127.0.0.1:8089/updater", REST_Helper.GetUpdaterSignalREndPoint("KEY-1"));
            Assert.Equal("http://127.0.0.1:8090/news", REST_Helper.GetNewsUrl());

            // A fresh GUID makes each posted text unique, so finding it in records.log proves that
            // this run's calls were recorded and not lines left by an earlier run.
            string marker = Guid.NewGuid().ToString();
            Assert.True(REST_Helper.SendEmail("Daily sales", "Total " + marker, new[] { "owner@shop.example" }, false));
            Assert.True(REST_Helper.SendFeedback(new FeatureFeedbackRequest { ProductKey = "KEY-1", Feedback = "Feedback " + marker }).Success);
            Assert.True(REST_Helper.UpdateVersion(new UpdateLog { ProductKey = "KEY-1", Version = "Version " + marker }).Success);
            string records = File.ReadAllText(Path.Combine(folder, "records.log"));
            Assert.Contains("Total " + marker, records);
            Assert.Contains("Feedback " + marker, records);
            Assert.Contains("Version " + marker, records);
        });
    }

    [Fact]
    public void EveryLicenceCallIsRefused()
    {
        ThroughLicenceService(folder =>
        {
            var data = new POPsData { ProductKey = "ABCD-EFGH-IJKL", DeviceNumber = "1" };
            POPsPostBack[] answers =
            {
                REST_Helper.Register(data), REST_Helper.RegisterDemo(data), REST_Helper.DetachLicense(data),
                REST_Helper.GenerateProductKey(new POPsGenerateKeyData { LicenseType = "1" }), REST_Helper.ExtendProductKey(data),
                REST_Helper.CanUpgrade(data), REST_Helper.IsKeyDisabled(data), REST_Helper.HasCloud(data), REST_Helper.IsKeyReleased(data),
                REST_Helper.CheckBeforeRegister(data.ProductKey), REST_Helper.IsbBranchExists(data), REST_Helper.GetLicenseType(data),
                REST_Helper.GetDeviceNumberInfo(data), REST_Helper.CheckGenericAPILicense(data.ProductKey)
            };
            // Each call that returns POPsPostBack must fail with a message starting "Refused".
            foreach (POPsPostBack answer in answers)
            {
                Assert.False(answer.Success);
                Assert.StartsWith("Refused", answer.Message);
            }
            // These three calls return other types, so refusal shows as false or null instead.
            Assert.False(REST_Helper.BetaLogin(new BetaLoginRequest { UserName = "beta", Password = "beta" }).Success);
            Assert.False(REST_Helper.ForceUpdate(data.ProductKey));
            Assert.Null(REST_Helper.GetInfoByKey(data.ProductKey));
        });
    }
}
