using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace DalmeRex.Tests
{
    /// <summary>
    /// The stand-in server's state folder (STUB_STATE, set by stubs/server/with-server) and its
    /// sign-in page, reached through the proxy settings as the program reaches it.
    /// </summary>
    static class Stub
    {
        public static string State => Environment.GetEnvironmentVariable("STUB_STATE");

        public static JObject[] Records(string name)
        {
            var path = Path.Combine(State, name);
            return File.Exists(path) ? File.ReadAllLines(path).Select(JObject.Parse).ToArray() : new JObject[0];
        }

        public static void Data(Action<JObject> change)
        {
            var path = Path.Combine(State, "data.json");
            var data = JObject.Parse(File.ReadAllText(path));
            change(data);
            File.WriteAllText(path, data.ToString());
        }

        /// <summary>Posts the sign-in page's form and returns the session cookie it sets.</summary>
        public static string SignIn(string id, string pw)
        {
            var request = (HttpWebRequest)WebRequest.Create("https://searchad.naver.com/login");
            request.Method = "POST";
            request.AllowAutoRedirect = false;
            request.ContentType = "application/x-www-form-urlencoded";
            var body = Encoding.UTF8.GetBytes("id=" + id + "&pw=" + pw);
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
                return response.Headers["Set-Cookie"].Split(';')[0];
        }

        /// <summary>Waits, handling the calling thread's window messages meanwhile.</summary>
        public static void WaitFor(Func<bool> condition, int ms = 10000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < until)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
