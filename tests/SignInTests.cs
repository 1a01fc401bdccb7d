/*
 * Signs an advertiser in through the sign-in page: a background task finds the browser window with
 * xdotool and types an id and password, while Ui.Run opens the main window and releases the member
 * login. The test waits on its own condition over the sign-in form, runs its checks in the same
 * run, then stops the token timer and disposes both windows in a second run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DalmeRex.common;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace DalmeRex.Tests
{
    /// <summary>
    /// The advertiser sign-in end to end: NaverLoginForm opened by MainForm once the member login
    /// has passed (the test begins behind that licence check: it hides the login and raises its
    /// event, as a passed check does), chromium on the stand-in's sign-in page, typed into with
    /// xdotool as a user would.
    /// </summary>
    public class SignInTests
    {
        static string Xdotool(string args)
        {
            var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before waiting, so a full pipe cannot stall the process.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }

        static void TypeIntoSignInPage(string id, string pw)
        {
            string window = "";
            // Polls every half second, up to 120 times or about a minute, and takes the first
            // window id that search prints.
            for (int i = 0; i < 120 && window == ""; i++)
            {
                Thread.Sleep(500);
                window = Xdotool("search --name \"검색광고 로그인\"").Split('\n')[0];
            }
            // The extra second gives the page time to take keys after the window appears.
            Thread.Sleep(1000);
            Xdotool("windowfocus --sync " + window);
            // Keys are typed 40 ms apart; Tab moves to the password and Return submits.
            Xdotool("type --delay 40 " + id);
            Xdotool("key Tab");
            Xdotool("type --delay 40 " + pw);
            Xdotool("key Return");
        }

        static void SignIn(string id, Func<NaverLoginForm, bool> done, Action<MainForm, NaverLoginForm> check)
        {
            // Both fields are cleared so the checks see only what this sign-in set.
            Session.KEYWORD_NAVER_AUTH_KEY = "";
            Session.USER_ID = "";
            // Typing starts on its own task first because Ui.Run blocks until the run ends.
            var typing = Task.Run(() => TypeIntoSignInPage(id, "pass1234"));
            MainForm main = null;
            NaverLoginForm naver = null;
            Ui.Run(() =>
            {
                main = new MainForm();
                main.Show();
                naver = (NaverLoginForm)main.OwnedForms.Single(f => f is NaverLoginForm);
                // Waits up to 90 seconds for the test's end condition on the sign-in form.
                Stub.WaitFor(() => done(naver), 90000);
                check(main, naver);
            }, onForm: f =>
            {
                if (f is WebLoginForm login && login.Visible)
                {
                    login.Hide();
                    // Hiding the login and invoking FormSendEvent with null lets the main window
                    // go on past the member login.
                    Ui.Field<Delegate>(login, "FormSendEvent").DynamicInvoke(new object[] { null });
                }
            }, timeoutMs: 120000);
            // The typing task is joined so a failure in it surfaces here.
            typing.Wait();
            Ui.Run(() =>
            {
                main.logintimer.Stop();
                naver.Dispose();
                main.Dispose();
            });
        }

        [Fact]
        public void AdvertiserSignsInAndTheMainWindowShowsTheSession()
        {
            SignIn("advertiser1", naver => naver.IsDisposed, (main, naver) =>
            {
                Assert.True(naver.IsDisposed);
                Assert.Equal("advertiser1", Session.USER_ID);
                Assert.Equal("1234567", Session.CUSTOMERID);
                Assert.Equal(32, Session.KEYWORD_NAVER_AUTH_KEY.Length);
                Assert.Equal("advertiser1(1234567)", Ui.Field<Label>(main, "lbl_naver").Text);
                Assert.True(main.logintimer.Enabled);
            });
        }

        [Fact]
        public void FailedBalanceGoesThroughTheLogoutPageBackToSignIn()
        {
            bool sawLogout = false;
            SignIn("advertiser2", naver =>
            {
                var address = Ui.Field<WebView2>(naver, "webView")?.Source?.AbsoluteUri ?? "";
                // The logout address may show only between two polls, so seeing it is remembered
                // with |=.
                sawLogout |= address.EndsWith("/logout");
                // Done once the form is back on the automatic sign-in address with the cookie
                // cleared.
                return sawLogout && address.Contains("/?autoLogin=true") && NaverCookie.cookie == "";
            }, (main, naver) =>
            {
                Assert.True(sawLogout);
                Assert.False(naver.IsDisposed);
                Assert.Equal("", Session.KEYWORD_NAVER_AUTH_KEY);
                Assert.Equal("광고주 로그인 전", Ui.Field<Label>(main, "lbl_naver").Text);
                Assert.False(main.logintimer.Enabled);
            });
        }
    }
}
