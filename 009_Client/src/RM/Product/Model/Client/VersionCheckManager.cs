/*
 * Asks a web server for a product's latest version and returns a message when that version is
 * higher than the running one. Each instance asks the server at most once. A
 * per-product-and-version date file keeps the message from appearing again for ten days. Every
 * failure, such as no response, a payload that is not a version number, or an older version, gives
 * null.
 */
using System;
using System.Text;

namespace RM.Product.Model.Client
{
    public class VersionCheckManager
    {
        private readonly IWebActionService webActionService;
        /// <summary>
        /// Set after the first request whatever its outcome, so later calls on this instance return
        /// null at once.
        /// </summary>
        private bool checkedInThisSession;

        public VersionCheckManager(IWebActionService webActionService)
        {
            this.webActionService = webActionService;
        }

        public string GetVersionCheckMessage(string productId, string versionId)
        {
            if (this.checkedInThisSession)
                return null;

            string result = this.GetPayloadFromServer("http://download.obrirel.com", productId);
            this.checkedInThisSession = true;

            // Checked after the request and before the payload is used; when the message is not
            // suppressed, this call also writes a new date ten days ahead.
            if (GotMessageRecently(productId, versionId))
                return null;

            if (result == null)
                return null;

            var versionComparer = new VersionComparer();
            // The payload must be a dotted list of integers. Anything else, such as an error page,
            // is no new version.
            try
            {
                if (!versionComparer.IsFirstVersionHigherThanSecond(result, versionId))
                    return null;
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException)
            {
                return null;
            }
            
            return string.Format("New version available: Version {0}.\nPlease close the app and run the latest version.", result);
        }

        /// <summary>
        /// True when a stored date is at or after now; otherwise it stores now plus ten days and
        /// returns false, so of two calls close together only the first returns false.
        /// </summary>
        private bool GotMessageRecently(string productId, string versionId)
        {
            var versionCheckDateStore = new VersionCheckDateStore();
            var expirationDate = versionCheckDateStore.RetrieveVersionCheckDate(productId, versionId);
            if (expirationDate != null)
            {
                if (expirationDate >= CurrentDate.UtcNow)
                {
                    return true;
                }
            }

            // suppresses the message for the next 10 days.
            versionCheckDateStore.StoreVersionCheckDate(productId, versionId, CurrentDate.UtcNow.AddDays(10));

            return false;
        }

        private string GetPayloadFromServer(string baseHostName, string productId)
        {
            string finalUrl = $"/check/version/?id={productId}";

            string result = null;
            try
            {
                // A null from HttpGet makes Encoding.GetString throw, which the empty catch turns
                // into a null result.
                byte[] bytes = this.webActionService.HttpGet(baseHostName + finalUrl, 5000);

                result = Encoding.ASCII.GetString(bytes);
            }
            catch
            {
            }
            return result;
        }
    }
}
