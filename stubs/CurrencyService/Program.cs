// Stand-in for the currency web service that Retail.Util's CurrencyConvertor proxy calls: serves its
// SOAP operation ConversionRate on 127.0.0.1, computed from the table of rates in rates.txt beside it.
// A code that the table lacks is answered with a SOAP fault.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace CurrencyService
{
    public static class Program
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
            Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rates.txt"));
            Console.WriteLine("Currency service on http://127.0.0.1:{0}/CurrencyConvertor.asmx", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string ratesFile)
        {
            Dictionary<string, double> rates = File.ReadAllLines(ratesFile)
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .ToDictionary(parts => parts[0], parts => double.Parse(parts[1], CultureInfo.InvariantCulture));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    Answer(context, rates);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, Dictionary<string, double> rates)
        {
            string body;
            try
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                string from = Value(request, "FromCurrency");
                string to = Value(request, "ToCurrency");
                if (!rates.ContainsKey(from) || !rates.ContainsKey(to))
                    throw new ArgumentException("No rate for " + (rates.ContainsKey(from) ? to : from));
                double rate = rates[to] / rates[from];
                body = "<ConversionRateResponse xmlns=\"http://www.webserviceX.NET/\"><ConversionRateResult>"
                     + rate.ToString("R", CultureInfo.InvariantCulture) + "</ConversionRateResult></ConversionRateResponse>";
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                     + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring><detail /></soap:Fault>";
                context.Response.StatusCode = 500;
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap
                                                  + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Value(XmlDocument request, string name)
        {
            XmlNodeList nodes = request.GetElementsByTagName(name, "http://www.webserviceX.NET/");
            if (nodes.Count == 0)
                throw new ArgumentException("Missing " + name);
            return nodes[0].InnerText.Trim();
        }
    }
}
