/*
 * Holds the session's calls to the ad management service behind one lazily created shared
 * instance. GetNavberKey fetches a fresh auth token using cookieContainerA and writes the token
 * and refresh token into Session. StartAuthKey runs it in the background without waiting.
 * getNonRefundableAmt reads the account's refundableAmt with cookieContainerM and the current
 * token, so it depends on that key having been fetched first.
 */
using DalmeRex.ui;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DalmeRex.common
{
    class CommonData
    {
        /// <summary>
        /// Lazy with a factory uses thread-safe, one-time creation by default, so every caller gets
        /// the same instance.
        /// </summary>
        private static readonly Lazy<CommonData> _instance = new Lazy<CommonData>(() => new CommonData());

        // Singleton instance
        public static CommonData Instance => _instance.Value;

        WebSendData websendData = new WebSendData();
        public  string key = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
        public string bizUrl = "https://atower.searchad.naver.com/api/managed-customers/";

        // Private constructor to prevent direct instantiation
        private CommonData() { }

       
        public async Task<string> GetNavberKey()
        {
            
            try
            {
                // The blocking HTTP call runs on a pool thread so the caller's thread is not held.
                string result = await Task.Run(() =>
                {
                    return websendData.httpGet("https://atower.searchad.naver.com/auth/enigma", NaverCookie.cookieContainerA);
                });

                if (string.IsNullOrWhiteSpace(result))
                {
                    Console.WriteLine("❌ getInitKey: 응답 데이터가 없습니다.");
                    return "";
                }
                JObject jsonObject;
                try
                {
                    // Wrapping the body in an array lets one object or a comma-separated list
                    // parse the same way.
                    jsonObject = JObject.Parse("{\"toKenList\":[" + result + "]}");
                }catch(JsonReaderException jsex)
                {
                   
                    Console.WriteLine("❌ JSON 파싱 오류 프로그램 종료 후 다시 로그인 해주세요.");
                    return "";
                }
               

                if (jsonObject?["toKenList"] != null)
                {
                    // If several tokens come back, the last one wins; a missing token field stores
                    // null, which is returned as an empty string.
                    foreach (JToken token in jsonObject["toKenList"])
                    {
                        JObject item = (JObject)token;
                        Session.KEYWORD_NAVER_AUTH_KEY = item["token"]?.ToString();
                        Session.REFRESHTOKEN = item["refreshToken"]?.ToString();
                    }
                    return Session.KEYWORD_NAVER_AUTH_KEY ?? "";
                }
                else
                {
                    Console.WriteLine("❌ getInitKey: toKenList가 없습니다.");
                    return "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("❌ getInitKey 오류: " + ex.Message);
                return "";
            }
        }
        /// <summary>
        /// Returns at once; the key only reaches the console and Session, and GetNavberKey catches
        /// its own exceptions.
        /// </summary>
        public void StartAuthKey()
        {

            // 백그라운드 스레드에서 최신 인증 키 가져오기 (await 없이 실행)
            _ = Task.Run(async () =>
            {
                Console.WriteLine("✅ 백그라운드에서 인증 키 가져오기: " + await GetNavberKey());
            });

        }
        /// <summary>
        /// Returns -1 when the response is empty or not JSON, and 0 when the account or
        /// refundableAmt field is missing or not an integer.
        /// </summary>
        public async Task<int> getNonRefundableAmt()
        {

            string bizUrl = "https://atower.searchad.naver.com/api/managed-customers/" + Session.CUSTOMERID;
            string jsonString = websendData.httpGetAuth(bizUrl, NaverCookie.cookieContainerM, Session.KEYWORD_NAVER_AUTH_KEY);
            if (string.IsNullOrEmpty(jsonString))
            {
                AutoClosingMessageBox.Show("비즈머니 가져오기 실패", "caption", 3000);
                return -1;
            }

            JObject jsonObject;

            try
            {
              jsonObject = JObject.Parse(jsonString);
            }catch(JsonReaderException jex)
            {
                AutoClosingMessageBox.Show("비즈머니 JSON 파싱 오류 : " + jsonString, "caption", 3000);
                await Task.Delay(500);
                return -1;
            }
                
                int result = 0;

            try
            {
                if (jsonObject["account"] != null)
                {
                    JObject item = (JObject)jsonObject["account"];
                    if (item["refundableAmt"] != null)
                    {
                        int.TryParse(item["refundableAmt"].ToString(), out result);
                    }
                    else
                    {
                        AutoClosingMessageBox.Show("비즈머니 가져오기 실패", "caption", 3000);
                    }
                }
            }catch(Exception ex)
            {
                Console.WriteLine("예외 발생: getNonRefundableAmt " + ex.Message);
               
            }
                
            
            return result;
        }
        /// <summary>
        /// Sends the user id and the URL-encoded text to the set_err page as a GET; the response is
        /// ignored.
        /// </summary>
        public void errorReport(string str)
        {
            websendData.httpGet(Session.KEYWORD_URL + "/cs/set_err.php?mb_id=" + Session.KU_ID + "&str=" + System.Web.HttpUtility.UrlEncode(str));
        }
    }
}
