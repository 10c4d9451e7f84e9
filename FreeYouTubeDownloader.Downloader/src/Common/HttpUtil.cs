/*
 * Sends HTTP requests off the calling thread through one shared instance. GetData queues the work
 * on the thread pool, and Request sends an optional form-encoded body and reads the whole response
 * as text. The callback then gets that text, or null on any failure. The callback runs on a pool
 * thread, so code in it that touches UI controls has to switch threads itself.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace FreeYouTubeDownloader.Common
{
    public sealed class HttpUtil
    {
        /// <summary>
        /// The private constructor keeps this the only instance.
        /// </summary>
        public static readonly HttpUtil Instance = new HttpUtil();

        private HttpUtil()
        {
        }

        /// <summary>
        /// Sends the request on a pool thread and hands the response body to the callback, or null
        /// when the request fails.
        /// </summary>
        public void GetData(string url, Action<string> callback, string method, string data)
        {
            ThreadPool.QueueUserWorkItem(state => callback(Request(url, method, data)));
        }

        private static string Request(string url, string method, string data)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                if (data != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(data);
                    request.ContentType = "application/x-www-form-urlencoded";
                    // The length is the UTF-8 byte count, not the character count: "é" is one
                    // character but two bytes.
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }

                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (Exception)
            {
                // GetResponse also throws a WebException for error status codes, so those give
                // null too.
                return null;
            }
        }
    }
}
