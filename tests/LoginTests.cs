using System;
using System.IO;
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
                Ui.Call(form, "btnLogin_Click", form, EventArgs.Empty);
                Ui.Field<TextBox>(form, "txtId").Text = "member1";
                Ui.Call(form, "WebLoginForm_KeyDown", form, new KeyEventArgs(Keys.Enter));
            });
            Assert.Equal(new[] { "아이디를 입력하세요!", "비밀번호를 입력하세요!" }, seen);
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
                Ui.Call(form, "WebLoginForm_Load", form, EventArgs.Empty);
                Assert.Equal("member1", Ui.Field<TextBox>(form, "txtId").Text);
                Assert.Equal("secret", Ui.Field<TextBox>(form, "txtPwd").Text);
                var autoLogin = Ui.Field<CheckBox>(form, "cb_login");
                Assert.True(autoLogin.Checked);
                autoLogin.Checked = false;
                // the automatic login comes two seconds after the load
                Ui.Field<TextBox>(form, "txtId").Text = "";
                Ui.Pump(2500);
            });
            Assert.Equal("N", ini.GetIniValue("config", "cb_login"));
            Assert.Equal(new[] { "아이디를 입력하세요!" }, seen);
        }

        [Fact]
        public void StartUpOptionIsKeptInConfigAndRemoved()
        {
            var ini = Config();
            Action<bool> click = check => Ui.Run(() =>
            {
                var form = new WebLoginForm();
                var startup = Ui.Field<CheckBox>(form, "cb_startup");
                Assert.Equal(!check, startup.Checked);
                startup.Checked = check;
                Ui.Call(form, "cb_startup_Click", form, EventArgs.Empty);
            });
            click(true);
            Assert.Equal("True", ini.GetIniValue("Dalmerex", "startup"));
            click(false);
            Assert.Equal("", ini.GetIniValue("Dalmerex", "startup"));
        }

        [Fact]
        public void IniValuesKeepTheirSectionAndMissingOnesAreEmpty()
        {
            var ini = Config();
            ini.SetIniValue("A", "key", "1");
            ini.SetIniValue("B", "key", "2");
            ini.SetIniValue("A", "key", "3");
            Assert.Equal("3", ini.GetIniValue("A", "key"));
            Assert.Equal("2", ini.GetIniValue("B", "key"));
            Assert.Equal("", ini.GetIniValue("A", "none"));
            Assert.Equal("", new IniUtil(Ui.DataPath + "\\missing.ini").GetIniValue("A", "key"));
        }
    }
}
