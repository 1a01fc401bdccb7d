// Stand-in for WebView2 (see Core.cs): a small client of chromedriver, which starts chromium.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Web.WebView2.Core
{
    internal class WebDriver : IDisposable
    {
        private readonly object gate = new object();
        private Process driverProcess;
        private string baseUrl;
        private string sessionUrl;

        /// <summary>Starts chromedriver on a free local port and chromium in its own window.</summary>
        public void Start(CoreWebView2Environment environment)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            baseUrl = "http://127.0.0.1:" + port;
            driverProcess = Process.Start(new ProcessStartInfo("chromedriver", "--port=" + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Polls chromedriver's /status up to 100 times, 100 ms apart (about ten seconds), and
            // then goes on either way; if chromedriver is still not up, the session request below
            // is what fails.
            for (int i = 0; i < 100 && !Ready(); i++) Thread.Sleep(100);

            var args = new[] { "--no-sandbox", "--disable-dev-shm-usage", "--no-first-run", "--disable-gpu",
                "--disable-background-networking", "--disable-component-update", "--disable-sync",
                // the stand-in server's certificate is made here, not by a public CA
                "--ignore-certificate-errors",
                // an app window: the page only, no address bar to take the keyboard, as in WebView2
                "--app=data:," }.ToList();
            if (!string.IsNullOrEmpty(environment.UserDataFolder)) args.Add("--user-data-dir=" + environment.UserDataFolder);
            args.AddRange((environment.Options.AdditionalBrowserArguments ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy)) args.Add("--proxy-server=" + proxy);

            var session = Send("POST", baseUrl + "/session", new
            {
                capabilities = new { alwaysMatch = new JObject { ["goog:chromeOptions"] = JObject.FromObject(new { args }) } }
            });
            sessionUrl = baseUrl + "/session/" + session["value"]["sessionId"];
        }

        private bool Ready()
        {
            try { return (bool)Send("GET", baseUrl + "/status", null)["value"]["ready"]; }
            catch (Exception) { return false; }
        }

        public JToken Command(string method, string path, object body)
        {
            return Send(method, sessionUrl + path, body)["value"];
        }

        private JObject Send(string method, string url, object body)
        {
            lock (gate)
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Proxy = null; // chromedriver is on this machine: not through the proxy
                request.Timeout = 120000;
                if (body != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                    request.ContentType = "application/json";
                    using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
                }
                try
                {
                    using (var response = request.GetResponse())
                        return JObject.Parse(new StreamReader(response.GetResponseStream()).ReadToEnd());
                }
                catch (WebException e) when (e.Response != null)
                {
                    var error = JObject.Parse(new StreamReader(e.Response.GetResponseStream()).ReadToEnd());
                    throw new InvalidOperationException((string)error["value"]?["message"] ?? error.ToString());
                }
            }
        }

        public void Dispose()
        {
            try { if (sessionUrl != null) Send("DELETE", sessionUrl, null); } catch (Exception) { }
            try { if (driverProcess != null && !driverProcess.HasExited) driverProcess.Kill(); } catch (Exception) { }
        }
    }
}
