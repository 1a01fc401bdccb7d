/*
 * Holds process-wide state in static members: fixed base addresses for remote services, plus
 * login, account, service and shop settings that other code assigns and reads without creating an
 * instance. Values last only for the life of the process and start as null, false or zero until
 * set.
 */
using System;

namespace DalmeRex.common
{
    internal class Session
    {
        /// <summary>
        /// The address fields are static but not readonly, so any code can reassign them while the
        /// program runs.
        /// </summary>
        public static string BASE_URL = "https://api.naver.com";
        public static string KEYWORD_LOGO_URL = "http://ad.dalmerex.example/data/member";
        public static string KEYWORD_URL = "http://ad.dalmerex.example";
        public static string KEYWORD_NAVER_UPDATE_URL = "http://dalmerex.example/update/naver/update.php";

        // Register
        public static string USER_ID { get; set; }
        public static string USER_PWD { get; set; }
        public static string USER_PWD_ORI { get; set; }
        public static string USER_NM { get; set; }
        public static string USER_IP { get; set; }
        public static string USER_NICK { get; set; }
        public static string USER_SERVICE_TYPE { get; set; }
        public static string USER_SERVICE_NAME { get; set; }
        public static string USER_SERVICE_DATE { get; set; }
        public static string USER_LEVEL { get; set; }
        public static string USER_DEBUG { get; set; }
        public static bool LOGIN_FLAG { get; set; }
        public static bool SESSION_FLAG { get; set; }

        public static string ITEM_TYPE { get; set; }
        // 키워드 업 관련
        public static string KU_ID { get; set; }
        public static string KU_PWD { get; set; }
        public static string KU_KEY { get; set; }
        public static string KU_DB { get; set; }
        public static string KU_DB_GROUP { get; set; }
        public static string KU_GROUP_SCH { get; set; }

        public static int GROUP_MAX { get; set; }

        // 네이버 쇼핑검색 관련
        public static string NAVER_KEY { get; set; }

        // 네이버 광고 인증 관련
        public static string KEYWORD_NAVER_AUTH_KEY { get; set; }

        public static string REFRESHTOKEN { get; set; }
        public static string CUSTOMERID { get; set; }

        public static string USER_SHOP_TYPE { get; set; }
        public static string USER_SHOP_CATE { get; set; }
        public static string USER_SHOP_NAME { get; set; }
        public static string USER_SHOP_DATE { get; set; }

        /// <summary>
        /// A plain delegate field rather than an event, so code in the assembly can invoke or
        /// replace it directly; it stays null until a handler is assigned, so invoking it needs a
        /// null check.
        /// </summary>
        internal static Action SessionKeyGenerated;
    }
}
