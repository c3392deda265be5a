/*
 * Sends blocking HTTP POST requests and reports the outcome as a bool instead of throwing. Each
 * call creates and disposes its own client. The result is true only for a 2xx status, and one
 * overload also returns the response body as text.
 */
using System;
using System.Net.Http;

namespace DataServiceUtils.Client.Request
{
    public static class PostHelper
    {
        /// <summary>
        /// Wraps the bytes in a ByteArrayContent with no media type set. A null array throws inside
        /// the try and yields false.
        /// </summary>
        public static bool TryPostByteArrayByHttp(string uri, byte[] content)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    using (HttpResponseMessage response = httpClient.PostAsync(uri,new ByteArrayContent(content)).Result)
                    {
                        if (response.IsSuccessStatusCode)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            { }

            return false;
        }

        /// <summary>
        /// The caller builds the content and therefore chooses its headers, such as form, JSON or
        /// stream content with its own media type.
        /// </summary>
        public static bool TryPostContentByHttp(string uri, HttpContent content)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    using (HttpResponseMessage response = httpClient.PostAsync(uri, content).Result)
                    {
                        if (response.IsSuccessStatusCode)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            { }

            return false;
        }

        /// <summary>
        /// response_content is set to null first so it has a value on every failure path. On a 2xx
        /// status it holds the body text, or null if the response carries no content.
        /// </summary>
        public static bool TryPostContentByHttp(string uri, HttpContent content, out string response_content)
        {
            response_content = null;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    using (HttpResponseMessage response = httpClient.PostAsync(uri, content).Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            response_content = response.Content?.ReadAsStringAsync().Result;
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            { }

            return false;
        }
    }
}
