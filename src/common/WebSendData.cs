/*
 * Wraps HttpWebRequest in blocking helpers for GET, POST and PUT calls, each optionally carrying a
 * cookie container, a bearer token, a referer, a user agent or a proxy, and returns the response
 * body as a string. Most request methods follow the same path: build the request, write the body
 * if there is one, read the whole response with a StreamReader, then close the stream and the
 * response. The exception types each method lists are written to the console and turned into an
 * empty return string, while any other exception reaches the caller. Cookies persist only through
 * the CookieContainer the caller passes in, so calls that share one container share one session.
 * The connectPage overloads instead report reachability as an int, or fetch a page with
 * browser-like headers.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DalmeRex.common {
    /// <summary>
    /// Has no fields, so an instance keeps nothing between calls; the only lasting effect is the
    /// certificate callback httpGetAuth installs on the static ServicePointManager.
    /// </summary>
    class WebSendData {
        /// <summary>
        /// Sends a GET with an "Authorization: Bearer &lt;key&gt;" header and the caller's cookies
        /// and returns the body. A 400 response returns the literal "BadRequest", so callers can
        /// tell it apart from other failures, which all return an empty string.
        /// </summary>
        public string httpGetAuth(string url, CookieContainer cookie, string key) {
            string content = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // Timeout is in milliseconds, so the call gives up after 3 seconds without a
                // response and a timeout WebException is logged.
                httpWebRequest.Timeout = 3000;
                httpWebRequest.Method = "GET";
                httpWebRequest.Headers.Add("Authorization", "Bearer " + key);
                httpWebRequest.CookieContainer = cookie;
                // This assignment is process-wide: it applies to every later HTTPS request made
                // through ServicePointManager, not only this one. The callback passes a server
                // certificate only when no SSL policy errors were reported.
                ServicePointManager
                    .ServerCertificateValidationCallback = AcceptAllCertifications;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                // StreamReader decodes as UTF-8 unless the body starts with a byte-order mark, and
                // it ignores any charset in the response headers.
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    // ProtocolError means the server answered with an error status, so
                    // webException.Response holds it; other statuses, such as a timeout or a
                    // failed name lookup, have no response and only the message is printed.
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1} : {2}",
                        response.StatusCode, response.StatusDescription
                        , (int)response.StatusCode);
                    // Only 400 is singled out; any other error status falls through, and content
                    // stays "".
                    if (response.StatusCode == HttpStatusCode.BadRequest) {
                        response.Close();
                        return "BadRequest";
                    }
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine("io err : " + ioe.ToString());
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine("e1 : " + se.ToString());
            }

            // Holds the body only when the read finished; any caught failure leaves the initial
            // "".
            return content;
        }

        /// <summary>
        /// Sends the same bearer-token GET as the three-argument overload, but the refer argument
        /// is never applied to the request, and a 400 is only logged. Method is left at its default
        /// of GET.
        /// </summary>
        public string httpGetAuth(string url, CookieContainer cookie, string key, string refer) {
            string content = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Timeout = 3000;
                httpWebRequest.Headers.Add("Authorization", "Bearer " + key);
                httpWebRequest.CookieContainer = cookie;
                ServicePointManager
                    .ServerCertificateValidationCallback = AcceptAllCertifications;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1} : {2}",
                        response.StatusCode, response.StatusDescription
                        , (int)response.StatusCode);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine("io err : " + ioe.ToString());
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine("e1 : " + se.ToString());
            }


            return content;
        }

        /// <summary>
        /// Serves as the server-certificate validation callback. It returns true only when
        /// SslPolicyErrors is None, so a name mismatch, an untrusted chain or a missing certificate
        /// rejects the connection.
        /// </summary>
        public bool AcceptAllCertifications(object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certification,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Sends data as a JSON PUT body with no cookies or authorization and returns the response
        /// body, or "" after a caught failure.
        /// </summary>
        public string httpPut(string url, string data) {
            string content = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "PUT";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Timeout = 3000;
                // The using block closes the request stream before GetResponse, so the whole body
                // has been written before the request waits for a reply.
                using (var stream = httpWebRequest.GetRequestStream()) {
                    // JSON goes as UTF-8, so a non-ASCII char takes more than one byte. For
                    // example, {"a":"가"} is 9 chars and 11 bytes.
                    byte[] body = Encoding.UTF8.GetBytes(data);
                    stream.Write(body, 0, body.Length);
                }
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine("aaa : " + webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine("io err : " + ioe.ToString());
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine("e1 : " + se.ToString());
            }

            return content;
        }
        
        /// <summary>
        /// Sends an authorized JSON PUT with cookies, using refer as the Referer header. Every
        /// header property is set before GetRequestStream because the request rejects header
        /// changes once its body stream is open.
        /// </summary>
        public string httpPutAuth(string url, CookieContainer cookie,string key, string data, string refer) {
            string content = "";

            try {
                
                HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(url);
                httpWebRequest.Method = "PUT";
                
                // Tells the server that JSON, plain text or any other type is acceptable in the
                // reply.
                httpWebRequest.Accept = "application/json, text/plain, */*";
                
                httpWebRequest.Headers.Add("Authorization",  "Bearer " + key);
                // ContentLength must be set before GetRequestStream and must match the bytes
                // written: the UTF-8 bytes the charset names.
                byte[] body = Encoding.UTF8.GetBytes(data);
                httpWebRequest.ContentLength = body.Length;
                httpWebRequest.ContentType = "application/json;charset=UTF-8";
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                // Sharing the caller's container lets Set-Cookie headers in this response update
                // it for later calls.
                httpWebRequest.CookieContainer = cookie;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(body, 0, body.Length);
                }
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine("io err : " + ioe.ToString());
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine("e1 : " + se.ToString());
            }

            return content;
        }

        /***
         * Get 통신을 한다(타임아웃 적용)
         */
        public string httpGet(string url) {
            string content = "";

            try {
                // Sends a plain GET with only default headers and no cookies, and returns the
                // body.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Timeout = 3000;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine("io err : " + ioe.ToString());
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine("e1 : " + se.ToString());
            }

            return content;
        }

        /***
         * Get 통신을 한다
         */
        public string httpGetJson(string url, CookieContainer cookie) {
            string content = "";

            try {
                // Fetches a body with the caller's cookies and a JSON-first Accept header. No
                // Timeout is set, so the default of 100 seconds applies. Only WebException is
                // caught, so an IOException while reading reaches the caller.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Accept = "application/json, text/plain, */*";
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip");
                // With automatic gzip decompression on, ReadToEnd returns the decoded text rather
                // than compressed bytes.
                httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return content;
        }

        /***
         * Get 통신을 한다
         */
        public string httpGet(string url, CookieContainer cookie) {
            string content = "";

            try {
                // Sends a GET with the caller's cookies, so the request continues whatever session
                // the container holds, and any new cookies in the response are stored back into
                // it. No Timeout is set, so the default applies.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return content;
        }

        /***
         * Get 통신을 한다(Agent 적용)
         */
        public string httpGet(string url, CookieContainer cookie, string agent) {
            string content = "";

            try {
                // Like the cookie GET, but it sends agent as the User-Agent header and also
                // catches SocketException and IOException, printing the full exception text.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.UserAgent = agent;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine(se.ToString());
            }
            catch (IOException ioe) {
                Console.WriteLine(ioe.ToString());
            }

            return content;
        }

        /***
         * Get 통신을 한다(Agent 적용)
         */
        public string httpGet(string url, CookieContainer cookie, string agent, WebProxy proxy) {
            string content = "";

            try {
                // Routes the request through proxy. A null proxy sends it directly with no proxy
                // at all.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.UserAgent = agent;
                httpWebRequest.Proxy = proxy;
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                content = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (IOException ioe) {
                Console.WriteLine(ioe.ToString());
            }


            return content;
        }

        /// <summary>
        /// Parses json and walks the objects in its "creativeList" array, returning nothing.
        /// Malformed JSON is logged and leaves jObject null, so the rest of the method is skipped.
        /// </summary>
        public void parseOrder(string json) {
            JObject jObject;
            try {
                jObject = JObject.Parse(json);
            }
            catch (Newtonsoft.Json.JsonReaderException exception) {
                jObject = null;
                Console.WriteLine(exception.Message);
            }

            // The JObject indexer returns null for a missing key, so a document without
            // "creativeList" never reaches the loop; otherwise the value is parsed again from its
            // string form as an array.
            if (jObject != null)
                if (jObject["creativeList"] != null)
                    foreach (JToken item in JArray.Parse(jObject["creativeList"].ToString())) {
                        // The cast throws InvalidCastException if an element is not a JSON object,
                        // and nothing here catches it.
                        JObject items = (JObject) item;
                    }
        }

        /***
         * POST 통신을 한다
         */
        public string httpPost(string url, string postData) {
            string responseString = "";
            try {
                // Sends a form-encoded POST with no cookies. ContentLength is postData.Length, a
                // count of chars, and the body is written as ASCII bytes, so the two agree only
                // when every char is ASCII, as in URL-encoded form data; for example, "a=1&b=2" is
                // 7 chars and 7 bytes.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Timeout = 3000;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    // Writes exactly postData.Length bytes, the same count declared in
                    // ContentLength.
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return responseString;
        }

        /***
         * POST 통신을 한다
         */
        public string httpPost(string url, CookieContainer cookie, string postData) {
            string responseString = "";

            try {
                // Same as the two-argument POST, plus the caller's cookies, so a login POST can
                // store its session cookies in the container for later calls.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Timeout = 3000;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }
                WebResponse response = httpWebRequest.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }


            return responseString;
        }

        /***
         * POST 통신을 한다
         */
        public string httpPost(string url, CookieContainer cookie, string postData, string refer, int retryCount) {
            // Re-sends the POST while a response arrives normally with a status of 300 or more,
            // waiting one second between attempts. retryCount is the total number of sends
            // allowed: starting at 3 gives at most 3 sends, then the fourth call sees 0 and
            // returns "" without sending.
            string responseString = "";
            System.Console.WriteLine("retryCount : " + retryCount.ToString());
            // Zero or a negative count stops the recursion before any request is built.
            if (retryCount <= 0) {
                return string.Empty;
            }

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                HttpWebResponse response;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }

                response = httpWebRequest.GetResponse() as HttpWebResponse;
                // Status 400 and above arrives as a WebException in the catch below and is not
                // retried. Any 2xx is a success; only a 3xx that GetResponse returns normally
                // reaches this retry.
                if ((int)response.StatusCode >= 300) {
                    response.Close();
                    // Blocks the calling thread for one second before the next attempt.
                    System.Threading.Thread.Sleep(1000);
                    // The pre-decrement passes one fewer attempt to the next call, so the
                    // recursion depth never exceeds the starting count.
                    return httpPost(url, cookie, postData, refer, --retryCount);
                }

                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return responseString;
        }

        /***
         * POST 통신을 한다
         */
        public string httpPost(string url, CookieContainer cookie, string postData, string refer) {
            string responseString = "";

            try {
                // Same as the cookie POST, plus refer as the Referer header, and it also catches
                // SocketException.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }
                HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine(se.ToString());
            }

            return responseString;
        }

        /***
         * POST 통신을 한다
         */
        public string httpPostAuth(string url, CookieContainer cookie, string postData, string refer, string key) {
            string responseString = "";

            try {
                // Sends a form-encoded POST with cookies, a referer and an "Authorization: Bearer
                // <key>" header; the body follows the same all-ASCII rule as the other form posts.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                httpWebRequest.Headers.Add("Authorization", "Bearer " + key);
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }

                HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine(se.ToString());
            }

            return responseString;
        }

        /***
         * POST 통신을 한다
         */
        public string httpPostAuth(string url, CookieContainer cookie, string postData, string refer, string key, string contentType) {
            string responseString = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                // The content type is supplied by the caller (JSON with charset=UTF-8), and the body
                // is written as UTF-8 bytes.
                byte[] body = Encoding.UTF8.GetBytes(postData);
                httpWebRequest.ContentType = contentType;
                httpWebRequest.ContentLength = body.Length;
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                httpWebRequest.Headers.Add("Authorization", "Bearer " + key);
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(body, 0, body.Length);
                }

                HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (System.Net.Sockets.SocketException se) {
                Console.WriteLine(se.ToString());
            }

            return responseString;
        }

        public string httpPost2(string url, CookieContainer cookie, string postData, string refer) {
            string responseString = "";

            try {
                // Sends the same request as the four-argument httpPost with a referer, but
                // SocketException is not caught here, so it reaches the caller.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Referer = refer;
                httpWebRequest.Timeout = 3000;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }
                HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return responseString;
        }

        public string httpPost2(string url, CookieContainer cookieContainer, string postData, string refer,
            string host, string cook) {
            // Writes the whole form body to the console before sending.
            System.Console.WriteLine(postData);
            string responseString = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.CookieContainer = cookieContainer;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = postData.Length;
                httpWebRequest.Referer = refer;
                // Overrides the Host header, so the connection goes to the address in url while
                // the request names host; the cook argument is not read.
                httpWebRequest.Host = host;
                httpWebRequest.Timeout = 3000;
                using (var stream = httpWebRequest.GetRequestStream()) {
                    stream.Write(Encoding.ASCII.GetBytes(postData), 0, postData.Length);
                }
                HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse;
                Stream receiveStream = response.GetResponseStream();
                responseString = new StreamReader(receiveStream).ReadToEnd();
                receiveStream.Close();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }

            return responseString;
        }

        /***
         * 파일을 업로드 한다
         */
        public string PostUploadFile(string url, string file) {
            // Uploads the file at the given path with WebClient and decodes the response bytes as
            // UTF-8. Nothing is caught here, so a missing file or an HTTP error status throws to
            // the caller.
            WebClient wc = new WebClient();
            // WebClient.UploadFile uses this header's value as the type of the uploaded file.
            wc.Headers.Add("Content-Type", "binary/octet-stream");
            // 업로드 시에 Content-Type 을 binary/octet-stream 으로 세팅하도록 헤더 설정

            byte[] bret = wc.UploadFile(url, "POST", @file);
            // 업로드 후에 서버로부터 http 응답
            string sret = System.Text.Encoding.UTF8.GetString(bret, 0, bret.Length);
            // 리턴 받은 response를 읽고 string 변환

            return sret;
        }

        /***
         * Http 접속 상태 체크
         */
        public int connectPage(string url, WebProxy proxy) {
            int result = 0;
            try {
                // Returns 1 when a response arrives and its body reads to the end, and 0 on any
                // exception; the body itself is discarded. No Timeout is set, so the default
                // applies.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Proxy = proxy;
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();

                string responseString = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                result = 1;
            }
            catch (WebException webException) {
                result = 0;
                Console.WriteLine(webException.ToString());
                // Response is null when no HTTP reply came back, hence the null-conditional close;
                // closing frees the connection.
                webException.Response?.Close();
            }
            catch (Exception exception) {
                result = 0;
            }


            return result;
        }

        /***
         * 페이지 상태 체크
         */
        public int connectPage(string url, WebProxy proxy, string agent) {
            // Returns 0 only when the body contains "OK" anywhere, compared case-sensitively, and
            // -1 otherwise. A WebException leaves the body empty, so it gives -1. For example,
            // "STATUS:OK" gives 0 and "ok" gives -1.
            try {
                string responseString = "";
                try {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpWebRequest.Proxy = proxy;
                    httpWebRequest.UserAgent = agent;
                    HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                    responseString = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    response.Close();
                }
                catch (WebException webException) {
                    Console.WriteLine(webException.ToString());
                    webException.Response?.Close();
                }

                Console.WriteLine(responseString);

                // String.Contains is an ordinal, case-sensitive match.
                if (responseString.Contains("OK"))
                    return 0;
            }
            catch (Exception exception) {
            }

            return -1;
        }

        /// <summary>
        /// Same check as the three-argument connectPage, plus refer as the Referer header: 0 when
        /// the body contains "OK", -1 otherwise.
        /// </summary>
        public int connectPage(string url, WebProxy proxy, string agent, string refer) {
            try {
                string responseString = "";
                try {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpWebRequest.Proxy = proxy;
                    httpWebRequest.UserAgent = agent;
                    httpWebRequest.Referer = refer;
                    HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                    responseString = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    response.Close();
                }
                catch (WebException webException) {
                    Console.WriteLine(webException.ToString());
                    webException.Response?.Close();
                }

                Console.WriteLine(responseString);

                if (responseString.Contains("OK"))
                    return 0;
            }
            catch (Exception exception) {
            }

            return -1;
        }

        /// <summary>
        /// Fetches a page as a browser-like request, with Accept, a Korean Accept-Language, gzip
        /// and deflate decompression, the agent, the referer, cookies and the proxy, and returns
        /// the decoded body, or "" after a caught failure.
        /// </summary>
        public string connectPage(string url, WebProxy proxy, string agent, string refer, CookieContainer cookie) {
            string responseString = "";

            try {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Accept = "text/html, application/xhtml+xml, */*";
                httpWebRequest.Proxy = proxy;
                httpWebRequest.CookieContainer = cookie;
                httpWebRequest.Referer = refer;
                httpWebRequest.Headers.Add("Accept-Language", "ko-KR");
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                httpWebRequest.UserAgent = agent;
                // The Host header is always search.naver.com, whatever host url names.
                httpWebRequest.Host = "search.naver.com";
                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                responseString = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
            }
            catch (WebException webException) {
                // 실패하면 WebException 예외가 발생
                if (webException.Status == WebExceptionStatus.ProtocolError) {
                    HttpWebResponse response = (HttpWebResponse) webException.Response;
                    Console.WriteLine(response.ResponseUri);
                    Console.WriteLine("{0} : {1}", response.StatusCode, response.StatusDescription);
                    response.Close();
                } else {
                    Console.WriteLine(webException.Message);
                }
            }
            catch (Exception exception) {
                Console.WriteLine(exception.Message);
            }

            return responseString;
        }
    }
}
