using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalmeRex.Tests
{
    public class StartTests
    {
        static readonly Type program = typeof(MainForm).Assembly.GetType("DalmeRex.Program");

        [Fact]
        public void MainOpensTheMainWindowWithTheLoginInFrontAndClosingTheLoginEndsIt()
        {
            string owner = null;
            Ui.Run(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null),
                onForm: f =>
                {
                    if (f is WebLoginForm login && login.Visible && owner == null)
                    {
                        owner = login.Owner?.Name ?? "none";
                        Ui.Call(login, "btn_close_Click", login, EventArgs.Empty);
                    }
                });
            Assert.Equal("MainForm", owner);
        }

        [Fact]
        public void AnUnhandledErrorShowsTheErrorDialogAndSendsTheReport()
        {
            DalmeRex.common.Session.KU_ID = "member1";
            var seen = Ui.Run(() => Ui.Call(program, "Application_ThreadException", null,
                new ThreadExceptionEventArgs(new InvalidOperationException("boom"))));
            Assert.Contains("boom", seen.Single());
            var report = Stub.Records("set_err.log").Last();
            Assert.Equal("member1", (string)report["mb_id"]);
            Assert.Contains("boom", (string)report["str"]);
        }
    }
}
