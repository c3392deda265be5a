/*
 * Fetches a resource by blocking HTTP GET and returns its body as text or bytes, or null when the
 * request does not succeed.
 */
using System;
using System.Net.Http;

namespace DataServiceUtils.Client.Request
{
    public static class GetHelper
    {
        /// <summary>
        /// Waits for the GET to finish and returns the body only for a 2xx status. Any other status
        /// or any exception gives null, so callers cannot tell these cases apart.
        /// </summary>
        public static string TryGetStringByHttp(string uri)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                using (HttpResponseMessage response = httpClient.GetAsync(uri).Result)
                {
                    // A non-success status skips the read and leaves the using block, disposing
                    // the response before the null return.
                    if (response.IsSuccessStatusCode)
                        return response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            { }

            return null;
        }

        /// <summary>
        /// Works like the string variant but reads the body as raw bytes, and here the client is
        /// disposed along with the response.
        /// </summary>
        public static byte[] TryGetByteArrayByHttp(string uri)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    using (HttpResponseMessage response = httpClient.GetAsync(uri).Result)
                    {
                        if (response.IsSuccessStatusCode)
                            return response.Content.ReadAsByteArrayAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            { }

            return null;
        }
    }
}
