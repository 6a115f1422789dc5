/*
 * Sends a JSON HTTP request and deserializes the JSON reply into `T` for derived service classes.
 * The method defaults to GET, and a JSON body is sent only when request data is given. Any
 * non-success status becomes an exception.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DrameVik.Services
{
    public abstract class WebBaseService
    {
        public async Task<T> SendRequestAsync<T>(Uri url, HttpMethod httpMethod = null, IDictionary<string, string> headers = null, object requestData = null)
        {
            var result = default(T);
            var request = new HttpRequestMessage(httpMethod ?? HttpMethod.Get, url);
            string jsonData = requestData == null ? null : JsonConvert.SerializeObject(requestData);

            if (jsonData != null)
            {
                request.Content = new StringContent(jsonData, Encoding.UTF8, "application/json");
            }
            if (headers != null)
            {
                foreach (var keyValuePair in headers)
                {
                    // `request.Headers` accepts only request headers. Content headers such as
                    // Content-Type must not be passed here, because the body's content type is set
                    // by `StringContent` above.
                    request.Headers.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            // A new client is created for each call, with an eight-minute timeout.
            var client = new HttpClient(new HttpClientHandler()) { Timeout = TimeSpan.FromMinutes(8) };
            var response = await client.SendAsync(request, HttpCompletionOption.ResponseContentRead);

            if (response.IsSuccessStatusCode && response.Content != null)
            {
                result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            else
            {
                // The exception message is the status name, for example "NotFound" for a 404.
                throw new Exception(response.StatusCode.ToString());
            }
            return result;

        }
        public void Write(string s)
        {
        }
    }
}
