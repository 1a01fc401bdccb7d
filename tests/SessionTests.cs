/*
 * Tests the advertiser session: signing in sets the cookie, the customer id and a fetched token
 * pair, which the balance call, the token timer and the background key fetch then rely on. SignIn
 * is shared with other tests, and Tick calls the timer's protected OnTick through reflection so a
 * refresh runs at once on the calling thread.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DalmeRex.common;
using Xunit;

namespace DalmeRex.Tests
{
    public class SessionTests
    {
        /// <summary>Raises the timer's Tick, as the running timer does; nothing may come out of it.</summary>
        static void Tick(System.Windows.Forms.Timer timer)
        {
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
        }

        /// <summary>Signs in through the sign-in page's form and fetches the token pair.</summary>
        public static void SignIn(string id = "advertiser1", string customerId = "1234567")
        {
            // The cookie is loaded before the key fetch, which depends on it.
            NaverCookie.SetCookieContainer(Stub.SignIn(id, "pass1234"));
            Session.CUSTOMERID = customerId;
            Assert.NotEqual("", CommonData.Instance.GetNavberKey().Result);
        }

        [Fact]
        public void SignedInSessionGivesTokenPairAndBalance()
        {
            NaverCookie.SetCookieContainer("NSID=unknown");
            // An unknown session yields an empty key rather than an error.
            Assert.Equal("", CommonData.Instance.GetNavberKey().Result);

            SignIn();
            Assert.Equal(32, Session.KEYWORD_NAVER_AUTH_KEY.Length);
            Assert.NotEqual(Session.KEYWORD_NAVER_AUTH_KEY, Session.REFRESHTOKEN);
            int balance = 0;
            // The first advertiser's balance comes back with no message shown.
            Assert.Empty(Ui.Run(() => balance = CommonData.Instance.getNonRefundableAmt().Result));
            Assert.Equal(150000, balance);

            SignIn("advertiser2", "7654321");
            var seen = Ui.Run(() => balance = CommonData.Instance.getNonRefundableAmt().Result);
            // For the second advertiser the balance fails: -1 is returned and a message is shown.
            Assert.Equal(-1, balance);
            Assert.Equal(new[] { "비즈머니 가져오기 실패" }, seen);
        }

        [Fact]
        public void TokenTimerRefreshesThroughGetKey()
        {
            SignIn();
            string token = Session.KEYWORD_NAVER_AUTH_KEY, refreshToken = Session.REFRESHTOKEN;
            string refreshed = null, newRefreshToken = null, afterBadRefresh = null;
            bool restarted = false, restartedAfterBad = true, done = false;
            // getKey finds the main window among the open forms: it is shown, with the login in front
            Ui.Run(() => new MainForm().Show(), onForm: f =>
            {
                // Only the first login form that shows is used.
                if (!(f is WebLoginForm login) || done) return;
                done = true;
                var main = (MainForm)login.Owner;
                // A tick with a valid refresh token replaces both tokens and starts the timer
                // again.
                Tick(main.logintimer);
                refreshed = Session.KEYWORD_NAVER_AUTH_KEY;
                newRefreshToken = Session.REFRESHTOKEN;
                restarted = main.logintimer.Enabled;

                main.logintimer.Stop();
                // The old refresh token has already been spent, so the next tick keeps the key and
                // leaves the timer stopped.
                Session.REFRESHTOKEN = refreshToken;
                Tick(main.logintimer);
                afterBadRefresh = Session.KEYWORD_NAVER_AUTH_KEY;
                restartedAfterBad = main.logintimer.Enabled;
                Ui.Call(login, "btn_close_Click", login, EventArgs.Empty);
            });
            Assert.NotEqual(token, refreshed);
            Assert.NotEqual(refreshToken, newRefreshToken);
            Assert.True(restarted);
            Assert.Equal(refreshed, afterBadRefresh);
            Assert.False(restartedAfterBad);
        }

        [Fact]
        public void BackgroundKeyFetchAndChannelKeys()
        {
            SignIn();
            Session.KEYWORD_NAVER_AUTH_KEY = "";
            CommonData.Instance.StartAuthKey();
            // The key arrives in the background, so it is polled until set.
            Stub.WaitFor(() => Session.KEYWORD_NAVER_AUTH_KEY != "");
            Assert.Equal(32, Session.KEYWORD_NAVER_AUTH_KEY.Length);

            // Channels come from the group id and the device; an unknown group gives an empty
            // string.
            Assert.Equal("pc-chn-1001", CommonUtil.getChannel("grp-a001-01", "PC"));
            Assert.Equal("mo-chn-1001", CommonUtil.getChannel("grp-a001-01", "MOBILE"));
            Assert.Equal("", CommonUtil.getChannel("grp-none", "PC"));
        }
    }
}
