using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using NUnit.Framework;

namespace RM.Product.Model.Client.Tests
{
    [TestFixture]
    public class VersionCheckTests
    {
        /// <summary>
        /// Records every URL that the manager asks for and answers with Version, so a test can
        /// check both the reply handling and the request path.
        /// </summary>
        private class UpdateServer : IWebActionService
        {
            public string Version;
            public readonly List<string> Urls = new List<string>();

            public byte[] HttpGet(string url, int timeout)
            {
                Urls.Add(url);
                return Encoding.ASCII.GetBytes(Version);
            }

            /// <summary>
            /// Any POST from the manager throws here and so fails the test.
            /// </summary>
            public byte[] HttpPost(string url, string postData, int timeout) { throw new NotSupportedException(); }
            public byte[] HttpPostForm(string url, IDictionary<string, string> formValues, int timeout) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Binding to port 0 lets the system choose an unused port, which is read back and released
        /// for the caller to listen on.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Answers one request on 127.0.0.1 with the status and body given, and returns what was
        /// sent ("METHOD content-type body") and what the call returned.
        /// </summary>
        private static string[] Exchange(HttpStatusCode status, string answer, Func<string, byte[]> call)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/check/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                // The handler runs on a worker thread because GetContext blocks until the call
                // below connects. It joins the method, content type and body with single spaces,
                // so a GET with no content type and no body gives "GET" followed by two spaces.
                Task<string> served = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string sent = context.Request.HttpMethod + " " + context.Request.ContentType + " " +
                                  new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = (int)status;
                    byte[] body = Encoding.ASCII.GetBytes(answer);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    return sent;
                });
                // served.Result waits for the handler, so an exception thrown there surfaces as an
                // AggregateException when the result is read.
                byte[] returned = call(url + "?id=1");
                return new[] { served.Result, Encoding.ASCII.GetString(returned) };
            }
            finally
            {
                // Closing the listener in finally frees the port even when the call or the handler
                // throws.
                listener.Close();
            }
        }

        [Test]
        public void WebActionServiceSendsWhatItSaysAndReturnsTheBody()
        {
            var service = new WebActionService();

            CollectionAssert.AreEqual(new[] { "GET  ", "2.1" },
                Exchange(HttpStatusCode.OK, "2.1", url => service.HttpGet(url, 5000)));
            // A 404 still returns the body, so the service hands back the server's text rather
            // than null for an error status.
            CollectionAssert.AreEqual(new[] { "GET  ", "unknown id" },
                Exchange(HttpStatusCode.NotFound, "unknown id", url => service.HttpGet(url, 5000)));
            CollectionAssert.AreEqual(new[] { "POST application/x-www-form-urlencoded a=1", "ok" },
                Exchange(HttpStatusCode.OK, "ok", url => service.HttpPost(url, "a=1", 5000)));
            // Form values are URL-encoded and joined with '&': the space in "J S" becomes '+' and
            // the ampersand in "a&b" becomes %26.
            CollectionAssert.AreEqual(new[] { "POST application/x-www-form-urlencoded name=J+S&x=a%26b", "ok" },
                Exchange(HttpStatusCode.OK, "ok", url => service.HttpPostForm(url,
                    new Dictionary<string, string> { { "name", "J S" }, { "x", "a&b" } }, 5000)));
        }

        [Test]
        public void WebActionServiceReturnsNullWhenNothingAnswers()
        {
            // Nothing listens on the freshly released port, so the connection fails and the
            // service answers null.
            Assert.IsNull(new WebActionService().HttpGet("http://127.0.0.1:" + FreePort() + "/check/", 5000));
        }

        /// <summary>
        /// "1.10" beats "1.9", so the parts compare as numbers, not text. "1.2" against "1.2.0"
        /// counts as not newer, and an answer that is not a version gives no message.
        /// </summary>
        [TestCase("1.10", "1.9", true)]
        [TestCase("1.2", "1.2.0", false)]
        [TestCase("2.0", "2.1", false)]
        [TestCase("<html>Not Found</html>", "2.0", false)]
        public void TheManagerTellsOfANewerVersionOnly(string newest, string running, bool told)
        {
            string productId = "Test" + Guid.NewGuid().ToString("N");
            var server = new UpdateServer { Version = newest };

            string message = new VersionCheckManager(server).GetVersionCheckMessage(productId, running);

            Assert.AreEqual(told ? "New version available: Version " + newest + ".\nPlease close the app and run the latest version." : null, message);
            // The manager asks the path check/version/ with the product id as the id query value.
            StringAssert.EndsWith("/check/version/?id=" + productId, server.Urls[0]);
        }

        [Test]
        public void TheManagerAsksOncePerSessionAndKeepsQuietForTenDaysAfterACheck()
        {
            string productId = "Test" + Guid.NewGuid().ToString("N");
            var server = new UpdateServer { Version = "2.1" };
            var manager = new VersionCheckManager(server);

            Assert.IsNotNull(manager.GetVersionCheckMessage(productId, "2.0"));
            // The same manager asks only once: the second call returns null without a second
            // request.
            Assert.IsNull(manager.GetVersionCheckMessage(productId, "2.0"));
            Assert.AreEqual(1, server.Urls.Count);

            Assert.IsNull(new VersionCheckManager(server).GetVersionCheckMessage(productId, "2.0"));
            DateTime? quietUntil = new VersionCheckDateStore().RetrieveVersionCheckDate(productId, "2.0");
            // The stored date lies about ten days after the check; one minute of tolerance covers
            // the time between the check and this line.
            Assert.That(quietUntil, Is.EqualTo(DateTime.UtcNow.AddDays(10)).Within(TimeSpan.FromMinutes(1)));
        }
    }
}
