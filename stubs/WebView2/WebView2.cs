// Stand-in for the WebView2 WinForms control (see Core.cs). The page shows in chromium's own
// window; this control only carries its address, its scripts and its NavigationCompleted event.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        // marks each finished document once, so every navigation (the page's own too) is reported
        const string NewDocumentScript =
            "if (document.readyState !== 'complete' || window.__navigationSeen || location.protocol.indexOf('http') !== 0) return null;" +
            "window.__navigationSeen = true; return location.href;";

        private WebDriver driver;
        private Uri source;
        private volatile bool closed;

        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public async Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            environment = environment ?? await CoreWebView2Environment.CreateAsync();
            var started = new WebDriver();
            try
            {
                await Task.Run(() => started.Start(environment));
            }
            catch (Exception)
            {
                started.Dispose();
                throw;
            }
            driver = started;
            CoreWebView2 = new CoreWebView2(driver);
            new Thread(WatchNavigations) { IsBackground = true }.Start();
        }

        /// <summary>Setting it navigates; reading it gives the address of the last finished page.</summary>
        public Uri Source
        {
            get { return source; }
            set
            {
                source = value;
                Task.Run(() => driver.Command("POST", "/url", new { url = value.AbsoluteUri }));
            }
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            return Task.Run(() => (string)driver.Command("POST", "/execute/sync", new
            {
                script = "var result = (0, eval)(arguments[0]); return result === undefined ? 'null' : JSON.stringify(result);",
                args = new[] { script }
            }));
        }

        private void WatchNavigations()
        {
            while (!closed)
            {
                try
                {
                    var href = driver.Command("POST", "/execute/sync", new { script = NewDocumentScript, args = new object[0] });
                    if (href.Type == JTokenType.String && IsHandleCreated && !closed)
                    {
                        source = new Uri((string)href);
                        BeginInvoke(new Action(() => NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = true })));
                    }
                }
                catch (Exception)
                {
                    // a page in the middle of loading: ask again
                }
                Thread.Sleep(300);
            }
        }

        protected override void Dispose(bool disposing)
        {
            closed = true;
            driver?.Dispose();
            base.Dispose(disposing);
        }
    }
}
