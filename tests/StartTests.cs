/*
 * Starts the program through Program.Main and checks the main window with the member login in
 * front, the backup import from its menu and the unhandled-error handler. Program is found by name
 * in the main window's assembly and its non-public static Main is invoked through reflection; the
 * login tests start the program through Main too. Each test reacts in onForm as forms appear and
 * ends the run by closing the windows that keep it going.
 */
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

        /// <summary>Program.Main, as the program starts; call it inside Ui.Run.</summary>
        public static void Main()
        {
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void MainOpensTheMainWindowWithTheLoginInFrontAndClosingTheLoginEndsIt()
        {
            string owner = null;
            Ui.Run(Main, onForm: f =>
                {
                    // owner is taken only once, from the first visible login.
                    if (f is WebLoginForm login && login.Visible && owner == null)
                    {
                        owner = login.Owner?.Name ?? "none";
                        // Closing the login ends the program run.
                        Ui.Call(login, "btn_close_Click", login, EventArgs.Empty);
                    }
                });
            Assert.Equal("MainForm", owner);
        }

        /// <summary>
        /// Begins behind the licence check: the login hides and raises its event, as a passed check
        /// does. The main window is then usable from its menu.
        /// </summary>
        [Fact]
        public void AfterThePassedLoginTheMainWindowIsEnabledAndItsMenuOpensTheBackupImport()
        {
            // The import lists the backups of this member.
            DalmeRex.common.Session.KU_ID = "member1";
            bool raised = false, clicked = false, enabled = false;
            string[] listed = null;
            Ui.Run(Main, onForm: f =>
            {
                if (f is WebLoginForm login && login.Visible && !raised)
                {
                    raised = true;
                    login.Hide();
                    Ui.Field<Delegate>(login, "FormSendEvent").DynamicInvoke(new object[] { null });
                }
                else if (f is MainForm main && raised && !Ui.Field<bool>(main, "loginShowing"))
                {
                    var naver = (NaverLoginForm)main.OwnedForms.Single(o => o is NaverLoginForm);
                    if (!clicked)
                    {
                        clicked = true;
                        // Whether the main window is enabled is recorded before the menu is used.
                        enabled = main.Enabled;
                        // The click is queued with BeginInvoke so it runs on the UI thread after
                        // this callback returns.
                        main.BeginInvoke((Action)Ui.Field<ToolStripMenuItem>(main, "menu_import").PerformClick);
                    }
                    // once the sign-in form's browser has started both end (Dispose: Mono does not close a disabled window)
                    else if ((listed != null || !enabled) && Ui.Field<Microsoft.Web.WebView2.WinForms.WebView2>(naver, "webView")?.CoreWebView2 != null)
                    {
                        naver.Close();
                        main.Dispose();
                    }
                }
                else if (f is ImportForm import && import.Visible && listed == null)
                {
                    // The listed folder names are kept and the dialog closed, which lets the main
                    // window's branch end the run.
                    listed = Ui.Field<ListView>(import, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
                    import.Close();
                }
            }, timeoutMs: 90000);
            Assert.True(enabled);
            var backups = System.IO.Directory.GetDirectories(System.IO.Path.Combine(Stub.State, "backup", "member1", "naver"));
            // The listed names must be the member's backup folders in name order.
            Assert.Equal(backups.Select(System.IO.Path.GetFileName).OrderBy(n => n), listed);
        }

        [Fact]
        public void AnUnhandledErrorShowsTheErrorDialogAndSendsTheReport()
        {
            DalmeRex.common.Session.KU_ID = "member1";
            // The handler is called directly with a fresh exception, as the application's thread
            // exception event would pass it.
            var seen = Ui.Run(() => Ui.Call(program, "Application_ThreadException", null,
                new ThreadExceptionEventArgs(new InvalidOperationException("boom"))));
            // The one message shown carries the exception text, and the last report holds the
            // member id and that text.
            Assert.Contains("boom", seen.Single());
            var report = Stub.Records("set_err.log").Last();
            Assert.Equal("member1", (string)report["mb_id"]);
            Assert.Contains("boom", (string)report["str"]);
        }
    }
}
