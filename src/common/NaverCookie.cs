/*
 * Turns a raw cookie string into the cookie container used by the request helpers.
 * SetCookieContainer registers each ';'-separated piece for both service hosts in one new
 * container. It then points cookieContainerM and cookieContainerA at that same container; until it
 * runs, both properties are null.
 */
using System;
using System.Net;

namespace DalmeRex.common
{
    class NaverCookie
    {
        public static CookieContainer cookieContainerM { get; set; }
        public static CookieContainer cookieContainerA { get; set; }
        public static string cookie { get; set; }
        public static void SetCookieContainer(string cookieStr)
        {

            cookie = cookieStr;

            // A piece that is not a valid name=value cookie makes SetCookies throw
            // CookieException.
            string[] arrNaverCookie = cookie.Split(';');
            CookieContainer cookieContainer = new CookieContainer();
            for (int i = 0; i < arrNaverCookie.Length; i++)
            {
                cookieContainer.SetCookies(new Uri("https://manage.searchad.naver.com"), arrNaverCookie[i]);
                cookieContainer.SetCookies(new Uri("https://atower.searchad.naver.com"), arrNaverCookie[i]);
            }
            cookieContainerM = cookieContainer;
            cookieContainerA = cookieContainer;
            Console.WriteLine("쿠키 생성");
        }
    }
}
