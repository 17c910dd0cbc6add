using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Sends the API requests to <see cref="Configuration.Default"/> and reads the JSON answers.
    /// </summary>
    public static class ApiClient
    {
        // One client for all calls; the timeout is applied per request from Configuration.Timeout.
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        /// <summary>
        /// Sends {BasePath}/api/{path}?{query} (null query values are left out) with body as JSON
        /// when given, and returns the answer as T. A failed status or a timeout throws.
        /// </summary>
        public static async Task<T> CallAsync<T>(HttpMethod method, string path, object body, params (string Name, object Value)[] query)
        {
            var configuration = Configuration.Default;
            var url = configuration.BasePath.TrimEnd('/') + "/api/" + path + "?" + string.Join("&", query.Where(p => p.Value != null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));

            using (var request = new HttpRequestMessage(method, url.TrimEnd('?')))
            using (var cancellation = new CancellationTokenSource(configuration.Timeout))
            {
                if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }
                using (var response = await _httpClient.SendAsync(request, cancellation.Token).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }
        }
    }
}
