using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalmeRex.common;
using Xunit;

namespace DalmeRex.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Raises the timer's Tick. Mono does not implement GC.WaitForFullGCComplete, the last
        /// call of getKey, so that one exception is let through here.
        /// </summary>
        static void Tick(System.Windows.Forms.Timer timer)
        {
            try
            {
                typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            }
            catch (TargetInvocationException e) when (e.InnerException is NotImplementedException)
            {
            }
        }

        [Fact]
        public void TokenTimerCallsGetKeyAndAFailedRefreshKeepsTheToken()
        {
            Session.REFRESHTOKEN = "unknown";
            Session.KEYWORD_NAVER_AUTH_KEY = "old-token";
            Ui.Run(() =>
            {
                var main = new MainForm();
                main.CreateControl();
                Tick(main.logintimer);
                Assert.Equal("old-token", Session.KEYWORD_NAVER_AUTH_KEY);
                main.Dispose();
            });
        }
    }
}
