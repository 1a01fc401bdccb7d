// Stand-in for the WebView2 browser control (Microsoft.Web.WebView2.Core / .WinForms), whose
// loader is a Windows DLL: only the members NaverLoginForm uses. The browser engine is Debian's
// chromium in its own window, driven through chromedriver's W3C WebDriver protocol.
using System;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2EnvironmentOptions
    {
        public string AdditionalBrowserArguments { get; set; }
    }

    public class CoreWebView2Environment
    {
        public string UserDataFolder { get; private set; }
        public CoreWebView2EnvironmentOptions Options { get; private set; }

        /// <summary>
        /// The browserExecutableFolder argument is ignored here, unlike WebView2, which loads its
        /// runtime from that folder; no browser starts until WebDriver.Start runs.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, CoreWebView2EnvironmentOptions options = null)
        {
            return Task.FromResult(new CoreWebView2Environment
            {
                UserDataFolder = userDataFolder,
                Options = options ?? new CoreWebView2EnvironmentOptions()
            });
        }
    }

    public class CoreWebView2Settings
    {
        public bool IsGeneralAutofillEnabled { get; set; }
        public bool IsPasswordAutosaveEnabled { get; set; }
        public bool AreDefaultContextMenusEnabled { get; set; }
        public bool IsScriptEnabled { get; set; }
        public bool AreHostObjectsAllowed { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2
    {
        private readonly WebDriver driver;

        internal CoreWebView2(WebDriver driver)
        {
            this.driver = driver;
        }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        public void Reload()
        {
            Task.Run(() => driver.Command("POST", "/refresh", new { }));
        }
    }
}
