/*
 * Runs the login window. The constructor reads config.ini for a startup flag, an ad id and a saved
 * id, loads a remote logo, and starts DalmerexUpdate.exe when the version published at
 * Session.KEYWORD_NAVER_UPDATE_URL is higher than the assembly's own. Login encrypts the id and
 * password with AES256Cipher and CommonData.Instance.key and queries searchmb.php. On result "03"
 * it copies the returned user fields into static Session members, writes a UserInfo summary to the
 * ini, logs the login with a random key and hands off through FormSendEvent. The ini is the shared
 * state: the checkboxes write it, and the Load handler reads it back to auto-login.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using DalmeRex.common;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using File = System.IO.File;

namespace DalmeRex
{
    public partial class WebLoginForm : Form
    {
        /// <summary>
        /// Created anew on each login attempt in btnLogin_Click, where it encrypts both the id and
        /// the password with the shared key from CommonData.
        /// </summary>
        AES256Cipher aes;
        /// <summary>
        /// Holds the executing assembly's version as text; the constructor compares it with the
        /// server's version to decide whether to launch the updater.
        /// </summary>
        string sVersion;

        WebClient webClient;

        /// <summary>
        /// Handle to config.ini, read and written by the constructor, the login handler, the
        /// checkbox handlers and the Load handler; it must be set before any of the handlers run.
        /// </summary>
        IniUtil ini;

        /// <summary>
        /// Supplies the base directory for the ini path through getPath() and creates the log via
        /// logCreate.
        /// </summary>
        LogData logdata = new LogData();
        WebSendData websendData = new WebSendData();

        /// <summary>
        /// Begins with a backslash, and the constructor also inserts one before it, so the combined
        /// path holds a doubled separator between directory and file name.
        /// </summary>
        string fileName = "\\config.ini";

        /// <summary>
        /// Raised with a null argument after a successful login, once the form is hidden; a handler
        /// must be attached before then, because raising an event with no subscribers throws a
        /// NullReferenceException.
        /// </summary>
        public event FormSendDataHandler FormSendEvent;
        public delegate void FormSendDataHandler(object obj);

        public WebLoginForm()
        {
            InitializeComponent();

            // The ini must be opened before anything else in the constructor, because every
            // following step reads settings from it.
            ini = new common.IniUtil(logdata.getPath()+ "\\"+fileName);
            string startup = ini.GetIniValue("Dalmerex", "startup");
            string ad_id = "";



            ad_id = ini.GetIniValue("Dalmerex", "ad_id");
            // 로고 이미지 설정
            try
            {
                // The logo is fetched only when an ad id is configured; otherwise the designer's
                // background image stays on btn_logo.
                if (ad_id != null && !ad_id.Equals(""))
                {
                    Console.WriteLine(Session.KEYWORD_LOGO_URL + "/"+ ad_id + ".gif");
                    // Downloads the file named after the ad id with a .gif extension,
                    // synchronously, so a slow server delays showing the form; any network or
                    // image error drops to the catch and the default logo stays.
                    Image image = Image.FromStream(
                            HttpWebRequest.Create(Session.KEYWORD_LOGO_URL + "/"+ ad_id + ".gif")
                            .GetResponse().GetResponseStream()
                            );

                    btn_logo.BackgroundImage = image;
                    // The button is resized to the downloaded image's own pixel size, so a larger
                    // gif can spill over nearby controls.
                    btn_logo.Width = image.Width;
                    btn_logo.Height = image.Height;
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            // Only the exact text "True", which cb_startup_Click writes, ticks the box. Setting
            // Checked in code does not raise Click, so no shortcut is created here.
            if (startup.Equals("True"))
            {
                cb_startup.Checked = true;
            }

            webClient = new WebClient();

            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            sVersion = version.ToString();

            // An unreadable or non-JSON reply leaves jobjNaver null, and the update check is
            // skipped rather than stopping the form.
            var sNaverResponseData = websendData.httpGet(Session.KEYWORD_NAVER_UPDATE_URL);

            JObject jobjNaver;
            try
            {
                jobjNaver = JObject.Parse(sNaverResponseData);
            }
            catch (JsonReaderException jx)
            {
                jobjNaver = null;
                Console.WriteLine(jx.Message);
            }
            if (jobjNaver != null && jobjNaver["version"] != null && !jobjNaver["version"].ToString().Equals(""))
            {
                Version newVersion = new Version(jobjNaver["version"].ToString());
                Version currentVersion = new Version(sVersion);
                
                if (newVersion.CompareTo(currentVersion) > 0)
                {
                    try
                    {
                            // The updater is expected next to the running executable. If it cannot
                            // be started, the Win32Exception is caught below and the form carries
                            // on with the current version.
                            System.Diagnostics.Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\DalmerexUpdate.exe");
                            // Asks the UI thread's message loop to end so the updater can replace
                            // the files while this instance shuts down.
                            Application.ExitThread();
                            Console.WriteLine("자동업데이트 실행"+ Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                    }
                    catch (System.ComponentModel.Win32Exception noBrowser)
                    {
                        Console.WriteLine("update : "+ Assembly.GetExecutingAssembly().Location +" : " + noBrowser);
                    }
                }
            }
            label_id.Focus();

            btn_close.TabStop = false;
            btn_close.FlatAppearance.BorderSize = 0;

            logdata.logCreate(fileName);

            // Prefills the last id that a successful login saved to the ini.
            txtId.Text = ini.GetIniValue("Dalmerex", "DalmerexId");

            string shortcutPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\입찰도우미.lnk";
            string desktopShortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) + "\\입찰도우미.lnk";
            // Copies the shared desktop shortcut into the program folder only when the program
            // folder lacks one and the desktop has one. An existing copy is never overwritten.
            if (!File.Exists(shortcutPath) && File.Exists(desktopShortcutPath))
            {
                File.Copy(desktopShortcutPath, shortcutPath);
            }
        }


        /// <summary>
        /// Registers startup by placing the 입찰도우미.lnk shortcut in the current user's Startup
        /// folder. It also makes sure the start-menu program folder exists, and fetches the
        /// shortcut into the program folder if it is missing.
        /// </summary>
        private static void AddShortcut()
        {
            string exeName = Application.ExecutablePath.ToString();
            string pfPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "dalmerex");
            if (!Directory.Exists(pfPath))
            {
                Directory.CreateDirectory(pfPath);
            }
            string linkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "dalmerex.lnk");

            WshShell shell = new WshShell();


            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(linkPath);
            shortcut.Description = "네이버자동입찰솔류션";

            string fileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\입찰도우미.lnk";
            string URL = "https://updates.example/update/naver/입찰도우미.lnk";

            if (!File.Exists(fileName))
            {
                WebClient client = new WebClient();
                // DownloadFileAsync returns before the file is written, so the shortcut may not
                // exist yet when the method finishes.
                client.DownloadFileAsync(new Uri(URL), fileName);
            }

            linkPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) + "\\입찰도우미.lnk";
            // Prefers copying the desktop shortcut. File.Copy without the overwrite flag throws an
            // IOException if the Startup folder already holds a file of that name. Only when the
            // desktop copy is absent is the file downloaded straight into Startup.
            if (File.Exists(linkPath))
            {
                File.Copy(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) + "\\입찰도우미.lnk", Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\입찰도우미.lnk");
            }
            else
            {
                WebClient client = new WebClient();
                client.DownloadFileAsync(new Uri(URL), Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\입찰도우미.lnk");
            }
        }

        // 시작프로그램 삭제

        private void DelShortcut()
        {
            string exeName = Application.ExecutablePath.ToString();
            string pfPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "dalmerex");
            if (!Directory.Exists(pfPath))
            {
                Directory.CreateDirectory(pfPath);
            }
            string linkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "dalmerex.lnk");


            // Only the 입찰도우미.lnk entry in Startup is removed; a missing file is skipped without
            // error.
            linkPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\입찰도우미.lnk";

            if (File.Exists(linkPath))
            {
                File.Delete(linkPath);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the icon cannot be extracted, for example when the
        /// path does not exist.
        /// </summary>
        private Icon IconFromFilePath(string filePath)
        {
            Icon result = null;
            try
            {
                result = Icon.ExtractAssociatedIcon(filePath);
            }
            catch (System.Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Adds or removes a value named appName under the machine-wide Run key, holding the
        /// executable path. Adding opens the key read-only first and reopens it for writing only
        /// when the value is absent, so an existing entry is left unchanged.
        /// </summary>
        private void SetStartUp(string appName, bool enable)
        {
            string runPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(runPath);

            if (enable)	//시작프로그램 등록
            {
                if (rk.GetValue(appName) == null)
                {
                    rk.Close();

                    rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(runPath, true);

                    rk.SetValue(appName, Application.ExecutablePath.ToString());

                    rk.Close();
                }
            }
            else
            {
                //시작프로그램 해제
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(runPath, true);

                //프로그램이름.exe라는 이름으로 등록되어 있으면 해제
                rk.DeleteValue(appName, false);

                // DeleteValue was called with throwOnMissingValue false, so disabling is a no-op
                // when no such value exists.
                rk.Close();
            }
        }

        /// <summary>
        /// Reports whether a value named appName exists under the machine-wide Run key; the value's
        /// content is not checked.
        /// </summary>
        private bool CheckStartUp(string appName)
        {
            string runPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(runPath);

            if (rk.GetValue(appName) == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The two labels sit over their text boxes as placeholders. Entering the id box hides the
        /// id label, and shows the password label again only if no password was typed.
        /// </summary>
        private void txtId_Enter(object sender, EventArgs e)
        {
            if(txtPwd.Text == "") { label_pw.Visible = true; }
            label_id.Visible = false;
        }

        /// <summary>
        /// Mirrors txtId_Enter: hides the password label and restores the id label only when the id
        /// box is empty.
        /// </summary>
        private void txtPwd_Enter(object sender, EventArgs e)
        {
            if (txtId.Text == "") { label_id.Visible = true; }
            label_pw.Visible = false;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            // Application.Exit follows Close so the whole program ends, not just this form.
            Close();
            Application.Exit();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            
            // Trim only guards against blank input; the untrimmed text is what gets encrypted and
            // sent.
            if (string.IsNullOrEmpty(txtId.Text.Trim()))
            {
                MessageBox.Show("아이디를 입력하세요!");
                txtId.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtPwd.Text.Trim()))
            {
                MessageBox.Show("비밀번호를 입력하세요!");
                txtPwd.Focus();
                return;
            }
            
            // common check

            aes = new AES256Cipher();
            // Both values are encrypted before they are placed in the query string. Only the
            // encrypted password is kept in Session.KU_PWD; the id is stored as plain text.
            String regis_encrypt_id = aes.AES_encrypt(txtId.Text, CommonData.Instance.key);
            String regis_encrypt_pw = aes.AES_encrypt(txtPwd.Text, CommonData.Instance.key);

            // databse select & check

            var sResponseData = websendData.httpGet(Session.KEYWORD_URL + "/cs/searchmb.php?id=" + regis_encrypt_id + "&pw=" + regis_encrypt_pw);

            // Wrapping the reply as the value of "mbinfo" turns whatever the server returns into a
            // property of one object. A body that is not valid JSON still fails to parse and leads
            // to the exit branch below.
            sResponseData = "{\"mbinfo\":" + sResponseData + "}";

            JObject jobj;
            try
            {
                jobj = JObject.Parse(sResponseData);
            }
            catch (JsonReaderException jx)
            {
                jobj = null;
                Console.WriteLine(jx.Message);
            }
            if (jobj != null)
            {
                if (jobj["mbinfo"] != null)
                {
                    // The user array is read before the result code is checked, so every reply is
                    // expected to carry a "user" field, warnings included.
                    JArray jArray = JArray.Parse(jobj["mbinfo"]["user"].ToString());

                    string macAddress;

                    // Result "01" shows the server's message and returns focus to the id. "03"
                    // completes the login. "04" shows the message and opens the site's base
                    // address in the default browser. Any other code does nothing.
                    switch (jobj["mbinfo"]["result"].ToString())
                    {
                        case "01":      // warning
                            MessageBox.Show(jobj["mbinfo"]["message"].ToString());
                            txtId.Focus();
                            break;
                        case "03":      // success
                            // The plain password is written to the ini only while the auto-login
                            // flag is "Y", so WebLoginForm_Load can fill it in on the next start.
                            if(ini.GetIniValue("config", "cb_login") == "Y")
                            {
                                ini.SetIniValue("Dalmerex", "DalmerexPW", txtPwd.Text);
                            }

                            Session.KU_ID = txtId.Text;
                            Session.KU_PWD = regis_encrypt_pw;

                            // Each array element overwrites the same Session fields, so when the
                            // server returns several rows the last one's values remain.
                            foreach (var item in jArray)
                            {
                                JObject rss = (JObject)item;

                                Session.KU_GROUP_SCH = rss["keyword_group_sch"].ToString();
                                Session.KU_DB = rss["keyword_db"].ToString();
                                Session.KU_DB_GROUP = rss["keyword_db_group"].ToString();
                                Session.ITEM_TYPE = rss["item_type"].ToString();
                                Session.USER_NICK = rss["mb_nick"].ToString();
                                Session.USER_LEVEL = rss["mb_level"].ToString();
                                Session.USER_SERVICE_TYPE = rss["ca_name"].ToString();
                                Session.USER_SERVICE_NAME = rss["it_name"].ToString();
                                Session.USER_SERVICE_DATE = rss["od_edatetime"].ToString();
                                Session.USER_DEBUG = rss["mb_debug"].ToString();
                                Session.USER_SHOP_TYPE = rss["shop_ca_name"].ToString();
                                Session.USER_SHOP_DATE = rss["shop_edatetime"].ToString();
                                Session.USER_SHOP_CATE = rss["shop_ca_name"].ToString();
                                Session.USER_SHOP_NAME = rss["shop_it_name"].ToString();
                            }

                            if(Session.ITEM_TYPE.Equals("all"))
                            {
                                // && binds tighter than ||, so this is level "3", or both the
                                // service and shop types being 기업형. Either way the short,
                                // single-period summary is written.
                                if(Session.USER_LEVEL.Equals("3") || Session.USER_SERVICE_TYPE.Equals("기업형") && Session.USER_SHOP_TYPE.Equals("기업형"))
                                {
                                    // Substring(0, 10) keeps the first ten characters of the end
                                    // datetime; a value shorter than ten characters throws
                                    // ArgumentOutOfRangeException.
                                    ini.SetIniValue("Dalmerex", "UserInfo", Session.USER_NICK + "님 [" + Session.USER_SERVICE_TYPE + Session.USER_SERVICE_NAME + "] 사용기간 : " + Session.USER_SERVICE_DATE.Substring(0, 10) + " 까지 ");
                                }
                                else
                                {
                                    ini.SetIniValue("Dalmerex", "UserInfo", Session.USER_NICK + "님 [" + Session.USER_SERVICE_TYPE + Session.USER_SERVICE_NAME + "] " + Session.USER_SERVICE_DATE.Substring(0, 10) + " 까지 [" + Session.USER_SHOP_CATE + Session.USER_SHOP_NAME + "] " + Session.USER_SHOP_DATE.Substring(0, 10) + " 까지 ");
                                }
                            }
                            else if (Session.ITEM_TYPE.Equals("web"))
                            {
                                ini.SetIniValue("Dalmerex", "UserInfo", Session.USER_NICK + "님 [" + Session.USER_SERVICE_TYPE + Session.USER_SERVICE_NAME + "] 사용기간 : " + Session.USER_SERVICE_DATE.Substring(0, 10) + " 까지 ");
                            }
                            else if (Session.ITEM_TYPE.Equals("shop"))
                            {
                                ini.SetIniValue("Dalmerex", "UserInfo", Session.USER_NICK + "님 [" + Session.USER_SHOP_CATE + Session.USER_SHOP_NAME + "] 사용기간 : " + Session.USER_SHOP_DATE.Substring(0, 10) + " 까지 ");
                            }

                            // 고유 난수 생성
                            byte[] randomBytes = new byte[4];
                            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                            {
                                rng.GetBytes(randomBytes);
                            }

                            // Masking with int.MaxValue clears the sign bit, so the key is between
                            // 0 and 2147483647. For example, bytes read as -5 (0xFFFFFFFB) become
                            // 2147483643.
                            string key = (BitConverter.ToInt32(randomBytes, 0) & int.MaxValue).ToString();

                            // Takes the first address the DNS lookup returns for the local host
                            // name; this is the value sent as the ip parameter.
                            macAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();

                            Session.KU_KEY = key;

                            var sResponseDataLog = websendData.httpGet(Session.KEYWORD_URL + "/cs/log_login.php?type=init&ad_type=naver&mb_id=" + txtId.Text + "&random_key=" + Session.KU_KEY + "&ip=" + macAddress);

                            // The id is saved only after a successful login, and this is where the
                            // constructor's prefill comes from.
                            ini.SetIniValue("Dalmerex", "DalmerexId", txtId.Text);
                            this.Hide();
                            FormSendEvent(null);


                            

                            break;
                        case "04":      // warning
                            MessageBox.Show(jobj["mbinfo"]["message"].ToString());
                            System.Diagnostics.Process.Start(Session.KEYWORD_URL);
                            break;
                        default:
                            break;
                    }

                    Console.WriteLine(jobj["mbinfo"]);
                }
            }
            else
            {
                 // This box has only an OK button, so both branches end the process.
                 if (MessageBox.Show("인터넷 연결이 원활하지 않습니다. 확인 후 다시 실행하여주세요.", "인터넷 알림") == DialogResult.OK)
                {
                    Environment.Exit(0);
                }
                else
                {
                    // 취소 버튼 정의
                    Environment.Exit(0);
                }
            }
            
        }

        private void btn_regis_Click(object sender, EventArgs e)
        {

            System.Diagnostics.Process.Start(Session.KEYWORD_URL + "/bbs/register.php");
        }

        private void btn_idpw_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Session.KEYWORD_URL + "/bbs/password_lost.php");
        }
        /// <summary>
        /// Writes "Y" or "N" under the config section. The login handler reads this flag to decide
        /// whether to store the password, and Load reads it to decide whether to auto-login.
        /// </summary>
        private void cb_login_CheckedChanged(object sender, EventArgs e)
        {
            if(cb_login.Checked)
            {
                ini.SetIniValue("config", "cb_login", "Y");
            }
            else
            {
                ini.SetIniValue("config", "cb_login", "N");
            }

        }
        private void WebLoginForm_Load(object sender, EventArgs e)
        {
            // Auto-login runs only when the stored flag is exactly "Y"; otherwise the form waits
            // for user input.
            if (ini.GetIniValue("config", "cb_login") == "Y")
            {
                txtId.Text = ini.GetIniValue("Dalmerex", "DalmerexId");
                txtPwd.Text = ini.GetIniValue("Dalmerex", "DalmerexPW");
                // Ticking the box raises CheckedChanged, which writes "Y" back to the ini
                // unchanged.
                cb_login.Checked = ini.GetIniValue("config", "cb_login").ToString().Equals("Y") ? true : false;
                // After a two-second delay the login runs on the UI context captured here. This is
                // required because btnLogin_Click reads and changes controls, which must be done
                // on the UI thread.
                Task.Delay(2000).ContinueWith(_ => 
                {
                    btnLogin_Click(sender, e);

                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            
        }
        private void WebLoginForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in either text box, or on the form itself, runs the same handler as the Login
            // button.
            if (e.KeyCode == Keys.Enter)
            {
                btnLogin_Click(sender, e);
            }
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }

        /// <summary>
        /// Handles Click, not CheckedChanged, so only a user's click creates or removes the
        /// shortcut. Clearing the box writes an empty string, which the constructor does not treat
        /// as "True".
        /// </summary>
        private void cb_startup_Click(object sender, EventArgs e)
        {
            if(cb_startup.Checked)
            {
                ini.SetIniValue("Dalmerex", "startup", "True");
                Console.WriteLine("시작프록그램 등록");
                AddShortcut();
            }
            else
            {
                Console.WriteLine("시작프록그램 삭제");
                ini.SetIniValue("Dalmerex", "startup", "");
                DelShortcut();
            }
        }
    }

}
