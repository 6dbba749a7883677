// ServicePostRequest POSTs to GlobalVariable.ServiceUrl + method, WebServicePostRequest to GlobalVariable.WebServiceUrl + method (JSON body).
// PostRequestWithStream POSTs the stream's bytes to GlobalVariable.ImageUploadHandler + method (e.g. "FileUpload.ashx?filename=x.jpg").
// ServiceGetRequest GETs GlobalVariable.ImageUploadHandler + method + parameters (e.g. "R.ashx?type=10&ID=..."). All return the reply body.
namespace AndroidTestApp.SharedData.Service
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// The HTTP calls behind GlobalVariable's service calls. Each call uses a new HttpClient, so
    /// the proxy in force at the time of the call (HttpClient.DefaultProxy, which by default
    /// follows the http_proxy variable) is used.
    /// </summary>
    public static class ServiceManager
    {
        /// <summary>
        /// Posts the JSON body to the app service and returns the reply body.
        /// </summary>
        /// <param name='MethodName'>
        /// Service method name, appended to GlobalVariable.ServiceUrl.
        /// </param>
        /// <param name='Data'>
        /// JSON body.
        /// </param>
        /// <param name='IsAuthorized'>
        /// If set to <c>true</c> the Token is sent in the Authorization header.
        /// </param>
        /// <param name='Token'>
        /// Access token.
        /// </param>
        public static async Task<string> ServicePostRequest(string MethodName, string Data, bool IsAuthorized, string Token)
        {
            return await PostRequest(GlobalVariable.ServiceUrl + MethodName, new StringContent(Data, Encoding.UTF8, "application/json"), IsAuthorized, Token);
        }

        /// <summary>
        /// Posts the JSON body to the web service and returns the reply body.
        /// </summary>
        public static async Task<string> WebServicePostRequest(string MethodName, string Data, bool IsAuthorized, string Token)
        {
            return await PostRequest(GlobalVariable.WebServiceUrl + MethodName, new StringContent(Data, Encoding.UTF8, "application/json"), IsAuthorized, Token);
        }

        /// <summary>
        /// Posts the bytes of the stream (a file upload) to the upload handler and returns the
        /// reply body.
        /// </summary>
        public static async Task<string> PostRequestWithStream(string MethodName, Stream stream, bool IsAuthorized, string Token)
        {
            var content = new StreamContent(stream);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            return await PostRequest(GlobalVariable.ImageUploadHandler + MethodName, content, IsAuthorized, Token);
        }

        /// <summary>
        /// Gets the handler's reply for the query parameters and returns the reply body. With
        /// IsAuthorized, GlobalVariable.AccessToken is sent in the Authorization header.
        /// </summary>
        public static async Task<string> ServiceGetRequest(string MethodName, string parameters, bool IsAuthorized)
        {
            using (var client = CreateClient(IsAuthorized, GlobalVariable.AccessToken))
            {
                using (var response = await client.GetAsync(GlobalVariable.ImageUploadHandler + MethodName + parameters))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        private static async Task<string> PostRequest(string url, HttpContent content, bool IsAuthorized, string Token)
        {
            using (var client = CreateClient(IsAuthorized, Token))
            {
                using (var response = await client.PostAsync(url, content))
                {
                    // A failed status throws, which the service calls turn into an empty result.
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        private static HttpClient CreateClient(bool IsAuthorized, string Token)
        {
            var client = new HttpClient();
            if (IsAuthorized)
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            return client;
        }
    }
}
