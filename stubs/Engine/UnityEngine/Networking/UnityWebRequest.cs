// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP request through HttpClient. StandIn.Frame
// waits for requests already sent, so each one completes within a frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Dispose in this stub has an empty body and releases nothing, unlike Unity, where disposing a
    /// request also disposes its download and upload handlers by default.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private static readonly HttpClient client = new HttpClient();
        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        private readonly string url;
        private readonly string method;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public DownloadHandler downloadHandler { get; }
        public UploadHandler uploadHandler { get; }
        public Result result { get; private set; } = Result.InProgress;
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;

        /// <summary>
        /// The stub doesn't check for a request that was already sent and just sends it again,
        /// unlike Unity, which throws an InvalidOperationException on a second send.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task task = Send(operation);
            StandIn.Track(task);
            return operation;
        }

        private async Task Send(UnityWebRequestAsyncOperation operation)
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                    request.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var header in requestHeaders)
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                using HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                downloadHandler?.Receive(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                if (response.IsSuccessStatusCode)
                    result = Result.Success;
                else
                {
                    result = Result.ProtocolError;
                    error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
                }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            finally
            {
                operation.isDone = true;
            }
        }

        public void Dispose()
        {
        }
    }
}
