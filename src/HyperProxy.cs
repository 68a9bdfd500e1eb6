/*
 * Downloads a URL's body as UTF-8 text through one static method; the private constructor prevents
 * instances, and any failure yields the string "Failure" instead of an exception.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace Keyword_Research
{
    class HyperProxy
    {
        private HyperProxy() { }

        public static string Request(string url)
        {
            // Returned unchanged when creating the request, reading or decoding throws, because
            // the catch swallows every exception.
            String Html = "Failure";
            try
            {
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                {
                    Stream incomingStream = response.GetResponseStream();
                    Encoding encoding = Encoding.GetEncoding("utf-8");
                    StreamReader sr = new StreamReader(incomingStream, encoding);
                    Html = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (Exception e) {

            }
            return Html;
        }
    }
}
