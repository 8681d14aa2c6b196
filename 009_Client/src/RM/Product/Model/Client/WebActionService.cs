/*
 * Sends GET and form-encoded POST requests through HttpWebRequest with keep-alive off, and returns
 * the whole response body as bytes. A WebException that carries a response, such as an error
 * status, still has its body read and returned like a success. Null comes back when there is no
 * response at all or another exception is thrown. HttpPostForm builds the form body and passes it
 * to HttpPost.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace RM.Product.Model.Client
{
    public class WebActionService : IWebActionService
    {
        /// <summary>
        /// Reads in 10000-byte chunks until Read returns 0; the finally block closes the stream and
        /// response even when a read throws.
        /// </summary>
        private byte[] ReadResponseStream(WebResponse webResponse)
        {
            using (Stream responseStream = webResponse.GetResponseStream())
            {
                var finalBytes = new MemoryStream();
                var buffer = new byte[10000];

                try
                {
                    var bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                    while (bytesRead > 0)
                    {
                        finalBytes.Write(buffer, 0, bytesRead);
                        bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                    }
                }
                finally
                {
                    responseStream.Close();
                    webResponse.Close();
                }

                return finalBytes.ToArray();
            }
        }

        public byte[] HttpGet(string url, int timeout)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

            httpWebRequest.Method = "GET";
            httpWebRequest.Timeout = timeout;
            httpWebRequest.KeepAlive = false;

            WebResponse webResponse = null;
            try
            {
                webResponse = httpWebRequest.GetResponse();
            }
            catch (WebException webException)
            {
                // An error status still carries a response, which falls through to be read like a
                // successful one.
                webResponse = webException.Response;
                if (webResponse == null)
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                webResponse?.Dispose();
                return null;
            }

            var result = this.ReadResponseStream(webResponse);
            webResponse.Dispose();
            return result;
        }

        public byte[] HttpPost(string url, string postData, int timeout)
        {
            // The body is ASCII-encoded, and ContentLength is set from the byte count.
            var postBytes = Encoding.ASCII.GetBytes(postData);

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = postBytes.Length;
            httpWebRequest.Timeout = timeout;
            httpWebRequest.KeepAlive = false;

            WebResponse webResponse = null;
            try
            {
                // The body must be fully written before GetResponse is called.
                using (var requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(postBytes, 0, postBytes.Length);
                    requestStream.Close();
                    webResponse = httpWebRequest.GetResponse();
                }
            }
            catch (WebException webException)
            {
                webResponse = webException.Response;
                if (webResponse == null)
                {
                    return null;
                }
            }
            catch (System.Exception)
            {
                webResponse?.Dispose();
                return null;
            }

            var result = this.ReadResponseStream(webResponse);
            webResponse.Dispose();
            return result;
        }

        /// <summary>
        /// Each key and value is URL-encoded and joined with '&amp;', and the trailing '&amp;' is
        /// trimmed, e.g. {a: "x y", b: "1"} gives "a=x+y&amp;b=1"; an empty dictionary gives an
        /// empty body.
        /// </summary>
        public byte[] HttpPostForm(string url, IDictionary<string, string> formValues, int timeout)
        {
            var postPayloadSb = new StringBuilder();

            foreach (var formKeyPairValue in formValues)
            {
                postPayloadSb.Append(HttpUtility.UrlEncode(formKeyPairValue.Key) + "=" + HttpUtility.UrlEncode(formKeyPairValue.Value));
                postPayloadSb.Append('&');
            }

            return this.HttpPost(url, postPayloadSb.ToString().TrimEnd('&'), timeout);
        }
    }
}
