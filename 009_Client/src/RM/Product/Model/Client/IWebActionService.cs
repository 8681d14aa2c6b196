/*
 * Sends HTTP GET, raw POST and form POST requests and returns the response body as bytes, with a
 * timeout in milliseconds.
 */
using System.Collections.Generic;

namespace RM.Product.Model.Client
{
    public interface IWebActionService
    {
        byte[] HttpGet(string url, int timeout = 5000);

        byte[] HttpPost(string url, string postData, int timeout = 5000);

        byte[] HttpPostForm(string url, IDictionary<string, string> formValues, int timeout = 5000);
    }
}
