// Stand-in for the Tiny.RestClient library: the client, settings, headers and request that
// 003_VisitaVirtual's RESTClient uses, sending and reading JSON over HttpClient with Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Tiny.RestClient
{
    public class Headers : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> _items = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            _items.Add(new KeyValuePair<string, string>(name, value));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RestClientSettings
    {
        public TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(100);

        // Called before each request; the headers it returns are sent with it.
        public Func<Task<Headers>> CalculateHeadersHandler { get; set; }
    }

    public class TinyRestClient
    {
        private readonly HttpClient _httpClient;
        private readonly string _serverAddress;

        public TinyRestClient(HttpClient httpClient, string serverAddress)
        {
            _httpClient = httpClient;
            _serverAddress = serverAddress.TrimEnd('/') + "/";
        }

        public RestClientSettings Settings { get; } = new RestClientSettings();

        public Request PostRequest(string route)
        {
            return new Request(this, route);
        }

        public Request PostRequest<TContent>(string route, TContent content)
        {
            return new Request(this, route).AddContent(content);
        }

        internal async Task<T> SendAsync<T>(string route, object content, CancellationToken cancellationToken)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, _serverAddress + route);
            if (content != null)
            {
                // Request and response bodies here are always JSON written and read with
                // Newtonsoft.Json. Tiny.RestClient instead uses the formatters configured in its
                // settings, with JSON as the default.
                message.Content = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
            }
            if (Settings.CalculateHeadersHandler != null)
            {
                foreach (var header in await Settings.CalculateHeadersHandler())
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                timeout.CancelAfter(Settings.DefaultTimeout);
                HttpResponseMessage response;
                string body;
                try
                {
                    response = await _httpClient.SendAsync(message, timeout.Token);
                    body = await response.Content.ReadAsStringAsync(timeout.Token);
                }
                catch (HttpRequestException ex)
                {
                    throw new ConnectionException("No se pudo conectar con " + message.RequestUri, ex);
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    throw new TimeoutException("Sin respuesta de " + message.RequestUri + " en " + Settings.DefaultTimeout);
                }

                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpException(message.RequestUri, response.StatusCode, response.ReasonPhrase);
                }
                return JsonConvert.DeserializeObject<T>(body);
            }
        }
    }

    public class Request
    {
        private readonly TinyRestClient _client;
        private readonly string _route;
        private object _content;

        internal Request(TinyRestClient client, string route)
        {
            _client = client;
            _route = route;
        }

        public Request AddContent<TContent>(TContent content)
        {
            _content = content;
            return this;
        }

        public Task<T> ExecuteAsync<T>(CancellationToken cancellationToken = default)
        {
            return _client.SendAsync<T>(_route, _content, cancellationToken);
        }
    }
}
