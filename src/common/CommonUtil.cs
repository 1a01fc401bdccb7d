/*
 * Groups stateless UI helpers with two calls that depend on the login held in Session. Most
 * helpers are pure checks or formatting on their arguments and Session limits. getChannel reads an
 * ad group with Session.KEYWORD_NAVER_AUTH_KEY. getKey uses Session.REFRESHTOKEN and is the one
 * place here that writes new values back into both. It also restarts MainForm's login timer or
 * points its embedded browser at the manage site.
 */
using HtmlAgilityPack;
using DalmeRex.ui;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DalmeRex.common
{
    public static class CommonUtil
    {
        /// <summary>
        /// Maps Environment.OSVersion to a label; versions not listed here, such as 6.3, give "OS :
        /// Unknown (6.3)".
        /// </summary>
        public static string GetWindowsVersionString()
        {
            System.OperatingSystem OS = System.Environment.OSVersion;
            Version osVer = OS.Version;
            PlatformID osId = OS.Platform;
            switch (osId)
            {
                case PlatformID.Win32NT:
                    {
                        if (osVer.Major == 6)
                        {
                            if (osVer.Minor == 0)
                                return "OS : Windows Vista";
                            if (osVer.Minor == 1)
                                return "OS : Windows 7";
                            if (osVer.Minor == 2)
                                return "OS : Windows 8";
                        }
                        if (osVer.Major == 5)
                        {
                            if (osVer.Minor == 0)
                                return "OS : Windows 2000";
                            if (osVer.Minor == 1)
                                return "OS : Windows XP";
                            if (osVer.Minor == 2)
                                return "OS : Windows Server 2003";

                        }
                        if (osVer.Major == 4)
                            return "OS : Windows NT 4.0";

                        if (osVer.Major == 10)
                            return "OS : Windows 10 or later";


                        break;
                    }
                case PlatformID.Win32Windows:
                    {
                        if (osVer.Major == 4)
                        {
                            if (osVer.Minor == 0)
                                return "OS : Windows 95";
                            if (osVer.Minor == 10)
                                return "OS : Windows 98";
                            if (osVer.Minor == 90)
                                return "OS : Windows Me";
                        }
                        break;
                    }
            }
            return $"OS : Unknown ({osVer.Major}.{osVer.Minor})";
        }
      


        

        /// <summary>
        /// Null or empty gives 0; any other non-numeric text, a single space included, makes
        /// int.Parse throw FormatException.
        /// </summary>
        public static int intEmptyCheck(string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                return int.Parse(val);
            }
            return 0;
        }
        /// <summary>
        /// Maps a two-digit code to a fixed eight-digit code. Unmatched codes get the same result
        /// as "09", and a null code throws NullReferenceException at the first Equals.
        /// </summary>
        public static string getRegionalCode(string code)
        {
            string loc = "";
            if (code.Equals("13"))
            {
                loc = "13113103";
            }else if (code.Equals("02"))
            {
                loc = "02135101";
            }else if (code.Equals("03"))
            {
                loc = "03127101";
            }else if (code.Equals("04"))
            {
                loc = "04250102";
            }else if (code.Equals("06"))
            {
                loc = "06260104";
            }else if (code.Equals("07"))
            {
                loc = "07200105";
            }else if (code.Equals("08"))
            {
                loc = "08350108";
            }else if (code.Equals("09"))
            {
                loc = "09110180";
            }else if (code.Equals("01"))
            {
                loc = "01110112";
            }else if (code.Equals("10"))
            {
                loc = "10140105";
            }else if (code.Equals("11"))
            {
                loc = "11110101";
            }else if (code.Equals("12"))
            {
                loc = "12170134";
            }else if (code.Equals("14"))
            {
                loc = "14130107";
            }else if (code.Equals("15"))
            {
                loc = "15131103";
            }else if (code.Equals("16"))
            {
                loc = "16112108";
            }else if (code.Equals("05"))
            {
                loc = "05110103";
            }else
            {
                loc = "09110180";
            }
            return loc;
        }

        /// <summary>
        /// KeyPress handler: only digits and Backspace reach the control, and every other key, Tab
        /// included, is marked handled and dropped.
        /// </summary>
        public static void CheckKeys(object sender, KeyPressEventArgs e)
        {

            if (!Char.IsDigit(e.KeyChar) && (e.KeyChar != Convert.ToChar(Keys.Back)))
            {
                e.Handled = true;
            }
            else if (e.KeyChar == Convert.ToChar(Keys.Tab))
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// max is exclusive before the scaling, so getRandom(3, 6) returns 3000, 4000 or 5000.
        /// </summary>
        public static int getRandom(int min, int max)
        {
            Random rnd = new Random();
            return rnd.Next(min, max) * 1000;
        }
        /// <summary>
        /// Raises bids from 1 to 69 up to 70, while 0 and negatives pass through: 50 becomes 70 and
        /// 0 stays 0.
        /// </summary>
        public static int CheckBidAmt(int val)
        {
            
                if (val > 0 && val < 70)
                {
                    val = 70;
                }
            
            return val;
        }
        /// <summary>
        /// True only when the list holds more groups than Session.GROUP_MAX; a count equal to the
        /// limit is allowed.
        /// </summary>
        public static bool IsGroupLimitExceeded(CampaignViewListView lv)
        {
            return lv.Items.Count > Session.GROUP_MAX;

            
        }

        /// <summary>
        /// Picks one of the two limit messages by whether GROUP_MAX is above 5 and shows it for one
        /// second.
        /// </summary>
        public static void DisplayGroupLimitMessage()
        {
            if (Session.GROUP_MAX > 5)
            {
                AutoClosingMessageBox.Show("일반형은 그룹10개까지만 가능합니다.", "caption", 1000);
            }
            else
            {
                AutoClosingMessageBox.Show("기본형은 그룹5개까지만 가능합니다.", "caption", 1000);
            }
               
        }
        /// <summary>
        /// Creates its own WebSendData on each call; the response is ignored.
        /// </summary>
        public static void errorReport(string str)
        {
            WebSendData websendData = new WebSendData();
            websendData.httpGet(Session.KEYWORD_URL + "/cs/set_err.php?mb_id=" + Session.KU_ID + "&str=" + System.Web.HttpUtility.UrlEncode(str));
        }
        /// <summary>
        /// Runs step * 20 iterations. Each sets Value to the iteration number, capped at 100, then
        /// calls PerformStep, so step 3 sets Value 60 before its last PerformStep. Off the UI
        /// thread, each iteration is marshalled with Invoke, so the 1 ms sleep runs on the UI
        /// thread.
        /// </summary>
        public static void progressUpdate(int step, ProgressBar pb)
        {
            for (int i = 0; i < (step * 20); i++)
            {
                int j = i + 1;
                if (j > 100)
                {
                    j = 100;
                }
                if (pb.InvokeRequired)
                {
                    pb.Invoke(new MethodInvoker(() =>
                    {
                        pb.Value = j;
                        System.Threading.Thread.Sleep(1);
                        pb.PerformStep();
                    }));
                }
                else
                {
                    pb.Value = j;
                    System.Threading.Thread.Sleep(1);
                    pb.PerformStep();
                }
                
            }
        }

        /// <summary>
        /// Writes the columns for which isColumnNeeded is true, separated by commas, then a line
        /// break; values go in as columnValue returns them, without quoting.
        /// </summary>
        public static void WriteCSVRow(StringBuilder result, int itemsCount, Func<int, bool> isColumnNeeded, Func<int, string> columnValue)
        {
            bool isFirstTime = true;
            for (int i = 0; i < itemsCount; i++)
            {
                if (!isColumnNeeded(i))
                    continue;

                if (!isFirstTime)
                    result.Append(",");
                isFirstTime = false;

                result.Append(String.Format("{0}", columnValue(i)));
            }
            result.AppendLine();
        }

        /// <summary>
        /// Returns pcChannelKey when type is "PC" and mobileChannelKey otherwise. Gives an empty
        /// string when the response or the id is empty or the body fails to parse. The request is
        /// sent before the id is checked.
        /// </summary>
        public static string getChannel(string nccAdgroupId, string type)
        {
            var url = "https://manage.searchad.naver.com/api/ncc/adgroups/" + nccAdgroupId;
            WebSendData websendData = new WebSendData();
            var strJson = websendData.httpGetAuth(url, NaverCookie.cookieContainerM, Session.KEYWORD_NAVER_AUTH_KEY);
            JObject jsonObject;
            string channelKey = "";
            if (strJson != "" && nccAdgroupId != "")
            {
                // Wrapped in an array under ChannelList so one loop handles the object; the last
                // object decides the key.
                strJson = "{ChannelList:[" + strJson + "]}";
                try
                {
                    jsonObject = JObject.Parse(strJson);
                }
                catch (JsonReaderException jex)
                {
                    //Exception in parsing json
                    jsonObject = null;
                    Console.WriteLine(jex.Message);
                }
                if (jsonObject != null && jsonObject["ChannelList"] != null)
                {
                    JArray si = JArray.Parse(jsonObject["ChannelList"].ToString());

                    foreach (JToken token in si)
                    {
                        JObject item = (JObject)token;
                        if (type.Equals("PC"))
                        {
                            channelKey = item["pcChannelKey"].ToString();
                        }
                        else
                        {
                            channelKey = item["mobileChannelKey"].ToString();
                        }
                        
                    }
                }


            }
            return channelKey;

        }
        /// <summary>
        /// Extends the login with the refresh token and returns Session.KEYWORD_NAVER_AUTH_KEY,
        /// which is still the previous key when the response could not be used.
        /// </summary>
        public static string getKey()
        {
            WebSendData websendData = new WebSendData();
             var frm = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            string result = websendData.httpPut("https://atower.searchad.naver.com/auth/local/extend?refreshToken=" + Session.REFRESHTOKEN,"");

            if (result.Equals(""))
            {
                 Console.WriteLine(" getKey json : " + DateTime.Now.ToString("HH:mm:ss") + " : " + result);
            }
            JObject jsonObject;

            try
            {
                // An empty response becomes an empty token list, which takes the failure branch
                // below.
                jsonObject = JObject.Parse("{\"toKenList\":[" + result + "]}");
            }
            catch (JsonReaderException jex)
            {
                
                jsonObject = null;
                Console.WriteLine(jex.Message);
                // On a parse failure, the main form's embedded browser is sent to the manage site.
                if (frm != null)
                {
                    frm.nwb.webBrowser1.ScriptErrorsSuppressed = true;
                    frm.nwb.webBrowser1.Navigate("https://manage.searchad.naver.com");
                }
                    
            }
            
            if (jsonObject != null && jsonObject["toKenList"].HasValues)
            {


                foreach (JToken token in JArray.Parse(jsonObject["toKenList"].ToString()))
                {
                    JObject item = (JObject)token;
                    // Both Session values are replaced and the login timer is stopped and started,
                    // so its interval counts from this refresh.
                    Session.KEYWORD_NAVER_AUTH_KEY = item["token"].ToString();
                    Session.REFRESHTOKEN = item["refreshToken"].ToString();
                    Console.WriteLine("네이버 키 값 갱신");
                    if (frm != null)
                    {
                        frm.logintimer.Stop();
                        frm.logintimer.Start();
                    }
                       
                }
            }
            else
            {
                Console.WriteLine("실패");
                if (frm != null)
                {
                    frm.nwb.webBrowser1.ScriptErrorsSuppressed = true;
                    frm.nwb.webBrowser1.Navigate("https://manage.searchad.naver.com");
                }
                     
            }
            Win32.MinimizeRelease();
            // Forces a generation-0 collection after the refresh attempt.
            GC.Collect(0, GCCollectionMode.Forced);
            GC.WaitForFullGCComplete();
            return Session.KEYWORD_NAVER_AUTH_KEY;

        }

    }
}
