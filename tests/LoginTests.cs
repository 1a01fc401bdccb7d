/*
 * Drives the member login window and the config file it reads and writes. Config deletes
 * config.ini and returns an IniUtil on it, so every test starts from an empty config; the tests
 * fill fields, call the window's handlers by name through Ui and compare the messages Ui.Run
 * returns. One test starts the whole program to see whether the served version starts the updater,
 * and another decrypts the credentials sent to the membership server.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DalmeRex.common;
using Xunit;

namespace DalmeRex.Tests
{
    public class LoginTests
    {
        static IniUtil Config()
        {
            File.Delete(Path.Combine(Ui.DataPath, "config.ini"));
            return new IniUtil(Ui.DataPath + "\\config.ini");
        }

        [Fact]
        public void EmptyIdAndEmptyPasswordEachGetTheirMessage()
        {
            Config();
            var seen = Ui.Run(() =>
            {
                var form = new WebLoginForm();
                // With both fields empty the id message comes first; once an id is set, Enter in
                // KeyDown runs the same check and reaches the password message.
                Ui.Call(form, "btnLogin_Click", form, EventArgs.Empty);
                Ui.Field<TextBox>(form, "txtId").Text = "member1";
                Ui.Call(form, "WebLoginForm_KeyDown", form, new KeyEventArgs(Keys.Enter));
            });
            Assert.Equal(new[] { "아이디를 입력하세요!", "비밀번호를 입력하세요!" }, seen);
        }

        [Fact]
        public void MembershipServerRefusesTheEncryptedLogin()
        {
            Config();
            var seen = Ui.Run(() =>
            {
                var form = new WebLoginForm();
                Ui.Field<TextBox>(form, "txtId").Text = "member1";
                Ui.Field<TextBox>(form, "txtPwd").Text = "비밀1234";
                Ui.Call(form, "btnLogin_Click", form, EventArgs.Empty);
            });
            // The only message is the server's refusal text, read from the server data by Refusal.
            Assert.Equal(new[] { Refusal() }, seen);
            var sent = Stub.Records("searchmb.log").Last();
            // The last recorded request carries the id and password encrypted, and both must
            // decrypt to the typed values.
            Assert.Equal("member1", Decrypt((string)sent["id"]));
            Assert.Equal("비밀1234", Decrypt((string)sent["pw"]));
        }

        static string Refusal()
        {
            string refusal = null;
            Stub.Data(d => refusal = (string)d["refusal"]);
            return refusal;
        }

        /// <summary>AES-256-CBC, key the 32 UTF-8 bytes of the program's key, IV its first 16.</summary>
        static string Decrypt(string sent)
        {
            // The key string must give 32 UTF-8 bytes for AES-256; its first 16 bytes serve as the
            // IV.
            var key = Encoding.UTF8.GetBytes(CommonData.Instance.key);
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(key, key.Take(16).ToArray()))
            {
                // the query is not URL-encoded, so a '+' of the Base64 text arrives as a space
                var bytes = Convert.FromBase64String(sent.Replace(' ', '+'));
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        [Fact]
        public void NewerVersionStartsTheUpdaterAndTheSameVersionDoesNot()
        {
            Config();
            // The updater writes this log beside the program, so deleting it before each start
            // tells whether that start ran it.
            var log = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "DalmerexUpdate.log");
            Func<string, bool> start = version =>
            {
                File.Delete(log);
                Stub.Data(d => d["version"] = version);
                bool loginShown = false;
                // the program ends by itself after starting the updater; else the login is closed
                Ui.Run(StartTests.Main, onForm: f =>
                {
                    if (f is WebLoginForm login && login.Visible && !loginShown)
                    {
                        loginShown = true;
                        Ui.Call(login, "btn_close_Click", login, EventArgs.Empty);
                    }
                });
                return loginShown;
            };
            int reports = Stub.Records("set_err.log").Length;
            // A newer version ends the program before the login shows and must add no error
            // report.
            Assert.False(start("9.0.0.0"));
            Assert.Equal(reports, Stub.Records("set_err.log").Length);
            // The updater runs apart from the test, so its log is waited for; it must hold the
            // working directory.
            Stub.WaitFor(() => File.Exists(log));
            Assert.Equal(Environment.CurrentDirectory, File.ReadAllText(log).Trim());

            // With the same version the login shows and is closed, and no updater log appears.
            Assert.True(start("1.0.0.0"));
            Assert.False(File.Exists(log));
        }

        [Fact]
        public void AgencyLogoComesFromTheAdId()
        {
            // Setting ad_id before the window is made gives the logo button a 40 by 20 image and a
            // matching width.
            Config().SetIniValue("Dalmerex", "ad_id", "agency1");
            Ui.Run(() =>
            {
                var logo = Ui.Field<Button>(new WebLoginForm(), "btn_logo");
                Assert.Equal(new System.Drawing.Size(40, 20), logo.BackgroundImage.Size);
                Assert.Equal(40, logo.Width);
            });
        }

        [Fact]
        public void RememberedIdAndAutoLoginComeFromConfig()
        {
            var ini = Config();
            ini.SetIniValue("Dalmerex", "DalmerexId", "member1");
            ini.SetIniValue("Dalmerex", "DalmerexPW", "secret");
            ini.SetIniValue("config", "cb_login", "Y");
            var seen = Ui.Run(() =>
            {
                var form = new WebLoginForm();
                // Load fills the id, the password and the auto-login box from config.
                Ui.Call(form, "WebLoginForm_Load", form, EventArgs.Empty);
                Assert.Equal("member1", Ui.Field<TextBox>(form, "txtId").Text);
                Assert.Equal("secret", Ui.Field<TextBox>(form, "txtPwd").Text);
                var autoLogin = Ui.Field<CheckBox>(form, "cb_login");
                Assert.True(autoLogin.Checked);
                // Unchecking saves "N" at once; the id is then cleared so the delayed login fails
                // on it.
                autoLogin.Checked = false;
                // the automatic login comes two seconds after the load
                Ui.Field<TextBox>(form, "txtId").Text = "";
                // Waiting 2.5 seconds inside Ui.Run lets the delayed login run and its message be
                // caught.
                Stub.WaitFor(() => false, 2500);
            });
            Assert.Equal("N", ini.GetIniValue("config", "cb_login"));
            // The empty-id message shows the automatic login still ran after the box was
            // unchecked.
            Assert.Equal(new[] { "아이디를 입력하세요!" }, seen);
        }

        [Fact]
        public void StartUpOptionIsKeptInConfigAndRemoved()
        {
            var ini = Config();
            // Each click first checks that the box held the opposite value, then sets it and calls
            // the click handler.
            Action<bool> click = check => Ui.Run(() =>
            {
                var form = new WebLoginForm();
                var startup = Ui.Field<CheckBox>(form, "cb_startup");
                Assert.Equal(!check, startup.Checked);
                startup.Checked = check;
                Ui.Call(form, "cb_startup_Click", form, EventArgs.Empty);
            });
            var shortcut = Path.Combine(Path.GetDirectoryName(typeof(WebLoginForm).Assembly.Location), "입찰도우미.lnk");
            var startupShortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\입찰도우미.lnk";
            File.Delete(shortcut);
            File.Delete(startupShortcut);
            click(true);
            Assert.Equal("True", ini.GetIniValue("Dalmerex", "startup"));
            var served = File.ReadAllText(Path.Combine(Stub.State, "update", "입찰도우미.lnk"));
            // Reading can fail with IOException while the download is still writing, which counts
            // as not yet done.
            Func<bool> downloaded = () => { try { return File.ReadAllText(shortcut) == served; } catch (IOException) { return false; } };
            // Waiting inside Ui.Run lets the window's work go on until the copy and the Startup
            // shortcut both appear.
            Ui.Run(() => Stub.WaitFor(() => downloaded() && File.Exists(startupShortcut)));
            Assert.True(downloaded());
            Assert.True(File.Exists(startupShortcut));
            click(false);
            // Turning the option off stores an empty value and removes the Startup shortcut.
            Assert.Equal("", ini.GetIniValue("Dalmerex", "startup"));
            Assert.False(File.Exists(startupShortcut));
        }

        [Fact]
        public void IniValuesKeepTheirSectionAndMissingOnesAreEmpty()
        {
            var ini = Config();
            ini.SetIniValue("A", "key", "1");
            ini.SetIniValue("B", "key", "2");
            ini.SetIniValue("A", "key", "3");
            // The same key in two sections is kept apart, and writing it again replaces its value.
            Assert.Equal("3", ini.GetIniValue("A", "key"));
            Assert.Equal("2", ini.GetIniValue("B", "key"));
            Assert.Equal("", ini.GetIniValue("A", "none"));
            // A missing key or a missing file reads as an empty string.
            Assert.Equal("", new IniUtil(Ui.DataPath + "\\missing.ini").GetIniValue("A", "key"));
        }
    }
}
